/*
 * Serializable set of crack-width values for one side of a section, running from geometry and
 * reinforcement through coefficients K1 to K4 and Kt to SrMax and Wk, with a field-by-field copy.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack;

[Serializable]
public class SlsCrackSideResults : Interfaces.ISlsCrackSideResults
{
    #region Override

    public Length Bw { get; set; }

    public Length EquivalentBarDiameter { get; set; }

    public Area Aceff { get; set; }

    public Area AsTraction { get; set; }

    public Length C { get; set; }

    public double EpsilonSmMinusEpsilonCm { get; set; }

    /// <summary>
    /// These coefficients are plain numbers stored as set, with no range check here.
    /// </summary>
    public double K1 { get; set; }
    public double K2 { get; set; }
    public double K3 { get; set; }
    public double K4 { get; set; }

    public double Kt { get; set; }

    public double RhoPeff { get; set; }

    public Length SrMax { get; set; }

    public Length Wk { get; set; }

    public Pressure SigmaS { get; set; }

    public Pressure Fcteff { get; set; }

    public Length Hceff { get; set; }

    public double AlphaE { get; set; }

    #region Interface implementation

    /// <summary>
    /// Copies all 18 properties. They are UnitsNet quantities and doubles, all value types, so the
    /// copy shares no state with the source.
    /// </summary>
    public Interfaces.ISlsCrackSideResults Copy()
    {
        return new SlsCrackSideResults
        {
            Bw = Bw,
            EquivalentBarDiameter = EquivalentBarDiameter,
            Aceff = Aceff,
            AlphaE = AlphaE,
            AsTraction = AsTraction,
            C = C,
            EpsilonSmMinusEpsilonCm = EpsilonSmMinusEpsilonCm,
            Fcteff = Fcteff,
            Hceff = Hceff,
            K1 = K1,
            K2 = K2,
            K3 = K3,
            K4 = K4,
            Kt = Kt,
            RhoPeff = RhoPeff,
            SigmaS = SigmaS,
            SrMax = SrMax,
            Wk = Wk
        };
    }
    #endregion

    #endregion
}
