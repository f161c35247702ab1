/*
 * Declares the cage result view model. It offers two graph-with-table models, one longitudinal and
 * one transversal, a drawing service over a rectangular cage and its project, and a SelectLevel
 * handler.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using System;
using System.Windows;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Cage
{
    public interface ICageResultViewModel : IAbstractCageResultViewModel, ICard, IViewModelBased, ILayoutableItem, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        IGraphWithTableViewModel LongitudinalGraph { get; }
        IGraphWithTableViewModel TransversalGraph { get; }
        /// <summary>
        /// Settable, so the handler is supplied from outside; it takes a screen point, an OxyPlot
        /// data point and an integer.
        /// </summary>
        Action<Point,OxyPlot.DataPoint,int> SelectLevel { get; set; }
        IDrawingService<IRectangularCage, IScageProject> DrawingService { get; }
    }
}
