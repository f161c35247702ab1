/*
 * Settings for creating circular longitudinal bars: a count N, a Position length, an AlphaZero
 * angle and a bar type. The settings can be copied.
 */
using UnitsNet;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularLongitudinalBarWizard
    {
        int N { get; set; }

        Length Position { get; set; }

        Angle AlphaZero { get; set; }

        IBarType BarType { get; set; }

        ICircularLongitudinalBarWizard GetCopy();
    }
}
