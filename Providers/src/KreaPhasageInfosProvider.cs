/*
 * Reads a Krea project file once at construction and turns its construction phases and per-level
 * internal-force results into phase and loads-section objects. ExtractPhases rebuilds the phase
 * source's own phase list, adding one entry for each phase numbered above zero and one more for
 * each requested load combination of that phase. GetResults and GetCircularResults pick the same
 * wall data and filter the ULS and SLS result rows. They then merge the two level-ordered lists in
 * one pass: a level present in both gives one section with both torsors, and a level present in
 * one list gives a section whose other torsor is empty. Forces and moments are scaled by the
 * length multiplier, and the merged list goes to LoadsSectionsHelpers.InterpolateEmptyTorsors
 * before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Resultats;
using Providers.Krea;
using Providers.Shared;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using UnitsNet;
using Phase = KReaBusinessLibrary.Phase;
using R = SydeNo.Localisation.LocalizationProvider;

namespace Providers
{
    public class KreaPhasageInfosProvider : IPhasagesInfosProvider
    {
        /// <summary>
        /// Loaded once in the constructor; every public method except IsDoubleWall checks it for
        /// null before reading project data.
        /// </summary>
        private readonly KReaBusinessLibrary.Project _kreaProject;

        public KreaPhasageInfosProvider(IPhaseSource phaseSource)
        {
            PhaseSource = phaseSource;
            // The file named by KreaPhaseSourceFile is read only here, so a later change to that
            // property is not seen by this instance.
            _kreaProject = KreaProjectProvider.LoadsKreaProject(PhaseSource.KreaPhaseSourceFile);
        }

        public IPhaseSource PhaseSource { get; }

        /// <summary>
        /// True only for the PCBorde project type; only then can a Wall2 choice select
        /// DonneesProjet2.
        /// </summary>
        public bool IsDoubleWall => _kreaProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.PCBorde;

        /// <inheritdoc />
        public IList<IPhase> ExtractPhases(out bool isDepth)
        {
            // PhasesRef belongs to the phase source and is also the list returned, so clearing it
            // empties any list a caller kept from an earlier call before it is refilled.
            PhaseSource.PhasesRef.Clear();
            // This provider never reports depth, so isDepth is false on every path.
            isDepth = false;

            if (_kreaProject == null)
                return PhaseSource.PhasesRef;

            // Wall1, or any single-wall project, reads DonneesProjet1; DonneesProjet2 is used only
            // for a Wall2 choice on a double-wall project. The same selection is repeated in both
            // result methods and must stay identical, since phase numbers index into the chosen
            // data.
            var donneesKrea = PhaseSource.KreaWallChoice == EnumWallChoice.Wall1 || !IsDoubleWall
                ? _kreaProject.DonneesProjet1
                : _kreaProject.DonneesProjet2;

            // Missing phase data is not an error here: the cleared, empty list is returned.
            if (donneesKrea?.Phasage?.Phases == null)
                return PhaseSource.PhasesRef;

            foreach (var phase in donneesKrea.Phasage.Phases)
            {
                // Phases numbered zero or below get no entry at all.
                if (phase.NumeroPhase <= 0)
                    continue;

                // Throws as soon as one numbered phase lacks ULS results; entries added for
                // earlier phases stay in PhasesRef.
                if (phase.ResultatsELU == null)
                    throw new FileProviderException(FileProviderExceptionType.NoULSResultsFound);

                // A new IPhase comes from the service locator for each entry; the id is "KR"
                // followed by the source number, so source 3 gives "KR3".
                var phasageInfos = ServiceLocator.Current.GetInstance<IPhase>();
                phasageInfos.PhaseSourceId = $"KR{PhaseSource.Number}";
                phasageInfos.Name = phase.NomPhase;
                // CombinaisonNumber is not set on the plain phase entry; GetCircularResults treats
                // the value -1 as meaning "no combination".
                phasageInfos.Number = phase.NumeroPhase;
                PhaseSource.PhasesRef.Add(phasageInfos);

                // The requested combinations come from the static ActiveProject, not from
                // _kreaProject; when combinations are disabled the empty list adds no extra
                // entries.
                var comb = KReaBusinessLibrary.Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.IsEnabled
                    ? KReaBusinessLibrary.Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.GetCombinaisonsDemandeesForPhase(phase.NumeroPhase)
                    : new List<Combinaison>();

                foreach (var combinaison in comb)
                {
                    var phasageInfosC = ServiceLocator.Current.GetInstance<IPhase>();
                    phasageInfosC.PhaseSourceId = $"KR{PhaseSource.Number}";
                    // A phase "Phase 2" with combination "C1" becomes "Phase 2 - C1".
                    phasageInfosC.Name = $"{phase.NomPhase} - {combinaison.Nom}";
                    // Used later as a 1-based index into the decoded combination results.
                    phasageInfosC.CombinaisonNumber = combinaison.Numero;
                    // Same Number as the parent phase, so both entries look up the same Krea
                    // phase.
                    phasageInfosC.Number = phase.NumeroPhase;
                    PhaseSource.PhasesRef.Add(phasageInfosC);
                }
            }

            return PhaseSource.PhasesRef;
        }

        /// <inheritdoc />
        public IList<ICircularLoadsSection> GetCircularResults(IPhase phase, Length lengthMultiplicator, Length maxStep, out string error)
        {
            // Failures are returned as an empty list plus a localized message naming the phase,
            // never as an exception.
            if (_kreaProject == null)
            {
                error = string.Format(R.Get("ProblemReadingKreaFilePhase"), phase.Name);
                return new List<ICircularLoadsSection>();
            }

            var donneesKrea = PhaseSource.KreaWallChoice == EnumWallChoice.Wall1 || !IsDoubleWall
                ? _kreaProject.DonneesProjet1
                : _kreaProject.DonneesProjet2;

            // phase.Number is used directly as an index into Phases; with four phases, Number 4 or
            // more is rejected here, as is a phase for which HasResults(false) is false.
            if (phase.Number >= donneesKrea.Phasage.Phases.Count || !donneesKrea.Phasage.Phases[phase.Number].HasResults(false))
            {
                error = string.Format(R.Get("ProblemReadingKreaFilePhase"), phase.Name);
                return new List<ICircularLoadsSection>();
            }

            var results = new List<ICircularLoadsSection>();

            List<LigneResultatsELU> ulsResults = null;
            List<LigneResultatsELS> slsResults = null;

            // A combination entry reads its rows from the decoded combination results instead of
            // the phase's own results.
            if (phase.CombinaisonNumber != -1)
            {
                // The decoder returns results for both screens; the line below keeps the one for
                // the selected wall, with the same rule as the wall choice above.
                var decoder = k0CombinaisonsDecoder.GetNewInstance(_kreaProject, "", null);
                var resCombinaisons = decoder.GetResultatsCombinaisonsForPhase(donneesKrea.Phasage.Phases[phase.Number]);
                var results1 = PhaseSource.KreaWallChoice == EnumWallChoice.Wall1 || !IsDoubleWall
                    ? resCombinaisons.resultatEcran1
                    : resCombinaisons.resultatEcran2;

                // CombinaisonNumber is 1-based: with three ULS results, number 3 reads index 2 and
                // number 4 returns an error.
                if (phase.CombinaisonNumber <= results1.ResultatsELU.Count)
                    ulsResults = KreaProjectProvider.GetFilteredUlsResults(results1.ResultatsELU[phase.CombinaisonNumber - 1]);
                else
                {
                    error = string.Format(R.Get("ProblemReadingKreaFilePhaseCombination"), phase.Name);
                    return new List<ICircularLoadsSection>();
                }

                // The SLS count is checked separately because it may differ from the ULS count.
                if (phase.CombinaisonNumber <= results1.ResultatsELS.Count)
                    slsResults = KreaProjectProvider.GetFilteredSlsResults(results1.ResultatsELS[phase.CombinaisonNumber - 1]);
                else
                {
                    error = string.Format(R.Get("ProblemReadingKreaFilePhaseCombination"), phase.Name);
                    return new List<ICircularLoadsSection>();
                }
            }
            else
            {
                // A plain phase uses the ULS and SLS rows stored on the phase itself.
                ulsResults = KreaProjectProvider.GetFilteredUlsResults(donneesKrea.Phasage.Phases[phase.Number].ResultatsELU);
                slsResults = KreaProjectProvider.GetFilteredSlsResults(donneesKrea.Phasage.Phases[phase.Number].ResultatsELS);
            }

            // Mutates the caller's phase: the front side comes from the phase's own SLS results,
            // even for a combination entry. ActionGauche maps to Left, and every other value maps
            // to Right.
            phase.FrontSide = donneesKrea.Phasage.Phases[phase.Number].ResultatsELS.coteButee == KReaAction.EnumCoteParoi.ActionGauche
                ? EnumSide.Left
                : EnumSide.Right;

            var slsEnd = false;

            var slsIndex = 0;
            var ulsIndex = 0;
            // The multiplier in meters scales moments, shears and normal forces but not levels;
            // with 2 m, a moment of 10 becomes 20 kN·m.
            var multiplicator = lengthMultiplicator.Meters;
            // Two-pointer merge that assumes both lists run from the highest level down, since the
            // higher level is emitted first. Example: SLS levels 0, -1 and ULS levels 0, -0.5, -1
            // give 0 (both), -0.5 (ULS only), -1 (both). A null list compares as false against its
            // index, so it acts as empty.
            while (!slsEnd)
            {
                // both results
                if (slsIndex < slsResults?.Count && ulsIndex < ulsResults?.Count)
                {
                    // equal
                    if (slsResults[slsIndex].Niveau.Value == ulsResults[ulsIndex].Niveau.Value)
                    {
                        // Levels are matched by exact double equality, so two levels that differ
                        // only slightly produce two sections. A positive moment goes to MyPos and
                        // a negative one to MyNeg, with the other set to zero. Shear goes to Vx,
                        // while Mx and Vy stay zero.
                        var newResult = new CircularLoadsSection
                        {
                            UlsTorsor = new CircularTorsor
                            {
                                MxPos = Torque.Zero,
                                MxNeg = Torque.Zero,
                                MyPos = ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                MyNeg = ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                Vx = Force.FromKilonewtons(ulsResults[ulsIndex].ValeurCalculEffortTranchant.Value * multiplicator),
                                Vy = Force.Zero,
                                N = Force.FromKilonewtons(ulsResults[ulsIndex].ValeurCalculEffortNormal.Value * multiplicator)
                            },
                            SlsTorsor = new CircularTorsor
                            {
                                MxPos = Torque.Zero,
                                MxNeg = Torque.Zero,
                                MyPos = slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                MyNeg = slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                Vx = Force.FromKilonewtons(slsResults[slsIndex].ValeurCaracteristiqueEffortTranchant.Value * multiplicator),
                                Vy = Force.Zero,
                                N = Force.FromKilonewtons(slsResults[slsIndex].ValeurCaracteristiqueEffortNormal.Value * multiplicator)
                            },
                            Level = Length.FromMeters(slsResults[slsIndex].Niveau.Value)
                        };

                        // Both indexes advance together, because this section used one row from
                        // each list.
                        results.Add(newResult);
                        slsIndex++;
                        ulsIndex++;
                    }
                    // only sls is higher
                    else if (slsResults[slsIndex].Niveau.Value > ulsResults[ulsIndex].Niveau.Value)
                    {
                        // The SLS row lies higher than the current ULS row, so it is emitted alone
                        // with an empty ULS torsor, and only the SLS index moves.
                        AddSlsOnly(ref results, slsResults, slsIndex, multiplicator);
                        slsIndex++;
                    }
                    // only uls is higher
                    else
                    {
                        // The ULS row lies higher, so it is emitted alone with an empty SLS
                        // torsor.
                        AddUlsOnly(ref results, ulsResults, ulsIndex, multiplicator);
                        ulsIndex++;
                    }
                }
                // only sls
                else if (slsIndex < slsResults?.Count)
                {
                    // The ULS list is used up; the remaining SLS rows are added one per pass.
                    AddSlsOnly(ref results, slsResults, slsIndex, multiplicator);
                    slsIndex++;
                }
                // only uls
                else if (ulsIndex < ulsResults?.Count)
                {
                    AddUlsOnly(ref results, ulsResults, ulsIndex, multiplicator);
                    ulsIndex++;
                }
                // end
                else
                    slsEnd = true;
            }

            // Runs once on the full merged list, after every one-sided section is in place.
            LoadsSectionsHelpers.InterpolateEmptyTorsors(results);

            // An empty error string is how callers see success.
            error = "";
            return results;
        }

        /// <inheritdoc />
        public IList<ILoadsSection> GetResults(IPhase phase, Length lengthMultiplicator, out string error)
        {
            // Same flow as GetCircularResults, but it builds flat torsors and ignores
            // CombinaisonNumber: a combination entry gets the phase's own results.
            if (_kreaProject == null)
            {
                error = string.Format(R.Get("ProblemReadingKreaFilePhase"), phase.Name);
                return new List<ILoadsSection>();
            }

            var donneesKrea = PhaseSource.KreaWallChoice == EnumWallChoice.Wall1 || !IsDoubleWall
                ? _kreaProject.DonneesProjet1
                : _kreaProject.DonneesProjet2;

            // Same index and HasResults guard as in GetCircularResults.
            if (phase.Number >= donneesKrea.Phasage.Phases.Count || !donneesKrea.Phasage.Phases[phase.Number].HasResults(false))
            {
                error = string.Format(R.Get("ProblemReadingKreaFilePhase"), phase.Name);
                return new List<ILoadsSection>();
            }

            var results = new List<ILoadsSection>();

            var ulsResults = KreaProjectProvider.GetFilteredUlsResults(donneesKrea.Phasage.Phases[phase.Number].ResultatsELU);
            var slsResults = KreaProjectProvider.GetFilteredSlsResults(donneesKrea.Phasage.Phases[phase.Number].ResultatsELS);

            // As in GetCircularResults, this mutates the caller's phase from its SLS results.
            phase.FrontSide = donneesKrea.Phasage.Phases[phase.Number].ResultatsELS.coteButee == KReaAction.EnumCoteParoi.ActionGauche
                ? EnumSide.Left
                : EnumSide.Right;

            var slsEnd = false;

            var slsIndex = 0;
            var ulsIndex = 0;
            var multiplicator = lengthMultiplicator.Meters;
            // Same descending-level merge as in GetCircularResults, with the same handling of null
            // lists and exact level matching.
            while (!slsEnd)
            {
                // both results
                if (slsIndex < slsResults?.Count && ulsIndex < ulsResults?.Count)
                {
                    // equal
                    if (slsResults[slsIndex].Niveau.Value == ulsResults[ulsIndex].Niveau.Value)
                    {
                        // The LoadsSection constructor takes the ULS torsor first and the SLS
                        // torsor second, the same order the one-sided helpers use.
                        results.Add(new LoadsSection(
                            new Torsor
                            {
                                MPos = ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                MNeg = ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(ulsResults[ulsIndex].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                V = Force.FromKilonewtons(ulsResults[ulsIndex].ValeurCalculEffortTranchant.Value * multiplicator),
                                N = Force.FromKilonewtons(ulsResults[ulsIndex].ValeurCalculEffortNormal.Value * multiplicator)
                            },
                            new Torsor
                            {
                                MPos = slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                MNeg = slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(slsResults[slsIndex].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.Zero,
                                V = Force.FromKilonewtons(slsResults[slsIndex].ValeurCaracteristiqueEffortTranchant.Value * multiplicator),
                                N = Force.FromKilonewtons(slsResults[slsIndex].ValeurCaracteristiqueEffortNormal.Value * multiplicator)
                            })
                        {
                            // Level is taken unscaled, in meters, from the SLS row, which equals
                            // the ULS level in this branch.
                            Level = Length.FromMeters(slsResults[slsIndex].Niveau.Value)
                        });

                        slsIndex++;
                        ulsIndex++;
                    }
                    // only sls is higher
                    else if (slsResults[slsIndex].Niveau.Value > ulsResults[ulsIndex].Niveau.Value)
                    {
                        AddSlsOnly(ref results, slsResults, slsIndex, multiplicator);
                        slsIndex++;
                    }
                    // only uls is higher
                    else
                    {
                        AddUlsOnly(ref results, ulsResults, ulsIndex, multiplicator);
                        ulsIndex++;
                    }
                }
                // only sls
                else if (slsIndex < slsResults?.Count)
                {
                    AddSlsOnly(ref results, slsResults, slsIndex, multiplicator);
                    slsIndex++;
                }
                // only uls
                else if (ulsIndex < ulsResults?.Count)
                {
                    AddUlsOnly(ref results, ulsResults, ulsIndex, multiplicator);
                    ulsIndex++;
                }
                // end
                else
                    slsEnd = true;
            }

            LoadsSectionsHelpers.InterpolateEmptyTorsors(results);

            error = "";
            return results;
        }

        #region Methods

        /// <summary>
        /// Circular SLS-only section: the ULS side is a default CircularTorsor, and the SLS values
        /// are scaled and split by sign as in the merged case.
        /// </summary>
        private static void AddSlsOnly(ref List<ICircularLoadsSection> results, List<LigneResultatsELS> kreaResultsSls, int indexSls, double multiplicator)
        {
            results.Add(new CircularLoadsSection
            {
                UlsTorsor = new CircularTorsor(),
                SlsTorsor = new CircularTorsor
                {
                    MxPos = Torque.Zero,
                    MxNeg = Torque.Zero,
                    MyPos = kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                    MyNeg = kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                    Vx = Force.FromKilonewtons(kreaResultsSls[indexSls].ValeurCaracteristiqueEffortTranchant.Value * multiplicator),
                    Vy = Force.Zero,
                    N = Force.FromKilonewtons(kreaResultsSls[indexSls].ValeurCaracteristiqueEffortNormal.Value * multiplicator)
                },
                Level = Length.FromMeters(kreaResultsSls[indexSls].Niveau.Value)
            });
        }

        /// <summary>
        /// Flat SLS-only section: the first (ULS) torsor is left default and the second carries the
        /// scaled SLS values.
        /// </summary>
        private static void AddSlsOnly(ref List<ILoadsSection> results, List<LigneResultatsELS> kreaResultsSls, int indexSls, double multiplicator)
        {
            results.Add(new LoadsSection(new Torsor(), new Torsor
            {
                MPos = kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                MNeg = kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(kreaResultsSls[indexSls].ValeurCaracteristiqueMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                V = Force.FromKilonewtons(kreaResultsSls[indexSls].ValeurCaracteristiqueEffortTranchant.Value * multiplicator),
                N = Force.FromKilonewtons(kreaResultsSls[indexSls].ValeurCaracteristiqueEffortNormal.Value * multiplicator)
            })
            {
                Level = Length.FromMeters(kreaResultsSls[indexSls].Niveau.Value)
            });
        }

        /// <summary>
        /// Circular ULS-only section: design values fill the ULS torsor, Mx and Vy are zero, and
        /// the SLS side stays default.
        /// </summary>
        private static void AddUlsOnly(ref List<ICircularLoadsSection> results, List<LigneResultatsELU> kreaResultsUls, int indexUls, double multiplicator)
        {
            results.Add(new CircularLoadsSection
            {
                UlsTorsor = new CircularTorsor
                {
                    MxPos = Torque.Zero,
                    MxNeg = Torque.Zero,
                    MyPos = kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                    MyNeg = kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                    Vx = Force.FromKilonewtons(kreaResultsUls[indexUls].ValeurCalculEffortTranchant.Value * multiplicator),
                    Vy = Force.Zero,
                    N = Force.FromKilonewtons(kreaResultsUls[indexUls].ValeurCalculEffortNormal.Value * multiplicator)
                },
                SlsTorsor = new CircularTorsor(),
                Level = Length.FromMeters(kreaResultsUls[indexUls].Niveau.Value)
            });
        }

        /// <summary>
        /// Flat ULS-only section: the scaled ULS torsor comes first and a default SLS torsor
        /// second, and the level stays unscaled.
        /// </summary>
        private static void AddUlsOnly(ref List<ILoadsSection> results, List<LigneResultatsELU> kreaResultsUls, int indexUls, double multiplicator)
        {
            var ils = new LoadsSection(new Torsor
            {
                MPos = kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value > 0 ? Torque.FromKilonewtonMeters(kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                MNeg = kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value < 0 ? Torque.FromKilonewtonMeters(kreaResultsUls[indexUls].ValeurCalculMomentFlechissant.Value * multiplicator) : Torque.FromKilonewtonMeters(0),
                V = Force.FromKilonewtons(kreaResultsUls[indexUls].ValeurCalculEffortTranchant.Value * multiplicator),
                N = Force.FromKilonewtons(kreaResultsUls[indexUls].ValeurCalculEffortNormal.Value * multiplicator)
            }, new Torsor())
            { Level = Length.FromMeters(kreaResultsUls[indexUls].Niveau.Value) };
            results.Add(ils);
        }

        #endregion
    }
}
