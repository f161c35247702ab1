/*
 * A concrete grade with a settable name and Fck, plus read-only EpsilonCu2, EpsilonC2, N, Eta and
 * Lambda that implementations supply.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface IConcrete
    {
        String ConcreteName { get; set; }

        Pressure Fck { get; set; }

        double EpsilonCu2
        {
            get;
        }

        double EpsilonC2
        {
            get;
        }

        double N
        {
            get;
        }

        double Eta
        {
            get;
        }

        double Lambda
        {
            get;
        }
    }
}
