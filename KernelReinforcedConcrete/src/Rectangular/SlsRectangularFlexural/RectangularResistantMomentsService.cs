/*
 * Computes the resistant bending moments of a rectangular section for both signs, under ULS or
 * SLS, from a single-layer formula. The positive moment uses the left steel with the bottom
 * distance and the left SLS stress. The negative moment uses the right steel with the top distance
 * and is negated.
 */
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.KernelInputs;
using UnitsNet;
using ScageBusinessLibrary.CalcParameters;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural
{
    public class RectangularResistantMomentsService : IRectangularResistantMomentsService
    {
        public IResistantBending GetResistantBendingMoments(IResistantMomentsRectangularSectionInput input)
        {
            return new ResistantBending
            {
                Positive = GetResistantBendingMoment(input.Combination,
                                                     input.SteelSectionsSet.AsLeft.Section, input.SlsSteelStressLeft, input.SteelPosition.Dbottom,
                                                     input.RectangularSectionGeometry, input.DesignMaterials,
                                                     input.UlsSituation),
                Negative = -GetResistantBendingMoment(input.Combination,
                                                   input.SteelSectionsSet.AsRight.Section, input.SlsSteelStressRight, input.SteelPosition.Dtop,
                                                   input.RectangularSectionGeometry, input.DesignMaterials,
                                                   input.UlsSituation)
            };
        }
        /// <summary>
        /// Here c1 is the steel distance subtracted from h to get the lever arm. An unmatched
        /// combination leaves the moment at zero.
        /// </summary>
        private Torque GetResistantBendingMoment(EnumSlsUls combination, Area as1, Pressure sigmaS1, Length c1,
            IRectangularSectionGeometry rectangularSectionGeometry, IDesignMaterials designMaterials,
            EnumUlsSituation ulsSituation)
        {
            Torque mRd = Torque.Zero;
            Length thickness = rectangularSectionGeometry.Thickness;
            Length width = rectangularSectionGeometry.Width;

            switch (combination)
            {
                case EnumSlsUls.Uls:

                    double lambda = designMaterials.ConcreteDesignUls.Lambda;
                    Pressure sigmaD = designMaterials.SteelDesignUls.Sigma(designMaterials.SteelDesignUls.EpsilonUd);
                    Pressure fcu = designMaterials.ConcreteDesignUls.GetFcu(ulsSituation);
                    // Uses a rectangular concrete block against steel stressed at EpsilonUd: x =
                    // As·σ / (b·λ·fcu), then M = b·λ·x·fcu·(h − c − λx/2). Example: As = 1E-3 m²,
                    // σ = 400 MPa, b = 1 m, λ = 0.8 and fcu = 10 MPa give x = 0.05 m. With h = 0.3
                    // m and c = 0.03 m, M = 0.4 · 0.25 = 0.1 MNm.
                    Length x = Length.FromMeters(as1.SquareMeters * sigmaD / (width.Meters * lambda * fcu));
                    mRd = width * designMaterials.ConcreteDesignUls.Lambda * x * fcu * (thickness - c1 - lambda / 2 * x);
                    break;
                case EnumSlsUls.Sls:

                    Pressure sigmaMaxAllowedSls = designMaterials.ConcreteDesignSls.SlsSigmaMaxAllowed;
                    // Uses a triangular concrete stress that peaks at the allowed maximum, where
                    // As·σs = ½·b·x·σc gives x = 2·As·σs / (b·σc) and the lever arm is h − c −
                    // x/3. Example: As = 1E-3 m², σs = 300 MPa, b = 1 m and σc = 15 MPa give x =
                    // 0.04 m. With h = 0.3 m and c = 0.03 m, M ≈ 0.3 · 0.2567 ≈ 0.077 MNm.
                    Length ClsSls = Length.FromMeters(2 * as1.SquareMeters * sigmaS1.Megapascals / width.Meters / sigmaMaxAllowedSls.Megapascals);
                    Length z = thickness - c1 - ClsSls / 3;
                    mRd = 0.5 * width * ClsSls * sigmaMaxAllowedSls * z;
                    break;
            }

            return mRd;
        }


    }
}
