/*
 * Declares the concrete material editor card. It offers a list of concrete class names with the
 * selected one, and a compression-limited setting exposed both as an EnumYesNon choice and as a
 * bool. It also gives a pressure unit label and the wrapped concrete design.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface IConcreteEditorViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        ObservableCollection<string> ConcreteClasses { get; }
        string SelectedConcreteClasses { get; set; }
        EnumYesNon SelectedCompressionLimited { get; set; }
        bool CompressionLimited { get; set; }
        ObservableCollection<EnumYesNon> CompressionLimitedChoices { get; }
        string PressureUnit { get; }
        IObservableConcreteDesign ConcreteDesign { get; }
        /// <summary>
        /// ShowWarning has no setter, so only the implementation decides when the warning appears.
        /// </summary>
        bool ShowWarning { get; }
    }
}
