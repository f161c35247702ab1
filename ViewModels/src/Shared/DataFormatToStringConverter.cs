/*
 * Maps a data format and unit system to the unit label shown beside a value. Most formats ask the
 * matching formatter in Providers.DataFormater for its unit in the given system. The angle and
 * ratio formats return fixed text that does not depend on the unit system.
 */
using System;
using SydeNo.ModelUtils;
using Providers.DataFormater;

namespace ViewModels.Shared
{
    public class DataFormatToStringConverter
    {
        public static string Convert(EnumDataFormat dataFormat, EnumUnitSystem unitSystem)
        {
            var unitLabel = string.Empty;
            switch (dataFormat)
            {
                case EnumDataFormat.MegaPascalPressure:
                    unitLabel = PressureDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.MeterLength:
                    unitLabel = MeterLengthDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.CentimeterLength:
                    unitLabel = CentimeterLengthDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.MilimeterLength:
                    unitLabel = MilimeterLengthDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.MegaNewtonForce:
                    unitLabel = MegaNewtonForceDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.KiloNewtonForce:
                    unitLabel = KiloNewtonForceDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.SquareMeterArea:
                    unitLabel = SquareMeterAreaDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.SquareCentimeterArea:
                    unitLabel = SquareCentimeterAreaDataFormater.GetUnit(unitSystem);
                    break;

                // The label is built from two formatter units joined by a slash: with an area
                // label A and a length label L, the result is "A/L".
                case EnumDataFormat.SquareCentimeterAreaPerMeter:
                    unitLabel = SquareCentimeterAreaDataFormater.GetUnit(unitSystem) + "/" + MeterLengthDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.MegaNewtonTorque:
                    unitLabel = MegaNewtonTorqueDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.KiloNewtonMeterTorque:
                    unitLabel = KiloNewtonTorqueDataFormater.GetUnit(unitSystem);
                    break;

                case EnumDataFormat.RatioSafety:
                    unitLabel = "%";
                    break;

                case EnumDataFormat.Percent:
                    unitLabel = "";
                    break;

                case EnumDataFormat.DegreeAngle:
                    unitLabel = "°";
                    break;

                // Any format not listed here, including values added to the enum later, throws
                // instead of returning an empty label, so each new format needs its own case.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return unitLabel;
        }
    }
}
