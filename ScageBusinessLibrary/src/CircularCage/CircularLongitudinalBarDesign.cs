/*
 * Works out, for a set of longitudinal bars in a circular section, how much steel section can be
 * used at each depth once anchorage near the bar ends is allowed for. The constructor computes the
 * design bond stress fbd from the largest bar diameter. It then computes an anchorage length lbd
 * for each bar from fbd, the steel strength, and the bar's cover and spacing, and keeps these in
 * _lbdValues. Calculate turns each bar into a piecewise-linear diagram of section against Z, which
 * is zero at both ends and full once lbd away from them. It then gives every bar a value at the Z
 * levels of all the other bars and sums them level by level. GetAvailableSection and
 * RatioAvailableSection read the same ramps at a single Z without building any diagram.
 */
namespace ScageBusinessLibrary.CircularCage;

[System.Serializable]
public class CircularLongitudinalBarDesign : ICircularLongitudinalBarDesign
{
    private readonly ScageBusinessLibrary.CalcParameters.ICircularSectionGeometry _circularSection;

    private readonly ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar _bars;

    /// <summary>
    /// Mean centre-to-centre spacing from GetAverageDistanceBetweenBars; LbdCalculation uses half
    /// of it as a cap on the splitting distance.
    /// </summary>
    private readonly UnitsNet.Length _averageDistanceBetweenBars;

    /// <summary>
    /// Read only while the constructor computes _fbd, so nothing later depends on its value.
    /// </summary>
    [System.NonSerialized]
    private readonly UnitsNet.Pressure _fctd;

    private readonly UnitsNet.Pressure _fyk;

    private readonly double _gammaS;

    /// <summary>
    /// Rebuilt by every call to Calculate: for each bar, its available section keyed by Z level.
    /// </summary>
    private System.Collections.Generic.Dictionary<ScageBusinessLibrary.CircularCage.IPositionedBarType,
        System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>> _barDiagrams;

    /// <summary>
    /// Anchorage length per bar, keyed by the entries of BarItems; empty when there are no bars or
    /// Ztop equals Zbottom.
    /// </summary>
    private System.Collections.Generic.Dictionary<ScageBusinessLibrary.CircularCage.IPositionedBarType, UnitsNet.Length>
        _lbdValues;

    private UnitsNet.Pressure _fbd;

    /// <summary>
    /// At the enum default Good, so FbdCalculation takes eta1 = 1; Average would give 0.7.
    /// </summary>
    private readonly CircularLongitudinalBarDesign.EnumStickinessCondition _stikinessCondition;

    public CircularLongitudinalBarDesign(ScageBusinessLibrary.CalcParameters.ICircularSectionGeometry circularSection,
        ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar longitudinalBar
        , UnitsNet.Pressure fctd, UnitsNet.Pressure fyk, double gammaS)
    {
        this._circularSection = circularSection;
        this._bars = longitudinalBar;
        this._averageDistanceBetweenBars = this.GetAverageDistanceBetweenBars(this._bars);
        this._fctd = fctd;
        this._fbd = this.FbdCalculation();
        this._fyk = fyk;
        this._gammaS = gammaS;
        // Must come last: LbdCalculation reads _averageDistanceBetweenBars, _fbd, _fyk and
        // _gammaS, so all of them have to be set before GetLbdValues runs.
        this._lbdValues = this.GetLbdValues();
    }


    /// <summary>
    /// Leaves the dictionary empty when there are no bars or when Ztop equals Zbottom (tolerance
    /// 0); direct lookups such as RatioAvailableSection then find no key.
    /// </summary>
    private System.Collections.Generic.Dictionary<ScageBusinessLibrary.CircularCage.IPositionedBarType, UnitsNet.Length>
        GetLbdValues()
    {
        var result =
            new System.Collections.Generic.Dictionary<ScageBusinessLibrary.CircularCage.IPositionedBarType,
                UnitsNet.Length>();
        if (this._bars.BarItems.Count > 0)
        {
            //Do not calculate in case tw bars on top of each other
            if (!this._bars.Ztop.Equals(this._bars.Zbottom, 0, UnitsNet.ComparisonType.Absolute))
            {
                foreach (var barItem in this._bars.BarItems)
                {
                    // Bar items are dictionary keys, so Add throws if the same item appears twice
                    // in BarItems.
                    result.Add(barItem, this.LbdCalculation(barItem));
                }
            }
        }


        return result;
    }

    /// <summary>
    /// Returns the summed available section keyed by Z, or an empty dictionary when there are no
    /// bars or the Z extent is zero; the dictionary does not sort its keys by Z.
    /// </summary>
    public System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area> Calculate()
    {
        // Reset here so that a second call does not add the previous diagrams again.
        this._barDiagrams = new System.Collections.Generic.Dictionary<ScageBusinessLibrary.CircularCage.IPositionedBarType
            , System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>>();
        if (this._bars.BarItems.Count > 0)
        {
            //Do not calculate in case tw bars on top of each other
            if (!this._bars.Ztop.Equals(this._bars.Zbottom, 0, UnitsNet.ComparisonType.Absolute))
            {
                foreach (var barItem in this._bars.BarItems)
                {
                    // Each diagram has four points: zero at Ztop, full section at Ztop - lbd, full
                    // at Zbottom + lbd, zero at Zbottom; or three when the bar is no longer than
                    // 2 * lbd.
                    var barLoadingDiagram = this.GetLoadingDiagram(this._lbdValues[barItem], barItem);

                    // A live view of barLoadingDiagram's keys, so it also covers keys copied in
                    // from earlier bars.
                    var barLoadingDiagramKeys
                        = barLoadingDiagram.Keys;

                    //First, we need to have all Z levels in all the bars dictionaries. 
                    //Secondly, copy bar dictionary into the current barLoadingDiagram variable.
                    foreach (var barDiagram in this._barDiagrams)
                    {
                        foreach (var barDiagramItem in barDiagram.Value)
                        {
                            // Example: Ztop 10 m, Zbottom 0 m, lbd 0.5 m for an earlier bar and
                            // 0.6 m for this one. The keys are 10, 9.5, 0.5, 0 and 10, 9.4, 0.6,
                            // 0. After the merge both bars have all six keys, and at 9.5 this bar
                            // gets (10 − 9.5) / 0.6 ≈ 0.83 of its section.
                            if (!barLoadingDiagram.ContainsKey(barDiagramItem.Key))
                            {
                                barLoadingDiagram.Add(barDiagramItem.Key,
                                    this.GetBarAvailableSection(barDiagramItem.Key, this._lbdValues[barItem],
                                        barItem));
                            }
                        }

                        //Do the same for loading diagram of current bar
                        foreach (var barLoadingDiagramKey in barLoadingDiagramKeys)
                        {
                            if (!barDiagram.Value.ContainsKey(barLoadingDiagramKey))
                            {
                                // Uses the earlier bar's own lbd, so each diagram keeps its own
                                // ramps at the new levels.
                                barDiagram.Value.Add(barLoadingDiagramKey,
                                    this.GetBarAvailableSection(barLoadingDiagramKey, this._lbdValues[barDiagram.Key],
                                        barDiagram.Key));
                            }
                        }
                    }

                    //Add to the set of dictionary level by level
                    this._barDiagrams.Add(barItem, barLoadingDiagram);
                }
            }
        }

        var result = new System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>();


        //Now that we have the reinforcement diagrams for each bar (centered on bar). We need to sum the 
        //bar reinforcement sections.
        foreach (var barDiagram in this._barDiagrams)
        {
            foreach (var barDiagramItem in barDiagram.Value)
            {
                // Levels are matched by key equality of the Length values; after the merge every
                // bar contributes at every level.
                if (result.ContainsKey(barDiagramItem.Key))
                {
                    result[barDiagramItem.Key] += barDiagramItem.Value;
                }
                else
                {
                    result.Add(barDiagramItem.Key, barDiagramItem.Value);
                }
            }
        }


        return result;
    }

    /// <summary>
    /// Calculates the average distance between two consecutive bars : dist(x_n,x_n+1)
    /// </summary>
    /// <param name="bars"></param>
    /// <returns></returns>
    private UnitsNet.Length GetAverageDistanceBetweenBars
        (ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar bars)
    {
        UnitsNet.Length distanceSum = UnitsNet.Length.Zero;

        // Gaps are taken only between neighbours in BarItems order; the last bar is not paired
        // with the first.
        for (int i = 1;
             i < bars.BarItems.Count;
             i++)
        {
            var previousBar = bars.BarItems[i - 1];
            var currentBar = bars.BarItems[i];
            var distance = this.GetDistanceBetweenTwoBars(previousBar, currentBar);
            distanceSum += distance;
        }


        // Divides the sum of Count − 1 gaps by Count; e.g. three bars with gaps of 0.2 m and 0.2 m
        // give 0.4 / 3 ≈ 0.133 m.
        var result = distanceSum / bars.BarItems.Count;
        return result;
    }

    private UnitsNet.Length GetDistanceBetweenTwoBars(ScageBusinessLibrary.CircularCage.IPositionedBarType previousBar,
        ScageBusinessLibrary.CircularCage.IPositionedBarType currentBar)
    {
        // Straight-line distance between the two bars' X-Y coordinates.
        return UnitsNet.Length.FromMeters(
            System.Math.Sqrt(
                System.Math.Pow((currentBar.X.Meters - previousBar.X.Meters), 2)
                + System.Math.Pow((currentBar.Y.Meters - previousBar.Y.Meters), 2)
            )
        );
    }

    private UnitsNet.Length LbdCalculation(ScageBusinessLibrary.CircularCage.IPositionedBarType bar)
    {
        //See I.18 formula Chapter 4 EC2. 
        const double alphaBd = 1;//Bonded deformed bar

        // Smaller of the cover and half the mean spacing, e.g. min(0.05, 0.133 / 2) = 0.05 m.
        var splittingFactor =
            System.Math.Min(bar.EdgeDistance.Meters,
                (this._averageDistanceBetweenBars.Meters / 2));


        // Example: a 20 mm diameter and a 50 mm splitting distance give 1 − 0.15 × (50 − 20) / 20
        // = 0.775; the checks below keep alphaI between 0.7 and 1.
        var alphaI = 1 - 0.15 * (splittingFactor - bar.BarType.NominalDiameter.Meters) /
            bar.BarType.NominalDiameter.Meters;

        if (alphaI < 0.7)
        {
            alphaI = 0.7;
        }

        if (alphaI > 1)
        {
            alphaI = 1;
        }


        double factorAccordingToSlopeOfBar = 1;

        double factorAccordingToMoldFace = 0.7; //Bad conditions


        const double alphaTransverseCompression = 1;

        double alphaTotal =
            alphaI * factorAccordingToSlopeOfBar * alphaTransverseCompression;

        if (alphaTotal < 0.7)
        {
            alphaTotal = 0.7; //From formula I.18-1
        }

        // Design yield strength in MPa, e.g. 500 / 1.15 ≈ 434.8.
        var fyd = this._fyk.Megapascals / this._gammaS;

        // Basic required length as a Length, e.g. 20 mm / 4 × 434.8 / 2.7 ≈ 805 mm.
        var lbdRequired = bar.BarType.NominalDiameter / 4 * fyd / this._fbd.Megapascals;

        // Continuing the example: 1 × 0.775 × 0.7 × 805 ≈ 437 mm.
        UnitsNet.Length lbd = alphaBd * alphaTotal * factorAccordingToMoldFace * lbdRequired;

        // Lower bound is the largest of 0.6 times the basic length, 10 diameters and 100 mm, so
        // it is never below 100 mm.
        double tenDiam = System.Math.Max(
            System.Math.Max(0.6 * lbdRequired.Millimeters,
                10 * bar.BarType.NominalDiameter.Millimeters)
            , 100);

        // For the example the floor is max(0.6 × 805 = 483, 10 × 20 = 200, 100) = 483 mm, so lbd
        // becomes 483 mm.
        lbd = UnitsNet.Length.FromMillimeters(System.Math.Max(lbd.Millimeters, tenDiam));


        return lbd;
    }

    /// <summary>
    /// Design bond stress from _fctd and the largest nominal diameter of the bars; with no bars the
    /// diameter stays zero and eta2 is 1.
    /// </summary>
    private UnitsNet.Pressure FbdCalculation()
    {
        UnitsNet.Length maxDiameter = UnitsNet.Length.Zero;
        foreach (var bar in this._bars.BarItems)
        {
            maxDiameter =
                UnitsNet.Length.FromMeters(System.Math.Max(maxDiameter.Meters, bar.BarType.NominalDiameter.Meters));
        }

        var eta1 = this._stikinessCondition
                   == CircularLongitudinalBarDesign.EnumStickinessCondition.Good
            ? 1
            : 0.7;

        // eta2 is 1 up to 32 mm and falls linearly above that, e.g. 40 mm gives (132 − 40) / 100 =
        // 0.92.
        double
            eta2 = maxDiameter.Millimeters <= 32 ? 1 : (132 - maxDiameter.Millimeters) / 100;

        // Example: eta1 = 1, eta2 = 1 and fctd = 1.2 MPa give fbd = 2.7 MPa.
        var result = 2.25 * eta1 * eta2 * this._fctd;
        return result;
    }

    /// <summary>
    /// Empty when Ztop, Zbottom or lbd is NaN. If 2 * lbd reaches the bar height, the two middle
    /// keys merge into one at mid-height.
    /// </summary>
    private System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area> GetLoadingDiagram(
        UnitsNet.Length lbd, ScageBusinessLibrary.CircularCage.IPositionedBarType bar)
    {
        UnitsNet.Area barSection = bar.BarType.NominalSection;

        var result
            = new System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>();

        // Any NaN input leaves the diagram empty, so that bar adds no levels in Calculate.
        if (!double.IsNaN(this._bars.Ztop.Value))
        {
            if (!double.IsNaN(this._bars.Zbottom.Value))
            {
                if (!double.IsNaN(lbd.Value))
                {
                    // True when the bar is longer than 2 × lbd, e.g. Ztop 10, Zbottom 0, lbd 0.5
                    // gives 9.5 > 0.5.
                    if (this._bars.Ztop - lbd > this._bars.Zbottom + lbd)
                    {
                        result = new System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>()
                        {
                            { this._bars.Ztop, UnitsNet.Area.Zero },
                            { this._bars.Ztop - lbd, barSection },
                            { this._bars.Zbottom + lbd, barSection },
                            { this._bars.Zbottom, UnitsNet.Area.Zero }
                        };
                    }
                    else
                    {
                        // Example: Ztop 1 m, Zbottom 0 and lbd 0.6 m give zMid 0.5 m, where the
                        // bottom ramp yields 0.5 / 0.6 ≈ 0.83 of the section.
                        var zMid = (this._bars.Ztop + this._bars.Zbottom) / 2;
                        result = new System.Collections.Generic.Dictionary<UnitsNet.Length, UnitsNet.Area>()
                        {
                            { this._bars.Ztop, UnitsNet.Area.Zero },
                            { zMid, this.GetBarAvailableSection(zMid, lbd, bar) },
                            { this._bars.Zbottom, UnitsNet.Area.Zero }
                        };
                    }
                }
            }
        }

        return result;
    }


    /// <summary>
    /// Fraction from 0 to 1 of the bar's nominal section that is usable at atZ; the bar must be a
    /// key of _lbdValues, otherwise the lookup throws KeyNotFoundException.
    /// </summary>
    public double RatioAvailableSection(UnitsNet.Length atZ, ScageBusinessLibrary.CircularCage.IPositionedBarType bar)
    {
        var tempLbd = this._lbdValues[bar];

        var result = this.GetBarAvailableSection(atZ, tempLbd, bar) /
                     bar.BarType.NominalSection;

        return result;
    }

    /// <summary>
    /// Available section of one bar: zero outside Zbottom to Ztop, rising linearly over ldb from
    /// each end, and full in between.
    /// </summary>
    private UnitsNet.Area GetBarAvailableSection(
        UnitsNet.Length atZ,
        UnitsNet.Length ldb,
        ScageBusinessLibrary.CircularCage.IPositionedBarType bar)
    {
        if (atZ > this._bars.Ztop)
        {
            return UnitsNet.Area.Zero;
        }

        if (atZ < this._bars.Zbottom)
        {
            return UnitsNet.Area.Zero;
        }


        UnitsNet.Length zTopLimit =
            this._bars.Ztop - ldb;
        UnitsNet.Length zBottomLimit =
            this._bars.Zbottom + ldb;
        UnitsNet.Area barSection =
            bar.BarType.NominalSection;
        // On a bar no longer than 2 * ldb, the top ramp holds only down to mid-height.
        if (atZ > zTopLimit && this._bars.Ztop - atZ < atZ - this._bars.Zbottom)
        {
            // Example: Ztop 10, ldb 0.5 and atZ 9.8 give 0.2 / 0.5 = 0.4 of the section.
            return barSection * (this._bars.Ztop - atZ) / (this._bars.Ztop - zTopLimit);
        }


        // On a short bar this ramp takes every point at or below mid-height; e.g. Ztop 1, Zbottom
        // 0, ldb 0.6 give 0.5 of the section at both 0.3 and 0.7.
        if (atZ < zBottomLimit)
        {
            return barSection * (atZ - this._bars.Zbottom) / (zBottomLimit - this._bars.Zbottom);
        }


        return barSection;
    }


    /// <summary>
    /// Adds up only the bars that have an lbd, so the result is zero when _lbdValues is empty.
    /// </summary>
    public UnitsNet.Area GetAvailableSection(UnitsNet.Length atZ)
    {
        UnitsNet.Area barAvailableSum = UnitsNet.Area.Zero;
        foreach (var singleBar in this._bars.BarItems)
        {
            if (this._lbdValues.ContainsKey(singleBar))
            {
                barAvailableSum +=
                    this.GetBarAvailableSection(atZ, this._lbdValues[singleBar]
                        , singleBar);
            }
        }


        return barAvailableSum;
    }


    private enum EnumStickinessCondition
    {
        Good,
        Average
    }
}
