/*
 * Results at one level of a circular section: the loads there, plus ULS and SLS results, including
 * separate sets for regular and inversed flexion. The level of the loads gives the diagram
 * coordinate through GetZ.
 */
using DalveNo.DiagramManager;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design.Sls.Crack;
using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results.Circular;

public class CircularLoadSectionResult : ICircularLoadSectionResult, IDiagramEntry
{
    #region contructor

    /// <summary>
    /// Only Loads and the general ULS and SLS results are created here; the four regular and
    /// inversed flexion results stay null until assigned.
    /// </summary>
    public CircularLoadSectionResult()
    {
        Loads = new CircularLoadsSection();
        UlsCircularResults = new CircularResultsUls();
        SlsCircularResults = new CircularResultsSls();
    }

    #endregion

    #region Interface implement

   

    /// <inheritdoc />
    public ICircularLoadsSection Loads { get; set; }
    /// <inheritdoc />
    public double GetZ()
    {
        // Needs Loads to be non-null, since this reads its Level and returns it in meters; for
        // example, a level of -12.5 m gives -12.5.
        return Loads.Level.Meters;
    }
    /// <inheritdoc />
    public ICircularResultsUls UlsCircularResultsRegularFlexion { get; set; }

    /// <inheritdoc />
    public ICircularResultsSls SlsCircularResultsRegularFlexion { get; set; }

    /// <inheritdoc />
    public ICircularResultsUls UlsCircularResultsInversedFlexion { get; set; }

    /// <inheritdoc />
    public ICircularResultsSls SlsCircularResultsInversedFlexion { get; set; }

    /// <inheritdoc />
    public ICircularResultsUls UlsCircularResults { get; set; }

    /// <inheritdoc />
    public ICircularResultsSls SlsCircularResults { get; set; }

    #endregion
}
