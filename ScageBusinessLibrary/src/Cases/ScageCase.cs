using System;
using SydeNo.ModelUtils;
using ScageBusinessLibrary.Print;

namespace ScageBusinessLibrary.Cases
{
    /// <summary>
    /// A case - with project and print parameters
    /// </summary>
    [Serializable]
    public class ScageCase : IScageCase 
    {
        /// <summary>
        /// Name of case
        /// </summary>
        public string Name { get; set; } = string.Empty;


        /// <summary>
        /// Is fav ?
        /// </summary>
        public bool IsFavorite { get; set; }


        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; } = string.Empty;


        /// <summary>
        /// Scage project
        /// </summary>
        public IScageProject ScageProject { get; set; } 

        /// <summary>
        /// The print parameters
        /// </summary>
        public IPrintParameters PrintParameters { get; set; }

        /// <summary>
        /// Name and Description default to empty strings; the project and print parameters are
        /// stored as given and may be null.
        /// </summary>
        public ScageCase(IScageProject project, IPrintParameters printParameters)
        {
            ScageProject = project;
            PrintParameters = printParameters;
        }
    }
}
