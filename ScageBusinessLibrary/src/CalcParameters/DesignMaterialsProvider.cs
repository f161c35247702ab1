/*
 * Builds the design materials for one ULS and one SLS situation from a wall material. Both
 * concrete designs use the same concrete and parameters, while each steel design takes gammaS and
 * alphaE from the partial factor set of its own situation.
 */
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.CalcParameters
{
    public static class DesignMaterialsProvider
    {
        /// <summary>
        /// Expects both situations to have an entry in wallMaterial.PartialFactors.
        /// </summary>
        public static IDesignMaterials GetDesignMaterials(IWallMaterial wallMaterial, EnumUlsSituation ulsSituation, EnumSlsSituation slsSituation)
        {
            return new DesignMaterials
            {
                ConcreteDesignUls = new ConcreteDesign(wallMaterial.Concrete, wallMaterial.ConcreteDesignParameters),
                ConcreteDesignSls = new ConcreteDesign(wallMaterial.Concrete, wallMaterial.ConcreteDesignParameters),
                SteelDesignUls = new SteelDesign(wallMaterial.Steel, wallMaterial.PartialFactors[ulsSituation].GammaS, wallMaterial.PartialFactors[ulsSituation].AlphaE),
                SteelDesignSls = new SteelDesign(wallMaterial.Steel, wallMaterial.PartialFactors[slsSituation].GammaS, wallMaterial.PartialFactors[slsSituation].AlphaE)
            };
        }
    }
}
