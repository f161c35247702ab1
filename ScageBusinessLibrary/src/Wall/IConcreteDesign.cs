/*
 * Read-only concrete values for design: strengths, coefficients, strain limits, allowed SLS
 * stresses and ULS design strengths; UlsFctd and UlsAccFctd come from IFctdPair.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface IConcreteDesign : IFctdPair
    {
        Pressure Fck { get; }

        Pressure Fctm { get; }

        Pressure Fctk005 { get; }

        Pressure FckStar { get; }
        
        double Eta { get; }

        double Lambda { get; }

        double K1 { get; }

        double K2 { get; }
        
        double K3 { get; }

        double CotgTheta { get; }

        bool CompressionLimited { get; }

        Pressure Cmax { get; }

        double EpsilonCu2 { get; }

        double EpsilonC2 { get; }

        double N { get; }

        Pressure SlsSigmaMeanAllowed { get; }

        Pressure SlsSigmaMaxAllowed { get; }

        Pressure UlsFcd { get; }

        Pressure UlsAccFcd { get; }

        Pressure Ecm { get; }

        bool EnsureMeanStress { get; }

        /// <summary>
        /// These three methods take an EnumUlsSituation, Transient or Accidental, and return the
        /// value for that situation, so a caller passes the situation instead of choosing a
        /// property itself.
        /// </summary>
        Pressure GetFcd(EnumUlsSituation situation);

        double GetGammaC(EnumUlsSituation situation);

        Pressure GetFcu(EnumUlsSituation situation);
    }
}
