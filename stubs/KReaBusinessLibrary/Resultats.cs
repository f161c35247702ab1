// Replaces the wall-design program's business library (KReaBusinessLibrary): its phase and
// combination results.
using System.Collections.Generic;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// One result line at a level: internal forces per metre of wall (kN.m/m, kN/m); the project reads no other value.
    /// </summary>
    public class LigneResultatsELS
    {
        public LigneResultatsELS(double niveau, double momentFlechissant, double effortTranchant, double effortNormal, params double[] autresValeurs)
        {
            Niveau = new Valeur<double>(niveau);
            ValeurCaracteristiqueMomentFlechissant = new Valeur<double>(momentFlechissant);
            ValeurCaracteristiqueEffortTranchant = new Valeur<double>(effortTranchant);
            ValeurCaracteristiqueEffortNormal = new Valeur<double>(effortNormal);
        }

        public Valeur<double> Niveau { get; }
        public Valeur<double> ValeurCaracteristiqueMomentFlechissant { get; }
        public Valeur<double> ValeurCaracteristiqueEffortTranchant { get; }
        public Valeur<double> ValeurCaracteristiqueEffortNormal { get; }
    }

    public class LigneResultatsELU
    {
        public LigneResultatsELU(double niveau, double momentFlechissant, double effortTranchant, double effortNormal)
        {
            Niveau = new Valeur<double>(niveau);
            ValeurCalculMomentFlechissant = new Valeur<double>(momentFlechissant);
            ValeurCalculEffortTranchant = new Valeur<double>(effortTranchant);
            ValeurCalculEffortNormal = new Valeur<double>(effortNormal);
        }

        public Valeur<double> Niveau { get; }
        public Valeur<double> ValeurCalculMomentFlechissant { get; }
        public Valeur<double> ValeurCalculEffortTranchant { get; }
        public Valeur<double> ValeurCalculEffortNormal { get; }
    }

    public class ResultatsEffortsAncrage
    {
        public Valeur<double> Effort { get; } = new Valeur<double>();
        public Valeur<double> Moment { get; } = new Valeur<double>();
    }

    public class ResultatsELS
    {
        public List<LigneResultatsELS> LignesResultats { get; set; } = new List<LigneResultatsELS>();
        public KReaAction.EnumCoteParoi coteButee { get; set; }
        public int NbIterations { get; set; }
        public bool AConverge { get; set; }
        public SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ResultatsEffortsAncrages { get; } = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();

        /// <summary>
        /// Called once the lines are read; the project reads no extreme moment, so nothing is kept.
        /// </summary>
        public void CalculeMinMax()
        {
        }
    }

    public class ResultatsELU
    {
        public List<LigneResultatsELU> LignesResultats { get; set; } = new List<LigneResultatsELU>();
        public int NbIterations { get; set; }
        public bool AConverge { get; set; }
        public SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ResultatsEffortsAncrages { get; } = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();
        public Valeur<double> ValeurCaracteristiqueResultanteButeeMobiliseeGauche { get; } = new Valeur<double>();
        public Valeur<double> ValeurCaracteristiqueResultanteButeeMobiliseeDroite { get; } = new Valeur<double>();
        public Valeur<double> ValeurCaracteristiqueResultanteButeeMobilisableGauche { get; } = new Valeur<double>();
        public Valeur<double> ValeurCaracteristiqueResultanteButeeMobilisableDroite { get; } = new Valeur<double>();
        public Valeur<double> RapportButeesCaracteristiquesGauche { get; } = new Valeur<double>();
        public Valeur<double> RapportButeesCaracteristiquesDroite { get; } = new Valeur<double>();

        /// <summary>
        /// Called once the passive resultants are read; the project reads no passive side from them.
        /// </summary>
        public void ActualiseCoteButee(Phase phase)
        {
        }

        /// <summary>
        /// Called once the lines are read; the project reads no extreme moment, so nothing is kept.
        /// </summary>
        public void CalculeMinMax()
        {
        }

        public void UpdateMinMaxValeurCalcul()
        {
            CalculeMinMax();
        }
    }

    /// <summary>
    /// ULS results of a cantilever wall.
    /// </summary>
    public class ResultatsELUMEL : ResultatsELU
    {
        public VerifDefButMEL VerifDefButMEL { get; } = new VerifDefButMEL();
    }

    public class VerifDefButMEL
    {
        public bool MethodeDReussie { get; set; }
    }

    /// <summary>
    /// ULS results of a supported wall.
    /// </summary>
    public class ResultatsELUMISS : ResultatsELU
    {
        public VerifBilanKranz VerifBilanKranz { get; } = new VerifBilanKranz();
    }

    public class VerifBilanKranz
    {
        public List<LigneVerifBilanKranz> LignesVerifBilanKranz { get; set; }
        public KReaAction.EnumCoteParoi coteMassif { get; set; }
    }

    public class LigneVerifBilanKranz
    {
    }

    public class ResultatsCombinaisonsEcran
    {
        public List<ResultatsELU> ResultatsELU { get; } = new List<ResultatsELU>();
        public List<ResultatsELS> ResultatsELS { get; } = new List<ResultatsELS>();
    }

    /// <summary>
    /// The results of the combinations of one phase, per wall.
    /// </summary>
    public class ResultatsCombinaisons
    {
        public ResultatsCombinaisonsEcran resultatEcran1 { get; set; } = new ResultatsCombinaisonsEcran();
        public ResultatsCombinaisonsEcran resultatEcran2 { get; set; } = new ResultatsCombinaisonsEcran();

        /// <summary>
        /// Called once both walls are read; the project reads no envelope of the moments, so nothing is kept.
        /// </summary>
        public void CalculeEnveloppe()
        {
        }
    }
}
