using SydeNo.ModelUtils;
using System;
using UnitsNet;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class Bar : IBar
    {
        /// <summary>
        /// The bar group position which owns this bar, if applicable
        /// </summary>
        public IBarGroupPosition BarGroupPosition { get; set; }

        /// <summary>
        /// The position in the group is set independently of BarGroupPosition and is not checked
        /// against it.
        /// </summary>
        public EnumInGroupPosition PositionInGroup { get; set; }
    }
}
