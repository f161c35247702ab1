// Replaces the wall-design program's business library (KReaBusinessLibrary): its project, walls,
// phases and options, read from the project file in a plain XML form (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Resultats;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// A project of the wall-design program: options, one or two walls, and the file of
    /// combination results beside it.
    /// </summary>
    public class Project
    {
        /// <summary>
        /// The project loaded last.
        /// </summary>
        public static Project ActiveProject { get; set; }

        public ProjectOptions ProjectOptions { get; } = new ProjectOptions();
        public DonneesProjet DonneesProjet1 { get; } = new DonneesProjet();
        public DonneesProjet DonneesProjet2 { get; } = new DonneesProjet();

        public string FilePath { get; private set; }

        /// <summary>
        /// The zip of combination results beside the project file: its name with the last letter
        /// changed to R ("wall.kd" gives "wall.kR").
        /// </summary>
        public string GetResultFilePath()
        {
            return FilePath.Substring(0, FilePath.Length - 1) + "R";
        }

        /// <summary>
        /// Reads a project file:
        /// &lt;KReaProject typeProjet verificationsELU nbIterationParPhase&gt;
        /// &lt;Combinaison numero nom phase phaseCombinaison/&gt;...
        /// &lt;Paroi numero&gt;&lt;Phase numero nom console ancre coteButee&gt;
        /// &lt;ELS|ELU&gt;&lt;Ligne niveau moment tranchant normal/&gt;...
        /// Phases stand in their number order from phase 0.
        /// </summary>
        public static Project Load(string fileName)
        {
            var root = XDocument.Load(fileName).Root;
            if (root == null || root.Name.LocalName != "KReaProject")
                throw new InvalidDataException(fileName);

            var project = new Project { FilePath = fileName };
            project.ProjectOptions.TypeProjet = Enum.Parse<ProjectOptions.EnumTypeProjet>((string)root.Attribute("typeProjet") ?? "PCSeul");
            project.ProjectOptions.EffectuerVerificationsELU = (bool?)root.Attribute("verificationsELU") ?? true;
            project.ProjectOptions.NbIterationParPhase.Value = (int?)root.Attribute("nbIterationParPhase") ?? 50;
            foreach (var c in root.Elements("Combinaison"))
            {
                project.ProjectOptions.CombinaisonsDeCharges.Add(new Combinaison { Numero = (int)c.Attribute("numero"), Nom = (string)c.Attribute("nom") },
                    (int)c.Attribute("phase"), (int)c.Attribute("phaseCombinaison"));
            }

            foreach (var wall in root.Elements("Paroi"))
            {
                var donnees = (int?)wall.Attribute("numero") == 2 ? project.DonneesProjet2 : project.DonneesProjet1;
                foreach (var p in wall.Elements("Phase"))
                {
                    var phase = new Phase
                    {
                        NumeroPhase = (int)p.Attribute("numero"),
                        NomPhase = (string)p.Attribute("nom") ?? "",
                        EcranConsole = (bool?)p.Attribute("console") ?? false,
                        EcranAncre = (bool?)p.Attribute("ancre") ?? false,
                        ParentPhasage = donnees.Phasage
                    };
                    var cote = Enum.Parse<KReaAction.EnumCoteParoi>((string)p.Attribute("coteButee") ?? "ActionGauche");
                    var els = p.Element("ELS");
                    if (els != null)
                    {
                        phase.ResultatsELS = new ResultatsELS { coteButee = cote };
                        phase.ResultatsELS.LignesResultats.AddRange(els.Elements("Ligne").Select(l =>
                            new LigneResultatsELS(D(l, "niveau"), D(l, "moment"), D(l, "tranchant"), D(l, "normal"))));
                    }
                    var elu = p.Element("ELU");
                    if (elu != null)
                    {
                        phase.ResultatsELU = phase.EcranConsole ? new ResultatsELUMEL() : new ResultatsELUMISS();
                        phase.ResultatsELU.LignesResultats.AddRange(elu.Elements("Ligne").Select(l =>
                            new LigneResultatsELU(D(l, "niveau"), D(l, "moment"), D(l, "tranchant"), D(l, "normal"))));
                    }
                    donnees.Phasage.Phases.Add(phase);
                }
            }

            ActiveProject = project;
            return project;
        }

        private static double D(XElement element, string attribute)
        {
            return double.Parse((string)element.Attribute(attribute), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The data of one wall.
    /// </summary>
    public class DonneesProjet
    {
        public DonneesProjet()
        {
            Phasage = new Phasage { ParentDonneesProjet = this };
        }

        public Phasage Phasage { get; }
    }

    public class Phasage
    {
        public List<Phase> Phases { get; } = new List<Phase>();
        public DonneesProjet ParentDonneesProjet { get; set; }
    }

    public class Phase
    {
        public int NumeroPhase { get; set; }
        public string NomPhase { get; set; }
        public bool EcranConsole { get; set; }
        public bool EcranAncre { get; set; }
        public Phasage ParentPhasage { get; set; }
        public ResultatsELU ResultatsELU { get; set; }
        public ResultatsELS ResultatsELS { get; set; }
        public ActionCoefficientMEL ActionMEL { get; set; }

        /// <summary>
        /// SLS lines are present, and ULS lines too when asked.
        /// </summary>
        public bool HasResults(bool withUls)
        {
            return ResultatsELS != null && ResultatsELS.LignesResultats.Count > 0
                   && (!withUls || (ResultatsELU != null && ResultatsELU.LignesResultats.Count > 0));
        }

        public ActionCoefficientMEL GetActionMEL()
        {
            return ActionMEL;
        }
    }

    /// <summary>
    /// Decoder of the program's own result files; the combination reader takes none here.
    /// </summary>
    public class K0Decoder
    {
    }

    /// <summary>
    /// A value of the program's results.
    /// </summary>
    public class Valeur<T>
    {
        public Valeur()
        {
        }

        public Valeur(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}

namespace KReaBusinessLibrary.DonneesInitiales
{
    public class ProjectOptions
    {
        public enum EnumTypeProjet
        {
            PCSeul,
            PCBorde
        }

        public EnumTypeProjet TypeProjet { get; set; }
        public bool EffectuerVerificationsELU { get; set; } = true;
        public Valeur<int> NbIterationParPhase { get; } = new Valeur<int>(50);
        public TableauCombinaisons CombinaisonsDeCharges { get; } = new TableauCombinaisons();
    }
}

namespace KReaBusinessLibrary.CasDeCharges
{
    public class Combinaison
    {
        public int Numero { get; set; }
        public string Nom { get; set; }
    }

    /// <summary>
    /// The load combinations asked for each phase, each computed as a phase of its own number.
    /// </summary>
    public class TableauCombinaisons
    {
        private readonly List<Tuple<int, Combinaison, int>> _combinaisons = new List<Tuple<int, Combinaison, int>>();

        public bool IsEnabled => _combinaisons.Count > 0;

        public void Add(Combinaison combinaison, int numeroPhase, int numeroPhaseCombinaison)
        {
            _combinaisons.Add(new Tuple<int, Combinaison, int>(numeroPhase, combinaison, numeroPhaseCombinaison));
        }

        public List<Combinaison> GetCombinaisonsDemandeesForPhase(int numeroPhase)
        {
            return _combinaisons.Where(n => n.Item1 == numeroPhase).Select(n => n.Item2).ToList();
        }

        public int GetNumeroPhaseCombinaison(int numeroPhase, Combinaison combinaison)
        {
            return _combinaisons.First(n => n.Item1 == numeroPhase && n.Item2.Numero == combinaison.Numero).Item3;
        }
    }
}

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// An action on the wall (anchor, load...).
    /// </summary>
    public class KReaAction
    {
        public enum EnumCoteParoi
        {
            ActionGauche,
            ActionDroite,
            CoteGauche,
            CoteDroit
        }

        public int NumeroAction { get; set; }
        public Phase ParentPhase { get; set; }
    }

    public class ActionCoefficientMEL
    {
        public enum EnumCalculMEL
        {
            CalculParK0,
            Mobilisable
        }

        public EnumCalculMEL CalculMEL { get; set; }
    }
}

namespace KReaBusinessLibrary.Serialization
{
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
