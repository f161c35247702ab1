using System;
using System.Collections.Generic;
using System.Globalization;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Describes a concrete of a Eurocode 2 strength class (table 3.1). Naming the class sets Fck;
    /// the strains and the stress block factors follow from Fck.
    /// Default value is C25/30
    /// </summary>
    [Serializable]
    public class Concrete : IConcrete
    {
        /// <summary>
        /// The strength classes, as "C fck / fck,cube"
        /// </summary>
        public static List<string> ConcreteClassesNames { get; } = new List<string>
        {
            "C12/15", "C16/20", "C20/25", "C25/30", "C30/37", "C35/45", "C40/50", "C45/55", "C50/60",
            "C55/67", "C60/75", "C70/85", "C80/95", "C90/105"
        };

        private string _concreteName;

        public Concrete()
        {
            ConcreteName = "C25/30";
        }

        /// <summary>
        /// The strength class name. A known class name sets Fck (the number after C, in MPa); any
        /// other name leaves Fck unchanged.
        /// </summary>
        public string ConcreteName
        {
            get { return _concreteName; }
            set
            {
                _concreteName = value;
                if (value != null && ConcreteClassesNames.Contains(value))
                {
                    Fck = Pressure.FromMegapascals(double.Parse(value.Substring(1, value.IndexOf('/') - 1), CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The characteristic compressive strength at 28 days
        /// </summary>
        public Pressure Fck { get; set; }

        // Above 50 MPa the values below depend on Fck (Eurocode 2, 3.1.7); up to 50 MPa they are
        // constant. For example C60/75 gives EpsilonCu2 ≈ 2.88E-3 and Lambda = 0.775.
        private double FckAbove50 => Math.Max(0, Fck.Megapascals - 50);

        private double HighStrengthTerm => Math.Pow((90 - Math.Max(50, Fck.Megapascals)) / 100, 4);

        /// <summary>
        /// The strain at the peak stress of the parabola-rectangle diagram
        /// </summary>
        public double EpsilonC2 => Fck.Megapascals <= 50 ? 2.0E-3 : (2.0 + 0.085 * Math.Pow(FckAbove50, 0.53)) * 1E-3;

        /// <summary>
        /// The ultimate strain of the parabola-rectangle diagram
        /// </summary>
        public double EpsilonCu2 => Fck.Megapascals <= 50 ? 3.5E-3 : (2.6 + 35 * HighStrengthTerm) * 1E-3;

        /// <summary>
        /// The exponent of the parabola
        /// </summary>
        public double N => Fck.Megapascals <= 50 ? 2.0 : 1.4 + 23.4 * HighStrengthTerm;

        /// <summary>
        /// The effective strength factor of the rectangular stress block
        /// </summary>
        public double Eta => 1.0 - FckAbove50 / 200;

        /// <summary>
        /// The effective height factor of the rectangular stress block
        /// </summary>
        public double Lambda => 0.8 - FckAbove50 / 400;
    }
}
