/*
 * Keeps a card's list of partial-factor rows and registers list changes with MonitoredUndo.
 * Subclasses supply the dictionary of factor sets per situation and the factory that builds a row.
 * SetDatas and Update rebuild the rows from that dictionary. The constructor that takes a file
 * instead seeds four rows, two SLS and two ULS, from default values. The collection handler is
 * detached during a rebuild, so the clear-and-refill is not recorded as undoable edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using CommonServiceLocator;

using MonitoredUndo;

using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;

using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Cards
{
    public abstract class PartialFactorViewModel : CardViewModel, IPartialFactorViewModel
    {
        protected abstract IDictionary<Enum, IPartialFactorSet> _partialFactorsDict { get; }
        protected abstract IPartialFactorLineViewModel CreateLine(Enum indentifier, IPartialFactorSet partialFactors);
        private IProjectInfos _projectInfos => _context.ProjectInfos;

        public bool IsValid
        {
            get
            {
                // Checks all three factors of every row, including those a row hides. An empty
                // list counts as valid.
                bool ret = true;
                foreach (var item in PartialFactors)
                {
                    if (!item.GammaC.IsValid || !item.GammaS.IsValid || !item.AlphaE.IsValid)
                    {
                        ret = false;
                    }
                }
                return ret;
            }
        }

        public ObservableCollection<IPartialFactorLineViewModel> PartialFactors { get; }
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            RefreshPartialFactors();
        }

        public override void Update()
        {
            base.Update();
            RefreshPartialFactors();
        }

        private void RefreshPartialFactors()
        {
            // Without detaching, each Clear and Add here would be forwarded to the undo system as
            // a user change.
            PartialFactors.CollectionChanged -= OnPartialFactorsChanged;
            PartialFactors.Clear();
            foreach (var item in _partialFactorsDict)
            {
                PartialFactors.Add(CreateLine(item.Key, item.Value));
            }

            PartialFactors.CollectionChanged += OnPartialFactorsChanged;
        }

        public IPartialFactorSet GetFactors(Enum forEnum)
        {
            // A situation missing from the dictionary throws KeyNotFoundException.
            return _partialFactorsDict[forEnum];
        }

        /// <summary>
        /// Starts with an empty, unsubscribed list; the handler is attached by the first SetDatas
        /// or Update.
        /// </summary>
        public PartialFactorViewModel() : base(null)
        {
            PartialFactors = new ObservableCollection<IPartialFactorLineViewModel>();
        }

        public PartialFactorViewModel(IScageFile scageFile):base(scageFile)
        {
            PartialFactors = new ObservableCollection<IPartialFactorLineViewModel>();

            AddPartialFactorFor(EnumSlsSituation.Frequent);
            AddPartialFactorFor(EnumSlsSituation.Permanent);
            AddPartialFactorFor(EnumUlsSituation.Transient);
            AddPartialFactorFor(EnumUlsSituation.Accidental);

            // Subscribing only after seeding keeps the four default rows out of the undo history.
            PartialFactors.CollectionChanged += OnPartialFactorsChanged;
        }

        private void AddPartialFactorFor(Enum value)
        {
            PartialFactors.Add(CreateLine(value, PartialFactorsDefaultValuesProvider.GetPairFor(value)));
        }


        private void OnPartialFactorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Records the collection change as an undoable change of the PartialFactors property,
            // with the given text as its description.
            DefaultChangeFactory.Current.OnCollectionChanged(this, nameof(PartialFactors), PartialFactors, e, "PartialFactors CHANGED");
        }
    }
}
