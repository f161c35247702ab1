/*
 * Declares the project properties editor. Observable collections list the program sources, unit
 * systems, landmarks and language items, and settable properties hold the project name and each
 * current selection.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Properties
{
    public interface IPropertiesEditorViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ObservableCollection<ProgramSource> ProgramSources { get; }
        ObservableCollection<EnumUnitSystem> UnitSystems { get; }
        ObservableCollection<EnumLandmark> LandMarks { get; }
        /// <summary>
        /// Each language item is a pair of strings. ProgramLanguageIndex selects an item by its
        /// position in this list, not by its value.
        /// </summary>
        ObservableCollection<Tuple<string, string>> ProgramLanguageItems { get; }
        string ProjectName { get; set; }
        int ProgramLanguageIndex { get; set; }
        EnumLandmark LandMark { get; set; }
        string PersonnalizedLandmark { get; set; }
        ProgramSource ProgramSource { get; set; }
        string CalculationSection { get; set; }
        /// <summary>
        /// This is a WPF Visibility value with no setter, so the view binds it directly and only
        /// the implementation changes it.
        /// </summary>
        Visibility PersonnalizedLandmarkVisibility { get; }
        EnumUnitSystem UnitSystem { get; set; }
        bool ShowImage { get; }
        /// <summary>
        /// CustomerImageUrl and ShowImage are read-only here, unlike the settable CustomerImageUrl
        /// on IFooterViewModel.
        /// </summary>
        string CustomerImageUrl { get; }
    }
}
