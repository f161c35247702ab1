/*
 * Works out how much longitudinal steel area is available along the height of a bar set, allowing
 * for anchorage. Calculate first derives the bond strength fbd from fctd and the bar diameter. It
 * then derives the anchorage length lbd for the first bar only and builds its loading diagram:
 * levels mapped to areas that rise from zero at each end to the full section of all bars. Diagrams
 * are then summed by level. GetAvailableSection reads the stored lbd values, so it returns zero
 * until Calculate has run.
 */
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class RectangularLongitudinalBarDesign : IRectangularLongitudinalBarDesign
    {
        /// <summary>
        /// The bond condition is fixed to Good, so the factor n2 in FbdCalculation is always 1.0.
        /// </summary>
        enum EnumStickinessCondition
        {
            Good,
            Average
        }
        #region members
        private readonly IRectangularLongitudinalBar _bars;
        /// <summary>
        /// Excluded from serialization, so a deserialized instance holds null here.
        /// </summary>
        [NonSerialized]
        private readonly IRectangularCage _cage;
        private readonly Pressure _fctd;
        private readonly Pressure _fyk;
        /// <summary>
        /// Divides fyk to give the design yield stress used in LbdCalculation.
        /// </summary>
        private readonly double _gammaSUlsFond;
        /// <summary>
        /// Filled by Calculate; only the first bar gets an entry.
        /// </summary>
        private Dictionary<IBar, Dictionary<Length, Area>> _barDiagrams;
        private Dictionary<IBar, Length> _lbdValues;
        private Pressure _fbd;
        private readonly EnumStickinessCondition _stikinessCondition = EnumStickinessCondition.Good;
        #endregion
        #region Constructor
        public RectangularLongitudinalBarDesign(IRectangularLongitudinalBar longitudinalBar, IRectangularCage cage, Pressure fctd, Pressure fyk, double gammaSUlsFond)
        {
            _bars = longitudinalBar;
            _cage = cage;
            _fctd = fctd;
            _fyk = fyk;
            _gammaSUlsFond = gammaSUlsFond;
        }
        #endregion
        #region methods

        public Dictionary<Length, Area> Calculate()
        {
            // Must run first because LbdCalculation divides by _fbd.
            FbdCalculation();
            _barDiagrams = new Dictionary<IBar, Dictionary<Length, Area>>();
            _lbdValues = new Dictionary<IBar, Length>();
            // Exactly equal levels (zero tolerance) or no bars leave both dictionaries empty, so
            // an empty result is returned.
            if (!_bars.Ztop.Equals(_bars.Zbottom, 0, ComparisonType.Absolute) && _bars.BarItems.Count > 0)
            {
                IBar firstBar = _bars.BarItems[0];
                _lbdValues.Add(firstBar, LbdCalculation(firstBar));
                Dictionary<Length, Area> plan = GetLoadingDiagram(_lbdValues[firstBar]);
                Dictionary<Length, Area>.KeyCollection planKeys = plan.Keys;
                foreach (KeyValuePair<IBar, Dictionary<Length, Area>> bar in _barDiagrams)
                {
                    foreach (KeyValuePair<Length, Area> kvp in bar.Value)
                    {
                        if (!plan.ContainsKey(kvp.Key))
                        {
                            plan.Add(kvp.Key, GetBarAvailableSection(kvp.Key, _lbdValues[firstBar]));
                        }
                    }
                    foreach (Length l in planKeys)
                    {
                        if (!bar.Value.ContainsKey(l))
                        {
                            bar.Value.Add(l, GetBarAvailableSection(l, _lbdValues[firstBar]));
                        }
                    }
                }
                // The first bar's diagram already multiplies the section by the bar count, so it
                // stands for the whole set.
                _barDiagrams.Add(firstBar, plan);
            }
            // Areas at the same level from different diagrams are added together.
            Dictionary<Length, Area> retour = new Dictionary<Length, Area>();
            foreach (KeyValuePair<IBar, Dictionary<Length, Area>> bar in _barDiagrams)
            {
                foreach (KeyValuePair<Length, Area> kvp in bar.Value)
                {
                    if (retour.ContainsKey(kvp.Key))
                    {
                        retour[kvp.Key] += kvp.Value;
                    }
                    else
                    {
                        retour.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            return retour;
        }

        private Length LbdCalculation(IBar bar)
        {
            double _al1 = 1;
            double tmp1 = _cage.GetCoating().Meters;
            double tmp2 = _cage.GetBarMinimalSideDistance(bar).Meters;
            // With a 30 mm coating and an 80 mm side distance, c is min(30, 40) = 30 mm.
            double c = Math.Min(tmp1, tmp2 / 2);
            // With a 20 mm diameter and c of 30 mm, alpha2 = 1 - 0.15 * 10 / 20 = 0.925, then kept
            // within 0.7 to 1.
            double _al2 = 1 - 0.15 * (c - _bars.BarType.NominalDiameter.Meters) / _bars.BarType.NominalDiameter.Meters;
            if (_al2 < 0.7)
            {
                _al2 = 0.7;
            }
            if (_al2 > 1)
            {
                _al2 = 1;
            }
            double _al3 = 1;
            double _al4 = 0.7;
            double _al5 = 1;
            double fsyd = _fyk.Megapascals / _gammaSUlsFond;
            // With fyk 500 MPa and a divisor of 1.15, fsyd is 434.78 MPa. With fbd 2.7 MPa and a
            // 20 mm diameter, lb = 5 mm * 434.78 / 2.7 = 805.1 mm.
            Length lb = _bars.BarType.NominalDiameter / 4 * fsyd / _fbd.Megapascals;
            // Only alpha2 and the fixed 0.7 of alpha4 differ from 1, so 805.1 mm gives 0.925 * 0.7
            // * 805.1 = 521.3 mm.
            Length lbd = _al1 * _al2 * _al3 * _al4 * _al5 * lb;
            // Lower bound is the largest of 0.6*lb, 10 diameters and 100 mm.
            double lbdmin = Math.Max(Math.Max(0.6 * lb.Millimeters, 10 * _bars.BarType.NominalDiameter.Millimeters), 100);
            // Here lbdmin is max(483.1, 200, 100) = 483.1 mm, so 521.3 mm is returned.
            return Length.FromMillimeters(Math.Max(lbd.Millimeters, lbdmin));
        }

        private void FbdCalculation()
        {
            double _n2 = _stikinessCondition == EnumStickinessCondition.Good ? 1.0 : 0.7;
            // Diameters up to 32 mm give n1 = 1; 40 mm gives (132 - 40) / 100 = 0.92.
            double _n1 = _bars.BarType.NominalDiameter.Millimeters <= 32 ? 1.0 : (132 - _bars.BarType.NominalDiameter.Millimeters) / 100;
            // With fctd 1.2 MPa and both factors 1, fbd = 2.25 * 1.2 = 2.7 MPa.
            _fbd = 2.25 * _n2 * _n1 * _fctd;
        }

        /// <summary>
        /// Four-point trapezoid: zero at both ends, full section of all bars from lbd inside each
        /// end, or three points peaking at mid-height if the bar is no longer than 2*lbd; empty if
        /// any level is NaN.
        /// </summary>
        private Dictionary<Length, Area> GetLoadingDiagram(Length lbd)
        {
            Area sectionBar = _bars.BarType.NominalSection;
            Dictionary<Length, Area> retour = new Dictionary<Length, Area>();
            if (!Double.IsNaN(_bars.Ztop.Value))
            {
                if (!Double.IsNaN(_bars.Zbottom.Value) && !Double.IsNaN(lbd.Value))
                {
                    // Ztop 3 m, Zbottom 0 and lbd 0.5 m give the levels 3, 2.5, 0.5 and 0.
                    if (_bars.Ztop - _bars.Zbottom > 2 * lbd)
                    {
                        retour = new Dictionary<Length, Area>
                        {
                            { _bars.Ztop, Area.Zero },
                            { _bars.Ztop - lbd, sectionBar * _bars.BarItems.Count },
                            { _bars.Zbottom + lbd, sectionBar * _bars.BarItems.Count },
                            { _bars.Zbottom, Area.Zero }
                        };
                    }
                    else
                    {
                        // Ztop 0.8 m, Zbottom 0 and lbd 0.5 m give a mid level of 0.4 m, carrying
                        // 0.4 / 0.5 = 80 % of the full section through the bottom ramp.
                        var zMid = _bars.Zbottom + (_bars.Ztop - _bars.Zbottom) / 2;
                        retour = new Dictionary<Length, Area>
                        {
                            { _bars.Ztop, Area.Zero },
                            { zMid, GetBarAvailableSection(zMid, lbd) },
                            { _bars.Zbottom, Area.Zero }
                        };
                    }
                }
            }
            return retour;
        }

        private Area GetBarAvailableSection(Length atZ, Length ldb)
        {
            // Levels outside the bar carry no section.
            if (atZ > _bars.Ztop)
            {
                return Area.Zero;
            }

            if (atZ < _bars.Zbottom)
            {
                return Area.Zero;
            }
            Length ztopLessLBD = _bars.Ztop - ldb;
            Length zbottomMoreLBD = _bars.Zbottom + ldb;
            Area barSection = _bars.BarType.NominalSection;
            // On a bar no longer than 2 * ldb, the top ramp holds only down to mid-height.
            if (atZ > ztopLessLBD && _bars.Ztop - atZ < atZ - _bars.Zbottom)
            {
                // Top ramp, linear from zero at Ztop to the full section at Ztop - ldb: with Ztop
                // 3 m and ldb 0.5 m, level 2.8 m gets 0.2 / 0.5 = 40 %.
                return _bars.BarItems.Count * barSection * (_bars.Ztop - atZ) / (_bars.Ztop - ztopLessLBD);
            }
            else
            {
                if (atZ < zbottomMoreLBD)
                {
                    // Bottom ramp, linear from zero at Zbottom: with ldb 0.5 m, level 0.1 m gets
                    // 20 %.
                    return _bars.BarItems.Count * barSection * (atZ - _bars.Zbottom) / (zbottomMoreLBD - _bars.Zbottom);
                }

                else
                {
                    return _bars.BarItems.Count * barSection;
                }
            }
        }
        #region methods de IRectangularLongitudinalBarDesign
        public Area GetAvailableSection(Length atZ)
        {
            Area retour = Area.Zero;
            // Only bars with a stored lbd contribute; before Calculate the dictionary is null and
            // the result is zero.
            foreach (IBar rlbb in _bars.BarItems)
            {
                if (_lbdValues != null && _lbdValues.ContainsKey(rlbb))
                {
                    retour += GetBarAvailableSection(atZ, _lbdValues[rlbb]);
                }
            }
            return retour;
        }

        #endregion
        #endregion
    }
}
