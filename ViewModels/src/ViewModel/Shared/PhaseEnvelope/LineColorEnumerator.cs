/*
 * Hands out line colors from a fixed palette of 14 colors, either by cycling through them as an
 * endless enumerator or by picking one directly by index, so lines get distinct colors until the
 * palette repeats.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public class LineColorEnumerator : IEnumerator<Color>
    {
        /// <summary>
        /// Shared by all instances, and the order decides which line gets which color.
        /// </summary>
        private static readonly List<Color> LineColors = new List<Color>
            { 
               Color.FromRgb(0,0,255) 
               , Color.FromRgb(64,150, 0)
               , Color.FromRgb(255,128, 0) 
               , Color.FromRgb(0,192,255) 
               , Color.FromRgb(150,0, 00) 
               , Color.FromRgb(128,255, 0) 
               , Color.FromRgb(255,192, 64) 
               , Color.FromRgb(128,128,255) 
               , Color.FromRgb(255,128, 128) 
               , Color.FromRgb(192,255, 64) 
               , Color.FromRgb(150,64, 00)
               , Color.FromRgb(00,100, 64) 
               , Color.FromRgb(00,255, 125) 
               , Color.FromRgb(128,128, 128)
               };

        /// <summary>
        /// Starts at 0, so Current gives the first color even before MoveNext is called.
        /// </summary>
        private int _current;

        public void Dispose()
        {
            
        }

        //index based color selector
        public Color GetColorForIndex(int index)
        {
            int lenOfLineColors = LineColors.Count;
            // Wraps the index into the palette, so 15 % 14 = 1 gives the second color. A negative
            // index keeps its sign under % and falls outside the list.
            int indexMod = index % lenOfLineColors;
            return LineColors[indexMod];
        }

        public bool MoveNext()
        {
            _current++;
            // Wraps after the last color, so MoveNext always returns true and enumeration never
            // ends on its own.
            if (_current == LineColors.Count)
                _current = 0;
            return true;
        }

        public void Reset()
        {
            _current = 0;
        }

        public Color Current => LineColors[_current];

        object IEnumerator.Current => Current;
    }
}
