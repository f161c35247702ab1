/*
 * Adds a partial factor and copying into another ULS config to the Foxta config.
 */
namespace ScageBusinessLibrary.Phasage;

public interface IUlsFoxtaPhaseSourceConfig : IFoxtaPhaseSourceConfig
{
    double PartialFactor { get; set; }
    void CopyInto(IUlsFoxtaPhaseSourceConfig toCopy);
}
