/*
 * Reads the load-combination results of one parent phase from the project's zipped result file and
 * fills a ResultatsCombinaisons with one ELS entry per combination and, when ELU checks are on,
 * one ELU entry per combination, for wall 1 and, on PCBorde projects, also for wall 2. The public
 * methods turn the requested combinations into a list of result-file phase numbers, and
 * ChargeResultatsCombinaisons opens the archive once and hands it to the loaders in a fixed order.
 * The ELS table reader runs first: it detects from the header of file.ok011 whether the results
 * are binary or text, stores that in estBinaire for every later loader, and creates the ELS
 * entries the others index into. The position of a phase number in the list is the combination
 * index, and most text readers advance a counter each time the phase number changes, so they
 * depend on each combination's rows being grouped in list order. The iteration log is read last
 * and sets the iteration counts and convergence flags.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using static KReaBusinessLibrary.DonneesInitiales.ProjectOptions;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Serialization;
using Providers.Krea;
using ScageBusinessLibrary.Shared;

#endregion

namespace Providers.Krea;

internal class k0CombinaisonsDecoder
{
    /// <summary>
    /// Supplies the options, the phasing of both walls (DonneesProjet1 and DonneesProjet2) and the
    /// path of the zipped result file.
    /// </summary>
    private Project project;

    private string fileToload;

    private K0Decoder k0decoder;

    /// <summary>
    /// Set only by ChargeResultatsCombinaisonsTableauxELS at the start of each load and read by
    /// every other loader to choose between binary and text parsing, so those loaders are correct
    /// only after that reader has run for the current archive.
    /// </summary>
    private bool estBinaire;

    // .NET only knows the Windows-1252 code page the result files are written in once the code-pages provider is registered.
    static k0CombinaisonsDecoder() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>
    /// The constructor is private, so instances are created only through this factory.
    /// </summary>
    public static k0CombinaisonsDecoder GetNewInstance(Project projet, string fileToload, K0Decoder k0decoder)
    {
        return new k0CombinaisonsDecoder(projet, fileToload, k0decoder);
    }

    private k0CombinaisonsDecoder(Project projet, string fileToload, K0Decoder k0decoder)
    {
        project = projet;
        this.fileToload = fileToload;
        this.k0decoder = k0decoder;
    }

    /// <summary>
    /// Returns a result holding only an empty screen-1 container when load combinations are
    /// disabled. Otherwise the phase numbers are built in the same order as the requested
    /// combinations, so position i in every result list matches combination i.
    /// </summary>
    public ResultatsCombinaisons GetResultatsCombinaisonsForPhase(Phase phase)
    {
        ResultatsCombinaisons resultatsCombinaisons = new ResultatsCombinaisons();
        // Gives the returned object an empty screen-1 container even on the disabled path, where
        // nothing else is loaded.
        resultatsCombinaisons.resultatEcran1 = new ResultatsCombinaisonsEcran();
        if (project.ProjectOptions.CombinaisonsDeCharges.IsEnabled)
        {
            TableauCombinaisons combinaisonsDeCharges = project.ProjectOptions.CombinaisonsDeCharges;
            List<Combinaison> combinaisonsDemandeesForPhase = combinaisonsDeCharges.GetCombinaisonsDemandeesForPhase(phase.NumeroPhase);
            List<int> listePhasesCombinaisons = new List<int>();
            foreach (Combinaison combinaison in combinaisonsDemandeesForPhase)
            {
                // Maps the parent phase and a combination to the phase number used in the result
                // files; these numbers are compared with the first column of each record.
                listePhasesCombinaisons.Add(combinaisonsDeCharges.GetNumeroPhaseCombinaison(phase.NumeroPhase, combinaison));
            }
            ChargeResultatsCombinaisons(resultatsCombinaisons, phase, listePhasesCombinaisons);
            // The envelope is computed only once every combination has been loaded.
            resultatsCombinaisons.CalculeEnveloppe();
        }
        return resultatsCombinaisons;
    }

    /// <summary>
    /// Loads a single combination, so every loader works at position 0. Unlike the plural method it
    /// neither checks IsEnabled nor computes the envelope.
    /// </summary>
    public ResultatsCombinaisons GetResultatsCombinaisonForPhase(Phase phase, Combinaison combinaison)
    {
        ResultatsCombinaisons resultatsCombinaisons = new ResultatsCombinaisons();
        TableauCombinaisons combinaisonsDeCharges = project.ProjectOptions.CombinaisonsDeCharges;
        List<int> listePhasesCombinaisons = new List<int>();
        listePhasesCombinaisons.Add(combinaisonsDeCharges.GetNumeroPhaseCombinaison(phase.NumeroPhase, combinaison));
        ChargeResultatsCombinaisons(resultatsCombinaisons, phase, listePhasesCombinaisons);
        return resultatsCombinaisons;
    }

    /// <summary>
    /// The archive is opened once and disposed only after every loader has run. ELS must load first
    /// because it sets estBinaire and creates the ELS entries; the binary ELU synthesis also reads
    /// coteButee from those entries.
    /// </summary>
    private void ChargeResultatsCombinaisons(ResultatsCombinaisons result, Phase phaseMere, List<int> listePhasesCombinaisons)
    {
        using ZipFile zip = ZipFile.Read(project.GetResultFilePath());
        // ELS results are always loaded; ELU results only when ELU checks are enabled, so
        // ResultatsELU stays empty otherwise.
        ChargeResultatsCombinaisonsELS(zip, result, listePhasesCombinaisons);
        if (project.ProjectOptions.EffectuerVerificationsELU)
        {
            ChargeResultatsCombinaisonsELU(zip, result, phaseMere, listePhasesCombinaisons);
        }
        // Runs last because it writes iteration counts into entries created by the ELS and ELU
        // loaders; with ELU checks off, only the ResultatsELS entries are updated.
        ChargeResultatsLogInfos(zip, result, listePhasesCombinaisons);
    }

    /// <summary>
    /// The table reader must run before the synthesis and anchor readers, because it sets
    /// estBinaire and creates the ELS entries they fill. CalculeMinMax runs after all three have
    /// written their data.
    /// </summary>
    private void ChargeResultatsCombinaisonsELS(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        ChargeResultatsCombinaisonsTableauxELS(zip, result, listePhasesCombinaisons);
        ChargeResultatsCombinaisonsSyntheseELS(zip, result, listePhasesCombinaisons);
        ChargeResultatsCombinaisonsAncragesELS(zip, result, listePhasesCombinaisons);
        foreach (ResultatsELS resultatsELS in result.resultatEcran1.ResultatsELS)
        {
            resultatsELS.CalculeMinMax();
        }
        // A second wall, and so resultatEcran2, is only used on PCBorde projects.
        if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
        {
            foreach (ResultatsELS resultatsELS in result.resultatEcran2.ResultatsELS)
            {
                resultatsELS.CalculeMinMax();
            }
        }
    }

    /// <summary>
    /// Reads file.info as text in both formats, one row per record: row kind, phase number,
    /// iteration count. Kind 1 sets the ELS count directly; any other kind raises the ELS and, when
    /// enabled, ELU counts to the largest value seen. A combination has converged when its count
    /// stays below NbIterationParPhase.
    /// </summary>
    private void ChargeResultatsLogInfos(ZipFile zip, ResultatsCombinaisons resultComb, List<int> listePhasesCombinaisons)
    {
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.info");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        int combinationIndex = -1;
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // Blank lines produce an empty array and are skipped.
            if (nextArrayFromStreamReader.Length == 0)
            {
                continue;
            }
            int rowKind = (int)nextArrayFromStreamReader[0];
            int phaseNumber = (int)nextArrayFromStreamReader[1];
            int iterationCount = (int)nextArrayFromStreamReader[2];
            // Rows for phases outside the requested combinations are ignored.
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            // The combination position is looked up with IndexOf instead of a running counter, so
            // rows need not be grouped by phase here.
            combinationIndex = listePhasesCombinaisons.IndexOf(phaseNumber);
            if (rowKind == 1)
            {
                resultComb.resultatEcran1.ResultatsELS[combinationIndex].NbIterations = iterationCount;
                // With NbIterationParPhase 50, a kind-1 row with 12 iterations gives NbIterations
                // 12 and AConverge true; a later row of another kind with 50 iterations raises it
                // to 50 and the flag turns false.
                resultComb.resultatEcran1.ResultatsELS[combinationIndex].AConverge = iterationCount < project.ProjectOptions.NbIterationParPhase.Value;
            }
            else
            {
                // The ELU list is touched only when ELU checks ran, since otherwise it holds no
                // entries.
                if (project.ProjectOptions.EffectuerVerificationsELU && resultComb.resultatEcran1.ResultatsELU[combinationIndex].NbIterations < iterationCount)
                {
                    resultComb.resultatEcran1.ResultatsELU[combinationIndex].NbIterations = iterationCount;
                }
                if (resultComb.resultatEcran1.ResultatsELS[combinationIndex].NbIterations < iterationCount)
                {
                    resultComb.resultatEcran1.ResultatsELS[combinationIndex].NbIterations = iterationCount;
                }
                // Convergence is recomputed from the running maximum, so a later row with more
                // iterations can turn a converged combination into a non-converged one.
                resultComb.resultatEcran1.ResultatsELS[combinationIndex].AConverge = resultComb.resultatEcran1.ResultatsELS[combinationIndex].NbIterations < project.ProjectOptions.NbIterationParPhase.Value;
                if (project.ProjectOptions.EffectuerVerificationsELU)
                {
                    resultComb.resultatEcran1.ResultatsELU[combinationIndex].AConverge = resultComb.resultatEcran1.ResultatsELU[combinationIndex].NbIterations < project.ProjectOptions.NbIterationParPhase.Value;
                }
            }
            // On projects without a second wall the record is complete here.
            if (project.ProjectOptions.TypeProjet != EnumTypeProjet.PCBorde)
            {
                continue;
            }
            // file.info rows carry no wall column, so wall 2 takes wall 1's count and convergence
            // flag for the same combination.
            resultComb.resultatEcran2.ResultatsELS[combinationIndex].NbIterations = resultComb.resultatEcran1.ResultatsELS[combinationIndex].NbIterations;
            resultComb.resultatEcran2.ResultatsELS[combinationIndex].AConverge = resultComb.resultatEcran1.ResultatsELS[combinationIndex].AConverge;
            if (project.ProjectOptions.EffectuerVerificationsELU)
            {
                resultComb.resultatEcran2.ResultatsELU[combinationIndex].NbIterations = resultComb.resultatEcran1.ResultatsELU[combinationIndex].NbIterations;
                resultComb.resultatEcran2.ResultatsELU[combinationIndex].AConverge = resultComb.resultatEcran1.ResultatsELU[combinationIndex].AConverge;
            }
        }
    }

    /// <summary>
    /// Creates one ELU entry per combination and wall before any file is read. The concrete type
    /// depends on whether that wall's version of the parent phase is a console wall:
    /// ResultatsELUMEL if so, ResultatsELUMISS otherwise. Later loaders cast to these types.
    /// Synthesis runs before the tables, the characteristic tables after them, then anchors and the
    /// KRZ balance for anchored walls, and finally the min/max updates.
    /// </summary>
    private void ChargeResultatsCombinaisonsELU(ZipFile zip, ResultatsCombinaisons result, Phase phase, List<int> listePhasesCombinaisons)
    {
        for (int i = 0; i < listePhasesCombinaisons.Count; i++)
        {
            // Phases are indexed by the parent phase's NumeroPhase in each wall's phasing, so both
            // walls use their own copy of the same parent phase.
            if (project.DonneesProjet1.Phasage.Phases[phase.NumeroPhase].EcranConsole)
            {
                result.resultatEcran1.ResultatsELU.Add(new ResultatsELUMEL());
            }
            else
            {
                result.resultatEcran1.ResultatsELU.Add(new ResultatsELUMISS());
            }
            if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
            {
                if (project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase].EcranConsole)
                {
                    result.resultatEcran2.ResultatsELU.Add(new ResultatsELUMEL());
                }
                else
                {
                    result.resultatEcran2.ResultatsELU.Add(new ResultatsELUMISS());
                }
            }
        }
        // The binary table loader, called next, reads VerifDefButMEL from the entries these
        // synthesis loaders have just written.
        ChargeResultatsCombinaisonsSyntheseELU(zip, result, listePhasesCombinaisons, phase);
        ChargeResultatsCombinaisonsTableauxELU(zip, result, listePhasesCombinaisons, phase);
        // The characteristic tables write into LignesResultats entries by position, so they must
        // run after the table loader has created those lines.
        ChargeResultatsCombinaisonsTableauxCaractELU(zip, result, listePhasesCombinaisons, phase);
        ChargeResultatsCombinaisonsSyntheseCaractELU(zip, result, listePhasesCombinaisons, phase);
        // Anchor forces and the KRZ balance are read only for anchored walls.
        if (phase.EcranAncre)
        {
            ChargeResultatsCombinaisonsAncragesELU(zip, result, listePhasesCombinaisons);
            ChargeResultatsCombinaisonsELUKRZ(zip, result, listePhasesCombinaisons);
        }
        foreach (ResultatsELU resultatsELU in result.resultatEcran1.ResultatsELU)
        {
            resultatsELU.CalculeMinMax();
            resultatsELU.UpdateMinMaxValeurCalcul();
        }
        if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
        {
            foreach (ResultatsELU resultatsELU in result.resultatEcran2.ResultatsELU)
            {
                resultatsELU.CalculeMinMax();
                resultatsELU.UpdateMinMaxValeurCalcul();
            }
        }
    }

    /// <summary>
    /// In binary mode each combination and wall is handed to ChargeResultatsELUPhase by position.
    /// In text mode one entry is chosen from the parent phase: file.ok072 for a console wall
    /// computed by CalculParK0, file.ok082 for any other console wall, file.ok062 for a non-console
    /// wall. Each row is parsed into one result line.
    /// </summary>
    private void ChargeResultatsCombinaisonsTableauxELU(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
    {
        if (estBinaire)
        {
            bool isDouble = project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde;
            int combinationPosition = -1;
            foreach (int phaseNumber in listePhasesCombinaisons)
            {
                combinationPosition++;
                ChargeResultatsELUPhase(zip, result.resultatEcran1.ResultatsELU[combinationPosition], phaseMere, phaseNumber, 1, isDouble);
                if (isDouble)
                {
                    ChargeResultatsELUPhase(zip, result.resultatEcran2.ResultatsELU[combinationPosition], phaseMere, phaseNumber, 2, isDouble);
                }
            }
            return;
        }
        string fileok;
        // The entry name comes from the parent phase passed in, so one file serves both walls.
        if (phaseMere.EcranConsole)
        {
            if (phaseMere.GetActionMEL().CalculMEL == ActionCoefficientMEL.EnumCalculMEL.CalculParK0)
            {
                fileok = "file.ok072";
            }
            else
            {
                fileok = "file.ok082";
            }
        }
        else
        {
            fileok = "file.ok062";
        }
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == fileok);
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        int lastWallNumber = 0;
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // Rows of two values or fewer cannot hold a phase, a wall and data, and are skipped.
            if (nextArrayFromStreamReader.Count() <= 2)
            {
                continue;
            }
            int phaseNumber = Convert.ToInt32(nextArrayFromStreamReader[0]);
            int wallNumber = Convert.ToInt32(nextArrayFromStreamReader[1]);
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            // Wall column 1 selects screen 1; any other value selects screen 2.
            List<ResultatsELU> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
            // Text mode fills the result objects already created in
            // ChargeResultatsCombinaisonsELU, so combinationIndex is the combination position.
            if (phaseNumber != lastPhaseNumber || (lastWallNumber != wallNumber && wallNumber == 2))
            {
                lastPhaseNumber = phaseNumber;
                // The position comes from IndexOf, so it is correct however the phases are ordered
                // in the file.
                combinationIndex = listePhasesCombinaisons.IndexOf(phaseNumber);
                lastWallNumber = wallNumber;
            }
            // The line parser also follows the parent phase's console flag, for both walls.
            if (phaseMere.EcranConsole)
            {
                wallResults[combinationIndex].LignesResultats.Add(k0Tools.Getok0782LineToResultat(nextArrayFromStreamReader));
            }
            else
            {
                wallResults[combinationIndex].LignesResultats.Add(k0Tools.Getok062LineToResultat(nextArrayFromStreamReader));
            }
        }
    }

    /// <summary>
    /// Uses that wall's own version of the parent phase. isBoM is true only for a console wall
    /// whose MEL action is Mobilisable and whose VerifDefButMEL.MethodeDReussie is set; the rows
    /// are then read from the binary file by k0Tools.
    /// </summary>
    private void ChargeResultatsELUPhase(ZipFile zip, ResultatsELU resultats, Phase phaseMere, int numPhase, int numEcran, bool isDouble)
    {
        Phase phase = ((numEcran == 1) ? project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase] : project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase]);
        bool isBoM = false;
        if (phase.EcranConsole)
        {
            ActionCoefficientMEL actionMEL = phase.GetActionMEL();
            // The cast relies on the ResultatsELUMEL created for console walls in
            // ChargeResultatsCombinaisonsELU.
            ResultatsELUMEL resultatsELUMEL = (ResultatsELUMEL)resultats;
            isBoM = actionMEL != null && actionMEL.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.Mobilisable && resultatsELUMEL.VerifDefButMEL.MethodeDReussie;
        }
        k0Tools.ChargeBinaryResultatsELUPhase(zip, numPhase, numEcran, resultats, phase.EcranConsole, isBoM, isDouble);
    }

    /// <summary>
    /// Adds characteristic values from file.ok021 to result lines that already exist. Binary
    /// records start with four Int16 values (phase, wall, side, row) followed by a payload; text
    /// rows carry the same four values in their first columns.
    /// </summary>
    private void ChargeResultatsCombinaisonsTableauxCaractELU(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phase)
    {
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok021");
        using MemoryStream memoryStream = new MemoryStream();
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using BinaryReader binaryReader = new BinaryReader(memoryStream);
            // The binary file starts with a 4-byte header, and 8 bytes on PCBorde projects, before
            // the first record.
            binaryReader.BaseStream.Seek(4L, SeekOrigin.Begin);
            if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
            {
                binaryReader.BaseStream.Seek(4L, SeekOrigin.Current);
            }
            // Records are read until the stream ends. Any record that is not parsed is skipped as
            // a fixed 316-byte block, so every record must have that payload length for the loop
            // to stay aligned.
            while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
            {
                int phaseNumber = binaryReader.ReadInt16();
                int wallNumber = binaryReader.ReadInt16();
                int sideNumber = binaryReader.ReadInt16();
                int rowNumber = binaryReader.ReadInt16();
                if (listePhasesCombinaisons.Contains(phaseNumber))
                {
                    if (phaseNumber != lastPhaseNumber)
                    {
                        // The counter moves forward each time the phase changes, which assumes the
                        // records come grouped by combination in list order.
                        combinationIndex++;
                        lastPhaseNumber = phaseNumber;
                    }
                    // Only non-console walls receive these lines; console-wall records are
                    // skipped.
                    if (!((wallNumber == 1) ? project.DonneesProjet1.Phasage.Phases[phase.NumeroPhase].EcranConsole : project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase].EcranConsole))
                    {
                        // Side and row are both 1-based, giving a line index from 0 to 3. For
                        // example, side 2 row 1 gives (2-1)*2 + 0 = 2.
                        int lineIndex = (sideNumber - 1) * 2 + (rowNumber - 1);
                        LigneResultatsELU ligneResultatsELU = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU[combinationIndex] : result.resultatEcran2.ResultatsELU[combinationIndex]).LignesResultats[lineIndex];
                        k0Tools.ReadBinaryLineToResultat(binaryReader, ligneResultatsELU, -1L);
                    }
                    else
                    {
                        binaryReader.BaseStream.Seek(316L, SeekOrigin.Current);
                    }
                }
                else
                {
                    binaryReader.BaseStream.Seek(316L, SeekOrigin.Current);
                }
            }
            return;
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = Convert.ToInt32(nextArrayFromStreamReader[0]);
            int wallNumber = Convert.ToInt32(nextArrayFromStreamReader[1]);
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            if (phaseNumber != lastPhaseNumber)
            {
                combinationIndex++;
                lastPhaseNumber = phaseNumber;
            }
            // The text path tests the parent phase passed in, not each wall's own copy as the
            // binary path does.
            if (!phase.EcranConsole)
            {
                // The same side/row formula applied to columns 2 and 3.
                int lineIndex = Convert.ToInt32(nextArrayFromStreamReader[2] - 1.0) * 2 + Convert.ToInt32(nextArrayFromStreamReader[3] - 1.0);
                LigneResultatsELU ligneResultatsELU = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU[combinationIndex] : result.resultatEcran2.ResultatsELU[combinationIndex]).LignesResultats[lineIndex];
                k0Tools.Setok021LineToResultat(nextArrayFromStreamReader, ligneResultatsELU);
            }
        }
    }

    /// <summary>
    /// Reads six characteristic passive-resistance values per combination and wall from file.ok023
    /// and then lets each entry update its resistance side from the phase. Binary records are two
    /// Int16 values followed by six doubles.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseCaractELU(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phase)
    {
        int lastPhaseNumber = 0;
        ResultatsELU resultatsELU;
        int combinationIndex = -1;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok023");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                _ = project.DonneesProjet1.Phasage.Phases.Count;
                while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                {
                    int phaseNumber = binaryReader.ReadInt16();
                    int wallNumber = binaryReader.ReadInt16();
                    if (!listePhasesCombinaisons.Contains(phaseNumber))
                    {
                        // Records for other phases are skipped over their six 8-byte doubles, 48
                        // bytes in all.
                        binaryReader.BaseStream.Seek(48L, SeekOrigin.Current);
                        continue;
                    }
                    List<ResultatsELU> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
                    if (phaseNumber != lastPhaseNumber)
                    {
                        combinationIndex++;
                        lastPhaseNumber = phaseNumber;
                    }
                    resultatsELU = wallResults[combinationIndex];
                    // Math.Round to two decimals uses banker's rounding by default, so 1.125
                    // becomes 1.12 and 1.135 becomes 1.14 only where the binary value actually
                    // lies above the midpoint.
                    resultatsELU.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    resultatsELU.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    resultatsELU.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    resultatsELU.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    resultatsELU.RapportButeesCaracteristiquesGauche.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    resultatsELU.RapportButeesCaracteristiquesDroite.Value = Math.Round(binaryReader.ReadDouble(), 2);
                    // Called after each record, so the side reflects the ratios just read.
                    resultatsELU.ActualiseCoteButee(phase);
                }
                return;
            }
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        _ = project.DonneesProjet1.Phasage.Phases.Count;
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            if (listePhasesCombinaisons.Contains(phaseNumber))
            {
                List<ResultatsELU> wallResults = (((int)nextArrayFromStreamReader[1] == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
                if (phaseNumber != lastPhaseNumber)
                {
                    combinationIndex++;
                    lastPhaseNumber = phaseNumber;
                }
                resultatsELU = wallResults[combinationIndex];
                k0Tools.Setok023LineToResultat(nextArrayFromStreamReader, resultatsELU);
            }
        }
    }

    /// <summary>
    /// Fills the Kranz balance lines of ResultatsELUMISS entries from file.okz01. A binary record
    /// is a four-Int16 header whose last value is the number of lines that follow, each line having
    /// its own three-Int16 prefix and a payload. In text mode each row of at least 22 values is one
    /// line.
    /// </summary>
    private void ChargeResultatsCombinaisonsELUKRZ(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.okz01");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using BinaryReader binaryReader = new BinaryReader(memoryStream);
            while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
            {
                int phaseNumber = binaryReader.ReadInt16();
                int wallNumber = binaryReader.ReadInt16();
                int massifSide = binaryReader.ReadInt16();
                int kranzLineCount = binaryReader.ReadInt16();
                // A header with zero lines neither advances the combination counter nor consumes
                // further bytes.
                if (listePhasesCombinaisons.Contains(phaseNumber) && kranzLineCount > 0)
                {
                    if (phaseNumber != lastPhaseNumber)
                    {
                        combinationIndex++;
                        lastPhaseNumber = phaseNumber;
                    }
                    // The cast requires a ResultatsELUMISS entry, meaning a non-console wall.
                    ResultatsELUMISS resultatsELUMISS = (ResultatsELUMISS)((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[combinationIndex];
                    // The list is created on first use and then appended to, so every line of a
                    // combination accumulates in one list.
                    if (resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz == null)
                    {
                        resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                    }
                    // Massif side 1 means the left side; any other value means the right side.
                    resultatsELUMISS.VerifBilanKranz.coteMassif = ((massifSide == 1) ? KReaAction.EnumCoteParoi.CoteGauche : KReaAction.EnumCoteParoi.CoteDroit);
                    for (int i = 0; i < kranzLineCount; i++)
                    {
                        // Each line repeats phase, wall and side. They are read only to move past
                        // them and are not used for routing.
                        phaseNumber = binaryReader.ReadInt16();
                        wallNumber = binaryReader.ReadInt16();
                        massifSide = binaryReader.ReadInt16();
                        LigneVerifBilanKranz ligneVerifBilanKranz = new LigneVerifBilanKranz();
                        k0Tools.ReadBinaryLineELUKRZ(binaryReader, ligneVerifBilanKranz, -1L);
                        resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz.Add(ligneVerifBilanKranz);
                    }
                }
                else if (kranzLineCount > 0)
                {
                    // Skipped lines take 148 bytes each, the three Int16 prefixes (6 bytes) plus
                    // the payload; 3 lines skip 444 bytes.
                    binaryReader.BaseStream.Seek(148 * kranzLineCount, SeekOrigin.Current);
                }
            }
            return;
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // Shorter rows do not carry a full balance line and are ignored.
            if (nextArrayFromStreamReader.Count() < 22)
            {
                continue;
            }
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            if (listePhasesCombinaisons.Contains(phaseNumber))
            {
                if (phaseNumber != lastPhaseNumber)
                {
                    combinationIndex++;
                    lastPhaseNumber = phaseNumber;
                }
                ResultatsELUMISS resultatsELUMISS = (ResultatsELUMISS)(((int)nextArrayFromStreamReader[1] == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[combinationIndex];
                if (resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz == null)
                {
                    resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                }
                resultatsELUMISS.VerifBilanKranz.coteMassif = ((nextArrayFromStreamReader[2] == 1.0) ? KReaAction.EnumCoteParoi.CoteGauche : KReaAction.EnumCoteParoi.CoteDroit);
                LigneVerifBilanKranz ligneVerifBilanKranz = new LigneVerifBilanKranz();
                k0Tools.ChargeResultatsELUKRZ(ligneVerifBilanKranz, nextArrayFromStreamReader);
                resultatsELUMISS.VerifBilanKranz.LignesVerifBilanKranz.Add(ligneVerifBilanKranz);
            }
        }
    }

    /// <summary>
    /// Loads ELU anchor forces from file.ok065 using the same scheme as the ELS anchors: in binary
    /// mode one phase block per combination fills both walls' dictionaries, and in text mode each
    /// row is routed to the wall that owns the anchor.
    /// </summary>
    private void ChargeResultatsCombinaisonsAncragesELU(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok065");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            int combinationPosition = -1;
            using BinaryReader binaryReader = new BinaryReader(memoryStream);
            foreach (int phaseNumber in listePhasesCombinaisons)
            {
                combinationPosition++;
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resultatsEffortsAncrages = result.resultatEcran1.ResultatsELU[combinationPosition].ResultatsEffortsAncrages;
                // On PCSeul projects there is no wall-2 dictionary, so null is passed.
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resultatsEffortsAncrages2 = ((project.ProjectOptions.TypeProjet == EnumTypeProjet.PCSeul) ? null : result.resultatEcran2.ResultatsELU[combinationPosition].ResultatsEffortsAncrages);
                k0Tools.ReadBinaryPhaseok1525(binaryReader, project, resultatsEffortsAncrages, resultatsEffortsAncrages2, phaseNumber);
            }
            return;
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        // Built from the project so that anchor lines can be resolved to their KReaAction objects.
        k0ListAncrageProjet listeAncrages = new k0ListAncrageProjet(project);
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = Convert.ToInt32(nextArrayFromStreamReader[0]);
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            if (phaseNumber != lastPhaseNumber)
            {
                combinationIndex++;
                lastPhaseNumber = phaseNumber;
            }
            int anchorKind = Convert.ToInt32(nextArrayFromStreamReader[1]);
            Tuple<KReaAction, ResultatsEffortsAncrage> resultatAncrageFromok015Line = k0Tools.GetResultatAncrageFromok015Line(nextArrayFromStreamReader, listeAncrages);
            // Anchors of kind 4 belong to both walls and are added to both dictionaries. Others go
            // to screen 1 when the anchor's phase belongs to DonneesProjet1 and to screen 2
            // otherwise.
            if (anchorKind == 4)
            {
                result.resultatEcran1.ResultatsELU[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
                result.resultatEcran2.ResultatsELU[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
            }
            else
            {
                ((resultatAncrageFromok015Line.Item1.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(project.DonneesProjet1) ? 1 : 2) == 1 ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
            }
        }
    }

    /// <summary>
    /// The three synthesis files are read in turn: file.ok061 for non-console walls, then
    /// file.ok081 and file.ok071 for console walls. In binary mode each file is read for every
    /// combination and wall.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseELU(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
    {
        ChargeResultatsCombinaisonsSyntheseELUMISS(zip, result, listePhasesCombinaisons, phaseMere);
        ChargeResultatsCombinaisonsSyntheseELUMELD(zip, result, listePhasesCombinaisons, phaseMere);
        ChargeResultatsCombinaisonsSyntheseELUMELF(zip, result, listePhasesCombinaisons, phaseMere);
    }

    /// <summary>
    /// Reads the non-console ELU synthesis from file.ok061. Binary blocks are read per combination
    /// and wall through k0Tools, which also needs the wall's resistance side; text records take two
    /// lines each.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseELUMISS(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
    {
        int lastPhaseNumber = 0;
        ResultatsELU resultatsELU;
        int combinationIndex = -1;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok061");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                foreach (int phaseNumber in listePhasesCombinaisons)
                {
                    combinationIndex++;
                    resultatsELU = result.resultatEcran1.ResultatsELU[combinationIndex];
                    // The resistance side comes from the ELS entry at the same position, which is
                    // why ELS is loaded before ELU.
                    KReaAction.EnumCoteParoi coteParoi = result.resultatEcran1.ResultatsELS[combinationIndex].coteButee;
                    Phase phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                    k0Tools.ChargeResultatsELU_ChargeTableauxok061(binaryReader, phase, resultatsELU, coteParoi, 1, phaseNumber);
                    if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
                    {
                        phase = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                        resultatsELU = result.resultatEcran2.ResultatsELU[combinationIndex];
                        coteParoi = result.resultatEcran2.ResultatsELS[combinationIndex].coteButee;
                        k0Tools.ChargeResultatsELU_ChargeTableauxok061(binaryReader, phase, resultatsELU, coteParoi, 2, phaseNumber);
                    }
                }
                return;
            }
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // The second line is read before the phase filter so that skipped records still
            // consume both lines and the pairs stay aligned.
            double[] nextArrayFromStreamReader2 = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            int wallNumber = (int)nextArrayFromStreamReader[1];
            if (listePhasesCombinaisons.Contains(phaseNumber))
            {
                List<ResultatsELU> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
                if (phaseNumber != lastPhaseNumber)
                {
                    combinationIndex++;
                    lastPhaseNumber = phaseNumber;
                }
                k0Tools.Setok061LineToResultat(nextArrayFromStreamReader, nextArrayFromStreamReader2, (ResultatsELUMISS)wallResults[combinationIndex]);
            }
        }
    }

    /// <summary>
    /// Reads the file.ok081 console-wall synthesis into ResultatsELUMEL entries. Text records span
    /// four consecutive lines.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseELUMELD(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
    {
        int lastPhaseNumber = 0;
        ResultatsELU resultatsELU;
        int combinationIndex = -1;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok081");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                foreach (int phaseNumber in listePhasesCombinaisons)
                {
                    combinationIndex++;
                    resultatsELU = result.resultatEcran1.ResultatsELU[combinationIndex];
                    Phase phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                    k0Tools.ChargeResultatsELU_ChargeTableauxok081(binaryReader, phase, resultatsELU, 1, phaseNumber);
                    if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
                    {
                        phase = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                        resultatsELU = result.resultatEcran2.ResultatsELU[combinationIndex];
                        k0Tools.ChargeResultatsELU_ChargeTableauxok081(binaryReader, phase, resultatsELU, 2, phaseNumber);
                    }
                }
                return;
            }
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // All four lines are read before the filter so that skipped records keep the groups of
            // four aligned.
            double[] nextArrayFromStreamReader2 = k0Tools.getNextArrayFromStreamReader(streamReader);
            double[] nextArrayFromStreamReader3 = k0Tools.getNextArrayFromStreamReader(streamReader);
            double[] nextArrayFromStreamReader4 = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            int wallNumber = (int)nextArrayFromStreamReader[1];
            if (listePhasesCombinaisons.Contains(phaseNumber))
            {
                List<ResultatsELU> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
                if (phaseNumber != lastPhaseNumber)
                {
                    combinationIndex++;
                    lastPhaseNumber = phaseNumber;
                }
                k0Tools.Setok081LineToResultat(nextArrayFromStreamReader, nextArrayFromStreamReader2, nextArrayFromStreamReader3, nextArrayFromStreamReader4, (ResultatsELUMEL)wallResults[combinationIndex]);
            }
        }
    }

    /// <summary>
    /// Reads the file.ok071 console-wall synthesis into ResultatsELUMEL entries, with the same
    /// four-line text layout as file.ok081.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseELUMELF(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
    {
        int lastPhaseNumber = 0;
        ResultatsELU resultatsELU;
        int combinationIndex = -1;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok071");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                foreach (int phaseNumber in listePhasesCombinaisons)
                {
                    combinationIndex++;
                    resultatsELU = result.resultatEcran1.ResultatsELU[combinationIndex];
                    Phase phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                    k0Tools.ChargeResultatsELU_ChargeTableauxok071(binaryReader, phase, resultatsELU, 1, phaseNumber);
                    if (project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde)
                    {
                        phase = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                        resultatsELU = result.resultatEcran2.ResultatsELU[combinationIndex];
                        k0Tools.ChargeResultatsELU_ChargeTableauxok071(binaryReader, phase, resultatsELU, 2, phaseNumber);
                    }
                }
                return;
            }
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            // All four lines are read before the filter so that skipped records keep the groups of
            // four aligned.
            double[] nextArrayFromStreamReader2 = k0Tools.getNextArrayFromStreamReader(streamReader);
            double[] nextArrayFromStreamReader3 = k0Tools.getNextArrayFromStreamReader(streamReader);
            double[] nextArrayFromStreamReader4 = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            int wallNumber = (int)nextArrayFromStreamReader[1];
            if (listePhasesCombinaisons.Contains(phaseNumber))
            {
                List<ResultatsELU> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU);
                if (phaseNumber != lastPhaseNumber)
                {
                    combinationIndex++;
                    lastPhaseNumber = phaseNumber;
                }
                k0Tools.Setok071LineToResultat(nextArrayFromStreamReader, nextArrayFromStreamReader2, nextArrayFromStreamReader3, nextArrayFromStreamReader4, (ResultatsELUMEL)wallResults[combinationIndex]);
            }
        }
    }

    /// <summary>
    /// Fills the ELS synthesis values from file.ok013 into the entries created by the table reader.
    /// Binary reads one phase block per combination and wall; text reads one row per record.
    /// </summary>
    private void ChargeResultatsCombinaisonsSyntheseELS(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok013");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        if (estBinaire)
        {
            using BinaryReader binaryReader = new BinaryReader(memoryStream);
            bool isDouble = project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde;
            foreach (int phaseNumber in listePhasesCombinaisons)
            {
                combinationIndex++;
                ResultatsELS resultatsELS = result.resultatEcran1.ResultatsELS[combinationIndex];
                // Blocks are read in list order, wall 1 then wall 2, so the file is expected to
                // hold them in that sequence.
                k0Tools.ReadBinaryPhaseok13(binaryReader, resultatsELS, phaseNumber, 1, isDouble);
                if (isDouble)
                {
                    // In binary mode, wall 2 fills the ELS entry added by the table reader at the
                    // same combination position.
                    resultatsELS = result.resultatEcran2.ResultatsELS[combinationIndex];
                    k0Tools.ReadBinaryPhaseok13(binaryReader, resultatsELS, phaseNumber, 2, isDouble);
                }
            }
            return;
        }
        memoryStream.Position = 0L;
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = (int)nextArrayFromStreamReader[0];
            int wallNumber = (int)nextArrayFromStreamReader[1];
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            List<ResultatsELS> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS);
            if (phaseNumber != lastPhaseNumber)
            {
                combinationIndex++;
                lastPhaseNumber = phaseNumber;
            }
            ResultatsELS resultatsELS = wallResults[combinationIndex];
            k0Tools.Setok013LineToResultat(nextArrayFromStreamReader, resultatsELS);
        }
    }

    /// <summary>
    /// Loads ELS anchor forces from file.ok015 into each entry's ResultatsEffortsAncrages. Binary
    /// reads one phase block per combination; text rows carry the phase, an anchor kind and the
    /// data k0Tools resolves to an anchor and its forces.
    /// </summary>
    private void ChargeResultatsCombinaisonsAncragesELS(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok015");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        if (estBinaire)
        {
            int combinationPosition = -1;
            bool isDouble = project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde;
            using BinaryReader binaryReader = new BinaryReader(memoryStream);
            foreach (int phaseNumber in listePhasesCombinaisons)
            {
                combinationPosition++;
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resultatsEffortsAncrages = result.resultatEcran1.ResultatsELS[combinationPosition].ResultatsEffortsAncrages;
                // Without a second wall a null wall-2 dictionary is passed to the binary reader.
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resultatsEffortsAncrages2 = (isDouble ? result.resultatEcran2.ResultatsELS[combinationPosition].ResultatsEffortsAncrages : null);
                k0Tools.ReadBinaryPhaseok1525(binaryReader, project, resultatsEffortsAncrages, resultatsEffortsAncrages2, phaseNumber);
            }
            return;
        }
        using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
        int lastPhaseNumber = 0;
        int combinationIndex = -1;
        k0ListAncrageProjet listeAncrages = new k0ListAncrageProjet(project);
        while (!streamReader.EndOfStream)
        {
            double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
            int phaseNumber = Convert.ToInt32(nextArrayFromStreamReader[0]);
            if (!listePhasesCombinaisons.Contains(phaseNumber))
            {
                continue;
            }
            if (phaseNumber != lastPhaseNumber)
            {
                combinationIndex++;
                lastPhaseNumber = phaseNumber;
            }
            int anchorKind = Convert.ToInt32(nextArrayFromStreamReader[1]);
            Tuple<KReaAction, ResultatsEffortsAncrage> resultatAncrageFromok015Line = k0Tools.GetResultatAncrageFromok015Line(nextArrayFromStreamReader, listeAncrages);
            // Kind 4 anchors are added to both walls. Other anchors go to screen 1 when their
            // phase belongs to DonneesProjet1 and to screen 2 otherwise.
            if (anchorKind == 4)
            {
                result.resultatEcran1.ResultatsELS[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
                result.resultatEcran2.ResultatsELS[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
            }
            else
            {
                ((resultatAncrageFromok015Line.Item1.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(project.DonneesProjet1) ? 1 : 2) == 1 ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS)[combinationIndex].ResultatsEffortsAncrages.Add(resultatAncrageFromok015Line.Item1, resultatAncrageFromok015Line.Item2);
            }
        }
    }

    /// <summary>
    /// Detects the result format and creates the ELS entries that every later loader indexes by
    /// combination position. The format is read from the Int16 header of file.ok011, and the
    /// results are binary only when the format pair equals 1 and 1.
    /// </summary>
    private void ChargeResultatsCombinaisonsTableauxELS(ZipFile zip, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
    {
        estBinaire = false;
        ZipEntry zipEntry = zip.FindFirst((ZipEntry item) => item.FileName == "file.ok011");
        using MemoryStream memoryStream = new MemoryStream();
        zipEntry.Extract(memoryStream);
        memoryStream.Position = 0L;
        // leaveOpen is true so that disposing the BinaryReader does not close the MemoryStream the
        // text path reuses below.
        using (BinaryReader binaryReader = new BinaryReader(memoryStream, Encoding.UTF8, true))
        {
            bool isDouble = project.ProjectOptions.TypeProjet == EnumTypeProjet.PCBorde;
            // The header starts with an Int16 pair that is skipped, with a second pair on PCBorde
            // projects, and then the format pair. The format pair is therefore at byte 4 on
            // single-wall projects and at byte 8 on PCBorde projects.
            binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
            binaryReader.ReadInt16();
            int secondFormatValue = binaryReader.ReadInt16();
            if (isDouble)
            {
                binaryReader.ReadInt16();
                secondFormatValue = binaryReader.ReadInt16();
            }
            short firstFormatValue = binaryReader.ReadInt16();
            secondFormatValue = binaryReader.ReadInt16();
            // Any other pair is treated as text.
            if (firstFormatValue == 1 && secondFormatValue == 1)
            {
                estBinaire = true;
                foreach (int phaseNumber in listePhasesCombinaisons)
                {
                    result.resultatEcran1.ResultatsELS.Add(new ResultatsELS());
                    // One entry is appended per combination in list order, wall 2 right after wall
                    // 1, reading on from the end of the header; position i therefore always means
                    // combination i.
                    result.resultatEcran1.ResultatsELS[result.resultatEcran1.ResultatsELS.Count - 1].LignesResultats = k0Tools.ReadBinaryPhaseok11(binaryReader, phaseNumber, 1, isDouble);
                    if (isDouble)
                    {
                        result.resultatEcran2.ResultatsELS.Add(new ResultatsELS());
                        result.resultatEcran2.ResultatsELS[result.resultatEcran2.ResultatsELS.Count - 1].LignesResultats = k0Tools.ReadBinaryPhaseok11(binaryReader, phaseNumber, 2, isDouble);
                    }
                }
            }
        }
        if (!estBinaire)
        {
            // The header check moved the stream, so it is rewound before text parsing.
            memoryStream.Position = 0L;
            using StreamReader streamReader = new StreamReader(memoryStream, Encoding.GetEncoding("Windows-1252"));
            int lastPhaseNumber = 0;
            int lastWallNumber = 0;
            // A placeholder only; the first matching row replaces it with an entry added to the
            // list.
            ResultatsELS resultatsELS = new ResultatsELS();
            while (!streamReader.EndOfStream)
            {
                double[] nextArrayFromStreamReader = k0Tools.getNextArrayFromStreamReader(streamReader);
                int phaseNumber = Convert.ToInt32(nextArrayFromStreamReader[0]);
                int wallNumber = Convert.ToInt32(nextArrayFromStreamReader[1]);
                if (!listePhasesCombinaisons.Contains(phaseNumber))
                {
                    continue;
                }
                List<ResultatsELS> wallResults = ((wallNumber == 1) ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS);
                // A new entry starts when the phase changes or when the rows switch to wall 2
                // within the same phase. For example, rows (5,1), (5,1), (5,2), (7,1) give screen
                // 1 an entry for 5, screen 2 an entry for 5, and screen 1 an entry for 7.
                if (phaseNumber != lastPhaseNumber || (lastWallNumber != wallNumber && wallNumber == 2))
                {
                    wallResults.Add(new ResultatsELS());
                    resultatsELS = wallResults[wallResults.Count - 1];
                    lastPhaseNumber = phaseNumber;
                    lastWallNumber = wallNumber;
                }
                // Columns 0 and 1 are phase and wall; the line is built from columns 4 to 23 and
                // 26, with columns 9 and 10 converted to integers. Columns 2, 3, 24 and 25 are not
                // used here.
                resultatsELS.LignesResultats.Add(new LigneResultatsELS(nextArrayFromStreamReader[4], nextArrayFromStreamReader[5], nextArrayFromStreamReader[6], nextArrayFromStreamReader[7], nextArrayFromStreamReader[8], Convert.ToInt32(nextArrayFromStreamReader[9]), Convert.ToInt32(nextArrayFromStreamReader[10]), nextArrayFromStreamReader[11], nextArrayFromStreamReader[12], nextArrayFromStreamReader[13], nextArrayFromStreamReader[14], nextArrayFromStreamReader[15], nextArrayFromStreamReader[16], nextArrayFromStreamReader[17], nextArrayFromStreamReader[18], nextArrayFromStreamReader[19], nextArrayFromStreamReader[20], nextArrayFromStreamReader[21], nextArrayFromStreamReader[22], nextArrayFromStreamReader[23], nextArrayFromStreamReader[26]));
            }
        }
    }
}
