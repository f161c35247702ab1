using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace KernelReinforcedConcrete.Shared
{
    /// <summary>
    /// Shifts the bending moment diagrams of a phase by the offset length: at each level the
    /// shifted moment is the largest one (the smallest for a negative moment) found within the
    /// offset above and below, the diagram being linear between its levels.
    /// </summary>
    public static class ShiftedDiagramService
    {
        /// <summary>
        /// getMoment/setMoment read and write one moment of a load section, in kN·m; isMaximum says
        /// whether the largest or the smallest value is kept. Every moment is shifted from the
        /// values before the shift.
        /// </summary>
        public static void Shift<T>(IList<T> loadsSections, Func<T, Length> getLevel, Length offset,
            params (Func<T, Torque> getMoment, Action<T, Torque> setMoment, bool isMaximum)[] moments)
        {
            if (loadsSections.Count < 2 || offset <= Length.Zero)
                return;

            var levels = loadsSections.Select(x => getLevel(x).Meters).ToList();
            foreach (var (getMoment, setMoment, isMaximum) in moments)
            {
                var values = loadsSections.Select(x => getMoment(x).KilonewtonMeters).ToList();
                for (int i = 0; i < loadsSections.Count; i++)
                {
                    var candidates = new List<double>();
                    var top = levels[i] + offset.Meters;
                    var bottom = levels[i] - offset.Meters;
                    for (int j = 0; j < levels.Count; j++)
                    {
                        if (bottom <= levels[j] && levels[j] <= top)
                            candidates.Add(values[j]);
                        // The ends of the window inside a segment take the interpolated moment.
                        if (j + 1 < levels.Count)
                        {
                            foreach (var end in new[] { top, bottom })
                            {
                                if ((levels[j] - end) * (end - levels[j + 1]) > 0)
                                    candidates.Add(DalveNo.DiagramManager.CalculationTools2D.GetInterpolatedValue(end, levels[j], values[j], levels[j + 1], values[j + 1]));
                            }
                        }
                    }
                    setMoment(loadsSections[i], Torque.FromKilonewtonMeters(isMaximum ? candidates.Max() : candidates.Min()));
                }
            }
        }
    }
}
