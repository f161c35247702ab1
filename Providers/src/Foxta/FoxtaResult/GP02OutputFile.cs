/*
 * Turns a tab-separated text stream into (rack, batch, test) integer triples, one for each line
 * that matches a ten-field tab pattern; lines that do not match are skipped.
 */
using Providers.Foxta.OutputResult;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Providers.Foxta.FoxtaResult
{
    public class GP02OutputFile : ExchangeFile
    {
        public GP02OutputFile() : base("sci")
        {
        }
        public List<Tuple<int, int, int>> ReadFile(StreamReader sr)
        {
            string line;
            List<Tuple<int, int, int>> ret = new List<Tuple<int, int, int>>();
            // The pattern needs ten MIXED fields joined by TAB, so index 9 read below exists on a
            // matching line.
            string regex = OPTIONAL_TAB +
                MIXED + TAB + MIXED + TAB +
                MIXED + TAB + MIXED + TAB +
                MIXED + TAB + MIXED + TAB +
                MIXED + TAB + MIXED + TAB + MIXED + TAB + MIXED + OPTIONAL_TAB;

            while (!sr.EndOfStream)
            {
                line = sr.ReadLine();
                if (Regex.IsMatch(line, regex))
                {
                    string[] data = Regex.Split(line.Trim(), TAB);
                    int batchID = data[0].ParseInt();
                    int rackNumber = data[2].ParseInt();
                    int testNumber = data[9].ParseInt();

                    // Tuple order is rack, batch, test, not column order 0, 2, 9.
                    ret.Add(new Tuple<int, int, int>(rackNumber, batchID, testNumber));
                }
            }

            return ret;
        }
    }
}
