/*
 * Parses tab-separated pile results into circular load sections that each hold a level, one moment
 * and one shear. There are two layouts. With MultiplieHeadLoadsIndex at -1, a pile-count line and
 * two further header lines come before (piles − 1) × 3 data lines. Otherwise a piles-and-heads
 * line comes before heads + 2 blocks of (piles − 1) × 3 data lines, and only the block at that
 * index is kept. A malformed header gives null, and a block that ends early gives an empty list.
 * The Get/Set delegates decide which section property receives the moment and the shear.
 */
using Providers.Foxta.OutputResult;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Providers.Foxta.FoxtaResult
{
    public class SciPiecoefOutputFile : ExchangeFile
    {
        /// <summary>
        /// -1 selects the single-block layout. Any value of 0 or more picks the zero-based block to
        /// keep in the multi-block layout.
        /// </summary>
        public int MultiplieHeadLoadsIndex { get; set; } = -1;

        public SciPiecoefOutputFile() : base("sci")
        {

        }

        public Action<ICircularLoadsSection, UnitsNet.Torque> SetMoment { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Torque> GetMoment { get; set; }

        public Action<ICircularLoadsSection, UnitsNet.Force> SetShear { get; set; }

        public Func<ICircularLoadsSection, UnitsNet.Force> GetShear { get; set; }

        public List<ICircularLoadsSection> ReadFile(StreamReader sr)
        {
            var circularLoadsSections = new List<ICircularLoadsSection>();
         

            if (MultiplieHeadLoadsIndex > -1)
            {
                var line = sr.ReadLine();
                var regex = OPTIONAL_TAB + MIXED + TAB + MIXED + OPTIONAL_TAB; ;
                
                if ( !Regex.IsMatch(line, regex))
                {
                    return null;
                }

                // The trimmed line is split on the tab pattern: part 0 is the pile count and part
                // 1 the head count. Either one must parse as an integer.
                var parts = Regex.Split(line.Trim(), TAB);

                var multiplePiles = int.Parse(parts[0], CultureInfo.InvariantCulture);
                var multipleHeads = int.Parse(parts[1], CultureInfo.InvariantCulture);

                // This is the number of data lines expected per block. For example, 5 piles give
                // (5 − 1) × 3 = 12.
                var count = (multiplePiles - 1) * 3;
                // Data lines in this layout have seven fields, and only columns 0, 2 and 3 are
                // read from them.
                regex = OPTIONAL_TAB + MIXED + TAB + MIXED + TAB + MIXED+ TAB + MIXED + TAB + MIXED + TAB + MIXED+ TAB + MIXED + OPTIONAL_TAB; ;


                // Blocks are counted from 0 to heads + 1. With 2 heads, 4 blocks are scanned.
                for (int j = 0; j < multipleHeads +2; j++)
                {
                    var i = 0;
                    // Lines that do not match the data pattern are skipped without counting, so
                    // the loop stops either after count matching lines or at the end of the
                    // stream.
                    while (i < count && !sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (Regex.IsMatch(line, regex))
                        {
                            // Blocks other than the selected one are still read so that the stream
                            // moves on to the next block.
                            if (j == MultiplieHeadLoadsIndex )
                            {
                                parts = Regex.Split(line.Trim(), TAB);
                                var prevLoad = circularLoadsSections.Count > 0 ? circularLoadsSections[circularLoadsSections.Count - 1] : null;
                                var line1 = GetTransversalBehaviorSideLoadingResultLine(parts, i, prevLoad);
                                if (line1 != null)
                                    circularLoadsSections.Add(line1);
                            }
                            i++;
                        }
                    }

                    // Any short block clears the list, including one after the selected block. If
                    // block 0 is selected and complete but block 3 ends early, the result is
                    // empty.
                    if (i != count)
                    {
                        circularLoadsSections.Clear();
                    }
                }
                
           


            }
            else
            {
                var line = sr.ReadLine();
                // In this layout the first line must hold a single field, the pile count.
                var regex = OPTIONAL_TAB + MIXED + OPTIONAL_TAB;
              
                if (!Regex.IsMatch(line, regex))
                {
                    return null;
                }

                var parts = Regex.Split(line.Trim(), TAB);

                var multiplePiles = int.Parse(parts[0], CultureInfo.InvariantCulture);

                // The second and third header lines are checked only for their shape, six and four
                // fields, and their values are not used.
                regex = OPTIONAL_TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + OPTIONAL_TAB; ;
                line = sr.ReadLine();
                if (!Regex.IsMatch(line, regex))
                {
                    return null;
                }

                regex = OPTIONAL_TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + OPTIONAL_TAB; ;
                line = sr.ReadLine();

                if (!Regex.IsMatch(line, regex))
                {
                    return null;
                }

                var count = (multiplePiles - 1) * 3;
                // Data lines here have six fields, one fewer than in the multi-block layout, but
                // the same columns are read.
                regex = OPTIONAL_TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + OPTIONAL_TAB; ;

                var i = 0;
                while (i < count && !sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    if (Regex.IsMatch(line, regex))
                    {
                        parts = Regex.Split(line.Trim(), TAB);
                        var prevLoad = circularLoadsSections.Count > 0 ? circularLoadsSections[circularLoadsSections.Count - 1] : null;
                        var line1 = GetTransversalBehaviorSideLoadingResultLine(parts, i, prevLoad);
                        if (line1 != null)
                            circularLoadsSections.Add(line1);
                        i++;
                    }
                }

                // A short read returns an empty list rather than null, which keeps it distinct
                // from a header mismatch.
                if (i != count)
                {
                    circularLoadsSections.Clear();
                }




            }

            return circularLoadsSections;
        }

        private ICircularLoadsSection GetTransversalBehaviorSideLoadingResultLine(string[] content, int lineIndex, ICircularLoadsSection prevLoad)
        {
            var result = new CircularLoadsSection();
            result.SlsTorsor.FillWith(0);
            result.UlsTorsor.FillWith(0);
            result.Number= lineIndex +1;
            // The first column is parsed as a length in meters and negated, so "3.5" becomes a
            // level of −3.5 m. Column 1 is ignored, column 2 is the moment and column 3 is the
            // shear.
            var z = -content[0].ParseMeterLength();
      
            var moment = content[2].ParseKilonewtonMetersTorque();
         
            var shear = content[3].ParseKilonewtonForce();


            if (prevLoad != null)
            {
                // A line with the same level, moment and shear as the last kept section is
                // dropped. Its index still counts, so Number can skip values, and GetMoment and
                // GetShear must be set.
                if (prevLoad.Level.Equals(z)  && GetMoment(prevLoad).Equals(moment) && GetShear(prevLoad).Equals(shear))
                {
                    return null;
                }
            }

            result.Level = z;
           
            // A null setter leaves that component at the value FillWith(0) gave it.
            if (SetMoment !=null)
             SetMoment(result, moment);

            if (SetShear!= null)
               SetShear(result, shear);

          

            return result;
        }
    }
}
