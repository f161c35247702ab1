using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls.Shear;

/// <summary>
/// Holds the ultimate-load shear results of a section, as computed by the shear service.
/// </summary>
[Serializable]
public class SectionDesignResultsUlsShear : ISectionDesignResultsUlsShear
{
    /// <inheritdoc />
    public Angle Alpha { get; set; }

    /// <inheritdoc />
    public double AlphaCw { get; set; }

    /// <inheritdoc />
    public Area Asl { get; set; }

    /// <inheritdoc />
    public Area Astrans { get; set; }

    /// <inheritdoc />
    public Area AstransMin { get; set; }

    /// <inheritdoc />
    public Area AsTransPerMeter { get; set; }

    /// <inheritdoc />
    public double CRdc { get; set; }

    /// <inheritdoc />
    public double K { get; set; }

    /// <inheritdoc />
    public double K1 { get; set; }

    /// <inheritdoc />
    public double Rho1 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaCp { get; set; }

    /// <inheritdoc />
    public bool SteelTransNeeded { get; set; }

    /// <inheritdoc />
    public double V1 { get; set; }

    /// <inheritdoc />
    public Force Ved { get; set; }

    /// <inheritdoc />
    public bool VedGreatherThanVRdc { get; set; }

    /// <inheritdoc />
    public double Vmin { get; set; }

    /// <inheritdoc />
    public Force VRdc { get; set; }

    /// <inheritdoc />
    public Force VRdc1 { get; set; }

    /// <inheritdoc />
    public Force VRdc2 { get; set; }

    /// <inheritdoc />
    public Force VRdMax { get; set; }

    /// <inheritdoc />
    public Force VRds { get; set; }

    /// <inheritdoc />
    public ISectionDesignResultsUlsShear Copy()
    {
        return (ISectionDesignResultsUlsShear)MemberwiseClone();
    }
}
