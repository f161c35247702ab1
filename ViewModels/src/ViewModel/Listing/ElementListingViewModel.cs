/*
 * Base class for the listing view model of one cage element. It keeps the element and the unit
 * system, and starts with an empty Lines list for derived classes to fill. Counter<T> pairs an
 * item with a tally that starts at 1, which lets repeated items be grouped into a single line.
 */
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Listing
{
    public abstract class ElementListingViewModel<TElement, TLong, TTrans> : IElementListingViewModel where TElement : ICageElement<TTrans, TLong> where TLong : ILongitudinalBar where TTrans : ITransversalZone
    {
        public abstract string ListingTitle { get; }
        protected readonly TElement _element;
        protected EnumUnitSystem _unitSystem;

        public ElementListingViewModel(TElement element, EnumUnitSystem unitSystem)
        {
            _element = element;
            _unitSystem = unitSystem;
            Lines = new List<IElementListingLine>();
        }

        public List<IElementListingLine> Lines { get; }

        protected class Counter<T>
        {
            public Counter(T item)
            {
                Item = item;
                Count = 1;
            }
            /// <summary>
            /// The tally starts at 1 because the constructor already counts the item it receives.
            /// </summary>
            internal int Count { get; set; }
            internal T Item { get; }
        }
    }
}
