/*
 * Holds three plain double factors, GammaC, GammaS and AlphaE, each readable and writable.
 */
namespace ScageBusinessLibrary.CalcParameters
{
    public interface IPartialFactorSet
    {
        double GammaC { get; set; }
        double GammaS { get; set; }
        double AlphaE { get; set; }
    }
}
