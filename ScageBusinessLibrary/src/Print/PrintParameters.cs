/*
 * Holds the general print switches for one case, together with separate switch sets for
 * rectangular, circular and circular preliminary design output. The three sets arrive through the
 * constructor and have private setters, so they cannot be replaced from outside the class, though
 * their own flags stay editable. IsCaseToPrint starts true and the other general flags start
 * false.
 */
namespace ScageBusinessLibrary.Print
    {
    /// <summary>Dummy value class. Represents the information that gets modified when checking and unchecking print options </summary>
    public class PrintParameters : IPrintParameters
        {
        public bool IsCaseToPrint { get; set; } = true;
        
        public PrintParameters( IRectangularPrintParameters rectangularPrintParameters , ICircularPrintParameters circularPrintParameters , ICircularPreliminaryDesignPrintParameters circularPreliminaryDesignPrintParameters )
            {
            RectangularPrintParameters = rectangularPrintParameters;
            CircularPrintParameters = circularPrintParameters;
            CircularPreliminaryDesignPrintParameters = circularPreliminaryDesignPrintParameters;
            }

        public bool GeneralData { get; set; }

        public bool BehavioralLaw { get; set; }

        public bool PartialFactors { get; set; }

        public bool EnvelopesList { get; set; }

        public bool PhaseDesignGraph { get; set; }

        public bool PhaseDesignTable { get; set; }

        public IRectangularPrintParameters RectangularPrintParameters { get; private set; }

        public ICircularPrintParameters CircularPrintParameters { get; private set; }

        public ICircularPreliminaryDesignPrintParameters CircularPreliminaryDesignPrintParameters { get; private set; }
        }
    }
