/*
 * Declares the graphical picker card. It holds a chart view model, an Sls/Uls selector, a graph
 * selector, a reloading visibility and an envelope selection handler. SetDatas supplies the file
 * and a rectangular design view model, and UpdateCharts loads envelope graph results
 * asynchronously.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using System;
using System.Threading.Tasks;
using System.Windows;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.Shared.Rectangular;
using Point = System.Windows.Point;

namespace ViewModels.ViewModel.Shared
{
    public interface IGraphicalPickerViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        IGraphWithTableViewModel ChartViewModel { get; }
        Visibility GraphReloadingVisibility { get; set; }
        EnumSlsUls ShowElsElu { get; set; }
        EnumGraph SelectedGraph { get; set; }
        /// <summary>
        /// SelectLevel is settable, so the owner supplies the handler. The handler receives a WPF
        /// Point, an OxyPlot DataPoint and an int.
        /// </summary>
        Action<Point, OxyPlot.DataPoint, int> SelectLevel { get; set; }
        /// <summary>
        /// UpdateAnnotations returns void, unlike UpdateCharts, which returns a Task that can be
        /// awaited.
        /// </summary>
        void UpdateAnnotations();
        IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }
        void SetDatas(IScageFile scageFile, IRectangularDesignViewModel design);
        Task UpdateCharts(EnvelopeGraphResult results);
    }
}
