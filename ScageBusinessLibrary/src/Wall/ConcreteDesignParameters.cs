using SydeNo.ModelUtils;
using System;
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using System.Collections.Generic;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Concrete design parameters
    /// </summary>
    [Serializable]
    public class ConcreteDesignParameters : IConcreteDesignParameters
    {
        // Private fields
        // *************
        /// <summary>
        /// Wall material
        /// </summary>
        private IWallMaterial _wallMaterial;

        /// <summary>
        /// Concrete name
        /// </summary>
        public string ConcreteName
        {
            get
            {
                return Concrete.ConcreteName;
            }

            set
            {
                Concrete.ConcreteName = value;
            }
        }

        /// <summary>
        /// Concrete
        /// </summary>
        public IConcrete Concrete { get; private set; }

        /// <summary>
        /// kfat parameter 
        /// </summary>
        public double K1 { get; set; } = 1.3;        // kfat (Ec2 belgian annex) = 1.4 ; beta(Ec2 french annex) 

        public double K2 { get; set; } = 1;       // Kfn (Ec2 belgian annex) = 1.2 ; gamma (eurocode) ; 1 (Ec2 french annex) 

        public double K3 { get; set; } = 1;       // betaCt

        public double Kf { get; set; } = 1.1;     // Kf

        public double AlphaCc { get; set; } = 1;  // Alpha_cc

        public double AlphaCt { get; set; } = 1;  // Alpha_ct

        // Cotangent of theta
        // Default value is 2,5
        public double CotgTheta { get; set; } = 2.5;
        public Pressure Cmax { get; set; } = Pressure.FromMegapascals(35);


        // Constructors
        // ************
        /// <summary>
        /// Constructor by default
        /// </summary>
        /// <param name="concrete">Concrete</param>
        /// <param name="wallMaterial">Wall material</param>
        /// <param name="partialFactors">Partial factors</param>
        public ConcreteDesignParameters(IConcrete concrete, IWallMaterial wallMaterial, IDictionary<Enum, IPartialFactorSet> partialFactors)
        {
            // Parameters
            Concrete = concrete;
            // The dictionary is kept by reference, so partial factor changes made through the wall
            // material are seen by every lazy value below.
            PartialFactors = partialFactors;
            // The wall material is read each time FckStar is evaluated, so a later annex change on
            // it alters the divisor used.
            _wallMaterial = wallMaterial;

            // Default settings
            SlsSigmaMaxAllowed = new LockableValue<Pressure>(() => Pressure.FromMegapascals(0.6 * Math.Min(K3 * FckStar.Value.Megapascals, Fck.Value.Megapascals)), Pressure.FromKilopascals(0));
            SlsSigmaMeanAllowed = new LockableValue<Pressure>(() => Pressure.FromMegapascals(0.3 * K3 * FckStar.Value.Megapascals), Pressure.FromKilopascals(0));
            // Only the Transient and Accidental keys are read; a dictionary lacking either key
            // throws when the value is evaluated, not here.
            UlsFcd = new LockableValue<Pressure>(() => CalculateEc2Fcd(AlphaCc, PartialFactors[EnumUlsSituation.Transient].GammaC), Pressure.FromKilopascals(0)); 
            UlsFctd = new LockableValue<Pressure>(() => CalculateEc2Fctd(AlphaCt, PartialFactors[EnumUlsSituation.Transient].GammaC), Pressure.FromKilopascals(0));
            UlsAccFcd = new LockableValue<Pressure>(() => CalculateEc2Fcd(1, PartialFactors[EnumUlsSituation.Accidental].GammaC), Pressure.FromKilopascals(0));
            UlsAccFctd = new LockableValue<Pressure>(() => CalculateEc2Fctd(1, PartialFactors[EnumUlsSituation.Accidental].GammaC), Pressure.FromKilopascals(0));
            Fck = new LockableValue<Pressure>(() => Concrete.Fck, Pressure.FromKilopascals(0));
            // Mean tensile strength as 0.3·fck^(2/3) in MPa; for fck = 30 MPa this gives about
            // 2.90 MPa, and Fctk005 is then about 2.03 MPa.
            Fctm = new LockableValue<Pressure>(() => Pressure.FromMegapascals(0.3 * Math.Pow(Concrete.Fck.Megapascals, 2.0 / 3.0)), Pressure.FromKilopascals(0));
            Fctk005 = new LockableValue<Pressure>(() => 0.7 * Fctm.Value, Pressure.FromKilopascals(0));
            // Under the French annex the divisor is K1·K2, otherwise Kf. With defaults and fck =
            // 40 MPa, the French annex gives min(40, 35)/1.3 ≈ 26.9 MPa. A divisor of zero gives
            // an infinite or NaN result, not an exception.
            FckStar = new LockableValue<Pressure>(() =>
            {
                double factor = _wallMaterial.StandardAnnex == StandardAnnexEnum.French ? K1 * K2 : Kf;
                return Pressure.FromMegapascals(Math.Min(Fck.Value.Megapascals, Cmax.Megapascals) / factor);
            }, Pressure.FromKilopascals(0));
        }


        // Privates methods
        // ****************
        /// <summary>
        /// Calculate Fcd according to EC2
        /// </summary>
        /// <param name="acc">Alpha_cc</param>
        /// <param name="gammac">Gamma_c</param>
        /// <returns>Fcd</returns>
        private Pressure CalculateEc2Fcd(double acc, double gammac)
        {
            // Fcd is capped by Cmax after K3 is applied. With fck = 30 MPa, K1 = 1.3, K3 = 1, αcc
            // = 1 and γc = 1.5, FckStar ≈ 23.08 MPa and Fcd ≈ 15.38 MPa.
            return Pressure.FromMegapascals(acc * Math.Min(K3 * FckStar.Value.Megapascals, Cmax.Megapascals) / gammac);
        }

        /// <summary>
        /// Calculate fctd according to EC2
        /// </summary>
        /// <param name="act">Alpha_ct</param>
        /// <param name="gammac">Gamma_c</param>
        /// <returns>Fctd</returns>
        private Pressure CalculateEc2Fctd(double act, double gammac)
        {
            // For fck = 30 MPa, αct = 1 and γc = 1.5, fctk0.05 ≈ 2.03 MPa and Fctd ≈ 1.35 MPa.
            return Pressure.FromMegapascals(act * Fctk005.Value.Megapascals / gammac);
        }


        // Public methods
        // **************
        /// <summary>
        /// Ensure mean stress
        /// </summary>
        public bool EnsureMeanStress { get; set; }


        /// <summary>
        /// If true - The concrete in compression is limited by Ec2 rules
        /// Warning : Always true for rectangle
        /// </summary>
        public bool CompressionLimited { get { return true; } set { } }


        /// <summary>
        /// Dictionary of all partial factor sets
        /// </summary>
        public IDictionary<Enum, IPartialFactorSet> PartialFactors { get; }

        #region Concrete properties

        /// <summary>
        /// Characteristic compressive cylinder strength (EC2 Annex)
        /// </summary>
        public LockableValue<Pressure> Fck { get; set; }

        /// <summary>
        /// Mean value of axial tensile strength
        /// </summary>
        public LockableValue<Pressure> Fctm { get; set; }

        /// <summary>
        /// 5% Fractile value of axial tensile strength
        /// </summary>
        public LockableValue<Pressure> Fctk005 { get; set; }


        /// <summary>
        /// Fck star (EC2 Annex)
        /// </summary>
        public LockableValue<Pressure> FckStar { get; set; }


        /// <summary>
        /// Maximum concrete stress in Sls mean situation
        /// </summary>
        public LockableValue<Pressure> SlsSigmaMeanAllowed { get; set; }

        /// <summary>
        /// Maximum concrete stress in Sls max situation
        /// </summary>
        public LockableValue<Pressure> SlsSigmaMaxAllowed { get; set; }

        /// <summary>
        /// Maximum Uls concrete strength
        /// </summary>
        public LockableValue<Pressure> UlsFcd { get; set; }

        /// <summary>
        /// Maximum Uls tensile concrete strength
        /// </summary>
        public LockableValue<Pressure> UlsFctd  { get; set; }

        /// <summary>
        /// Maximum Ssu concrete strength
        /// </summary>
        public LockableValue<Pressure> UlsAccFcd  { get; set; }

        /// <summary>
        /// Maximum Ssu tensile concrete strength
        /// </summary>
        public LockableValue<Pressure> UlsAccFctd { get; set; }

        #endregion Concrete properties


        /// <summary>
        /// Change the national annex
        /// </summary>
        /// <param name="annex">New annex</param>
        public void ChangeNationalAnnex(StandardAnnexEnum annex)
        {
            // Apply changes
            if (annex == StandardAnnexEnum.French)
            {
                // The French branch returns early, so Kf keeps whatever value it already had. Kf
                // is not used in FckStar under this annex.
                K1 = 1.3;
                K2 = 1;
                K3 = 1;
                AlphaCc = 1;
                AlphaCt = 1;
                EnsureMeanStress = true;

                return;
            }
            if (annex == StandardAnnexEnum.Belgian)
            {
                // The Belgian branch leaves K1, K2 and EnsureMeanStress unchanged. Any other annex
                // value changes nothing here.
                K3 = 1;
                AlphaCc = 0.85;
                AlphaCt = 1;
                Kf = 1.1;
            }
        }
    }
}
