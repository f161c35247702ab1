/*
 * A numbered load section at a level, with one SLS and one ULS circular torsor that each start
 * zeroed. Copy gives the new section clones from GetClone rather than the same torsor instances,
 * and CopyFrom returns that same kind of copy. GetZ gives the level in meters as the section's
 * position.
 */
using DalveNo.DiagramManager;
using UnitsNet;
namespace ScageBusinessLibrary.Loads
    {
    public class CircularLoadsSection : ICircularLoadsSection
        {
        public CircularLoadsSection()
            {
            }

        public int Number { get; set; }

        public ICircularTorsor SlsTorsor { get; set; } = new CircularTorsor();

        public ICircularTorsor UlsTorsor { get; set; } = new CircularTorsor();

        public Length Level { get; set; }

        public ICircularLoadsSection Copy()
            {
            return new CircularLoadsSection
                {
                Number = Number ,
                Level = Level ,
                SlsTorsor = SlsTorsor.GetClone() ,
                UlsTorsor = UlsTorsor.GetClone()
                };
            }

        public double GetZ() => Level.Meters;

        public virtual IDiagramEntry CopyFrom() => Copy();
        }
    }
