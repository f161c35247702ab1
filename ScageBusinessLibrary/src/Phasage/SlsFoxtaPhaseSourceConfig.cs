/*
 * SLS Foxta config with no fields of its own; copying uses the base config copy.
 */
namespace ScageBusinessLibrary.Phasage
{
    public class SlsFoxtaPhaseSourceConfig : FoxtaPhaseSourceConfig, ISlsFoxtaPhaseSourceConfig
    {
        public void CopyInto(ISlsFoxtaPhaseSourceConfig toCopy) => base.CopyInto(toCopy);
    }
}
