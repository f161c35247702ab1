/*
 * Generic base for design cards that hold a list of line view models, keep one line selected with
 * undo, and show unit labels for the project's unit system. Lines live in DesignLines and are
 * shown through a CollectionViewSource sorted by Level, highest first. A ReorderCollectionMessage
 * re-applies that sort. Update and Refresh cascade to each line, and Refresh also re-raises every
 * unit label so the labels follow a change of unit system. Subclasses supply the calculator, line
 * adding and removing, Notify and SetDatas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SydeNo.ModelUtils;
using Providers;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Shared
{
    public abstract class DesignViewModel<TDesignParameters, TLineDesignViewModel> : CardViewModel, IDesignViewModel<TDesignParameters, TLineDesignViewModel>
        where TDesignParameters : IDesignParameters
        where TLineDesignViewModel : ILineDesignViewModel<TDesignParameters>
    {
        public ObservableCollection<TLineDesignViewModel> DesignLines { get; protected set; }

        private TLineDesignViewModel _selectedLineDesignViewModel;


        public TLineDesignViewModel SelectedLineDesignViewModel
        {
            get => _selectedLineDesignViewModel;
            set
            {
                // Casting to object compares references, because the generic type carries no
                // equality operator. Assigning the same instance again therefore neither stacks an
                // undo entry nor sends a selection message.
                if ((object)value == (object)_selectedLineDesignViewModel)
                {
                    return;
                }

                // StackUndo receives the new value and the current one, and its return value is
                // what gets stored.
                _selectedLineDesignViewModel = StackUndo(value, SelectedLineDesignViewModel);
                RaisePropertyChanged();
                // Update graph and column design
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new SelectionChangedMessage());
            }
        }


        public CollectionViewSource DesignLinesViewSource { get; set; }
        public string Title { get; set; }


        /// <summary>
        /// Each label is rebuilt on every read from the current unit system, with the formatter's
        /// unit wrapped in square brackets.
        /// </summary>
        public string ForceUnit => "[" + KiloNewtonForceDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string TorqueUnit => "[" + TorqueDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string LengthUnit => "[" + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string MiliLengthUnit =>
            "[" + MilimeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string AreaUnit => "[" + SquareCentimeterAreaDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string PressureUnit => "[" + PressureDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        /// <summary>
        /// The area unit and the metre unit are joined with a slash inside one pair of brackets.
        /// </summary>
        public string AreaUnitPerMeter => "["+SquareCentimeterAreaDataFormater.GetUnit(_projectInfos.UnitSystem) + "/" + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        public string CentimeterLengthUnit =>
            "[" + CentimeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";

        /// <summary>
        /// Each read returns a new collection copied from the private static list, so changes to
        /// the returned collection never reach that list.
        /// </summary>
        public static ObservableCollection<EnumUlsSituation> UlsSituations =>
            new ObservableCollection<EnumUlsSituation>(ScageUlsSituations);

        public static ObservableCollection<EnumSlsSituation> SlsSituations =>
            new ObservableCollection<EnumSlsSituation>(ScageSlsSituations);

        private ICommand _addLineCommand;
        protected abstract IReinforcedConcreteCalculator _calculator { get; }
        protected IProjectInfos _projectInfos => _context.ProjectInfos;

        public ICommand AddLineCommand
        {
            get
            {
                return _addLineCommand ?? (_addLineCommand = new RelayCommand(() => AddLine()));
            }
        }

        /// <summary>
        /// The only situations offered are Transient and Accidental for ULS, and Permanent and
        /// Frequent for SLS.
        /// </summary>
        private static readonly List<EnumUlsSituation> ScageUlsSituations = new List<EnumUlsSituation>
        {
            EnumUlsSituation.Transient,
            EnumUlsSituation.Accidental,
        };

        private static readonly List<EnumSlsSituation> ScageSlsSituations = new List<EnumSlsSituation>
        {
            EnumSlsSituation.Permanent,
            EnumSlsSituation.Frequent,
        };

        private ICommand _removeLineCommand;

        protected abstract void AddLine();

        protected abstract void RemoveLine(TLineDesignViewModel line);

        public ICommand RemoveLineCommand
        {
            get
            {
                // The command passes its parameter, the line to remove, straight to RemoveLine.
                return _removeLineCommand ?? (_removeLineCommand = new RelayCommand<TLineDesignViewModel>(RemoveLine));
            }
        }

        /// <summary>
        /// This constructor serves only the designer. In design mode it takes the file from the
        /// service locator; at run time it throws.
        /// </summary>
        public DesignViewModel() : base(IsInDesignModeStatic ? CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            if (!IsInDesignMode)
            {
                throw new Exception("Design constructor Only");
            }
        }

        public DesignViewModel(IScageFile scageFile) : base(scageFile)
        {
            DesignLines = new ObservableCollection<TLineDesignViewModel>();
            DesignLinesViewSource = new CollectionViewSource
            {
                Source = DesignLines,
            };
            // The sort property "Level" is resolved by name on each line at run time. Higher
            // levels come first.
            DesignLinesViewSource.SortDescriptions.Add(new SortDescription("Level", ListSortDirection.Descending));

            // The handler is registered against this instance, so a reorder message re-sorts the
            // view without rebuilding the collection.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Register<ReorderCollectionMessage>(this, OnReorderMessage);
        }

        private void OnReorderMessage(ReorderCollectionMessage obj)
        {
            // The view does not re-sort when a line's Level changes, so the view is refreshed
            // explicitly here.
            DesignLinesViewSource.View.Refresh();
        }

        public override void Update()
        {
            base.Update();

            foreach (var designLine in DesignLines)
            {
                designLine.Update();
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // The collection is raised before the lines refresh themselves, then the unit labels
            // are raised.
            RaisePropertyChanged(nameof(DesignLines));

            foreach (var designLine in DesignLines)
            {
                designLine.Refresh();
            }

            RaisePropertyChanged(nameof(ForceUnit));
            RaisePropertyChanged(nameof(TorqueUnit));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(MiliLengthUnit));
            RaisePropertyChanged(nameof(AreaUnit));
            RaisePropertyChanged(nameof(PressureUnit));
            RaisePropertyChanged(nameof(AreaUnitPerMeter));
            RaisePropertyChanged(nameof(CentimeterLengthUnit));
        }

        public abstract void Notify();

        public abstract void SetDatas(IScageFile scageFile, bool addNewLine);
    }
}
