/*
 * SLS results for a circular section, adding concrete and steel stresses with their positions,
 * allowable steel stresses in plain and homogenized form, and crack results to CircularResults.
 * The constructor creates an empty SLS interaction diagram. SlsCrackSideResults starts null, with
 * its flag false.
 */
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using UnitsNet;
namespace ScageBusinessLibrary.Results.Circular
    {
    public class CircularResultsSls : CircularResults , ICircularResultsSls
        {
        public CircularResultsSls()
            {
            SlsInteractionDiagram = new InteractionDiagramSls();
            }

        public Pressure ConcreteStress { get; set; }

        public Length ConcreteStressPosition { get; set; }

        public Pressure LowerStress { get; set; }

        public Length LowerStressLevel { get; set; }

        public Pressure SteelStress { get; set; }

        public Pressure SteelHomogenizedStress { get; set; }

        public Length SteelStressPosition { get; set; }

        public Pressure SteelAllowableStress { get; set; }

        public Pressure SteelHomogenizedAllowableStress { get; set; }

        public IInteractionDiagramSls SlsInteractionDiagram { get; set; }

        public bool IsThereSlsCrackSideResults { get; set; }

        public ISlsCrackSideResults SlsCrackSideResults { get; set; }
        }

    }
