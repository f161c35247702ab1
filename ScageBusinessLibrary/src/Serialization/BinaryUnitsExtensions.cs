using System.IO;
using UnitsNet;

namespace ScageBusinessLibrary.Serialization
{
    /// <summary>
    /// Writes UnitsNet quantities to the kernel binary stream and reads them back, each as one double in
    /// SI units (metres, square metres, pascals, newtons, newton metres, kilograms, radians), as the
    /// points of the interaction diagrams are.
    /// </summary>
    public static class BinaryUnitsExtensions
    {
        public static void Write(this BinaryWriter writer, Length value) => writer.Write(value.Meters);

        public static void Write(this BinaryWriter writer, Area value) => writer.Write(value.SquareMeters);

        public static void Write(this BinaryWriter writer, Pressure value) => writer.Write(value.Pascals);

        public static void Write(this BinaryWriter writer, Force value) => writer.Write(value.Newtons);

        public static void Write(this BinaryWriter writer, Torque value) => writer.Write(value.NewtonMeters);

        public static void Write(this BinaryWriter writer, Mass value) => writer.Write(value.Kilograms);

        public static void Write(this BinaryWriter writer, Angle value) => writer.Write(value.Radians);

        public static Length ReadLength(this BinaryReader reader) => Length.FromMeters(reader.ReadDouble());

        public static Area ReadArea(this BinaryReader reader) => Area.FromSquareMeters(reader.ReadDouble());

        public static Pressure ReadPressure(this BinaryReader reader) => Pressure.FromPascals(reader.ReadDouble());

        public static Force ReadForce(this BinaryReader reader) => Force.FromNewtons(reader.ReadDouble());

        public static Torque ReadTorque(this BinaryReader reader) => Torque.FromNewtonMeters(reader.ReadDouble());

        public static Mass ReadMass(this BinaryReader reader) => Mass.FromKilograms(reader.ReadDouble());

        public static Angle ReadAngle(this BinaryReader reader) => Angle.FromRadians(reader.ReadDouble());
    }
}
