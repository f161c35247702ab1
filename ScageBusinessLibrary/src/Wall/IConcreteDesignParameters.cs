/*
 * Editable concrete design settings: plain coefficients with setters, and pressures wrapped in
 * LockableValue from SydeNo.ModelUtils. The LockableValue properties have only getters, so callers
 * work through each wrapper and cannot replace it. ChangeNationalAnnex takes a StandardAnnexEnum.
 */
using ScageBusinessLibrary.CalcParameters;
using System;
using System.Collections.Generic;
using SydeNo.ModelUtils;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface IConcreteDesignParameters
    {
        String ConcreteName { get; set; }

        IConcrete Concrete { get; }

        double K1 { get; set; }

        double K2 { get; set; }

        double K3 { get; set; }

        double Kf { get; set; }

        double AlphaCc { get; set; }

        double AlphaCt { get; set; }

        double CotgTheta { get; set; }

        bool CompressionLimited { get; set; }

        Pressure Cmax { get; set; }

        LockableValue<Pressure> Fck { get; }
        LockableValue<Pressure> Fctm { get; }
        LockableValue<Pressure> Fctk005 { get; }
        LockableValue<Pressure> FckStar { get; }
        LockableValue<Pressure> SlsSigmaMeanAllowed { get; }
        LockableValue<Pressure> SlsSigmaMaxAllowed { get; }
        LockableValue<Pressure> UlsFcd { get; }
        LockableValue<Pressure> UlsFctd { get; }
        LockableValue<Pressure> UlsAccFcd { get; }
        LockableValue<Pressure> UlsAccFctd { get; }

        /// <summary>
        /// Keys are typed as Enum, so values of different enum types can share one dictionary.
        /// </summary>
        IDictionary<Enum, IPartialFactorSet> PartialFactors { get; }

        bool EnsureMeanStress { get; set; }

        void ChangeNationalAnnex(Shared.StandardAnnexEnum annex);
    }
}
