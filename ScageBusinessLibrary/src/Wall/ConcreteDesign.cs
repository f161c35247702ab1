using System;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Describes a concrete design for ULS or SLS cases: the concrete's own values and the current
    /// values of its design parameters, read at each call.
    /// </summary>
    [Serializable]
    public class ConcreteDesign : IConcreteDesign
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="concrete">The concrete</param>
        /// <param name="concreteDesignParameters">The design parameters of the concrete</param>
        public ConcreteDesign(IConcrete concrete, IConcreteDesignParameters concreteDesignParameters)
        {
            Concrete = concrete;
            Parameters = concreteDesignParameters;
        }

        // Privates properties
        // *******************

        private IConcrete Concrete { get; }

        private IConcreteDesignParameters Parameters { get; }

        // Publics properties
        // ******************

        public Pressure Fck => Parameters.Fck.Value;

        public Pressure Fctm => Parameters.Fctm.Value;

        public Pressure Fctk005 => Parameters.Fctk005.Value;

        public Pressure FckStar => Parameters.FckStar.Value;

        public double Eta => Concrete.Eta;

        public double Lambda => Concrete.Lambda;

        public double K1 => Parameters.K1;

        public double K2 => Parameters.K2;

        public double K3 => Parameters.K3;

        public double CotgTheta => Parameters.CotgTheta;

        public bool CompressionLimited => Parameters.CompressionLimited;

        public Pressure Cmax => Parameters.Cmax;

        public double EpsilonCu2 => Concrete.EpsilonCu2;

        public double EpsilonC2 => Concrete.EpsilonC2;

        public double N => Concrete.N;

        public Pressure SlsSigmaMeanAllowed => Parameters.SlsSigmaMeanAllowed.Value;

        public Pressure SlsSigmaMaxAllowed => Parameters.SlsSigmaMaxAllowed.Value;

        public Pressure UlsFcd => Parameters.UlsFcd.Value;

        public Pressure UlsAccFcd => Parameters.UlsAccFcd.Value;

        public Pressure UlsFctd => Parameters.UlsFctd.Value;

        public Pressure UlsAccFctd => Parameters.UlsAccFctd.Value;

        /// <summary>
        /// The secant modulus of elasticity, 22·(fcm/10)^0.3 GPa with fcm = fck + 8 MPa (EC2 table
        /// 3.1); for fck = 30 MPa this gives about 32.8 GPa.
        /// </summary>
        public Pressure Ecm => Pressure.FromGigapascals(22 * Math.Pow((Fck.Megapascals + 8) / 10, 0.3));

        public bool EnsureMeanStress => Parameters.EnsureMeanStress;

        // Methods
        // *******

        /// <summary>
        /// The design compressive strength of the ULS situation: accidental or not.
        /// </summary>
        public Pressure GetFcd(EnumUlsSituation situation)
        {
            return situation == EnumUlsSituation.Accidental ? UlsAccFcd : UlsFcd;
        }

        /// <summary>
        /// The concrete partial factor of the ULS situation
        /// </summary>
        public double GetGammaC(EnumUlsSituation situation)
        {
            return Parameters.PartialFactors[situation].GammaC;
        }

        /// <summary>
        /// The stress of the rectangular stress block, Eta·Fcd
        /// </summary>
        public Pressure GetFcu(EnumUlsSituation situation)
        {
            return Eta * GetFcd(situation);
        }
    }
}
