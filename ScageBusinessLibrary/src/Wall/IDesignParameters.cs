/*
 * Common base: a number plus the chosen SLS and ULS situations.
 */
namespace ScageBusinessLibrary.Wall
{
    public interface IDesignParameters
    {
        int Number { get; set; }

        EnumSlsSituation SlsSituation { get; set; }

        EnumUlsSituation UlsSituation { get; set; }
    }
}
