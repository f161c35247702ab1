/*
 * Declares a cage element, a numbered part of a cage bounded by Ztop and Zbottom that has mass and
 * knows its parent cage. The generic form adds typed transversal zones and longitudinal bars, with
 * add and remove methods and a current selection for each.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface ICageElement : IMassObject, ICageChild
    {
        int Number { get; set; }

        Length Ztop { get; set; }

        Length Zbottom { get; set; }

        Length GetUpperLevel();

        Length GetLowerLevel();

        Length GetTransversalZoneHeight(ITransversalZone transversalZone);
    }

    /// <summary>
    /// ICageElement already implies IMassObject and ICageChild, so listing them again in the base
    /// list changes nothing.
    /// </summary>
    public interface ICageElement<TTransversalZone, TLongitudinalBar> : ICageElement, IMassObject, ICageChild
        where TTransversalZone : ITransversalZone
        where TLongitudinalBar : ILongitudinalBar
    {
        TTransversalZone CurrentTransversalZoneSelected { get; set; }

        System.Collections.Generic.List<TTransversalZone> GetTransversalZoneItems();

        System.Collections.Generic.List<TTransversalZone> GetTransversalZoneItemsNotOrdered();

        void AddTransversalZone(TTransversalZone transversalZone);

        void RemoveTransversalZone(TTransversalZone transversalZone);

        Length GetTransversalMaximumLevel();

        Length GetTransversalMinimumLevel();

        System.Collections.Generic.List<TLongitudinalBar> GetLongitudinalBarItems();

        void AddLongitudinalBar(TLongitudinalBar longitudinalBar, bool setDimensions);

        void RemoveLongitudinalBar(TLongitudinalBar longitudinalBar);

        TLongitudinalBar CurrentLongitudinalBarSelected { get; set; }
    }
}
