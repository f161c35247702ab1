using CommonServiceLocator;
using GalaSoft.MvvmLight;
using ScageBusinessLibrary;
using System;
using SydeNo.ViewModels;
using Unity;

namespace ViewModels.ViewModel.Project
{
    /// <summary>
    /// Class ProjectViewModel.
    /// Implements the <see cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
    /// Implements the <see cref="ViewModels.ViewModel.Project.IProjectViewModel" />
    /// </summary>
    /// <seealso cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
    /// <seealso cref="ViewModels.ViewModel.Project.IProjectViewModel" />
    public class ProjectViewModel: UndoableDataVm<IScageFile>, IProjectViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectViewModel"/> class in design mode only.
        /// </summary>
        public ProjectViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            // The base call above resolves the file from the service locator only at design time
            // and passes null otherwise, so reaching this line outside the designer means the
            // injection constructor should have been used.
            if (IsInDesignMode == false)
                throw new Exception("Design constructor only!");

            // Concrete child view models are built directly here because no container injects them
            // in the designer.
            PropertyEditor = new Properties.PropertiesEditorViewModel();
            CaseManagerViewModel = new CaseManagerViewModel();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectViewModel" /> class.
        /// </summary>
        /// <param name="propertyEditor">The property editor.</param>
        /// <param name="caseManagerViewModel">The case manager view model.</param>
        /// <param name="scageFile">The scage file.</param>
        [InjectionConstructor]
        public ProjectViewModel(Properties.IPropertiesEditorViewModel propertyEditor, ICaseManagerViewModel caseManagerViewModel, IScageFile scageFile) : base(scageFile)
        {
            PropertyEditor = propertyEditor;
            CaseManagerViewModel = caseManagerViewModel;
        }

        /// <summary>
        /// Gets the property editor.
        /// </summary>
        /// <value>The property editor.</value>
        public Properties.IPropertiesEditorViewModel PropertyEditor { get; }

        /// <summary>
        /// Gets the case manager view model.
        /// </summary>
        /// <value>The case manager view model.</value>
        public ICaseManagerViewModel CaseManagerViewModel { get; }

        /// <inheritdoc/>
        public override void SetDatas(IScageFile scageFile)
        {
            // The base stores the file first, so both children receive the same instance the
            // parent now holds.
            base.SetDatas(scageFile);
            CaseManagerViewModel.SetDatas(scageFile);
            PropertyEditor.SetDatas(scageFile);
        }

        /// <inheritdoc/>
        public override void Update()
        {
            base.Update();
            CaseManagerViewModel.Update();
            PropertyEditor.Update();
        }

        /// <inheritdoc/>
        public override void Refresh()
        {
            // This calls base.Update rather than base.Refresh, so the base refresh behaviour is
            // not run for this view model.
            base.Update();
            CaseManagerViewModel.Refresh();
            PropertyEditor.Refresh();
        }

        /// <inheritdoc/>
        public override void ConnectMessaging()
        {
            base.ConnectMessaging();
        }
    }
}
