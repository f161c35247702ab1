/*
 * Adapts the generic uniform diagram service to circular load sections, each holding a ULS and an
 * SLS torsor. It supplies four hooks: deciding which list entries are extrema, interpolating
 * torsor values between two sections by level, copying them from one section to another, and
 * creating a new section at a level. Each hook runs the same per-torsor helper on both torsors
 * through a selector lambda. Adding a torsor component therefore means editing the extremum,
 * interpolation and copy helpers together. The extremum test looks at N, MxPos, MxNeg, Vx, MyPos,
 * MyNeg and Vy, while interpolation and copying also handle VxPos, VxNeg, VyPos and VyNeg.
 */
using Common;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using DalveNo.DiagramManager;
using Core = UnitsNet;

namespace Providers.UniformPhaseService
{
    public class CircularUniformPhaseService : UniformDiagramService<ICircularLoadsSection>
    {
        protected override bool IsExtremum(List<ICircularLoadsSection> loadList, int index)
        {
            // An out-of-range index is never an extremum. The first and last entries always are,
            // so a one-element list returns true for index 0.
            if (index < 0 || index > loadList.Count - 1) return false;
            if (index == 0 || index == loadList.Count - 1) return true;
            // An interior entry is an extremum if any checked component turns in either the ULS or
            // the SLS torsor.
            return IsLoadExtremum(x => x.UlsTorsor, loadList[index], loadList[index - 1], loadList[index + 1]) 
                || IsLoadExtremum(x => x.SlsTorsor, loadList[index], loadList[index - 1], loadList[index + 1]);
        } 

        protected bool IsLoadExtremum(Func<ICircularLoadsSection, ICircularTorsor> getTorsor, ICircularLoadsSection currentLoad, ICircularLoadsSection prevLoad, ICircularLoadsSection nextLoad)
        {
            // A missing neighbour never makes an extremum. The interior indices passed by
            // IsExtremum only produce null here if the list itself holds nulls.
            if (prevLoad == null || nextLoad == null) { return false; }

            // A component turns when the sign of its change from the previous section differs from
            // the sign of its change to the next one. For N values 10, 20, 15 the signs are +1 and
            // -1, so the result is true; for 10, 20, 30 they are equal, so it is false. A plateau
            // also counts: for 10, 10, 15 the signs are 0 and +1, so the result is true.
            if (Math.Sign(getTorsor(currentLoad).N.Kilonewtons-getTorsor(prevLoad).N.Kilonewtons) != Math.Sign(getTorsor(nextLoad).N.Kilonewtons - getTorsor(currentLoad).N.Kilonewtons)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MxPos.KilonewtonMeters-getTorsor(prevLoad).MxPos.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MxPos.KilonewtonMeters - getTorsor(currentLoad).MxPos.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MxNeg.KilonewtonMeters-getTorsor(prevLoad).MxNeg.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MxNeg.KilonewtonMeters - getTorsor(currentLoad).MxNeg.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).Vx.Kilonewtons-getTorsor(prevLoad).Vx.Kilonewtons) != Math.Sign(getTorsor(nextLoad).Vx.Kilonewtons - getTorsor(currentLoad).Vx.Kilonewtons)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MyPos.KilonewtonMeters-getTorsor(prevLoad).MyPos.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MyPos.KilonewtonMeters - getTorsor(currentLoad).MyPos.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).MyNeg.KilonewtonMeters-getTorsor(prevLoad).MyNeg.KilonewtonMeters) != Math.Sign(getTorsor(nextLoad).MyNeg.KilonewtonMeters - getTorsor(currentLoad).MyNeg.KilonewtonMeters)) { return true; }
            if (Math.Sign(getTorsor(currentLoad).Vy.Kilonewtons-getTorsor(prevLoad).Vy.Kilonewtons) != Math.Sign(getTorsor(nextLoad).Vy.Kilonewtons - getTorsor(currentLoad).Vy.Kilonewtons)) { return true; }
            
            return false;
        }

        protected override void SetInterpolatedValues(ICircularLoadsSection load1, ICircularLoadsSection load2, ICircularLoadsSection resLoad)
        {
            SetTorsorInterpolatedValues(x => x.UlsTorsor, load1, load2, resLoad);
            SetTorsorInterpolatedValues(x => x.SlsTorsor, load1, load2, resLoad);
        }

        protected void SetTorsorInterpolatedValues(Func<ICircularLoadsSection, ICircularTorsor> getTorsor, ICircularLoadsSection load1, ICircularLoadsSection load2, ICircularLoadsSection resLoad)
        {
            // Each component is interpolated by level between load1 and load2 at resLoad's level.
            // For example, an N of 100 kN at 0 m and 200 kN at 2 m gives 150 kN at 1 m.
            getTorsor(resLoad).N = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).N.Kilonewtons, getTorsor(load2).N.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            // Moments are interpolated in kilogram-force metres while the extremum test compares
            // kilonewton metres. A linear interpolation gives the same result in either unit, up
            // to floating-point rounding.
            getTorsor(resLoad).MxNeg = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MxNeg.KilogramForceMeters, getTorsor(load2).MxNeg.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).MxPos = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MxPos.KilogramForceMeters, getTorsor(load2).MxPos.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).Vx = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).Vx.Kilonewtons, getTorsor(load2).Vx.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VxPos = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VxPos.Kilonewtons, getTorsor(load2).VxPos.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VxNeg = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VxNeg.Kilonewtons, getTorsor(load2).VxNeg.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).MyNeg = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MyNeg.KilogramForceMeters, getTorsor(load2).MyNeg.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).MyPos = Core.Torque.FromKilogramForceMeters(Utils.LinearInterpolation(getTorsor(load1).MyPos.KilogramForceMeters, getTorsor(load2).MyPos.KilogramForceMeters, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).Vy = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).Vy.Kilonewtons, getTorsor(load2).Vy.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VyPos = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VyPos.Kilonewtons, getTorsor(load2).VyPos.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters));
            getTorsor(resLoad).VyNeg = Core.Force.FromKilonewtons(Utils.LinearInterpolation(getTorsor(load1).VyNeg.Kilonewtons, getTorsor(load2).VyNeg.Kilonewtons, load1.Level.Meters, load2.Level.Meters, resLoad.Level.Meters)); 
        }

        protected override void SetValues(ICircularLoadsSection resLoad, ICircularLoadsSection refLoad)
        {
            SetTorsorValues(x => x.UlsTorsor, resLoad, refLoad);
            SetTorsorValues(x => x.SlsTorsor, resLoad, refLoad);
        }

        protected void SetTorsorValues(Func<ICircularLoadsSection, ICircularTorsor> getTorsor, ICircularLoadsSection resLoad, ICircularLoadsSection load)
        {
            // Each component is assigned one by one into resLoad's existing torsor. The torsor
            // object is not replaced, and the UnitsNet quantities are value types, so later
            // changes to load do not reach resLoad.
            getTorsor(resLoad).N = getTorsor(load).N;
            getTorsor(resLoad).MxNeg = getTorsor(load).MxNeg;
            getTorsor(resLoad).MxPos = getTorsor(load).MxPos;
            getTorsor(resLoad).Vx = getTorsor(load).Vx;
            getTorsor(resLoad).VxPos = getTorsor(load).VxPos;
            getTorsor(resLoad).VxNeg = getTorsor(load).VxNeg;
            getTorsor(resLoad).MyNeg = getTorsor(load).MyNeg;
            getTorsor(resLoad).MyPos = getTorsor(load).MyPos;
            getTorsor(resLoad).Vy = getTorsor(load).Vy;
            getTorsor(resLoad).VyPos = getTorsor(load).VyPos;
            getTorsor(resLoad).VyNeg = getTorsor(load).VyNeg;
        }

        protected override ICircularLoadsSection CreateLine(Core.Length level)
        {
            var circularLoad = new CircularLoadsSection {
                Level = level
            };
            // Both torsors of a newly created section are filled with 0 before it is returned, so
            // it starts with zero values rather than leftover ones.
            circularLoad.UlsTorsor.FillWith(0);
            circularLoad.SlsTorsor.FillWith(0);
            return circularLoad;
        }
    }
}
