/*
 * Searches for the bending moment at which a section under a fixed axial force first reaches its
 * serviceability stress limit in steel or concrete. Starting from the previous limit moment, it
 * widens a bracket in fixed moment steps until the lower end stays within both limits and the
 * upper end exceeds one. It then halves the bracket until a result reports the end of iteration.
 * Every trial moment is turned into a torsor that keeps the user's moment sign and My/Mx ratio.
 * One shared SlsAngleIterator solves each trial, seeded with the previous neutral-axis angle.
 */
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.Results.Circular;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class SlsBendingIterator
    {
        private int MaxIterations = ConstantValues.MaxIterations;
        public SlsBendingIterator(SlsStressDiagramInput slsStressDiagramInput)
        {
            SlsStressDiagramInput = slsStressDiagramInput;
        }
        private SlsStressDiagramInput SlsStressDiagramInput { get; }
        private Pressure ConcreteSlsStressAllowed { get => SlsStressDiagramInput.ConcreteSlsMaxStressAllowed; }
        private Pressure SteelSlsStressAllowed { get => SlsStressDiagramInput.SteelSlsMaxStressAllowed; }
        /// <summary>
        /// Reset from the constants at the start of each search.
        /// </summary>
        private Torque BendingStep { get; set; }

        public SlsStressDiagram GetSlsLimitStressDiagram(int index, IAppliedTorsor userResultantTorsor, Force n, Torque previousLimitBending, Angle previousAngle, Line tangentParallelAxisToNeutralAxis, Line oppositeTangentParallelAxisToNeutralAxis, Line centeredAxisParallelToNeutralAxis)
        {

            BendingStep = ConstantValues.BendingStep;
            SlsAngleIterator slsAngleIterator = new SlsAngleIterator(SlsStressDiagramInput);
            // The bracket starts one step above the previous limit moment, e.g. a previous limit
            // of 1.0 MN·m and a 0.1 MN·m step give 1.0 to 1.1 MN·m, so the search begins next to
            // the last limit.
            Torque mXUpLimit = previousLimitBending + BendingStep;
            SlsStressDiagramMainResults slsStressDiagramMainResultsUp = GetSlsStressDiagramMainResults(n, mXUpLimit, userResultantTorsor, slsAngleIterator, ConcreteSlsStressAllowed, SteelSlsStressAllowed, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, previousAngle.Radians);
            Torque mXLowLimit = previousLimitBending;
            SlsStressDiagramMainResults slsStressDiagramMainResultsDown = GetSlsStressDiagramMainResults(n, mXLowLimit, userResultantTorsor, slsAngleIterator, ConcreteSlsStressAllowed, SteelSlsStressAllowed, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, previousAngle.Radians);
            EnumMaterial materialStressDirection = EnumMaterial.Steel;

            SlsStressDiagramMainResults slsStressDiagramMainResultsMiddle;
            Torque mXMiddle;
            for (int i = 0; i < MaxIterations; i++)
            {
                // Both ends can move in the same pass. The upper end climbs while it is still
                // within both limits, and the lower end drops while it exceeds either limit. The
                // lower end may drop below zero, which then yields an inversed torsor.
                if (!slsStressDiagramMainResultsUp.IsSteelStressExceded && !slsStressDiagramMainResultsUp.IsConcreteStressExceded)
                {
                    mXUpLimit = mXUpLimit + BendingStep;
                    slsStressDiagramMainResultsUp = GetSlsStressDiagramMainResults(n, mXUpLimit, userResultantTorsor, slsAngleIterator, ConcreteSlsStressAllowed, SteelSlsStressAllowed, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, previousAngle.Radians);
                }
                if (slsStressDiagramMainResultsDown.IsSteelStressExceded || slsStressDiagramMainResultsDown.IsConcreteStressExceded)
                {
                    mXLowLimit = mXLowLimit - BendingStep;
                    slsStressDiagramMainResultsDown = GetSlsStressDiagramMainResults(n, mXLowLimit, userResultantTorsor, slsAngleIterator, ConcreteSlsStressAllowed, SteelSlsStressAllowed, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, previousAngle.Radians);
                }

                // Stops once the bracket straddles a limit: concrete is within its limit at the
                // lower end but exceeded at the upper end, or the same holds for steel. If the cap
                // is reached first, bisection still runs on the bracket as it stands.
                if ((!slsStressDiagramMainResultsDown.IsConcreteStressExceded) && slsStressDiagramMainResultsUp.IsConcreteStressExceded
                    || (slsStressDiagramMainResultsUp.IsSteelStressExceded && (!slsStressDiagramMainResultsDown.IsSteelStressExceded)))
                {
                    break;
                }
            }

            // Seeded with the upper result so that a diagram is returned even if the bisection
            // loop never runs.
            slsStressDiagramMainResultsMiddle = slsStressDiagramMainResultsUp;
            for (int i = 0; i < MaxIterations; i++)
            {
                mXMiddle = GetMx(mXLowLimit, mXUpLimit);
                slsStressDiagramMainResultsMiddle = GetSlsStressDiagramMainResults(n, mXMiddle, userResultantTorsor, slsAngleIterator, ConcreteSlsStressAllowed, SteelSlsStressAllowed, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, previousAngle.Radians);
                if (slsStressDiagramMainResultsMiddle.EndInteration)
                {
                    break;
                }
                // Traced case by case, the selection and the switch below reduce to one rule: if
                // the middle moment exceeds either limit it becomes the new upper end, otherwise
                // the new lower end. Steel exceeded picks Steel and moves the upper end. Concrete
                // exceeded alone picks Concrete and also moves the upper end. Neither exceeded
                // picks Steel and moves the lower end.
                if (slsStressDiagramMainResultsMiddle.IsSteelStressExceded)
                {
                    materialStressDirection = EnumMaterial.Steel;
                }
                else if (slsStressDiagramMainResultsMiddle.IsConcreteStressExceded)
                {
                    materialStressDirection = EnumMaterial.Concrete;
                }
                else
                {
                    materialStressDirection = EnumMaterial.Steel;
                }

                switch (materialStressDirection)
                {
                    case EnumMaterial.Concrete:
                        if (slsStressDiagramMainResultsMiddle.IsConcreteStressExceded)
                        {
                            mXUpLimit = mXMiddle;
                        }
                        else
                        {
                            mXLowLimit = mXMiddle;
                        }
                        break;
                    case EnumMaterial.Steel:
                        {
                            if (slsStressDiagramMainResultsMiddle.IsSteelStressExceded)
                            {
                                mXUpLimit = mXMiddle;
                            }
                            else
                            {
                                mXLowLimit = mXMiddle;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            return slsStressDiagramMainResultsMiddle.SlsStressDiagram;
        }
        /// <summary>
        /// Midpoint of the bracket, e.g. 1.2 and 1.4 MN·m give 1.3 MN·m.
        /// </summary>
        private Torque GetMx(Torque lowerBoundingBending, Torque upperBoundingBending)
        {
            return 0.5 * (lowerBoundingBending + upperBoundingBending);
        }
        /// <summary>
        /// Evaluates one trial moment: a negative moment is flagged as inversed, turned into a full
        /// torsor, solved for its neutral axis from the given starting angle, then checked against
        /// both allowed stresses.
        /// </summary>
        private SlsStressDiagramMainResults GetSlsStressDiagramMainResults(Force n, Torque mx, IAppliedTorsor userResultantTorsor, SlsAngleIterator angleIterator, Pressure concreteSlsStressAllowed, Pressure steelSlsStressAllowed, Line tangentParallelAxisToNeutralAxis, Line oppositeTangentParallelAxisToNeutralAxis, Line centeredAxisParallelToNeutralAxis, double phiInitialValueRadians = 0)
        {
            bool isInversed = mx.MeganewtonMeters < 0;
            IAppliedTorsor resultantTorsor = GetResultantTorsor(n, mx, userResultantTorsor, isInversed);
            SlsStressDiagram slsStressDiagram = angleIterator.GetSlsStressDiagram(0, isInversed, resultantTorsor, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, phiInitialValueRadians);
            SlsStressDiagramMainResults slsStressDiagramMainResults = new SlsStressDiagramMainResults(slsStressDiagram, concreteSlsStressAllowed, steelSlsStressAllowed);

            return slsStressDiagramMainResults;
        }

        /// <summary>
        /// Builds the torsor for a trial moment: the magnitude comes from currentM and the sign
        /// from the user's moment, flipped when inversed. For example, a user Mx of -2 MN·m with
        /// currentM of 0.5 gives Mx = -0.5, while currentM of -0.5 gives +0.5. If the user's
        /// component is zero, its sign is zero and so is the trial moment. Axial force is the given
        /// n; shears, flexion mode and the reverse flag come from the user's torsor.
        /// </summary>
        private IAppliedTorsor GetResultantTorsor(Force n, Torque currentM, IAppliedTorsor userResultantTorsor, bool isInversed)
        {

            // Bending about Y: Mx is zero and the trial moment goes entirely into My.
            if (userResultantTorsor.FlexionMode == EnumFlexionMode.SimpleFlexionAboutY || userResultantTorsor.FlexionMode == EnumFlexionMode.CompoundFlexionAboutY)
            {
                Torque mx = Torque.Zero;
                Torque my = (!isInversed) ? Torque.FromMeganewtonMeters(System.Math.Abs(currentM.MeganewtonMeters) * System.Math.Sign(userResultantTorsor.My.MeganewtonMeters)) : Torque.FromMeganewtonMeters(System.Math.Abs(currentM.MeganewtonMeters) * -1 * System.Math.Sign(userResultantTorsor.My.MeganewtonMeters));

                return new AppliedTorsor(n, mx, my, userResultantTorsor.Vx, userResultantTorsor.Vy, userResultantTorsor.FlexionMode, isInversed, userResultantTorsor.IsReverse)
                {
                    RatioMyOnMx = userResultantTorsor.RatioMyOnMx
                };
            }
            else
            {
                Torque mx = (!isInversed) ? Torque.FromMeganewtonMeters(System.Math.Abs(currentM.MeganewtonMeters) * System.Math.Sign(userResultantTorsor.Mx.MeganewtonMeters)) : Torque.FromMeganewtonMeters(System.Math.Abs(currentM.MeganewtonMeters) * -1 * System.Math.Sign(userResultantTorsor.Mx.MeganewtonMeters));
                // Other modes keep the user's My/Mx ratio, so My follows the trial Mx in
                // proportion.
                Torque my = userResultantTorsor.RatioMyOnMx * mx;
                return new AppliedTorsor(n, mx, my, userResultantTorsor.Vx, userResultantTorsor.Vy, userResultantTorsor.FlexionMode, isInversed, userResultantTorsor.IsReverse)
                {
                    RatioMyOnMx = userResultantTorsor.RatioMyOnMx
                };
            }

        }
    }
}
