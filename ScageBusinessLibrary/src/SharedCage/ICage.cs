/*
 * Declares a reinforcement cage as an object with mass that holds transversal zones, longitudinal
 * bars and concreting columns. The non-generic ICage gives heights, ratios and zone lookups
 * without type arguments. The generic ICage adds the typed element list, the current selection and
 * bar lookups by level or range.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface ICage : IMassObject
    {
        /// <summary>
        /// HasChanged has a setter, so any caller can mark the cage as modified or clear that mark.
        /// </summary>
        bool HasChanged { get; set; }

        Length GetHeight();

        Length GetZTop();

        Length GetAverageDiameter();

        double SteelConcreteRatio { get; }

        List<IConcretingColumn> ConcretingColumnItems { get; }

        void AddConcretingColumn(IConcretingColumn column);

        void RemoveConcretingColumn(IConcretingColumn column);

        void ComputeBarPositions();

        List<ITransversalZone> GetSortedTransversalZones();

        ITransversalZone GetTransversalZoneAt(Length atZ);

        Mass GetTransversalBarsMass();

        double GetCageTransversalMassRatio();

        Mass GetLongitudinalBarsMass();

        double GetCageLongitudinalMassRatio();

        List<Length> PersonnalizedLevels { get; }
    }

    /// <summary>
    /// TTransversalZone must be a reference type as well as an ITransversalZone, and TCageElement
    /// must be an element built on the same zone and bar types as the cage.
    /// </summary>
    public interface ICage<TCageElement, TTransversalZone, TLongitudinalBar> : ICage, IMassObject
        where TCageElement : ICageElement<TTransversalZone, TLongitudinalBar>
        where TTransversalZone : class, ITransversalZone
        where TLongitudinalBar : ILongitudinalBar
    {
        void AddCageElement(TCageElement element);

        void RemoveCageElement(TCageElement element);

        List<TCageElement> CageElementItems { get; }

        TCageElement CurrentElementSelected { get; set; }

        int IndexOfElement(TCageElement elementItem);

        List<Length> GetTransversalMaximums();

        List<Length> GetTransversalMinimums();

        List<TLongitudinalBar> GetLongitudinalBarAt(Length level);

        List<TLongitudinalBar> GetLongitudinalBarBetween(Length ztop, Length zbottom);
    }
}
