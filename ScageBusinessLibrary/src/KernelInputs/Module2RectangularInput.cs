/*
 * Extends the rectangular module input with the cage and a list of SLS stress zones.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.KernelInputs
{
    public class Module2RectangularInput : RectangularModuleInput, IModule2RectangularInput
    {
        #region Properties

        public IRectangularCage Cage { get; set; }
        /// <summary>
        /// Each tuple pairs an int with a ULS and an SLS situation and their zones; the list starts
        /// empty, not null.
        /// </summary>
        public List<Tuple<int, EnumUlsSituation, EnumSlsSituation, List<ISigmaSlsZone>>>
            SigmaSlsZones { get; set; } = 
            new List<Tuple<int, EnumUlsSituation, EnumSlsSituation, List<ISigmaSlsZone>>>();

        #endregion
    }
}
