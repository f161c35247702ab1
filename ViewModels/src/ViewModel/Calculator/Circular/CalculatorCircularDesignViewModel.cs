/*
 * Manages the circular-section design lines of the reinforced concrete calculator. It keeps each
 * line view model in DesignLines at the same index as its parameter object in the calculator's
 * CircularDesignParameters list. SetDatas rebuilds the lines from that list. AddLine,
 * DuplicateLine and RemoveLine change both lists together, so their order must stay aligned. Each
 * line built by CreateLineDesign reports edits by sending a DataChangedCalculatorMessage through
 * the messenger, as Notify does.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;
using Unity;
using System.Windows.Input;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public class CalculatorCircularDesignViewModel: DesignViewModel<ICircularDesignParameters, ICircularLineDesignViewModel>, ICalculatorCircularDesignViewModel
    {
        /// <summary>
        /// Created on the first read of DuplicateLineCommand and reused after that.
        /// </summary>
        private ICommand _duplicateLineCommand;

        /// <summary>
        /// Fills two sample lines that share one parameter object and do nothing when changed. The
        /// calculator's parameter list is not touched, so these lines have no matching entries
        /// there.
        /// </summary>
        public CalculatorCircularDesignViewModel()
        {
            var designParam = ServiceLocator.Current.GetInstance<ICircularDesignParameters>();
            DesignLines.Add(new CircularLineDesignViewModel(DesignLines.Count + 1, _context, _calculator.CalculationParameters.CircularSectionGeometry, designParam, () => { }));
            DesignLines.Add(new CircularLineDesignViewModel(DesignLines.Count + 1, _context, _calculator.CalculationParameters.CircularSectionGeometry, designParam, () => { }));
        }


        [InjectionConstructor]
        public CalculatorCircularDesignViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        public ICommand DuplicateLineCommand
        {
            // The false argument makes RelayCommand keep only a weak reference to the target of
            // DuplicateLine.
            get { return _duplicateLineCommand ?? (_duplicateLineCommand = new RelayCommand<ICircularLineDesignViewModel>(DuplicateLine, false)); }
        }

        /// <summary>
        /// Every parameter list edited here belongs to the calculator held by the current context.
        /// </summary>
        protected override IReinforcedConcreteCalculator _calculator => _context.ReinforcedConcreteCalculator;

        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>() .Send(new DataChangedCalculatorMessage());
        }

        public override void SetDatas(IScageFile scageFile, bool addNewLine)
        {
            SetDatas(scageFile);

            // Lines are always rebuilt from scratch. With no stored parameters and addNewLine
            // false, the list stays empty and SelectedLineDesignViewModel keeps its previous
            // value.
            DesignLines.Clear();
            if (_calculator.CircularDesignParameters.Count == 0)
            {
                if (addNewLine)
                {
                    AddLine();
                    SelectedLineDesignViewModel = DesignLines[0];
                }
            }
            else
            {
                foreach (ICircularDesignParameters param in _calculator.CircularDesignParameters)
                {
                    // AddDesignLine only creates the view model. The parameter object is already
                    // in the calculator list, so adding it again would break the index pairing.
                    AddDesignLine(param);
                }
                SelectedLineDesignViewModel = DesignLines[0];
            }
           
        }

        protected void DuplicateLine(ICircularLineDesignViewModel line)
        {
            int oldIndex = DesignLines.IndexOf(line);
            // A line that is not in DesignLines is ignored.
            if (oldIndex == -1)
                return;

            // The copy goes right after the original in both lists. For example, duplicating the
            // line at index 0 inserts at index 1 with line number 2, which is oldIndex + 2 because
            // numbers start at 1.
            var designParameters = line.DesignParameters.Copy();

            var newLine = CreateLineDesign(designParameters, oldIndex + 2);
            newLine.ConnectMessaging();

            DesignLines.Insert(oldIndex + 1, newLine);
            _calculator.CircularDesignParameters.Insert(oldIndex + 1, designParameters);
            SelectedLineDesignViewModel = newLine;

            RaisePropertyChanged(() => DesignLines);
            RaisePropertyChanged(() => SelectedLineDesignViewModel);
            Update();
            Notify();
        }

        protected override void RemoveLine(ICircularLineDesignViewModel line)
        {
            int oldIndex = DesignLines.IndexOf(line);
            if (oldIndex == -1)
                return;

            DesignLines.Remove(line);
            // Removes the parameter at the index the view model had, so the two lists stay paired.
            _calculator.CircularDesignParameters.RemoveAt(oldIndex);
            RaisePropertyChanged(() => DesignLines);
            Notify();
        }

        protected override void AddLine()
        {
            var designParameters = ServiceLocator.Current.GetInstance<ICircularDesignParameters>();

            var newLine = AddDesignLine(designParameters);
            // Unlike AddDesignLine, this also appends the new parameters to the calculator list.
            _calculator.CircularDesignParameters.Add(designParameters);
            SelectedLineDesignViewModel = newLine;
            Update();
        }

        private ICircularLineDesignViewModel AddDesignLine(ICircularDesignParameters fromParams)
        {
            // Line numbers start at 1, so with three existing lines the new one is numbered 4.
            var newLine = CreateLineDesign(fromParams, DesignLines.Count + 1);
            newLine.ConnectMessaging();
            DesignLines.Add(newLine);
            return newLine;
        }


        protected ICircularLineDesignViewModel CreateLineDesign(ICircularDesignParameters fromParams, int index)
        {
            return new CircularLineDesignViewModel(index, _context, _calculator.CalculationParameters.CircularSectionGeometry, fromParams, () =>
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedCalculatorMessage());
            })
            {
                // New lines share this view model's UndoRootValue.
                UndoRootValue = UndoRootValue
            };

        }

        public override void Refresh()
        {
            base.Refresh();
            // The null check covers an empty list with no selection.
            SelectedLineDesignViewModel?.Refresh();
            RaisePropertyChanged(() => SelectedLineDesignViewModel);
        }
    }
}
