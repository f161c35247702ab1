/*
 * Axis scale that rounds a maximum up to a readable value and picks a tick step, both computed
 * once in the constructor from Min and Max.
 */
using System;

namespace SydeNo.InteractiveDrawing.Utils
{
    public class Scale:IScale
    {
        public Scale(string name, double min, double max)
        {
            Name = name;
            Min = min;
            Max = max;
            ActualMin = Min;
            ActualMax = GetNewMax();
            ThickStep = GetThicks();
        }

        public string Name { get; }
        public double Min { get; }
        public double Max { get;  }
        public double ThickStep { get; }
        public double ActualMin { get; }
        public double ActualMax { get; }

        /// <summary>
        /// Gives 10 per power of ten of the larger bound. For example, ActualMax 350 gives Log10 of
        /// about 2.54, truncated to 2, so the margin is 20. A zero Max forces both logs to 1,
        /// giving 10.
        /// </summary>
        public double GetXMargin()
        {
            int maxLog = (int)Math.Log10(ActualMax);
            if (Max == 0)
            {
                maxLog = 1;
            }
            int minLog = (int)Math.Log10(ActualMin);
            if (Max == 0)
            {
                minLog = 1;
            }
            return Math.Max(maxLog, minLog) * 10;
        }

        /// <summary>
        /// Rounds up using the two leading digits. For example, 347 gives 34: the second digit 4 is
        /// at most 5, so the result is 300 + 50 = 350. 380 gives 38, and 8 rounds up to 400. A
        /// one-digit Max just gets 1 added.
        /// </summary>
        private double GetNewMax()
        {
            if (Max == 0)
            {
                return 0;
            }
            int maxLog = (int)Math.Log10(Max);
            if (maxLog == 0)
            {
                return Max + 1;
            }
            int firstDigits = (int)(Max / Math.Pow(10, maxLog - 1));
            int firstDigit = firstDigits / 10;
            int secondDigit = firstDigits % 10;
            if (secondDigit <= 5)
            {
                return firstDigit * Math.Pow(10, maxLog) + (secondDigit + 1) * Math.Pow(10, maxLog - 1);
            }
            else
            {
                return (firstDigit + 1) * Math.Pow(10, maxLog);
            }
        }

        /// <summary>
        /// Picks a step of 2 or 5 times one power of ten below the span. For example, a span of 250
        /// has a leading digit of 2, which is under 4, so the step is 20. A span of 700 gives 50.
        /// Spans under 10 use 1.
        /// </summary>
        private double GetThicks()
        {
            if (Max == Min)
            {
                return 1;
            }
            int deltaLog10 = (int)Math.Log10(Max - Min);
            if (deltaLog10 == 0)
            {
                return 1;
            }
            if ((int)((Max - Min) / Math.Pow(10, deltaLog10)) < 4)
            {
                return 2 * Math.Pow(10, deltaLog10 - 1);
            }
            else
            {
                return 5 * Math.Pow(10, deltaLog10 - 1);
            }
        }
    }
}
