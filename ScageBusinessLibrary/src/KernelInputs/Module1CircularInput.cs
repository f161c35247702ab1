/*
 * Input for the circular Module1 calculation: ULS and SLS situations, two length settings,
 * recalculation and reinforced-concrete flags, wall material, section geometry, cage, construction
 * phases and SLS stress zones. The constructor creates the phase and SLS zone lists empty, so
 * items can be added without a null check. The material, section and cage references start null.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using UnitsNet;
namespace ScageBusinessLibrary.KernelInputs
    {
    public class Module1CircularInput : IModule1CircularInput
        {
        public Module1CircularInput()
            {
            PhasesItems = new List<IPhase>();
            SigmaSlsZones = new List<ISigmaSlsZone>();
            }

        public EnumUlsSituation UlsSituation { get; set; }

        public EnumSlsSituation SlsSituation { get; set; }

        public Length OffsetLength { get; set; }

        public Length MaxCalculationStep { get; set; }

        public bool RecalculateShiftedDiagrams { get; set; }

        public bool DoReinforcedConcreteCalculation { get; set; }

        public IWallMaterial WallMaterial { get; set; }

        public ICircularSectionGeometry CircularSection { get; set; }

        public List<IPhase> PhasesItems { get; set; }

        public List<ISigmaSlsZone> SigmaSlsZones { get; set; }

        public ICircularCage CircularCage { get; set; }
        }
    }
