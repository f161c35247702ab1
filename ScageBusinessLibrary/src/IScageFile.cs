/*
 * Top-level content of a file: a read-only case manager, a reinforced concrete calculator, project
 * information and a read-only flag.
 */
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Options;

namespace ScageBusinessLibrary
{
    public interface IScageFile
    {
        ICaseManager ProjectCaseManager { get; }
        IReinforcedConcreteCalculator ReinforcedConcreteCalculator { get; set; }
        IProjectInfos ProjectInfos { get; set; }
        bool IsReadOnly { get; set; }
    }
}
