/*
 * Base view model for a list of rectangular design lines, each wrapping one
 * IRectangularDesignParameters held in the calculator's DesignParameters. Line view models and the
 * parameter list are kept in the same order, so an index in one identifies the entry in the other.
 * SetDatas rebuilds the lines from the parameters, and AddLine and RemoveLine change both lists
 * together. Derived classes decide which line view model is created for a set of parameters.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using Unity;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Shared.Rectangular
{
    public abstract class RectangularDesignViewModel :
            DesignViewModel<IRectangularDesignParameters, IRectangularLineDesignViewModel>,        
            IRectangularDesignViewModel
    {
        /// <summary>
        /// Used only in design mode. There the base gets an IScageFile from the service locator,
        /// and outside design mode the constructor throws.
        /// </summary>
        public RectangularDesignViewModel()
            : base(GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic ?
                  ServiceLocator.Current.GetInstance<IScageFile>() :
                  null)
        {
            if (!IsInDesignMode)
            {
                throw new Exception("Design constructor Only");
            }

            DesignLines = new ObservableCollection<IRectangularLineDesignViewModel>();

            DesignLinesViewSource = new System.Windows.Data.CollectionViewSource();
            DesignLinesViewSource.Source = DesignLines;
            // The view source shows the design lines sorted by Level in ascending order.
            DesignLinesViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(nameof(IRectangularLineDesignViewModel.Level),
                                                                                                 System.ComponentModel.ListSortDirection.Ascending));
            Title = "User personnalized title";
        }


        protected abstract IRectangularLineDesignViewModel CreateLineDesign(IRectangularDesignParameters fromParams);

        /// <summary>
        /// Unity builds run-time instances through this constructor.
        /// </summary>
        [InjectionConstructor]
        public RectangularDesignViewModel(IScageFile scageFile)
            : base(scageFile)
        {
        }

        public bool IsReadOnly { get; set; }
        public bool IsNotReadOnly { get { return !IsReadOnly; } }

        /// <summary>
        /// Clears the lines and rebuilds them from the calculator parameters, then selects the
        /// first line. With no parameters, a default line is added only when addNewLine is true;
        /// otherwise the list stays empty and no selection is made.
        /// </summary>
        public override void SetDatas(IScageFile scageFile, bool addNewLine)
        {
            SetDatas(scageFile);

            DesignLines.Clear();
            if (_calculator.DesignParameters.Count == 0)
            {
                if (addNewLine)
                {
                    AddLine();
                    SelectedLineDesignViewModel = DesignLines[0];
                }
            }
            else
            {
                foreach (var t in _calculator.DesignParameters)
                {
                    AddDesignLine(t);
                }
                SelectedLineDesignViewModel = DesignLines[0];
            }
        }

        protected override void RemoveLine(IRectangularLineDesignViewModel line)
        {
            // The line's index also locates its parameters in DesignParameters, which is valid
            // because both lists are kept in the same order. A line not in the list is ignored.
            var index = DesignLines.IndexOf(line);
            if (index == -1)
            {
                return;
            }
            DesignLines.Remove(line);
            _calculator.DesignParameters.RemoveAt(index);

            RaisePropertyChanged(nameof(DesignLines));

            Notify();
        }

        protected override void AddLine()
        {
            var sdr = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
            // New lines request crack opening only when the view model is not read-only.
            sdr.CrackOpeningInputParameters.CrackOpeningRequested = IsNotReadOnly;

            // The view model and the parameters are both appended at the end, which keeps the two
            // lists aligned.
            AddDesignLine(sdr);

            _calculator.DesignParameters.Add(sdr);

            Update();
        }

        private void AddDesignLine(IRectangularDesignParameters fromParams)
        {
            var line = CreateLineDesign(fromParams);
            // Messaging is connected before the line is added to the collection.
            line.ConnectMessaging();

            DesignLines.Add(line);
        }
    }
}
