/*
 * One row of preliminary design load: a pile name that starts empty, a combination choice, ULS and
 * SLS situations, and a circular torsor that starts zeroed. GetClone copies the plain fields and
 * takes a clone of the torsor through GetClone instead of sharing the instance.
 * ResistantResultantTorsor is a bare pair of axial force and moment with no defaults set.
 */
using UnitsNet;
namespace ScageBusinessLibrary.Loads
    {
    public class CircularTorsorPreliminaryDesign : ICircularTorsorPreliminaryDesign
        {
        public CircularTorsorPreliminaryDesign()
            {
            }

        public string PileName { get; set; } = "";

        public Shared.EnumSlsUls Combination { get; set; }

        public ICircularTorsor CircularTorsor { get; set; } = new CircularTorsor();

        public Wall.EnumUlsSituation UlsSituation { get; set; }

        public Wall.EnumSlsSituation SlsSituation { get; set; }

        public ICircularTorsorPreliminaryDesign GetClone()
            {
            return new CircularTorsorPreliminaryDesign
                {
                PileName = PileName ,
                Combination = Combination ,
                UlsSituation = UlsSituation ,
                SlsSituation = SlsSituation ,
                CircularTorsor = CircularTorsor.GetClone()
                };
            }
        }

    public class ResistantResultantTorsor : IResistantResultantTorsor
        {
        public ResistantResultantTorsor()
            {
            }

        public Force N { get; set; }

        public Torque M { get; set; }
        }
    }
