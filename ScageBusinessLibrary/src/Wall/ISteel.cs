using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Characteristic steel inputs. EpsilonUd and EpsilonUk are get-only here, while
    /// EpsilonUdEpsilonUk is set directly.
    /// </summary>
    public interface ISteel
    {
        Pressure Fyk { get; set; }

        Pressure Es { get; set; }

        double EpsilonUd { get; }

        double EpsilonUdEpsilonUk { get; set; }

        EnumSteelClass Class { get; set; }

        /// <summary>
        /// UNIQUEMENT POUR APPLICATION DU BPEL
        /// [6.5.3 - 3)]:
        /// L'application aux structures d'armatures de la loi simplifée inclinée définie en 3.3.3, limitée à un allongement de 12,5‰, est autorisée.
        /// </summary>
        EnumSteelBranch Branch { get; set; }

        double EpsilonUk { get; }

        void ChangeNationalAnnex(Shared.StandardAnnexEnum annex);
    }
}
