/*
 * Two print switches, one for each circular preliminary design workflow: pile design and the
 * interaction diagram generator.
 */
namespace ScageBusinessLibrary.Print
{
    public interface ICircularPreliminaryDesignPrintParameters
    {
        #region Properties

        bool PilePreliminaryDesign { get; set; }

        bool InteractionDiagramGenerator { get; set; }

        #endregion
    }
}
