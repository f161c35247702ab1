/*
 * Adapts the generic uniform diagram service to rectangular load sections, each holding a Uls and
 * an Sls torsor. It supplies the same four hooks as the circular variant: an extremum test,
 * interpolation by level, a component copy and creation of a section at a level. Each hook applies
 * one per-torsor helper to both torsors through a selector lambda. The extremum test checks N,
 * MPos, MNeg and V, while interpolation and copying also handle VPos and VNeg.
 */
using Common;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using DalveNo.DiagramManager;
using Core = UnitsNet;

namespace Providers.UniformPhaseService
{
    public class RectangularUniformPhaseService : UniformDiagramService<ILoadsSection>
    {
        protected override bool IsExtremum(List<ILoadsSection> loadList, int index)
        {
            // An out-of-range index is never an extremum. The first and last entries always are,
            // so both ends of the diagram are kept.
            if (index < 0 || index > loadList.Count - 1) return false;
            if (index == 0 || index == loadList.Count - 1) return true;
            return IsLoadExtremum(x => x.Uls, loadList[index], loadList[index - 1], loadList[index + 1]) 
                || IsLoadExtremum(x => x.Sls, loadList[index], loadList[index - 1], loadList[index + 1]);
        } 

        protected bool IsLoadExtremum(Func<ILoadsSection, ITorsor> getTorsor, ILoadsSection currentLoad, ILoadsSection prevLoad, ILoadsSection nextLoad)
        {
            // A missing neighbour never makes an extremum. Interior indices from IsExtremum only
            // produce null if the list holds nulls.
            if (prevLoad == null || nextLoad == null) { return false; }

            // A component turns when the sign of its change from the previous section differs from
            // the sign of its change to the next one. For MPos values 5, 8, 8 the signs are +1 and
            // 0, so the result is true. A strictly monotone run such as 5, 8, 11 gives false.
            if (Math.Sign(getTorsor(currentLoad).N.Kilonewtons-getTorsor(prevLoad).N.Kilonewtons) != Math.Sign(getTorsor(nextLoad).N.Kilonewtons - getTorsor(currentLoad).N.Kilonewtons)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MPos.KilonewtonMeters-getTorsor(prevLoad).MPos.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MPos.KilonewtonMeters - getTorsor(currentLoad).MPos.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MNeg.KilonewtonMeters-getTorsor(prevLoad).MNeg.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MNeg.KilonewtonMeters - getTorsor(currentLoad).MNeg.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).V.Kilonewtons-getTorsor(prevLoad).V.Kilonewtons) != Math.Sign(getTorsor(nextLoad).V.Kilonewtons - getTorsor(currentLoad).V.Kilonewtons)) { return true; }            
            
            return false;
        }

        protected override void SetInterpolatedValues(ILoadsSection load1, ILoadsSection load2, ILoadsSection resLoad)
        {
            SetTorsorInterpolatedValues(x => x.Uls, load1, load2, resLoad);
            SetTorsorInterpolatedValues(x => x.Sls, load1, load2, resLoad);
        }

        protected void SetTorsorInterpolatedValues(Func<ILoadsSection, ITorsor> getTorsor, ILoadsSection load1, ILoadsSection load2, ILoadsSection resLoad)
        {
            // Values are interpolated by level between load1 and load2 at resLoad's level. For
            // example, a V of 40 kN at 1 m and 80 kN at 3 m gives 60 kN at 2 m.
            getTorsor(resLoad).N = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).N.Kilonewtons, getTorsor(load2).N.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            // Moments use kilogram-force metres here but kilonewton metres in the extremum test.
            // The linear result is the same in either unit apart from rounding.
            getTorsor(resLoad).MPos = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MPos.KilogramForceMeters, getTorsor(load2).MPos.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).MNeg = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MNeg.KilogramForceMeters, getTorsor(load2).MNeg.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).V = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).V.Kilonewtons, getTorsor(load2).V.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VPos = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VPos.Kilonewtons, getTorsor(load2).VPos.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VNeg = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VNeg.Kilonewtons, getTorsor(load2).VNeg.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
        }

        protected override void SetValues(ILoadsSection resLoad, ILoadsSection refLoad)
        {
            SetTorsorValues(x => x.Uls, resLoad, refLoad);
            SetTorsorValues(x => x.Sls, resLoad, refLoad);
        }

        protected void SetTorsorValues(Func<ILoadsSection, ITorsor> getTorsor, ILoadsSection resLoad, ILoadsSection load)
        {
            // Components are assigned into resLoad's existing torsor. The torsor object is not
            // swapped, and the UnitsNet quantities are value types, so the two sections stay
            // independent.
            getTorsor(resLoad).N = getTorsor(load).N;
            getTorsor(resLoad).MPos = getTorsor(load).MPos;
            getTorsor(resLoad).MNeg = getTorsor(load).MNeg;
            getTorsor(resLoad).V = getTorsor(load).V;
            getTorsor(resLoad).VPos = getTorsor(load).VPos;
            getTorsor(resLoad).VNeg = getTorsor(load).VNeg;
        }

        protected override ILoadsSection CreateLine(Core.Length level)
        {
            var rectangularLoad = new LoadsSection {
                Level = level
            };
            // Both torsors of a newly created section are filled with 0, so it starts from zero
            // values in its components.
            rectangularLoad.Uls.FillWith(0);
            rectangularLoad.Sls.FillWith(0);
            return rectangularLoad;
        }
    }
}
