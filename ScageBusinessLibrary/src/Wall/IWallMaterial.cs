/*
 * Groups the concrete, its design parameters, the steel and the partial factors under a settable
 * StandardAnnex; ChangeNationalAnnex takes a StandardAnnexEnum, as the same method on
 * IConcreteDesignParameters does.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.Wall
{
    public interface IWallMaterial
    {
        StandardAnnexEnum StandardAnnex { get; set; }

        IConcrete Concrete { get; }

        IConcreteDesignParameters ConcreteDesignParameters { get; }

        ISteel Steel { get; }

        IDictionary<Enum, IPartialFactorSet> PartialFactors { get; }

        void ChangeNationalAnnex(StandardAnnexEnum annex);
    }
}
