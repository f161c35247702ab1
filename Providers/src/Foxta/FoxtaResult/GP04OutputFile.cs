/*
 * Reads binary pile results made of fixed 104-byte records and returns the records for one pile
 * and one load step as circular load sections. The caller's fileInfos lists the blocks in file
 * order as (pile, load step, count) tuples. A block holds count × 3 records. ReadFile skips whole
 * blocks until it reaches the requested pair, then reads that block. The Get/Set delegate pairs
 * decide which section property each force and moment is written to and compared through. A record
 * that repeats the previous kept record exactly is dropped.
 */
using Providers.Foxta.OutputResult;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using System.IO;

namespace Providers.Foxta.FoxtaResult
{
    public class GP04OutputFile : ExchangeFile
    {
        public GP04OutputFile() : base("sci")
        {

        }

        public Action<ICircularLoadsSection, UnitsNet.Force> SetAxial { get; set; }

        public   Func<ICircularLoadsSection, UnitsNet.Force> GetAxial { get; set; }

   

        public Action<ICircularLoadsSection, UnitsNet.Force> SetShearX { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Force> GetShearX { get; set; }

    

        public Action<ICircularLoadsSection, UnitsNet.Force> SetShearY { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Force> GetShearY { get; set; }

       
        public Action<ICircularLoadsSection, UnitsNet.Torque> SetMomentX { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Torque> GetMomentX { get; set; }



        public Action<ICircularLoadsSection, UnitsNet.Torque> SetMomentY { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Torque> GetMomentY { get; set; }

        /// <summary>
        /// The reader must be positioned at the first block described by fileInfos, because
        /// skipping is done by byte count from there.
        /// </summary>
        public List<ICircularLoadsSection> ReadFile(BinaryReader reader, int pileNumber, int loadumber, List<Tuple<int, int, int>> fileInfos)
        {
            var circularLoadsSections = new List<ICircularLoadsSection>();

            var j = 0;
            for (;j < fileInfos.Count; j++)
            {
                var tuple = fileInfos[j];
                if (tuple.Item1 ==pileNumber && tuple.Item2 == loadumber)
                {
                    break;
                }
                // Skips a whole non-matching block. For example, a count of 10 gives 10 × 3 × 104
                // = 3120 bytes.
                reader.ReadBytes(BINARY_LINE_SIZE * tuple.Item3 * 3);
            }

            // i advances only for records whose step and pile match, so any non-matching record is
            // read and discarded without counting toward the count × 3 target.
            for (int i = 0; i < fileInfos[j].Item3 * 3;)
            {
                // The record layout is: step, spare, pile, spare as Int16, then level, shear X,
                // moment X, shear Y, moment Y and axial as doubles, then six unused doubles.
                // Reading the spares keeps the stream aligned on record boundaries.
                var etape = reader.ReadInt16();
                var spare1 = reader.ReadInt16();
                var pieu = reader.ReadInt16();
                var spare2 = reader.ReadInt16();
                // The level is read in meters, forces in kilonewtons and moments in
                // kilonewton-meters.
                var z = UnitsNet.Length.FromMeters( reader.ReadDouble());
                var vx = UnitsNet.Force.FromKilonewtons(reader.ReadDouble());
                var mx = UnitsNet.Torque.FromKilonewtonMeters(reader.ReadDouble());
                var vy = UnitsNet.Force.FromKilonewtons(reader.ReadDouble());
                var my = UnitsNet.Torque.FromKilonewtonMeters(reader.ReadDouble());
                var n = UnitsNet.Force.FromKilonewtons(reader.ReadDouble());
                
                var spare3 = reader.ReadDouble();
                var spare4 = reader.ReadDouble();
                var spare5 = reader.ReadDouble();
                var spare6 = reader.ReadDouble();
                var spare7 = reader.ReadDouble();
                var spare8 = reader.ReadDouble();
                if (etape == loadumber && pieu == pileNumber)
                {
                    var prevLoad = circularLoadsSections.Count > 0 ? circularLoadsSections[circularLoadsSections.Count - 1] : null;
                    // GetLine takes moments before shears, while the file stores shear and moment
                    // interleaved per axis, so the argument order here does not follow the record
                    // order.
                    var line = GetLine(
                            z, mx, my, vx, vy, n, i, prevLoad);
                    if (line != null)
                        circularLoadsSections.Add(line);
                    i++;
                }
            }

            return circularLoadsSections;
        }

        private ICircularLoadsSection GetLine(UnitsNet.Length level, UnitsNet.Torque momentX, UnitsNet.Torque momentY,UnitsNet.Force shearX, UnitsNet.Force shearY, UnitsNet.Force axial, int lineIndex, ICircularLoadsSection prevLoad)
        {
            // Both torsors go through FillWith(0) before the setters write the chosen components,
            // so any component without a setter keeps that initial value.
            var result = new CircularLoadsSection();
            result.SlsTorsor.FillWith(0);
            result.UlsTorsor.FillWith(0);
            // Number comes from the record index, which also counts dropped duplicates. If records
            // 0 and 1 are identical, only Number 1 is kept and the next distinct record gets
            // Number 3.
            result.Number = lineIndex + 1;

            if (prevLoad != null)
            {
                // The comparison uses exact Equals on the level and all five components through
                // the getters, so every getter must be set once a previous section exists.
                if (prevLoad.Level.Equals(level) && GetMomentX(prevLoad).Equals(momentX) && GetMomentY(prevLoad).Equals(momentY) && GetShearX(prevLoad).Equals(shearX) && GetShearY(prevLoad).Equals(shearY) && GetAxial(prevLoad).Equals(axial))
                {
                    return null;
                }
            }

            result.Level = level;

            // A null setter leaves that component at its initial value.
            if (SetMomentX != null)
                SetMomentX(result, momentX);

            if (SetShearX != null)
                SetShearX(result, shearX);

            if (SetMomentY != null)
                SetMomentY(result, momentY);

            if (SetShearY != null)
                SetShearY(result, shearY);

            if (SetAxial != null)
                SetAxial(result, axial);


            return result;
        }

        /// <summary>
        /// 2 × 4 + 12 × 8 = 104 bytes, which matches the four Int16 fields (8 bytes) and twelve
        /// doubles (96 bytes) read for each record.
        /// </summary>
        static int BINARY_LINE_SIZE = 2* 4 + 12 * 8;
    }
}
