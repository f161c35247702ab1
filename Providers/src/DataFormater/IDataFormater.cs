using SydeNo.ModelUtils;

namespace Providers.DataFormater
{
	/// <summary>
	/// Each member picks both a physical quantity and the unit it is shown in, so related entries
	/// such as MeterLength and MilimeterLength hold the same kind of value at different scales.
	/// </summary>
	public enum EnumDataFormat : int
	{
		// Force
		MegaNewtonForce,

		// Pressure
		MegaPascalPressure,

		// Length
		MeterLength,
		MilimeterLength,

        // Area
        SquareMeterArea,
		SquareCentimeterArea,

		// Area par longueur
		SquareCentimeterAreaPerMeter,

		MegaNewtonTorque,
        KiloNewtonForce,
        KiloNewtonMeterTorque,

        KilogramMass,
        /// <summary>
        /// Same mass as KilogramMass, shown to three decimals.
        /// </summary>
        KilogramMass3Digit,
        
        //Proportion
        Percent,

        /// <summary>
        /// Length in millimetres, shown to two decimals.
        /// </summary>
        D2MilimeterLength,
        CentimeterLength,

        // Angle
        DegreeAngle,

        // no unit
        NoUnit,

        /// <summary>
        /// A ratio shown with a "%" label (unit label only, no formatter).
        /// </summary>
        RatioSafety,
    }

	public interface IDataFormater<T>
	{
		T Value { get; set; }
		// Pour afficher la donnée
		string Get(EnumUnitSystem infos, string format="");

        double GetDouble(EnumUnitSystem infos);

		/// <summary>
		/// Parses text in the given unit system back into a value; the string is expected in the
		/// same units Get shows for that system.
		/// </summary>
		T FromString(string newValue, EnumUnitSystem infos);

        /// <summary>
        /// True when the held value is not a number, so callers can show or skip it instead of
        /// formatting NaN.
        /// </summary>
        bool IsNan { get; }
    }
}
