using ScageBusinessLibrary.Shared;
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Describes a steel ! 
    /// </summary>
    [Serializable]
    public class Steel : ISteel
    {
        /// <summary>
        /// The ultimate strain
        /// </summary>
        public double EpsilonUd => (EpsilonUdEpsilonUk * EpsilonUk);


        /// <summary>
        /// The steel branch, horizontal or inclined
        /// Default value is Horizontal
        /// </summary>
        public EnumSteelBranch Branch { get; set; }


        /// <summary>
        /// The steel effort allowable in traction
        /// Default value is 500 Mpa
        /// </summary>
        public Pressure Fyk { get; set; } = Pressure.FromMegapascals(500);


        /// <summary>
        /// The steel Youngs modulus
        /// Default value is 200 GPa
        /// </summary>
        public Pressure Es { get; set; } = Pressure.FromMegapascals(200000);


        /// <summary>
        /// The Ductility
        /// </summary>
        public double EpsilonUk
        {
            // Ductility class A gives 0.025, class B gives 0.05, and any other class gives 0.075.
            get
            {
                if (Class == EnumSteelClass.A)
                    return 0.025;
                else if (Class == EnumSteelClass.B)
                    return 0.05;
                else
                    return 0.075;
            }
        }

        /// <summary>
        /// The ratio epsilon ud / epsilon uk  (Default value is 0.9)
        /// </summary>
        public double EpsilonUdEpsilonUk { get; set; } = 0.9;

        /// <summary>
        /// The ductility to use. 
        /// Default value is Class B
        /// </summary>
        public EnumSteelClass Class { get; set; } = EnumSteelClass.B;

        /// <summary>
        /// Apply the changes of national annexes to concrete parameters
        /// </summary>
        /// <param name="annex">The national annex</param>
        public void ChangeNationalAnnex(StandardAnnexEnum annex)
        {
            // Annexes other than French and Belgian leave the ratio unchanged.
            if (annex == StandardAnnexEnum.French)
            {
                EpsilonUdEpsilonUk = 0.9;
                return;
            }
            if (annex == StandardAnnexEnum.Belgian)
            {
                // With class B, a ratio of 0.8 gives εud = 0.04, while 0.9 gives 0.045.
                EpsilonUdEpsilonUk = 0.8;
                return;
            }
        }

    }
}
