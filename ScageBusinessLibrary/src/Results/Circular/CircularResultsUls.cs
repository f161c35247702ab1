/*
 * ULS results for a circular section. The constructor creates empty shear results and an empty ULS
 * interaction diagram, so neither is null on a new instance.
 */
using UnitsNet;
namespace ScageBusinessLibrary.Results.Circular
    {
    public class CircularResultsUls : CircularResults , ICircularResultsUls
        {
        public CircularResultsUls()
            {
            UlsShearResults = new ShearResultsUls();
            UlsInteractionDiagram = new InteractionDiagramUls();
            }

        public IShearResultsUls UlsShearResults { get; set; }

        public IInteractionDiagramUls UlsInteractionDiagram { get; set; }
        }
    }
