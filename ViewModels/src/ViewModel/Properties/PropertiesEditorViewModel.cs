/*
 * Edits the project's descriptive data and the application-wide options from one properties
 * screen. Project values are read and written through _projectInfos, which comes from the file
 * installed by SetDatas. Option values come from the IOptionFile that the service locator returns,
 * and that file is serialized to its DestPath after each change. Most setters pass the new and old
 * values through StackUndo, StackUndoString or StackEnumUndo and store what they return. They then
 * raise change notifications and broadcast a DataChangedMessage, a RefreshMessage or both. Refresh
 * re-raises every bound property at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using Common;
using Resources;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using Providers.DataFormater;
using Providers.Files;
using Providers.Options;
using Providers.Validation.ModelValidation;

namespace ViewModels.ViewModel.Properties;

public class PropertiesEditorViewModel : UndoableDataVm<IScageFile>, IPropertiesEditorViewModel
{
    /// <summary>
    /// Allowed bars-per-group values, in order; NumberOfBarsPerGroupIndex converts between a stored
    /// value and its position here, so reordering this list changes which index maps to which
    /// value.
    /// </summary>
    private static readonly List<int> ScageNumberOfBarsPerGroup = [3, 4];
    private static readonly List<EnumUnitSystem> ScageUnitSystems =
    [
        EnumUnitSystem.Metric,
        EnumUnitSystem.Imperial
    ];
    private static readonly List<EnumLandmark> ScageLandmarks =
    [
        EnumLandmark.Ngf,
        EnumLandmark.Nvp,
        EnumLandmark.Ngm,
        EnumLandmark.Cmg,
        EnumLandmark.Ref,
        EnumLandmark.Personnalized
    ];
    private static readonly List<ProgramSource> ScageProgramSources =
    [
        ProgramSource.Rido,
        ProgramSource.KRea
    ];

    /// <summary>
    /// Created in SetDatas, so it is null until that has run; WkMaxCoefficient reads through it.
    /// </summary>
    private ObservableProjectInfos _obsProjectInfos;
    /// <summary>
    /// Each read copies the static list into a new collection, so a view that edits the collection
    /// cannot alter the shared list.
    /// </summary>
    public ObservableCollection<ProgramSource> ProgramSources => new(ScageProgramSources);
    
    public ObservableCollection<EnumUnitSystem> UnitSystems => new(ScageUnitSystems);
    
    public ObservableCollection<EnumLandmark> LandMarks => new(ScageLandmarks);

    private ICommand _changeCustormerImageCommand;

    public ObservableCollection<Tuple<string, string>> ProgramLanguageItems { get; }
    private static List<string> ScageProgramLanguageItems => ScageOptions.AvailableLanguages;

    public ObservableCollection<int> NumberOfBarsPerGroupItems => new(ScageNumberOfBarsPerGroup);

    /// <summary>
    /// Resolved through _context on every access rather than cached, so it follows whichever file
    /// SetDatas last installed.
    /// </summary>
    private IProjectInfos _projectInfos => _context.ProjectInfos;

    public IObservableProperty<double> WkMaxCoefficient => _obsProjectInfos.WkMaxCoefficient;
    
    public List<EnumDiameterSteelBarRepresentation> DiameterUsedForSteelBarRepresentationItems { get; } =
        new()
        {
            EnumDiameterSteelBarRepresentation.OverallDiameter,
            EnumDiameterSteelBarRepresentation.NominalDiameter
        };


    /// <summary>
    /// Design-time constructor: the base gets a file from the service locator only in design mode
    /// and null otherwise, and the demo values below are written only in design mode.
    /// </summary>
    public PropertiesEditorViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
    {
        if (IsInDesignMode)
        {
            _projectInfos.Name = "Demo name";
            _projectInfos.LandMark = EnumLandmark.Personnalized;
            ((IHasEnumSystem)_projectInfos).UnitSystem = EnumUnitSystem.Metric;
            _projectInfos.PersonnalizedLandmark = "Demo";
            _projectInfos.SourceFilesPath.Add("c:\\file1.kpj");
            _projectInfos.SourceFilesPath.Add("c:\\file2.kpj");
            _projectInfos.SourceFilesPath.Add("c:\\file3.kpj");
            _projectInfos.ProgramSource = ProgramSource.Rido;
            _projectInfos.CalculationSection = "Design Section";
        }
    }

    [InjectionConstructor]
    public PropertiesEditorViewModel(IScageFile scageFile) : base(scageFile)
    {
        ProgramLanguageItems = new ObservableCollection<Tuple<string,string>>();

        var currentProgramLanguage = ServiceLocator.Current.GetInstance<IOptionFile>().Language;
        
        // Builds (culture code, native display name) pairs in the order of AvailableLanguageCode;
        // ProgramLanguageIndex is a position in this collection. CultureInfo.GetCultureInfo throws
        // CultureNotFoundException for a code it does not know.
        for (var index = 0; index < ScageOptions.AvailableLanguageCode.Count; index++)
        {
            var language = ScageOptions.AvailableLanguageCode[index];
            var languageName = CultureInfo.GetCultureInfo(language).NativeName.FirstCharToUpper();
            ProgramLanguageItems.Add(new Tuple<string, string>(language, languageName));
        }
    }

    /// <summary>
    /// The base call comes first so that _context already holds the new file when _projectInfos is
    /// read for the wrapper. The wrapper is given RefreshValues as its callback and a validator
    /// over the same infos.
    /// </summary>
    public override void SetDatas(IScageFile scageFile)
    {
        base.SetDatas(scageFile);
        _obsProjectInfos = new ObservableProjectInfos(_projectInfos, RefreshValues, new ValidatableProjectInfos(_projectInfos));
    }

    /// <summary>
    /// Broadcasts a change of type All, the widest scope used in this class.
    /// </summary>
    private void RefreshValues() => ServiceLocator.Current.GetInstance<IMessenger>()
        .Send(new DataChangedMessage(DataChangedType.All));

    public bool ShowModule2 => true;

    public string ProjectName
    {
        get => _projectInfos.Name;
        set
        {
            // The value StackUndo returns is what gets stored, and it is recorded under the
            // property's name.
            _projectInfos.Name = StackUndo(value, _projectInfos.Name, nameof(ProjectName));
            RaisePropertyChanged(() => ProjectName);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public int ProgramLanguageIndex
    {
        // Linear search for the current language code. It returns -1 when that code is not listed,
        // which a WPF selector shows as no selection.
        get
        {
            var currentLanguage = LocalizationProvider.GetCurrentLanguage();
            for (var index = 0; index < ProgramLanguageItems.Count; index++)
            {
                var item = ProgramLanguageItems[index];
                if (item.Item1 == currentLanguage)
                    return index;
            }

            return -1;
        }

        set
        {
            // Throws ArgumentOutOfRangeException when the index is outside ProgramLanguageItems.
            // Unlike the other settings, the language change is not passed through an undo stack.
            LocalizationProvider.ChangeLanguageTo(ProgramLanguageItems[value].Item1);

            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // The options file is written to disk straight away so the choice persists between
            // sessions.
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);

            RaisePropertyChanged(() => ProgramLanguageIndex);
        }
    }
    
    public EnumLandmark LandMark
    {
        get => _projectInfos.LandMark;
        set
        {
            _projectInfos.LandMark = StackEnumUndo(value, _projectInfos.LandMark, nameof(LandMark));
            RaisePropertyChanged(() => LandMark);
            // The customised landmark field shows only for Personnalized, so its visibility must be
            // raised with the landmark.
            RaisePropertyChanged(() => PersonnalizedLandmarkVisibility);
            // NoImpact tells listeners the data changed without widening the change to
            // calculations, and RefreshMessage asks views to redraw.
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public int NumberOfBarsPerGroupIndex
    {
        get
        {
            var options = ServiceLocator.Current.GetInstance<IOptionFile>();
            // With the option at 4 this returns 1. A stored value other than 3 or 4 gives -1.
            return ScageNumberOfBarsPerGroup.FindIndex(x => x == options.NumberOfBarsPerGroup);
        }
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // The index is converted back to a value first, so index 0 stores 3 bars. The undo
            // entry records bar counts, not indexes, under the index property's name.
            scageOptionFile.NumberOfBarsPerGroup = StackUndo(NumberOfBarsPerGroupItems[value], scageOptionFile.NumberOfBarsPerGroup, nameof(NumberOfBarsPerGroupIndex));
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            RaisePropertyChanged(() => NumberOfBarsPerGroupIndex);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }
    
    /// <summary>
    /// Options-file setting: the undo step, an immediate save and a RefreshMessage, with no
    /// DataChangedMessage.
    /// </summary>
    public bool CalculateAutomatically
    {
        get => ServiceLocator.Current.GetInstance<IOptionFile>().CalculateAutomatically;
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            scageOptionFile.CalculateAutomatically = StackUndo(value, scageOptionFile.CalculateAutomatically, nameof(CalculateAutomatically));
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            RaisePropertyChanged(() => CalculateAutomatically);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }
    
    public bool ChangeBendingMomentSignConvention
    {
        get => ServiceLocator.Current.GetInstance<IOptionFile>().ChangeBendingMomentSignConvention;
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            scageOptionFile.ChangeBendingMomentSignConvention = StackUndo(value, scageOptionFile.ChangeBendingMomentSignConvention, nameof(ChangeBendingMomentSignConvention));
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            RaisePropertyChanged(() => ChangeBendingMomentSignConvention);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    
    public bool FillAutomaticallyLongitudinalBarDimensions
    {
        get => ServiceLocator.Current.GetInstance<IOptionFile>().FillAutomaticallyLongitudinalBarDimensions;
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            scageOptionFile.FillAutomaticallyLongitudinalBarDimensions = StackUndo(value, scageOptionFile.FillAutomaticallyLongitudinalBarDimensions, nameof(FillAutomaticallyLongitudinalBarDimensions));
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            RaisePropertyChanged(() => FillAutomaticallyLongitudinalBarDimensions);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public string PersonnalizedLandmark
    {
        get => _projectInfos.PersonnalizedLandmark;
        set
        {
            // max 6 characters
            _projectInfos.PersonnalizedLandmark = StackUndoString(value, _projectInfos.PersonnalizedLandmark, nameof(PersonnalizedLandmark), x => x.Substring(0, Math.Min(value.Length, 6)));
            RaisePropertyChanged(() => PersonnalizedLandmark);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public EnumUnitSystem UnitSystem
    {
        get => ((IHasEnumSystem)_projectInfos).UnitSystem;
        set
        {
            ((IHasEnumSystem)_projectInfos).UnitSystem = StackEnumUndo(value, ((IHasEnumSystem)_projectInfos).UnitSystem, nameof(UnitSystem));
            RaisePropertyChanged(() => UnitSystem);
            RaisePropertyChanged(() => LengthUnit);

            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // Also written to the options file, so the unit system is both a project value and a
            // saved application option.
            scageOptionFile.UnitSystem = value;
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public ProgramSource ProgramSource
    {
        get => _projectInfos.ProgramSource;
        set
        {
            _projectInfos.ProgramSource = StackEnumUndo(value, _projectInfos.ProgramSource, nameof(ProgramSource));
            RaisePropertyChanged(() => ProgramSource);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public string CalculationSection
    {
        get => _projectInfos.CalculationSection;
        set
        {
            _projectInfos.CalculationSection = StackUndo(value, _projectInfos.CalculationSection, nameof(CalculationSection));
            RaisePropertyChanged(() => CalculationSection);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    public EnumDiameterSteelBarRepresentation SelectedDiameterUsedForSteelBarRepresentation
    {
        get => ServiceLocator.Current.GetInstance<IOptionFile>().DiameterUsedForSteelBarRepresentation;
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            scageOptionFile.DiameterUsedForSteelBarRepresentation = StackUndo(value, scageOptionFile.DiameterUsedForSteelBarRepresentation, nameof(SelectedDiameterUsedForSteelBarRepresentation));
            scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);

            RaisePropertyChanged(() => SelectedDiameterUsedForSteelBarRepresentation);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }
    }

    /// <summary>
    /// WPF Hidden keeps the element's layout space, unlike Collapsed. The bool below expresses the
    /// same condition for bindings that need a flag.
    /// </summary>
    public Visibility PersonnalizedLandmarkVisibility => _projectInfos.LandMark == EnumLandmark.Personnalized ? Visibility.Visible : Visibility.Hidden;
    public bool IsPersonnalizedLandMarkVisible => _projectInfos.LandMark == EnumLandmark.Personnalized;

    /// <summary>
    /// Falls back to an empty string when the formatter has no unit for the system.
    /// </summary>
    public string LengthUnit => MeterLengthDataFormater.GetUnit(((IHasEnumSystem)_projectInfos).UnitSystem) ?? "";

    /// <summary>
    /// True only when the stored path points to a file that exists now.
    /// </summary>
    public bool ShowImage => CustomerImageUrl != null;
    public string CustomerImageUrl
    {
        get
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // A stored path whose file has gone is reported as null, which hides the image instead
            // of handing the view a missing file.
            return File.Exists(scageOptionFile.CustomerImagePath) ? scageOptionFile.CustomerImagePath : null;
        }
        set
        {
            var scageOptionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // The path is stored without an undo entry, and it is not saved while in design mode.
            scageOptionFile.CustomerImagePath = value;
            if (!IsInDesignMode)
                scageOptionFile.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(scageOptionFile.DestPath);
            RaisePropertyChanged(() => CustomerImageUrl);
            RaisePropertyChanged(() => ShowImage);
        }
    }

    public ICommand ChangeCustormerImageCommand 
    {
        get
        {
            // Created lazily once and then reused for every binding.
            if (_changeCustormerImageCommand == null)
            {
                _changeCustormerImageCommand = new RelayCommand(ChangeCustormerImage);
            }
            return _changeCustormerImageCommand;
        }
    }

    private void ChangeCustormerImage()
    {
        // The filter offers only .png files.
        var openFileDialog = new OpenFileDialog { Filter = $"{Strings.ScageFiles} (*.png)|*.png" };

        // ShowDialog returns bool?, so cancelling or closing the dialog leaves the path unchanged.
        if (openFileDialog.ShowDialog() == true)
        {
            CustomerImageUrl = openFileDialog.FileName;
        }
        RaisePropertyChanged(() => ShowImage);
    }

    /// <summary>
    /// Re-raises every bound property so views re-read values changed outside these setters, for
    /// instance after SetDatas installs another file.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        RaisePropertyChanged(() => ProjectName);
        RaisePropertyChanged(() => LandMark);
        RaisePropertyChanged(() => NumberOfBarsPerGroupIndex);
        RaisePropertyChanged(() => PersonnalizedLandmarkVisibility);
        RaisePropertyChanged(() => IsPersonnalizedLandMarkVisible);
        RaisePropertyChanged(() => UnitSystem);
        RaisePropertyChanged(() => ProgramSource);
        RaisePropertyChanged(() => CalculationSection);
        RaisePropertyChanged(() => WkMaxCoefficient);
        RaisePropertyChanged(() => SelectedDiameterUsedForSteelBarRepresentation);
        RaisePropertyChanged(() => ShowImage);
        RaisePropertyChanged(() => CustomerImageUrl);
        RaisePropertyChanged(() => CalculateAutomatically);
        RaisePropertyChanged(() => ChangeBendingMomentSignConvention);
        RaisePropertyChanged(() => FillAutomaticallyLongitudinalBarDimensions);
        RaisePropertyChanged(() => ProgramLanguageIndex);
        RaisePropertyChanged(() => ShowModule2);
    }
}
