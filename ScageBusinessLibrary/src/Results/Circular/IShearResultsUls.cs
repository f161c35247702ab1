using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Ultimate shear check for a circular section.
    /// </summary>
    public interface IShearResultsUls
    {
        #region Properties
        
        /// <summary>
        /// Gets or sets the shear resistance.
        /// </summary>
        /// <value>The shear resistance.</value>
        Force VRdc { get; set; }

        /// <summary>
        /// Gets or sets the shear resistance maximum.
        /// </summary>
        /// <value>The shear resistance maximum.</value>
        Force VRdMax { get; set; }

        /// <summary>
        /// Gets or sets the shear effort.
        /// </summary>
        /// <value>The shear effort.</value>
        Force VEd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid effort.
        /// </summary>
        /// <value><c>true</c> if this instance is valid effort; otherwise, <c>false</c>.</value>
        bool IsValidShearEffort { get; set; }
        
        /// <summary>
        /// Aire d'armature d'Ã¢me par unitÃ© de longueur disponible
        /// </summary>
        Area AsTransAvailable { get; set; }
        
        /// <summary>
        /// Aire d'armature d'Ã¢me minimale par unitÃ© de longueur
        /// </summary>
        Area AsTransMin { get; set; }
        
        /// <summary>
        /// Aire d'armature d'Ã¢me par unitÃ© de longueur nÃ©cessaire
        /// </summary>
        Area AsTransNeeded { get; set; }
        
        /// <summary>
        /// Indique si l'armature d'effort tranchant est suffisante
        /// </summary>
        bool IsValidShearReinforcementArea { get; set; }

        /// <summary>
        /// Overall verdict; IsValidShearEffort and IsValidShearReinforcementArea cover the two
        /// separate checks.
        /// </summary>
        bool IsValid { get; set; }

        /// <summary>
        /// Taux de mobilisation de la résistance à l'effort tranchant
        /// </summary>
        double MobilizationRateOfShearStrength { get; set; }

        #endregion
    }
}
