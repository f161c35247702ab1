/*
 * Turns figures read from one cage into display strings for a synthesis view. Each property
 * formats its value in the unit system read from the project infos at the moment of access, so
 * nothing is cached. The steel-to-concrete ratio is scaled by a conversion factor built from the
 * same formatters as its unit label.
 */
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using System;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace ViewModels.ViewModel.Listing
{
    public class CageSynthesis : ICageSynthesis
    {
        private ICage _cage;
        private IProjectInfos _infos;
        private IScageProject _project;

        public CageSynthesis(IScageProject project, ICage cage, IProjectInfos infos)
        {
            _cage = cage;
            _project = project;
            _infos = infos;
        }

        public string AverageDiameter
        {
            get
            {
                return DataFormater.Formater(_cage.GetAverageDiameter(), EnumDataFormat.CentimeterLength).Get(_infos.UnitSystem);
            }
        }

        public string TotalMass
        {
            get
            {
                return DataFormater.Formater(_cage.GetMass(), EnumDataFormat.KilogramMass).Get(_infos.UnitSystem);
            }
        }

        public string LengthUnit
        {
            get
            {
                // The formatter may return null for a unit, and this becomes an empty string.
                return MeterLengthDataFormater.GetUnit(_infos.UnitSystem) ?? "";
            }
        }
        public string MillimeterLengthUnit
        {
            get
            {
                return MilimeterLengthDataFormater.GetUnit(_infos.UnitSystem) ?? "";
            }
        }

        public string MassUnit
        {
            get
            {
                return KilogramMassDataFormater.GetUnit(_infos.UnitSystem) ?? "";
            }
        }

        public string TransversalMassPercentage
        {
            get
            {
                // Rounded to two decimals and printed with the current culture's number format.
                return Math.Round(_cage.GetCageTransversalMassRatio(), 2).ToString();
            }
        }

        public string LongitudinalMassPercentage
        {
            get
            {
                return Math.Round(_cage.GetCageLongitudinalMassRatio(), 2).ToString();
            }
        }

        /// <summary>
        /// Converts the ratio into the target system's mass per cubed length: the formatted value
        /// of 1 kg divided by the cube of the formatted value of 1 m. If the formatter gave 1 for
        /// the kilogram and 2 for the metre, the factor would be 1/8.
        /// </summary>
        private double _unitConversionRatio
        {
            get
            {
                return DataFormater.Formater(Mass.FromKilograms(1), EnumDataFormat.KilogramMass).GetDouble(_infos.UnitSystem) / Math.Pow(DataFormater.Formater(Length.FromMeters(1), EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem), 3);
            }
        }

        public double _steelConcreteRatio
        {
            get
            {
                // Without a cage, the ratio is 0 rather than a dereference of null.
                if (_cage == null)
                {
                    return 0;
                }
                else
                {
                    // Rounded to one decimal after unit conversion.
                    return Math.Round(_cage.SteelConcreteRatio * _unitConversionRatio, 1);
                }
            }
        }

        public string SteelConcreteRatio
        {
            get
            {
                return string.Format("{0}", _steelConcreteRatio);
            }
        }

        public string SteelConcreteRatioUnit
        {
            get
            {
                // Built as mass unit over the cubed length unit, which matches the conversion in
                // _unitConversionRatio.
                return MassUnit + "/" + LengthUnit + "³";
            }
        }
    }
}
