// Replaces the wall-design program's business library (KReaBusinessLibrary): the readers of its
// combination result files. Text rows are numbers separated by blanks (dot decimals): phase,
// wall, then the values; binary records are little-endian Int16 keys and doubles (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ionic.Zip;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// The anchor actions of a project, one per wall and action number.
    /// </summary>
    public class k0ListAncrageProjet
    {
        private readonly Project _project;
        private readonly Dictionary<Tuple<int, int>, KReaAction> _actions = new Dictionary<Tuple<int, int>, KReaAction>();

        public k0ListAncrageProjet(Project project)
        {
            _project = project;
        }

        public KReaAction GetAction(int numeroEcran, int numeroAction)
        {
            var key = new Tuple<int, int>(numeroEcran, numeroAction);
            if (!_actions.TryGetValue(key, out var action))
            {
                var donnees = numeroEcran == 2 ? _project.DonneesProjet2 : _project.DonneesProjet1;
                action = new KReaAction { NumeroAction = numeroAction, ParentPhase = new Phase { ParentPhasage = donnees.Phasage } };
                _actions.Add(key, action);
            }
            return action;
        }
    }

    public static class k0Tools
    {
        #region text rows

        /// <summary>
        /// The numbers of the next line; an empty array for a blank or text line.
        /// </summary>
        public static double[] getNextArrayFromStreamReader(StreamReader reader)
        {
            var parts = (reader.ReadLine() ?? "").Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var values = new List<double>();
            foreach (var part in parts)
            {
                if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    return new double[0];
                values.Add(value);
            }
            return values.ToArray();
        }

        /// <summary>
        /// phase, wall, level, moment, shear, axial force.
        /// </summary>
        public static LigneResultatsELU Getok062LineToResultat(double[] row)
        {
            return new LigneResultatsELU(row[2], row[3], row[4], row[5]);
        }

        public static LigneResultatsELU Getok0782LineToResultat(double[] row)
        {
            return new LigneResultatsELU(row[2], row[3], row[4], row[5]);
        }

        /// <summary>
        /// phase, wall, side, row, characteristic values: the project reads none of them.
        /// </summary>
        public static void Setok021LineToResultat(double[] row, LigneResultatsELU ligne)
        {
        }

        /// <summary>
        /// phase, wall, then the six passive resultants and ratios, left and right.
        /// </summary>
        public static void Setok023LineToResultat(double[] row, ResultatsELU resultats)
        {
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = Math.Round(row[2], 2);
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = Math.Round(row[3], 2);
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = Math.Round(row[4], 2);
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = Math.Round(row[5], 2);
            resultats.RapportButeesCaracteristiquesGauche.Value = Math.Round(row[6], 2);
            resultats.RapportButeesCaracteristiquesDroite.Value = Math.Round(row[7], 2);
        }

        /// <summary>
        /// phase, wall, passive side (1 left, else right).
        /// </summary>
        public static void Setok013LineToResultat(double[] row, ResultatsELS resultats)
        {
            resultats.coteButee = row[2] == 1.0 ? KReaAction.EnumCoteParoi.ActionGauche : KReaAction.EnumCoteParoi.ActionDroite;
        }

        /// <summary>
        /// The synthesis values of a supported wall: the project reads none of them.
        /// </summary>
        public static void Setok061LineToResultat(double[] row1, double[] row2, ResultatsELUMISS resultats)
        {
        }

        /// <summary>
        /// The first value after phase and wall is 1 when method D succeeded.
        /// </summary>
        public static void Setok071LineToResultat(double[] row1, double[] row2, double[] row3, double[] row4, ResultatsELUMEL resultats)
        {
            resultats.VerifDefButMEL.MethodeDReussie = row1.Length > 2 && row1[2] == 1.0;
        }

        public static void Setok081LineToResultat(double[] row1, double[] row2, double[] row3, double[] row4, ResultatsELUMEL resultats)
        {
            Setok071LineToResultat(row1, row2, row3, row4, resultats);
        }

        /// <summary>
        /// A Kranz check line: the project reads none of its values.
        /// </summary>
        public static void ChargeResultatsELUKRZ(LigneVerifBilanKranz ligne, double[] row)
        {
        }

        /// <summary>
        /// phase, wall (4 for both), action number, force, moment.
        /// </summary>
        public static Tuple<KReaAction, ResultatsEffortsAncrage> GetResultatAncrageFromok015Line(double[] row, k0ListAncrageProjet listeAncrages)
        {
            var resultat = new ResultatsEffortsAncrage();
            resultat.Effort.Value = row[3];
            resultat.Moment.Value = row[4];
            return new Tuple<KReaAction, ResultatsEffortsAncrage>(listeAncrages.GetAction((int)row[1] == 2 ? 2 : 1, (int)row[2]), resultat);
        }

        #endregion

        #region binary records

        private static double[] ReadDoubles(BinaryReader reader, int count)
        {
            var values = new double[count];
            for (int i = 0; i < count; i++)
                values[i] = reader.ReadDouble();
            return values;
        }

        /// <summary>
        /// Int16 line count, then per line level, moment, shear, axial force.
        /// </summary>
        public static List<LigneResultatsELS> ReadBinaryPhaseok11(BinaryReader reader, int numPhase, int numEcran, bool isDouble)
        {
            var lignes = new List<LigneResultatsELS>();
            int count = reader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                var v = ReadDoubles(reader, 4);
                lignes.Add(new LigneResultatsELS(v[0], v[1], v[2], v[3]));
            }
            return lignes;
        }

        /// <summary>
        /// Int16 passive side (1 left, else right).
        /// </summary>
        public static void ReadBinaryPhaseok13(BinaryReader reader, ResultatsELS resultats, int numPhase, int numEcran, bool isDouble)
        {
            resultats.coteButee = reader.ReadInt16() == 1 ? KReaAction.EnumCoteParoi.ActionGauche : KReaAction.EnumCoteParoi.ActionDroite;
        }

        /// <summary>
        /// Int16 count, then per anchor Int16 wall, Int16 action number, force, moment.
        /// </summary>
        public static void ReadBinaryPhaseok1525(BinaryReader reader, Project project, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ecran1, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ecran2, int numPhase)
        {
            var liste = new k0ListAncrageProjet(project);
            int count = reader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                int ecran = reader.ReadInt16();
                int numero = reader.ReadInt16();
                var resultat = new ResultatsEffortsAncrage();
                resultat.Effort.Value = reader.ReadDouble();
                resultat.Moment.Value = reader.ReadDouble();
                var target = ecran == 2 ? ecran2 : ecran1;
                target?.Add(liste.GetAction(ecran, numero), resultat);
            }
        }

        /// <summary>
        /// A 316-byte line body: Int32 value count, then 39 doubles; read past, the project reads none of them.
        /// </summary>
        public static void ReadBinaryLineToResultat(BinaryReader reader, LigneResultatsELU ligne, long position)
        {
            if (position >= 0)
                reader.BaseStream.Seek(position, SeekOrigin.Begin);
            reader.ReadInt32();
            ReadDoubles(reader, 39);
        }

        /// <summary>
        /// A 142-byte Kranz line body: three Int16, then 17 doubles; read past, the project reads none of them.
        /// </summary>
        public static void ReadBinaryLineELUKRZ(BinaryReader reader, LigneVerifBilanKranz ligne, long position)
        {
            if (position >= 0)
                reader.BaseStream.Seek(position, SeekOrigin.Begin);
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            ReadDoubles(reader, 17);
        }

        /// <summary>
        /// Int16 count, then that many doubles; read past, the project reads none of them.
        /// </summary>
        public static void ChargeResultatsELU_ChargeTableauxok061(BinaryReader reader, Phase phase, ResultatsELU resultats, KReaAction.EnumCoteParoi coteParoi, int numEcran, int numPhase)
        {
            ReadDoubles(reader, reader.ReadInt16());
        }

        /// <summary>
        /// Int16 count, then that many doubles; the first is 1 when method D succeeded.
        /// </summary>
        public static void ChargeResultatsELU_ChargeTableauxok071(BinaryReader reader, Phase phase, ResultatsELU resultats, int numEcran, int numPhase)
        {
            var values = ReadDoubles(reader, reader.ReadInt16());
            if (resultats is ResultatsELUMEL mel)
            {
                mel.VerifDefButMEL.MethodeDReussie = values.Length > 0 && values[0] == 1.0;
            }
        }

        public static void ChargeResultatsELU_ChargeTableauxok081(BinaryReader reader, Phase phase, ResultatsELU resultats, int numEcran, int numPhase)
        {
            ChargeResultatsELU_ChargeTableauxok071(reader, phase, resultats, numEcran, numPhase);
        }

        /// <summary>
        /// The ULS table of one combination phase and wall (file.ok062, or file.ok072/file.ok082 for
        /// a cantilever): records of Int16 phase, Int16 wall, Int16 line count, then per line
        /// level, moment, shear, axial force.
        /// </summary>
        public static void ChargeBinaryResultatsELUPhase(ZipFile zip, int numPhase, int numEcran, ResultatsELU resultats, bool console, bool isBoM, bool isDouble)
        {
            string name = console ? (isBoM ? "file.ok082" : "file.ok072") : "file.ok062";
            var entry = zip.FirstOrDefault(n => n.FileName == name);
            if (entry == null)
                return;
            using var stream = new MemoryStream();
            entry.Extract(stream);
            stream.Position = 0;
            using var reader = new BinaryReader(stream);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                int phase = reader.ReadInt16();
                int ecran = reader.ReadInt16();
                int count = reader.ReadInt16();
                for (int i = 0; i < count; i++)
                {
                    var v = ReadDoubles(reader, 4);
                    if (phase == numPhase && ecran == numEcran)
                        resultats.LignesResultats.Add(new LigneResultatsELU(v[0], v[1], v[2], v[3]));
                }
            }
        }

        #endregion
    }
}
