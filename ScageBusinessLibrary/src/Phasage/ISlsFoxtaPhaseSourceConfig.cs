/*
 * Adds copying into another SLS Foxta config to the shared Foxta phase source config.
 */
namespace ScageBusinessLibrary.Phasage;

public interface ISlsFoxtaPhaseSourceConfig : IFoxtaPhaseSourceConfig
{
    void CopyInto(ISlsFoxtaPhaseSourceConfig toCopy);
}
