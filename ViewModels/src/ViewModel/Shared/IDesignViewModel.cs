/*
 * Declares a generic design card. It holds a list of design lines over one design-parameters type,
 * one selected line, a title, and unit labels for force, torque, length, area and pressure.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Shared
{
    public interface IDesignViewModel<TDesignParameters, TLineDesignViewModel> : ICard, IViewModelBased, ILayoutableItem
        where TDesignParameters : IDesignParameters
        where TLineDesignViewModel : ILineDesignViewModel<TDesignParameters>
    {
        void SetDatas(IScageFile scageFile, bool addNewLine);
        string Title { get; set; }
        TLineDesignViewModel SelectedLineDesignViewModel { get; set; }
        ObservableCollection<TLineDesignViewModel> DesignLines { get; }
        string ForceUnit { get; }
        string TorqueUnit { get; }
        string LengthUnit { get; }
        string AreaUnit { get; }
        string PressureUnit { get; }
    }
}
