/*
 * Reads pile loads from a zipped project of result files. LoadPhaseSource turns the entry names
 * under the piecoef, taspie and groupie folders into variant lists and selections on a
 * configuration. GetLoads then reads the SLS and ULS configurations of the phase source into
 * per-level torsors through ReadTorsors, which opens the zip again. Depending on the model type,
 * ReadTorsors either reads one Groupie pile and load case from the binary gp04 file, or combines
 * the X and Y piecoef files with an optional taspie file. ReadTorsors uses the variants selected
 * on the configurations, so LoadPhaseSource has to run before GetLoads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Providers.Foxta.FoxtaResult;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using SydeNo.Localisation;
using UnitsNet;

namespace Providers.Foxta
{
    /// <summary>
    /// A project of the geotechnical pile program (.f4p): a zip holding, per module and variant,
    /// the result files read by Foxta/FoxtaResult:
    /// "piecoef/&lt;variant&gt;.sci" (transversal loading: depth, moment, shear),
    /// "taspie/&lt;variant&gt;.sci" (axial loading, same layout, the force column being N),
    /// "groupie/&lt;variant&gt;/gp02.sci" (index of piles and load cases) and
    /// "groupie/&lt;variant&gt;/gp04.sci" (binary internal forces).
    /// The SLS configuration gives the SLS torsors, the ULS one the ULS torsors times its partial
    /// factor.
    /// </summary>
    public class FoxtaProject
    {
        private const string PiecoefFolder = "piecoef/";
        private const string TaspieFolder = "taspie/";
        private const string GroupieFolder = "groupie/";

        public FoxtaProject(IPhaseSource phaseSource)
        {
            PhaseSource = phaseSource;
        }

        public IPhaseSource PhaseSource { get; }

        /// <summary>
        /// Fills the variant lists of the configuration from its file. With reset, or when a
        /// selection is no longer in the file, the first of each list is selected. A missing file
        /// leaves only the default variants.
        /// </summary>
        public void LoadPhaseSource(IFoxtaPhaseSourceConfig config, bool reset)
        {
            // The lists are reset before any check, so a missing or unset file leaves only the
            // defaults. Exceptions from ZipFile.Read are not caught here.
            config.ResetLists();
            if (string.IsNullOrEmpty(config.PhaseSourceFile) || !File.Exists(config.PhaseSourceFile))
                return;

            using (var zip = ZipFile.Read(config.PhaseSourceFile))
            {
                var piecoef = GetVariants(zip, PiecoefFolder, ".sci");
                var taspie = GetVariants(zip, TaspieFolder, ".sci");
                var groupie = GetVariants(zip, GroupieFolder, "/gp02.sci");
                // For each Groupie variant, the gp02 index gives tuples whose first item is a pile
                // number and whose second is a load case. Distinct values keep their first-seen
                // order. Piles get zero coordinates and their number as name, and ReadTorsors
                // later parses that name back with int.Parse.
                foreach (var variant in groupie)
                {
                    var index = ReadGroupieIndex(zip, variant.Name);
                    variant.GroupiePiles = index.Select(n => n.Item1).Distinct().Select(n => (IFoxtaGroupiePile)new FoxtaGroupiePile
                    {
                        Name = n.ToString(),
                        X = Length.Zero,
                        Y = Length.Zero,
                        Z = Length.Zero
                    }).ToList();
                    variant.GroupieLoadCases = index.Select(n => n.Item2).Distinct().ToList();
                    // With an empty index the pile stays null and the load case is 0, the default
                    // of the int list.
                    variant.GroupiePile = variant.GroupiePiles.FirstOrDefault();
                    variant.GroupieLoadCase = variant.GroupieLoadCases.FirstOrDefault();
                }

                // A list is replaced only when the zip has at least one matching entry, so a
                // project without taspie results, for example, keeps the default taspie list from
                // ResetLists.
                if (piecoef.Count > 0)
                    config.PiecoefVariants = piecoef;
                if (taspie.Count > 0)
                    config.TaspieVariants = taspie;
                if (groupie.Count > 0)
                    config.GroupieVariants = groupie;
            }

            config.DirectionXPiecoefVariant = Select(config.PiecoefVariants, config.DirectionXPiecoefVariant, reset);
            config.DirectionYPiecoefVariant = Select(config.PiecoefVariants, config.DirectionYPiecoefVariant, reset);
            config.DirectionZTaspieVariant = Select(config.TaspieVariants, config.DirectionZTaspieVariant, reset);
            var groupieVariant = Select(config.GroupieVariants, config.GroupieVariant, reset);
            // Select returns the object from the freshly read list, whose pile and load case are
            // the first ones. When a same-named variant replaced the old object, the old pile is
            // looked up by name and the old load case is kept if the new index still lists it. For
            // example, pile "3" with load case 2 survives when gp02 still has both; otherwise the
            // first ones stay.
            if (!reset && config.GroupieVariant != null && groupieVariant != config.GroupieVariant && groupieVariant.Name == config.GroupieVariant.Name)
            {
                groupieVariant.GroupiePile = groupieVariant.GroupiePiles.Find(n => n.Name == config.GroupieVariant.GroupiePile?.Name) ?? groupieVariant.GroupiePile;
                if (groupieVariant.GroupieLoadCases.Contains(config.GroupieVariant.GroupieLoadCase))
                    groupieVariant.GroupieLoadCase = config.GroupieVariant.GroupieLoadCase;
            }
            config.GroupieVariant = groupieVariant;
        }

        /// <summary>
        /// The load sections of the project, highest level first, with no two levels further
        /// apart than maxStep. An unreadable project gives an empty list and an error.
        /// </summary>
        public IList<ICircularLoadsSection> GetLoads(Length maxStep, out string error)
        {
            // SLS torsors are read unscaled and ULS torsors are multiplied by the ULS partial
            // factor. If either comes back null, from a missing file or any read failure, the
            // method returns an empty list.
            var sls = ReadTorsors(PhaseSource.FoxtaSlsConfig, 1);
            var uls = ReadTorsors(PhaseSource.FoxtaUlsConfig, PhaseSource.FoxtaUlsConfig.PartialFactor);
            if (sls == null || uls == null)
            {
                // The SLS result is checked first, so when both fail the message names the SLS
                // file.
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), sls == null ? PhaseSource.FoxtaSlsConfig.PhaseSourceFile : PhaseSource.FoxtaUlsConfig.PhaseSourceFile);
                return new List<ICircularLoadsSection>();
            }

            var results = new List<ICircularLoadsSection>();
            // Keys are levels in metres as doubles, so both sets share a level only when the
            // values are exactly equal. A level found in one set only gets a new CircularTorsor on
            // the other side before InterpolateEmptyTorsors runs on the sorted list.
            foreach (var level in sls.Keys.Union(uls.Keys).OrderByDescending(n => n))
            {
                results.Add(new CircularLoadsSection
                {
                    Number = results.Count + 1,
                    Level = Length.FromMeters(level),
                    SlsTorsor = sls.TryGetValue(level, out var s) ? s : new CircularTorsor(),
                    UlsTorsor = uls.TryGetValue(level, out var u) ? u : new CircularTorsor()
                });
            }
            LoadsSectionsHelpers.InterpolateEmptyTorsors(results);

            // Sections are added between two levels further apart than the maximal step.
            if (maxStep.Meters > 0)
            {
                // results.Count is read on each pass, so a section inserted at i + 1 becomes the
                // next top and the gap is split again until it no longer exceeds maxStep. Example:
                // levels 0 m and -5 m with maxStep 2 m get sections at -2 m and -4 m, which leaves
                // a last gap of 1 m.
                for (int i = 0; i + 1 < results.Count; i++)
                {
                    var top = results[i];
                    var bottom = results[i + 1];
                    if ((top.Level - bottom.Level).Meters > maxStep.Meters)
                    {
                        // The new level lies maxStep below the upper one, and its torsors are
                        // interpolated between the two neighbours from their levels in metres.
                        // Inserted sections get no Number here.
                        var level = top.Level - maxStep;
                        results.Insert(i + 1, new CircularLoadsSection
                        {
                            Level = level,
                            SlsTorsor = LoadsSectionsHelpers.Interpolate(level.Meters, top.Level.Meters, bottom.Level.Meters, top.SlsTorsor, bottom.SlsTorsor),
                            UlsTorsor = LoadsSectionsHelpers.Interpolate(level.Meters, top.Level.Meters, bottom.Level.Meters, top.UlsTorsor, bottom.UlsTorsor)
                        });
                    }
                }
                // Numbers are reassigned from the top only in this branch; without insertion they
                // already run from 1 as added above.
                for (int i = 0; i < results.Count; i++)
                    results[i].Number = i + 1;
            }

            error = "";
            return results;
        }

        #region private methods

        /// <summary>
        /// The variant name is the entry name with the folder prefix and the suffix cut off:
        /// "piecoef/V1.sci" gives "V1" and "groupie/V2/gp02.sci" gives "V2". Both ends match
        /// ignoring case. Serial is the position in the list, in zip entry order.
        /// </summary>
        private static List<IFoxtaVariant> GetVariants(ZipFile zip, string folder, string suffix)
        {
            var variants = new List<IFoxtaVariant>();
            foreach (var entry in zip.Entries.Where(n => !n.IsDirectory && n.FileName.StartsWith(folder, StringComparison.OrdinalIgnoreCase)
                                                         && n.FileName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)))
            {
                var name = entry.FileName.Substring(folder.Length, entry.FileName.Length - folder.Length - suffix.Length);
                variants.Add(new FoxtaVariant { Name = name, Serial = variants.Count });
            }
            return variants;
        }

        /// <summary>
        /// Returns the variant of the new list that has the current one's name, so callers get the
        /// fresh object, not the old one; null when the list is empty.
        /// </summary>
        private static IFoxtaVariant Select(List<IFoxtaVariant> variants, IFoxtaVariant current, bool reset)
        {
            if (!reset && current != null)
            {
                var same = variants.Find(n => n.Name == current.Name);
                if (same != null)
                    return same;
            }
            return variants.FirstOrDefault();
        }

        /// <summary>
        /// LoadPhaseSource uses the first two items of each tuple as pile and load case, and
        /// ReadTorsors passes the whole index to the gp04 reader.
        /// </summary>
        private static List<Tuple<int, int, int>> ReadGroupieIndex(ZipFile zip, string variant)
        {
            using (var reader = new StreamReader(Extract(zip, GroupieFolder + variant + "/gp02.sci")))
            {
                return new GP02OutputFile().ReadFile(reader);
            }
        }

        /// <summary>
        /// The entry is found by name ignoring case and extracted into memory. The stream is
        /// rewound because writing leaves it at its end. A missing entry throws
        /// FileNotFoundException, which ReadTorsors turns into null.
        /// </summary>
        private static MemoryStream Extract(ZipFile zip, string name)
        {
            var entry = zip.Entries.FirstOrDefault(n => string.Equals(n.FileName, name, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                throw new FileNotFoundException(name);
            var stream = new MemoryStream();
            entry.Extract(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// One torsor per level in metres, times the factor; null when the file or one of its
        /// results cannot be read.
        /// </summary>
        private Dictionary<double, ICircularTorsor> ReadTorsors(IFoxtaPhaseSourceConfig config, double factor)
        {
            if (config == null || string.IsNullOrEmpty(config.PhaseSourceFile) || !File.Exists(config.PhaseSourceFile))
                return null;

            try
            {
                var torsors = new Dictionary<double, ICircularTorsor>();
                // At returns the torsor for a section's level and creates one filled with zero on
                // first use, so the X, Y and axial files can each fill their own components of the
                // same level.
                ICircularTorsor At(ICircularLoadsSection section)
                {
                    if (!torsors.TryGetValue(section.Level.Meters, out var torsor))
                    {
                        torsor = new CircularTorsor();
                        torsor.FillWith(0);
                        torsors.Add(section.Level.Meters, torsor);
                    }
                    return torsor;
                }

                using (var zip = ZipFile.Read(config.PhaseSourceFile))
                {
                    if (config.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Groupie)
                    {
                        // The selected Groupie variant, pile and load case are used as they are,
                        // and a null one throws inside the try and gives null. The accessors tell
                        // the gp04 reader where each component goes in a section's SLS torsor.
                        // Signed moments are put in MxPos and MyPos until SetMoment splits them.
                        var variant = config.GroupieVariant;
                        var index = ReadGroupieIndex(zip, variant.Name);
                        var file = new GP04OutputFile
                        {
                            GetAxial = n => n.SlsTorsor.N, SetAxial = (n, v) => n.SlsTorsor.N = v,
                            GetShearX = n => n.SlsTorsor.Vx, SetShearX = (n, v) => n.SlsTorsor.Vx = v,
                            GetShearY = n => n.SlsTorsor.Vy, SetShearY = (n, v) => n.SlsTorsor.Vy = v,
                            GetMomentX = n => n.SlsTorsor.MxPos, SetMomentX = (n, v) => n.SlsTorsor.MxPos = v,
                            GetMomentY = n => n.SlsTorsor.MyPos, SetMomentY = (n, v) => n.SlsTorsor.MyPos = v
                        };
                        using (var reader = new BinaryReader(Extract(zip, GroupieFolder + variant.Name + "/gp04.sci")))
                        {
                            foreach (var section in file.ReadFile(reader, int.Parse(variant.GroupiePile.Name), variant.GroupieLoadCase, index))
                            {
                                var torsor = At(section);
                                // Every component is multiplied by the factor and UnitsNet keeps
                                // the unit, so a factor of 1.5 turns 100 kN into 150 kN.
                                torsor.N = section.SlsTorsor.N * factor;
                                torsor.Vx = section.SlsTorsor.Vx * factor;
                                torsor.Vy = section.SlsTorsor.Vy * factor;
                                SetMoment(torsor, section.SlsTorsor.MxPos * factor, true);
                                SetMoment(torsor, section.SlsTorsor.MyPos * factor, false);
                            }
                        }
                    }
                    else
                    {
                        // In the X direction the piecoef moment becomes My and its shear becomes
                        // Vx. In the Y direction the moment becomes Mx, and the shear, which
                        // ReadSci puts in Vx, becomes Vy.
                        foreach (var section in ReadSci(zip, PiecoefFolder + config.DirectionXPiecoefVariant.Name + ".sci", config.DirectionXPiecoefLoadCase))
                        {
                            var torsor = At(section);
                            SetMoment(torsor, section.SlsTorsor.MyPos * factor, false);
                            torsor.Vx = section.SlsTorsor.Vx * factor;
                        }
                        foreach (var section in ReadSci(zip, PiecoefFolder + config.DirectionYPiecoefVariant.Name + ".sci", config.DirectionYPiecoefLoadCase))
                        {
                            var torsor = At(section);
                            SetMoment(torsor, section.SlsTorsor.MyPos * factor, true);
                            torsor.Vy = section.SlsTorsor.Vx * factor;
                        }
                        // The axial file is skipped when no taspie variant or the default one is
                        // selected, which leaves N at zero. Its force column, read into Vx by
                        // ReadSci, becomes N, and the empty load case selects the single-head
                        // layout.
                        if (config.DirectionZTaspieVariant != null && !config.DirectionZTaspieVariant.IsDefaultVariant())
                        {
                            foreach (var section in ReadSci(zip, TaspieFolder + config.DirectionZTaspieVariant.Name + ".sci", ""))
                            {
                                At(section).N = section.SlsTorsor.Vx * factor;
                            }
                        }
                    }
                }
                return torsors;
            }
            catch (Exception)
            {
                // Any exception while reading gives null instead of a partial set, whether from a
                // missing entry, a failed int.Parse or a null result from ReadSci.
                return null;
            }
        }

        /// <summary>
        /// Moment in the SLS torsor's MyPos and force in its Vx; an empty load case reads the
        /// single-head layout, otherwise its number picks the head block.
        /// </summary>
        private static List<ICircularLoadsSection> ReadSci(ZipFile zip, string name, string loadCase)
        {
            var file = new SciPiecoefOutputFile
            {
                MultiplieHeadLoadsIndex = string.IsNullOrEmpty(loadCase) ? -1 : int.Parse(loadCase),
                GetMoment = n => n.SlsTorsor.MyPos, SetMoment = (n, v) => n.SlsTorsor.MyPos = v,
                GetShear = n => n.SlsTorsor.Vx, SetShear = (n, v) => n.SlsTorsor.Vx = v
            };
            using (var reader = new StreamReader(Extract(zip, name)))
            {
                // A null from the reader becomes an InvalidDataException naming the entry, so
                // ReadTorsors fails rather than returning no sections.
                return file.ReadFile(reader) ?? throw new InvalidDataException(name);
            }
        }

        /// <summary>
        /// Splits a signed moment into its positive and negative parts and overwrites both. 3 kN.m
        /// gives Pos 3 and Neg 0, -3 kN.m gives Pos 0 and Neg -3, and zero clears both.
        /// </summary>
        private static void SetMoment(ICircularTorsor torsor, Torque moment, bool aboutX)
        {
            var pos = moment > Torque.Zero ? moment : Torque.Zero;
            var neg = moment < Torque.Zero ? moment : Torque.Zero;
            if (aboutX)
            {
                torsor.MxPos = pos;
                torsor.MxNeg = neg;
            }
            else
            {
                torsor.MyPos = pos;
                torsor.MyNeg = neg;
            }
        }

        #endregion
    }
}
