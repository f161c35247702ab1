/*
 * Wraps one case for display and editing in the case lists. Its properties read and write directly
 * through to the case and to the calculation parameters of the case's project. The only state it
 * keeps apart from the case is the two geometry wrappers built in the constructor. Setters raise
 * their own change notification and send messenger messages so other views update, and geometry
 * edits report through Notify. Refresh announces every bound property again because the model can
 * change without passing through this wrapper.
 */
using CommonServiceLocator;
using ViewModels.ObservableModels;
using ViewModels.Shared;
using Providers.DataFormater;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using SydeNo.ModelUtils;
using SydeNo.Localisation;

namespace ViewModels.ViewModel.Project
{
  /// <summary>
  /// Class CaseViewModel.
  /// Implements the <see cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
  /// Implements the <see cref="ViewModels.ViewModel.Project.IScageCaseViewModel" />
  /// </summary>
  /// <seealso cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
  /// <seealso cref="ViewModels.ViewModel.Project.IScageCaseViewModel" />
  public class CaseViewModel : UndoableDataVm<IScageFile>, IScageCaseViewModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CaseViewModel" /> class.
    /// </summary>
    /// <param name="scn">The SCN.</param>
    /// <param name="scageFile">The scage file.</param>
    public CaseViewModel(IScageCase scn, IScageFile scageFile) : base(scageFile)
    {
      Case = scn;
      // Both geometry wrappers are built whatever the section type. Each one covers the model
      // geometry of the case's project, uses Notify as its change callback, and gets a validator
      // built on the same calculation parameters. Switching the section type later only
      // revalidates them.
      RectangularGeometry = new ObservableRectangularSectionGeometry(scn.ScageProject.CalculationParameters.RectangularSectionGeometry, Notify, new Providers.Validation.ModelValidation.ValidatableRectangularSectionGeometry(scn.ScageProject.CalculationParameters, scn.ScageProject.CalculationParameters.RectangularSectionGeometry, _projectInfos));
      CircularGeometry = new ObservableCircularSectionGeometry(scn.ScageProject.CalculationParameters.CircularSectionGeometry, Notify, new Providers.Validation.ModelValidation.ValidatableCircularSectionGeometry(scn.ScageProject.CalculationParameters, scn.ScageProject.CalculationParameters.CircularSectionGeometry, _projectInfos));
    }

    private ICaseManager _manager => _context.ProjectCaseManager;
    private IProjectInfos _projectInfos => _context.ProjectInfos;

    /// <summary>
    /// Name and description inputs longer than these limits are cut, not rejected.
    /// </summary>
    public int NameMaxLength { get; } = 32;

    public int DescriptionMaxLength { get; } = 300;

    /// <inheritdoc />
    public string Name
    {
      get => Case.Name;
      set
      {
        // Keeps at most the first 32 characters: a 40-character name is stored as its first 32,
        // and a 10-character name is stored unchanged.
        Case.Name = value.Substring(0, System.Math.Min(value.Length, NameMaxLength));
        RaisePropertyChanged("Name");
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage());
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
      }
    }

    /// <inheritdoc />
    public string Description
    {
      get => Case.Description;
      set
      {
        Case.Description = value.Substring(0, System.Math.Min(value.Length, DescriptionMaxLength));
        RaisePropertyChanged("Description");
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage());
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
      }
    }

    /// <inheritdoc />
    public WallSectionType SectionType
    {
      get => ScageProject.CalculationParameters.SectionType;
      set
      {
        // Choosing the type already set does nothing, so no phase question is asked.
        if (value == ScageProject.CalculationParameters.SectionType)
          return;

        if (ScageProject.HasPhases)
        {
          // If phases exist, a type change asks first. Yes removes all phases and reloads their
          // envelopes before the change; No leaves the section type as it was.
          var result = MessageBox.Show(LocalizationProvider.Get("AskResetPhasage"), "Scage", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
          if (result == MessageBoxResult.Yes)
          {
            ScageProject.Phasage.RemoveAllPhases();
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ReloadPhasesEnvelopesMessage());
          }
          else if (result == MessageBoxResult.No)
            return;
        }

        ScageProject.CalculationParameters.SectionType = value;
        RaisePropertyChanged("SectionType");
        // Both geometries are revalidated because their validators were built on the calculation
        // parameters that just changed.
        CircularGeometry.Validate(false);
        RectangularGeometry.Validate(false);
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
      }
    }

    /// <inheritdoc />
    public ScageBusinessLibrary.CalcParameters.ProjectType SelectedProjectType
    {
      get => ScageProject.CalculationParameters.ProjectType;
      set
      {
        // There is no equality check here, so every set revalidates both geometries and sends a
        // refresh.
        ScageProject.CalculationParameters.ProjectType = value;
        RaisePropertyChanged("ProjectType");
        CircularGeometry.Validate(false);
        RectangularGeometry.Validate(false);
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
      }
    }
    /// <summary>
    /// Gets the project type list.
    /// </summary>
    /// <value>The project type list.</value>
    public List<ProjectType> ProjectTypeList { get; set; } = new List<ProjectType> { ProjectType.PreliminaryDesign, ProjectType.DetailedDesign };

    /// <inheritdoc />
    public bool IsFavorite
    {
      get => Case.IsFavorite;
      set
      {
        Case.IsFavorite = value;
        RaisePropertyChanged("IsFavorite");
      }
    }

    /// <inheritdoc />
    public bool IsCurrent => Case.Equals(_manager.CurrentCase);

    /// <inheritdoc />
    public bool IsRectangular => ScageProject.CalculationParameters.SectionType == WallSectionType.Rectangular;

    /// <inheritdoc />
    public bool IsPreliminaryDesign => ScageProject.CalculationParameters.ProjectType == ProjectType.PreliminaryDesign;

    /// <inheritdoc />
    public IScageProject ScageProject
    {
      get => Case.ScageProject;
      // The project always comes from the case, and any attempt to set it throws.
      set { throw new System.Exception("Set not allowed here."); }
    }

    /// <inheritdoc />
    public IObservableProperty<Length> Width => RectangularGeometry.Width;
    /// <inheritdoc />
    public IObservableProperty<Length> Thickness => RectangularGeometry.Thickness;
    /// <inheritdoc />
    public IObservableProperty<Length> Diameter => CircularGeometry.Diameter;

    /// <inheritdoc />
    public IScageCase Case { get; }

    /// <inheritdoc />
    public string LengthUnit => DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem);

    /// <inheritdoc />
    public IObservableRectangularSectionGeometry RectangularGeometry { get; }

    /// <inheritdoc />
    public IObservableCircularSectionGeometry CircularGeometry { get; }

    /// <summary>
    /// Gets the unit system.
    /// </summary>
    /// <value>The unit system.</value>
    public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

    private void Notify()
    {
      // Passed to both geometry wrappers as their change callback. It tags the data change as
      // Module1ShiftedCurves, the same type the WorkWidth setter sends.
      ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
    }

    /// <inheritdoc />
    public ObservableCollection<EnumWorkWidth> WorkWidths => new ObservableCollection<EnumWorkWidth>(ScageWorkWidths);

    /// <summary>
    /// Shared by all instances. WorkWidths hands out a new collection copied from this list on
    /// every read, offering Cage and UnitLength.
    /// </summary>
    private static readonly List<EnumWorkWidth> ScageWorkWidths = new List<EnumWorkWidth> { EnumWorkWidth.Cage, EnumWorkWidth.UnitLength };

    /// <summary>
    /// Gets or sets the work width.
    /// </summary>
    /// <value>The work width.</value>
    public EnumWorkWidth WorkWidth
    {
      get => Case.ScageProject.WorkWidth;
      set
      {
        // The new and previous values go through StackEnumUndo from the undoable base, and its
        // return value is what gets stored on the project.
        Case.ScageProject.WorkWidth = StackEnumUndo(value, Case.ScageProject.WorkWidth, nameof(WorkWidth));
        RaisePropertyChanged("WorkWidth");
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
      }
    }

    /// <inheritdoc />
    public override void Refresh()
    {
      base.Refresh();

      // Every value shown here lives in the case or its project, which other views can edit. All
      // of them are therefore announced again rather than tracked one by one.
      RaisePropertyChanged(nameof(IsCurrent));
      RaisePropertyChanged(nameof(WorkWidth));
      RaisePropertyChanged(nameof(UnitSystem));
      RaisePropertyChanged(nameof(LengthUnit));
      RaisePropertyChanged(nameof(IsFavorite));
      RaisePropertyChanged(nameof(Thickness));
      RaisePropertyChanged(nameof(Width));
      RaisePropertyChanged(nameof(Diameter));
      RaisePropertyChanged(nameof(SectionType));
      RaisePropertyChanged(nameof(IsRectangular));
      RaisePropertyChanged(nameof(SelectedProjectType));
      RaisePropertyChanged(nameof(IsPreliminaryDesign));
      RaisePropertyChanged(nameof(Description));
      RaisePropertyChanged(nameof(Name));
    }
  }
}
