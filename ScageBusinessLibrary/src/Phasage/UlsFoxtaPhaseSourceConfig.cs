/*
 * ULS Foxta config that adds a partial factor, defaulting to 1, which its copy method sets after
 * copying the base fields.
 */
namespace ScageBusinessLibrary.Phasage
{
    public class UlsFoxtaPhaseSourceConfig : FoxtaPhaseSourceConfig, IUlsFoxtaPhaseSourceConfig
    {
        public double PartialFactor { get; set; } = 1;
        public void CopyInto(IUlsFoxtaPhaseSourceConfig toCopy)
        {
            base.CopyInto(toCopy);
            toCopy.PartialFactor = PartialFactor;
        }
    }
}
