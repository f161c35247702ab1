/*
 * Sums every steel bar object of a cage into one BarSynthesis per bar type name. The base
 * constructor walks the cage elements and calls the subclass's HandleElement for each one, during
 * base construction and before any subclass constructor body runs. The subclass passes each bar
 * object, with a repeat count, to HandleSteelBarObject, which adds to the entry keyed by that name
 * or creates it.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace ViewModels.ViewModel.Listing
{
    public abstract class BarTotalSynthesis<TCage, TElement, TLong, TTrans>:IBarTotalSynthesis
        where TCage : ICage<TElement, TTrans, TLong>
        where TElement : ICageElement<TTrans, TLong>
        where TLong : ILongitudinalBar
        where TTrans : class, ITransversalZone
    {
        private readonly Dictionary<string, IBarSynthesis> _barsynthesis;
        private readonly EnumUnitSystem _unitSystem;

        public BarTotalSynthesis(TCage cage, EnumUnitSystem unitSystem)
        {
            _unitSystem = unitSystem;
            _barsynthesis = new Dictionary<string, IBarSynthesis>();
            cage.CageElementItems.ForEach(HandleElement);
        }

        protected abstract void HandleElement(TElement obj);
        

        /// <summary>
        /// Bars that share a type name merge. For example, a later bar of that type needing 2 m
        /// with multiplier 3 adds 6 m to the existing total. LinearMass is taken only from the
        /// first bar seen with that name.
        /// </summary>
        protected void HandleSteelBarObject(ISteelBarObject obj, int multiplier)
        {
            if (_barsynthesis.ContainsKey(obj.BarType.Name))
            {
                _barsynthesis[obj.BarType.Name].TotalLength += obj.GetTotalNeededBarLength() * multiplier;
                _barsynthesis[obj.BarType.Name].TotalMass += obj.GetMass() * multiplier;
            }
            else
            {
                _barsynthesis.Add(obj.BarType.Name, new BarSynthesis(_unitSystem)
                {
                    Name = obj.BarType.Name,
                    LinearMass = obj.BarType.LinearMass,
                    TotalMass = obj.GetMass() * multiplier,
                    TotalLength = obj.GetTotalNeededBarLength() * multiplier
                });
            }
        }

        /// <summary>
        /// Builds a new list from the dictionary values on each read, so callers get a snapshot in
        /// dictionary enumeration order.
        /// </summary>
        public List<IBarSynthesis> BarSynthesis { get { return _barsynthesis.Values.ToList(); } }
    }
}
