using GalaSoft.MvvmLight;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.ObservableModels;
using Providers.Validation.ModelValidation;

namespace ViewModels.ViewModel.Project
{
    /// <summary>
    /// Class AddCase.
    /// Implements the <see cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
    /// Implements the <see cref="ViewModels.ViewModel.Project.IScageCaseViewModel" />
    /// </summary>
    /// <seealso cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
    /// <seealso cref="ViewModels.ViewModel.Project.IScageCaseViewModel" />
    public class AddCase : UndoableDataVm<IScageFile>, IScageCaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddCase" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public AddCase(IScageFile context) : base(context)
        {
        }

        /// <inheritdoc/>
        public override void SetDatas(IScageFile context)
        {       }

        /// <inheritdoc />
        public string Name { get; set; }
        /// <inheritdoc />
        public string Description { get; set; }

        /// <inheritdoc />
        public bool IsFavorite { get; set; }
        /// <inheritdoc />
        public IScageProject ScageProject { get; set; }

        /// <inheritdoc />
        public IScageCase Case { get; }

        /// <inheritdoc />
        public string LengthUnit { get; }
        /// <inheritdoc />
        public Length Width { get; }
        /// <inheritdoc />
        public Length Thickness { get; }

        /// <inheritdoc />
        public IObservableRectangularSectionGeometry RectangularGeometry { get; }
        /// <inheritdoc />
        public IObservableCircularSectionGeometry CircularGeometry { get; }

        /// <inheritdoc />
        public ObservableCollection<EnumWorkWidth> WorkWidths { get; }

        /// <inheritdoc />
        public EnumWorkWidth WorkWidth { get; set; }

        /// <inheritdoc />
        public bool IsCurrent { get => false; }

        /// <inheritdoc />
        public WallSectionType SectionType { get; set; }

        /// <inheritdoc />
        public bool IsRectangular { get => true; }
    }
}
