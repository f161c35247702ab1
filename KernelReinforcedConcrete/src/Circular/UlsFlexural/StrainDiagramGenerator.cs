/*
 * Generates the ultimate strain diagrams of a circular section across five regions. Regions 1 and
 * 2 hold the steel at −εud (pivot A), regions 3 and 4 hold the top concrete at εcu2 (pivot B), and
 * region 5 turns each line about a level where the strain is εc2 (pivot C). Each region steps one
 * end strain between two limits in equal increments and builds a StrainDiagram for every step,
 * both ends included. Regions are built in order with indices running on; region 5 needs the last
 * region 4 diagram to place its pivot. An optional second pass repeats all five regions flagged
 * inversed.
 */
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class StrainDiagramGenerator
    {
        private readonly IConcreteDesign _concreteDesign;
        private readonly ISteelDesign _steelDesign;
        private readonly Length _diameter;
        private readonly Length _cbottom;

        /// <summary>
        /// Largest step between strains in regions 1 to 3; the step count is rounded up, so the
        /// actual step is never larger.
        /// </summary>
        private readonly double _strainNormalStep = 0.00125;
        /// <summary>
        /// Smaller largest step, used by regions 4 and 5.
        /// </summary>
        private readonly double _strainLittleStep = 0.001;
        public StrainDiagramGenerator(IConcreteDesign concreteDesign, ISteelDesign steelDesign, Length diameter, Length Cbottom)
        {
            _concreteDesign = concreteDesign;
            _steelDesign = steelDesign;
            _diameter = diameter;
            _cbottom = Cbottom;
        }
        public List<StrainDiagram> GetUlsStrainDiagramItems(bool calculateInversedDiagrams)
        {
            List<StrainDiagram> strainDiagrams = new List<StrainDiagram>();

            // lastIndex is the index just before a region's first one: −1 makes region 1 start at
            // 0, and each later call adds the counts so far, so indices run on without gaps.
            List<StrainDiagram> region1StrainDiagrams = GetStrainDiagramsRegion1(_steelDesign, _diameter, _cbottom, isInversed: false, lastIndex: -1);
            List<StrainDiagram> region2StrainDiagrams = GetStrainDiagramsRegion2(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: false, lastIndex: region1StrainDiagrams.Count - 1);
            List<StrainDiagram> region3StrainDiagrams = GetStrainDiagramsRegion3(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: false, lastIndex: region1StrainDiagrams.Count + region2StrainDiagrams.Count - 1);
            List<StrainDiagram> region4StrainDiagrams = GetStrainDiagramsRegion4(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: false, lastIndex: region1StrainDiagrams.Count + region2StrainDiagrams.Count + region3StrainDiagrams.Count - 1);
            // Level at which the final region 4 diagram reaches εc2; every region 5 diagram passes
            // through it. Example: top 0.0035 and zero strain at the bottom of a 0.5 m section
            // give slope 0.007 and 0.00175 at the middle, so εc2 = 0.002 lies at (0.002 − 0.00175)
            // / 0.007 ≈ 0.036 m.
            Length pivot_c_level = region4StrainDiagrams.Last().GetLevelOfStrain(_concreteDesign.EpsilonC2);
            List<StrainDiagram> region5StrainDiagrams = GetStrainDiagramsRegion5(_concreteDesign, _diameter, _cbottom, isInversed: false, lastIndex: region1StrainDiagrams.Count + region2StrainDiagrams.Count + region3StrainDiagrams.Count + region4StrainDiagrams.Count - 1, pivot_c_level);
            strainDiagrams.AddRange(region1StrainDiagrams);
            strainDiagrams.AddRange(region2StrainDiagrams);
            strainDiagrams.AddRange(region3StrainDiagrams);
            strainDiagrams.AddRange(region4StrainDiagrams);
            strainDiagrams.AddRange(region5StrainDiagrams);

            if (calculateInversedDiagrams)
            {
                // The inversed set gives the same diagrams flagged IsInversed. lastIndex continues
                // from the total count.
                List<StrainDiagram> region1StrainDiagramsInversedSection = GetStrainDiagramsRegion1(_steelDesign, _diameter, _cbottom, isInversed: true, lastIndex: strainDiagrams.Count - 1);
                List<StrainDiagram> region2StrainDiagramsInversedSection = GetStrainDiagramsRegion2(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: true, lastIndex: strainDiagrams.Count + region1StrainDiagramsInversedSection.Count - 1);
                List<StrainDiagram> region3StrainDiagramsInversedSection = GetStrainDiagramsRegion3(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: true, lastIndex: strainDiagrams.Count + region1StrainDiagramsInversedSection.Count + region2StrainDiagramsInversedSection.Count - 1);
                List<StrainDiagram> region4StrainDiagramsInversedSection = GetStrainDiagramsRegion4(_concreteDesign, _steelDesign, _diameter, _cbottom, isInversed: true, lastIndex: strainDiagrams.Count + region1StrainDiagramsInversedSection.Count + region2StrainDiagramsInversedSection.Count + region3StrainDiagramsInversedSection.Count - 1);
                Length pivot_c_level_inversedSection = region4StrainDiagramsInversedSection.Last().GetLevelOfStrain(_concreteDesign.EpsilonC2);
                List<StrainDiagram> region5StrainDiagramsInversedSection = GetStrainDiagramsRegion5(_concreteDesign, _diameter, _cbottom, isInversed: true, lastIndex: strainDiagrams.Count + region1StrainDiagramsInversedSection.Count + region2StrainDiagramsInversedSection.Count + region3StrainDiagramsInversedSection.Count + region4StrainDiagramsInversedSection.Count - 1, pivot_c_level_inversedSection);
                strainDiagrams.AddRange(region1StrainDiagramsInversedSection);
                strainDiagrams.AddRange(region2StrainDiagramsInversedSection);
                strainDiagrams.AddRange(region3StrainDiagramsInversedSection);
                strainDiagrams.AddRange(region4StrainDiagramsInversedSection);
                strainDiagrams.AddRange(region5StrainDiagramsInversedSection);
            }


            return strainDiagrams;
        }
        /// <summary>
        /// Region 1: steel held at −εud while the top strain rises from −εud to 0, so the first
        /// diagram is uniform tension. Example: εud = 0.01 gives ceil(0.01 / 0.00125) = 8 steps of
        /// 0.00125 and 9 diagrams.
        /// </summary>
        private List<StrainDiagram> GetStrainDiagramsRegion1(ISteelDesign steelDesign, Length diameter, Length Cbottom, bool isInversed, int lastIndex)
        {
            List<StrainDiagram> strainDiagramsRegion = new List<StrainDiagram>();
            int index = lastIndex;
            StrainDiagram strainDiagram;

            double epsilonUd = steelDesign.EpsilonUd;

            double strainBottomSteel = Math.Round(-epsilonUd, 4);

            double strainTopConcreteBeginning = Math.Round(-epsilonUd, 4);
            int iterations = Convert.ToInt32(Math.Ceiling(Math.Round(epsilonUd, 4) / _strainNormalStep));
            double strainStep = epsilonUd / Convert.ToDouble(iterations);
            double strainTopConcrete;
            // iterations + 1 passes include both limits: i = 0 gives the start value and i =
            // iterations the end value.
            for (int i = 0; i < iterations + 1; i++)
            {
                index++;
                // Rounding to four decimals makes the last value land on 0 instead of a tiny
                // residue when εud has at most four decimals.
                strainTopConcrete = Math.Round(strainTopConcreteBeginning + Convert.ToDouble(i) * strainStep, 4);
                strainDiagram = new StrainDiagram(GetNewStrainDiagramInput(diameter, Cbottom, index, isInversed, EnumPivot.A, EnumRegion.Region1, strainBottomSteel,
                    strainTopConcrete, Length.Zero));
                strainDiagramsRegion.Add(strainDiagram);
            }
            return strainDiagramsRegion;

        }
        /// <summary>
        /// Region 2: steel still at −εud while the top strain goes from 0 to εcu2, moving the
        /// zero-strain level down from the top fibre. Example: εcu2 = 0.0035 gives ceil(2.8) = 3
        /// steps of about 0.001167 and 4 diagrams.
        /// </summary>
        private List<StrainDiagram> GetStrainDiagramsRegion2(IConcreteDesign concreteDesign, ISteelDesign steelDesign, Length diameter, Length Cbottom,
            bool isInversed, int lastIndex)
        {
            List<StrainDiagram> strainDiagramsRegion = new List<StrainDiagram>();
            int index = lastIndex;

            StrainDiagram strainDiagram;

            double strainTopConcreteBeginning = 0.0000;

            double strainBottomSteel = Math.Round(-steelDesign.EpsilonUd, 4);

            int iterations = Convert.ToInt32(Math.Ceiling(concreteDesign.EpsilonCu2 / _strainNormalStep));
            double strainStep = concreteDesign.EpsilonCu2 / Convert.ToDouble(iterations);
            double strainTopConcrete;
            for (int i = 0; i < iterations + 1; i++)
            {
                index++;
                strainTopConcrete = Math.Round(strainTopConcreteBeginning + Convert.ToDouble(i) * strainStep, 4);
                strainDiagram = new StrainDiagram(GetNewStrainDiagramInput(diameter, Cbottom, index, isInversed, EnumPivot.A, EnumRegion.Region2, strainBottomSteel,
                    strainTopConcrete, Length.Zero));
                strainDiagramsRegion.Add(strainDiagram);
            }

            return strainDiagramsRegion;
        }
        /// <summary>
        /// Region 3: top held at εcu2 while the steel strain rises from −εud to −εus. Example:
        /// −0.01 to −0.002 spans 0.008, so ceil(6.4) = 7 steps of about 0.001143 and 8 diagrams.
        /// </summary>
        private List<StrainDiagram> GetStrainDiagramsRegion3(IConcreteDesign concreteDesign, ISteelDesign steelDesign,
            Length diameter, Length Cbottom, bool isInversed, int lastIndex)
        {
            List<StrainDiagram> strainDiagramsRegion = new List<StrainDiagram>();
            int index = lastIndex;

            StrainDiagram strainDiagram;

            double strainTopConcrete = Math.Round(concreteDesign.EpsilonCu2, 4);

            double strainBottomSteelBeginning = Math.Round(-steelDesign.EpsilonUd, 4);
            double strainBottomSteelEnd = Math.Round(-steelDesign.EpsilonUs, 4);

            int iterations = Convert.ToInt32(Math.Ceiling((strainBottomSteelEnd - strainBottomSteelBeginning) / _strainNormalStep));
            double strainStepSteel = (strainBottomSteelEnd - strainBottomSteelBeginning) / Convert.ToDouble(iterations);
            double strainBottomSteel;
            for (int i = 0; i < iterations + 1; i++)
            {
                index++;
                strainBottomSteel = Math.Round(strainBottomSteelBeginning + Convert.ToDouble(i) * strainStepSteel, 4);
                strainDiagram = new StrainDiagram(GetNewStrainDiagramInput(diameter, Cbottom, index, isInversed, EnumPivot.B, EnumRegion.Region3, strainBottomSteel,
                    strainTopConcrete, Length.Zero));
                strainDiagramsRegion.Add(strainDiagram);
            }

            return strainDiagramsRegion;
        }
        /// <summary>
        /// Region 4: top still at εcu2, steel from −εus up to εcu2·cbottom/D, stepped by the
        /// smaller step.
        /// </summary>
        private List<StrainDiagram> GetStrainDiagramsRegion4(IConcreteDesign concreteDesign, ISteelDesign steelDesign,
            Length diameter, Length Cbottom, bool isInversed, int lastIndex)
        {
            List<StrainDiagram> strainDiagramsRegion = new List<StrainDiagram>();
            int index = lastIndex;

            StrainDiagram strainDiagram;

            double strainTopConcrete = concreteDesign.EpsilonCu2;
            double strainBottomSteelBeginning = -steelDesign.EpsilonUs;
            // Steel strain of the line with εcu2 at the top and zero at the bottom fibre: slope
            // εcu2/D taken cbottom above the bottom. Example: 0.0035 / 0.5 × 0.05 = 0.00035; from
            // −0.002 the span 0.00235 gives ceil(2.35) = 3 steps and 4 diagrams.
            double strainBottomSteelEnd = concreteDesign.EpsilonCu2 / diameter.Meters * Cbottom.Meters;


            int iterations = Convert.ToInt32(Math.Ceiling((strainBottomSteelEnd - strainBottomSteelBeginning) / _strainLittleStep));
            double strainStepSteel = (strainBottomSteelEnd - strainBottomSteelBeginning) / Convert.ToDouble(iterations);
            double strainBottomSteel;
            for (int i = 0; i < iterations + 1; i++)
            {
                index++;
                strainBottomSteel = Math.Round(strainBottomSteelBeginning + Convert.ToDouble(i) * strainStepSteel, 4);
                strainDiagram = new StrainDiagram(GetNewStrainDiagramInput(diameter, Cbottom, index, isInversed, EnumPivot.B, EnumRegion.Region4, strainBottomSteel,
                    strainTopConcrete, Length.Zero));
                strainDiagramsRegion.Add(strainDiagram);
            }

            return strainDiagramsRegion;
        }
        /// <summary>
        /// Region 5: top strain falls from εcu2 to εc2 while each line turns about the point
        /// (pivot_c_level, εc2). The steel strain is read off that line, so StrainDiagram rebuilds
        /// the same line from the top and steel strains.
        /// </summary>
        private List<StrainDiagram> GetStrainDiagramsRegion5(IConcreteDesign concreteDesign, Length diameter, Length Cbottom,
            bool isInversed, int lastIndex, Length pivot_c_level)
        {
            List<StrainDiagram> strainDiagramsRegion = new List<StrainDiagram>();
            int index = lastIndex;

            StrainDiagram strainDiagram;

            double strainTopConcreteBeginning = Math.Round(concreteDesign.EpsilonCu2, 4);
            double strainTopConcreteEnd = Math.Round(concreteDesign.EpsilonC2, 4);


            double slopeFormula;
            double strainBottomSteelFormula;
            Length ordinateAtOriginFormula;

            // Example: 0.0035 down to 0.002 over 0.001 gives ceil(1.5) = 2 steps of 0.00075 and 3
            // diagrams.
            int iterations = Convert.ToInt32(Math.Ceiling((strainTopConcreteBeginning - strainTopConcreteEnd) / _strainLittleStep));
            double strainStep = (strainTopConcreteBeginning - strainTopConcreteEnd) / Convert.ToDouble(iterations);
            double strainTopConcrete;
            for (int i = 0; i < iterations + 1; i++)
            {
                index++;
                strainTopConcrete = Math.Round(strainTopConcreteBeginning - Convert.ToDouble(i) * strainStep, 4);
                // Slope through the top point (D/2, top) and the pivot; it is 0 when the top
                // strain equals εc2, as on the last pass of the example, leaving the section
                // uniformly at εc2.
                slopeFormula = (strainTopConcrete - concreteDesign.EpsilonC2) / (diameter.Meters / 2 - pivot_c_level.Meters);
                // Strain at the middle, the pivot strain minus slope times pivot level; it is held
                // in a Length and only its Meters value is read.
                ordinateAtOriginFormula = Length.FromMeters(concreteDesign.EpsilonC2 - slopeFormula * pivot_c_level.Meters);
                // Line evaluated at the steel level −D/2 + cbottom.
                strainBottomSteelFormula = slopeFormula * (-diameter.Meters / 2 + Cbottom.Meters) + ordinateAtOriginFormula.Meters;

                // The pivot level is kept on the diagram as PivotCLevel; the other regions pass
                // zero.
                strainDiagram = new StrainDiagram(GetNewStrainDiagramInput(diameter, Cbottom, index, isInversed, EnumPivot.C, EnumRegion.Region5, strainBottomSteelFormula,
                    strainTopConcrete, pivot_c_level));
                strainDiagramsRegion.Add(strainDiagram);
            }

            return strainDiagramsRegion;
        }
        /// <summary>
        /// Packs one diagram's values; StrainDiagram reads all its strains and geometry from this
        /// object.
        /// </summary>
        private StrainDiagramInput GetNewStrainDiagramInput(Length diameter, Length cbottom, int index, bool isInversed,
          EnumPivot pivot, EnumRegion region, double strainBottomSteel, double strainTopConcrete, Length pivotCLevel)
        {
            return new StrainDiagramInput()
            {
                Diameter = diameter,
                Cbottom = cbottom,
                Index = index,
                IsInversed = isInversed,
                Pivot = pivot,
                Region = region,
                StrainTopConcrete = strainTopConcrete,
                StrainBottomSteel = strainBottomSteel,
                PivotCLevel = pivotCLevel
            };
        }
    }
}
