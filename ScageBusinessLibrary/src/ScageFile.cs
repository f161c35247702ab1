/*
 * Groups a project's case manager, cross-section calculator and project information into one
 * serializable file object, with a settable read-only flag.
 */
using System;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Options;

namespace ScageBusinessLibrary
{
    /// <summary>
    /// A project file: its cases, its cross-section calculator and its project information.
    /// </summary>
    [Serializable]
    public class ScageFile : IScageFile
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScageFile(ICaseManager projectCaseManager, IReinforcedConcreteCalculator reinforcedConcreteCalculator,
            IProjectInfos projectInfos)
        {
            ProjectCaseManager = projectCaseManager;
            ReinforcedConcreteCalculator = reinforcedConcreteCalculator;
            ProjectInfos = projectInfos;
        }

        /// <summary>
        /// Has no setter, so the case manager passed to the constructor stays for the object's
        /// lifetime, while the calculator and project information can be replaced.
        /// </summary>
        public ICaseManager ProjectCaseManager { get; }

        public IReinforcedConcreteCalculator ReinforcedConcreteCalculator { get; set; }

        public IProjectInfos ProjectInfos { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
