/*
 * Design parameters for a circular section: name, SLS stress, PhiEq, distance to the wall, WkMax,
 * the load list, and the longitudinal bar and transversal zone used. InsertLoad takes an index and
 * a load, and Copy returns another ICircularDesignParameters.
 */
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface ICircularDesignParameters : IDesignParameters
    {
        String Name { get; set; }

        Pressure SlsSigma { get; set; }

        Length PhiEq { get; set; }

        Length MinimalDistanceWithWall { get; set; }

        Length WkMax { get; set; }

        List<ICircularLoadsSection> Loads { get; set; }

        void InsertLoad(int index, ICircularLoadsSection load);

        ICircularLongitudinalBar LongitudinalBar { get; set; }

        ICircularTransversalZone TransversalZone { get; set; }

        ICircularDesignParameters Copy();
    }
}
