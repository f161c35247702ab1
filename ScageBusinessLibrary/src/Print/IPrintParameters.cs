/*
 * Top-level print options. It has a flag for whether the case is printed at all, switches for the
 * shared report sections, and three read-only groups of switches for rectangular, circular and
 * circular preliminary design output.
 */
namespace ScageBusinessLibrary.Print
{
    public interface IPrintParameters
    {
        #region Properties

        bool IsCaseToPrint { get; set; }

        bool GeneralData { get; set; }

        bool BehavioralLaw { get; set; }

        bool PartialFactors { get; set; }

        bool EnvelopesList { get; set; }

        bool PhaseDesignGraph { get; set; }

        bool PhaseDesignTable { get; set; }

        IRectangularPrintParameters RectangularPrintParameters { get; }

        ICircularPrintParameters CircularPrintParameters { get; }

        ICircularPreliminaryDesignPrintParameters CircularPreliminaryDesignPrintParameters { get; }

        #endregion
    }
}
