using SydeNo.ModelUtils;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// This base class holds the section number and the limit state situations shared by the
    /// derived design parameter types.
    /// </summary>
    public abstract class DesignParameters : IDesignParameters
    {
        /// <summary>
        ///  The number of the section
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The ULS situation to use
        /// </summary>
        public EnumUlsSituation UlsSituation { get; set; }

        /// <summary>
        /// The SLS situation to use
        /// </summary>
        public EnumSlsSituation SlsSituation { get; set; }
    }
}
