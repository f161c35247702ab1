/*
 * Converts the program's calculation inputs and results to and from a flat binary stream, using
 * extension methods on BinaryReader and BinaryWriter. Each public reader builds a fresh object
 * graph by reading fields in exactly the order its matching Serialize overload writes them. It
 * works down through private helpers for materials, geometry, cages, loads and result blocks. The
 * stream holds no field names, type tags or block lengths: lists are preceded by an Int32 count
 * and optional blocks by a Boolean flag, so a reader and its writer must always change together,
 * or every later read shifts. Some choices about what the stream contains, such as whether cage
 * results are present, are not written at all, so the caller must pass them to the reader.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Crack;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;

using ICircularTorsorPreliminaryDesign = ScageBusinessLibrary.Loads.ICircularTorsorPreliminaryDesign;

namespace ScageBusinessLibrary.Serialization
{
    /// <summary>
    /// A static class of extension methods with no static fields, so nothing is kept between calls.
    /// One reader can therefore be passed from one entry point to the next, as long as the stream
    /// was written by the matching writers in the same sequence.
    /// </summary>
    public static class SerializationUtils
    {
        #region Deserialize

        #region Deserialize Module1 circular input

        /// <summary>
        /// Reads a circular module-one input in the order Serialize(IModule1CircularInput) writes
        /// it: two situations and two flags, offset and step lengths, the wall material, the
        /// diameter, the phases, the SLS stress zones and finally the cage. The cage comes last
        /// because it is built against the CircularSection created here. The input and its cage
        /// therefore share one section object, and a later change to the diameter is seen by both.
        /// </summary>
        public static IModule1CircularInput DeserializeModule1CircularInput(this BinaryReader reader)
        {
            var input = new Module1CircularInput();

            // Enums are cast directly from the stored Int32 with no range check, so an unknown
            // number gives an undefined enum value rather than an exception.
            input.UlsSituation = (EnumUlsSituation)reader.ReadInt32();
            input.SlsSituation = (EnumSlsSituation)reader.ReadInt32();
            input.DoReinforcedConcreteCalculation = reader.ReadBoolean();
            input.RecalculateShiftedDiagrams = reader.ReadBoolean();

            input.OffsetLength = reader.ReadLength();
            input.MaxCalculationStep = reader.ReadLength();

            input.WallMaterial = reader.DeSerializeWallMaterial();

            // The section is created before its diameter is read, and the same instance is handed
            // to the cage reader at the end rather than a copy.
            input.CircularSection = new CircularSectionGeometry();
            input.CircularSection.Diameter = reader.ReadLength();

            // Count-prefixed list: a zero or negative count reads nothing more for this block and
            // leaves PhasesItems as the constructor made it.
            var phaseCount = reader.ReadInt32();
            for (int i = 0; i < phaseCount; i++)
            {
                input.PhasesItems.Add(reader.DeSerializeCircularPhase());
            }

            // SLS stress zones sit on the input itself in this format; the rectangular readers put
            // them on an envelope instead.
            var sigmaSlsZonesCount = reader.ReadInt32();
            for (int i = 0; i < sigmaSlsZonesCount; i++)
            {
                input.SigmaSlsZones.Add(reader.DeSerializeSigmaSlsZone());
            }

            input.CircularCage = reader.DeserializeCircularCage(input.CircularSection);

            return input;
        }


        /// <summary>
        /// Rebuilds a circular cage from an Int32 element count followed by that many elements.
        /// Each element is given both the shared section geometry and the cage being built, so its
        /// longitudinal bars are placed against the same section the input holds.
        /// </summary>
        private static ICircularCage DeserializeCircularCage(this BinaryReader reader, ICircularSectionGeometry sectionGeometry)
        {
            var cage = new CircularCage.CircularCage(sectionGeometry);
            var count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                cage.AddCageElement(reader.DeSerializeCageElement(sectionGeometry, cage));
            }

            return cage;
        }

        /// <summary>
        /// Reads one cage element: its top and bottom levels, then a count of longitudinal bar
        /// groups with the groups, then a count of transversal zones with the zones. This mirrors
        /// Serialize(ICircularCageElement). The rectangular element reads its two lists in the
        /// opposite order, so the two element readers cannot stand in for each other.
        /// </summary>
        private static ICircularCageElement DeSerializeCageElement(this BinaryReader reader, ICircularSectionGeometry sectionGeometry, ICircularCage cage)
        {
            var cageElement = new CircularCageElement(cage);
            cageElement.Ztop = reader.ReadLength();
            cageElement.Zbottom = reader.ReadLength();

            // The same counter variable is reused for the second list; each list still has its own
            // count in the stream.
            var valuesCount = reader.ReadInt32();
            for (int i = 0; i < valuesCount; i++)
            {
                cageElement.AddLongitudinalBar(reader.DeserializeCircularLongitudinalBar(sectionGeometry, cage), false);
            }

            valuesCount = reader.ReadInt32();
            for (int i = 0; i < valuesCount; i++)
            {
                // Each zone takes the element under construction as its parent, so the element
                // must exist before its zones are read.
                cageElement.AddTransversalZone(reader.DeserializeCircularTransversalZone(cageElement));
            }

            return cageElement;
        }

        #endregion Deserialize Module1 circular input





        #region Deserialize Module2 input

        /// <summary>
        /// Reads a module-two rectangular input. Unlike module one, phases refer to numbered
        /// envelopes. Each phase is preceded by its envelope number, and the envelopes' situations
        /// and SLS zones follow after all phases and are matched back by number. The cage is read
        /// last, on the section read earlier.
        /// </summary>
        public static IModule2RectangularInput DeSerializeModule2Input(this BinaryReader reader)
        {
            var input = new Module2RectangularInput();
            // Local list of envelopes seen so far, keyed by Number; it exists only while this
            // method runs and links phases to the envelope data that follows them.
            var envelopeList = new List<IEnvelope>();

            input.OffsetLength = reader.ReadLength();
            input.MaxCalculationStep = reader.ReadLength();

            input.WallMaterial = reader.DeSerializeWallMaterial();

            input.RectangularSection = reader.DeSerializeRectangularSectionGeometry();

            // The steel positions object is created here and filled in place, because the helper
            // only assigns Dbottom and Dtop.
            input.SteelPosition = new SteelPositions();
            reader.DeSerializeSteelPosition(input.SteelPosition);

            var phaseCount = reader.ReadInt32();
            for (int i = 0; i < phaseCount; i++)
            {
                // The envelope number comes before the phase body, in the order the module-two
                // writer emits it.
                var refEnvelope = reader.ReadInt32();
                var phase = reader.DeSerializeRectangularPhase();
                IEnvelope envelope = null;

                // The first mention of a number creates the envelope; later phases with the same
                // number share that instance. For phases that refer to 1, 2 and 1, the list ends
                // up with two envelopes, and the first and third phases hold the same object.
                if (!envelopeList.Exists(x => x.Number == refEnvelope))
                {
                    envelope = new Envelope();
                    envelope.Number = refEnvelope;
                    envelopeList.Add(envelope);
                }
                else
                {
                    envelope = envelopeList.Find(x => x.Number == refEnvelope);
                }

                phase.RefEnvelope = envelope;
                input.PhasesItems.Add(phase);
            }

            // The envelope block's count and order come from the writer's SigmaSlsZones tuples,
            // not from envelopeList, so they need not match the phases one to one.
            var envelopeCount = reader.ReadInt32();
            for (int i = 0; i < envelopeCount; i++)
            {
                var refEnvelope = reader.ReadInt32();
                // The lookup uses the numbers collected from the phases. An envelope that no phase
                // uses is read into a new one that nothing keeps, so the stream stays aligned.
                var envelope = envelopeList.Find(x => x.Number == refEnvelope) ?? new Envelope { Number = refEnvelope };
                // The situations and zones are written onto the shared envelope, so every phase
                // that refers to this number sees them. If one number appears twice in this block,
                // its zones accumulate on the same envelope and the second pair of situations
                // replaces the first.
                envelope.UlsSituation = (EnumUlsSituation)reader.ReadInt32();
                envelope.SlsSituation = (EnumSlsSituation)reader.ReadInt32();
                var sigmaSlsZoneCount = reader.ReadInt32();
                for (int j = 0; j < sigmaSlsZoneCount; j++)
                {
                    envelope.SigmaSlsZones.Add(reader.DeSerializeSigmaSlsZone());
                }
            }
            // The cage is built on the section geometry read earlier, so the input and its cage
            // share that object.
            input.Cage = reader.DeSerializeCage(input.RectangularSection);

            return input;
        }

        /// <summary>
        /// Reads a rectangular cage: width and thickness into the cage's own properties object, a
        /// count of bar group positions, then a count of elements with the elements. The cage is
        /// created first because the group factory and every element take it as their parent.
        /// </summary>
        private static IRectangularCage DeSerializeCage(this BinaryReader reader, IRectangularSectionGeometry geom)
        {
            var res = new RectangularCage(geom);
            reader.DeSerializeCageProperties(res.CageProperties);
            // Only the number of bar group positions is stored. SetBarItemsCount receives that
            // number together with a factory that makes each BarGroupPosition for this cage, so
            // the groups are rebuilt from the count alone.
            res.SetBarItemsCount(reader.ReadInt32(), () => new BarGroupPosition(res));
            var elemCount = reader.ReadInt32();
            for (int k = 0; k < elemCount; k++)
            {
                res.AddCageElement(reader.DeSerializeCageElement(res));
            }
            return res;
        }

        /// <summary>
        /// Width is read before Thickness here, the reverse of the section geometry reader; each
        /// matches its own writer.
        /// </summary>
        private static void DeSerializeCageProperties(this BinaryReader reader, ICageProperties item)
        {
            item.Width = reader.ReadLength();
            item.Thickness = reader.ReadLength();
        }

        /// <summary>
        /// Reads transversal zones before longitudinal bars, matching
        /// Serialize(IRectangularCageElement). The element is created first so that zones and bars
        /// can take it as their parent.
        /// </summary>
        private static IRectangularCageElement DeSerializeCageElement(this BinaryReader reader, IRectangularCage parentCage)
        {
            var element = new RectangularCageElement(parentCage);
            element.Ztop = reader.ReadLength();
            element.Zbottom = reader.ReadLength();
            var transvZoneCount = reader.ReadInt32();
            for (int i = 0; i < transvZoneCount; i++)
            {
                element.AddTransversalZone(reader.DeSerializeTransversalZone(element));
            }
            transvZoneCount = reader.ReadInt32();
            for (int i = 0; i < transvZoneCount; i++)
            {
                element.AddLongitudinalBar(reader.DeSerializeLongitudinalBar(element), false);
            }
            return element;
        }

        /// <summary>
        /// The bar type is read into a local before the constructor runs, because it comes first in
        /// the stream. The object initializer then reads side, top, bottom and position code in
        /// textual order, which is the order C# evaluates initializer assignments.
        /// </summary>
        private static IRectangularLongitudinalBar DeSerializeLongitudinalBar(this BinaryReader reader, IRectangularCageElement parent)
        {
            var barType = reader.DeSerializeBarType();
            return new RectangularLongitudinalBar(parent, barType)
            {
                Side = (EnumSide)reader.ReadInt32(),
                Ztop = reader.ReadLength(),
                Zbottom = reader.ReadLength(),
                PositionCode = reader.ReadString(),
            };
        }

        /// <summary>
        /// Reads a zone's top level and spacing, then four count-prefixed lists in a fixed order:
        /// overlapping hoops, hoops, stirrups and cross ties. Every hoop, stirrup and cross tie is
        /// given the parent cage of the zone's element, not the zone itself.
        /// </summary>
        private static IRectangularTransversalZone DeSerializeTransversalZone(this BinaryReader reader, IRectangularCageElement parent)
        {
            var zone = new RectangularTransversalZone(parent);
            zone.Ztop = reader.ReadLength();
            zone.Spacing = reader.ReadLength();
            var hoopCount = reader.ReadInt32();
            for (int i = 0; i < hoopCount; i++)
            {
                // Overlapping hoops and plain hoops share one reader and one byte layout; only the
                // list they land in tells them apart.
                zone.OverlappingHoopItems.Add(reader.DeSerializeHoop(parent.ParentRectangularCage));
            }

            hoopCount = reader.ReadInt32();
            for (int i = 0; i < hoopCount; i++)
            {
                zone.HoopItems.Add(reader.DeSerializeHoop(parent.ParentRectangularCage));
            }

            hoopCount = reader.ReadInt32();
            for (int i = 0; i < hoopCount; i++)
            {
                zone.StirrupItems.Add(reader.DeSerializeStirrup(parent.ParentRectangularCage));
            }

            hoopCount = reader.ReadInt32();
            for (int i = 0; i < hoopCount; i++)
            {
                zone.CrossTieItems.Add(reader.DeSerializeCrossTie(parent.ParentRectangularCage));
            }

            return zone;
        }

        /// <summary>
        /// Reads two folding lengths, the bar type and the position code. The lengths go to the
        /// HoopFolding constructor in the order read, and the folding's name is an empty string
        /// because names are not stored. The position code is a length-prefixed string read by
        /// BinaryReader.ReadString.
        /// </summary>
        private static IHoop DeSerializeHoop(this BinaryReader reader, IRectangularCage parentCage)
        {
            var dmin = reader.ReadLength();
            var add = reader.ReadLength();
            var folding = new HoopFolding("", dmin, add);
            var barType = reader.DeSerializeBarType();
            return new Hoop(parentCage, folding, barType) { PositionCode = reader.ReadString(), };
        }

        /// <summary>
        /// Same layout as a hoop, but the two lengths build a StirrupFolding and the result is a
        /// Stirrup for the same cage.
        /// </summary>
        private static IStirrup DeSerializeStirrup(this BinaryReader reader, IRectangularCage parentCage)
        {
            var dmin = reader.ReadLength();
            var add = reader.ReadLength();
            var folding = new StirrupFolding("", dmin, add);
            var barType = reader.DeSerializeBarType();
            return new Stirrup(parentCage, folding, barType) { PositionCode = reader.ReadString(), };
        }

        /// <summary>
        /// Same layout again, producing a CrossTieFolding and a CrossTie.
        /// </summary>
        private static ICrossTie DeSerializeCrossTie(this BinaryReader reader, IRectangularCage parentCage)
        {
            var dmin = reader.ReadLength();
            var add = reader.ReadLength();
            var folding = new CrossTieFolding("", dmin, add);
            var barType = reader.DeSerializeBarType();
            return new CrossTie(parentCage, folding, barType) { PositionCode = reader.ReadString(), };
        }

        /// <summary>
        /// Reads the five values a bar type is stored with: three lengths, an area and a mass.
        /// Names are not in the stream, so both name arguments are empty strings here. The circular
        /// readers below instead build a name from the diameter.
        /// </summary>
        private static IBarType DeSerializeBarType(this BinaryReader reader)
        {
            var d = reader.ReadLength();
            var d0 = reader.ReadLength();
            var dmin = reader.ReadLength();
            var sn = reader.ReadArea();
            var lm = reader.ReadMass();
            return new BarType(string.Empty, string.Empty, d, d0, dmin, sn, lm);
        }

        #endregion Deserialize Module2 input

        #region Deserialize Module 1 input

        /// <summary>
        /// Reads a module-one rectangular input. All phases share one Envelope created here. It
        /// takes the input's ULS and SLS situations and, at the end, all SLS stress zones. There
        /// are no envelope numbers in this format, unlike the module-two input.
        /// </summary>
        public static IModule1RectangularInput DeSerializeModule1Input(this BinaryReader reader)
        {
            var input = new Module1RectangularInput();
            var envelope = new Envelope();

            // Two recalculation flags lead this format, where the circular input starts with its
            // two situations; each reader follows its own writer.
            input.RecalculateShiftedDiagrams = reader.ReadBoolean();
            input.RecalculateSteelSections = reader.ReadBoolean();
            input.OffsetLength = reader.ReadLength();
            input.MaxCalculationStep = reader.ReadLength();
            input.UlsSituation = (EnumUlsSituation)reader.ReadInt32();
            // The situation is copied to the envelope as well as to the input, so that the phases,
            // through their shared envelope, see the same situation as the input.
            envelope.UlsSituation = input.UlsSituation;
            input.SlsSituation = (EnumSlsSituation)reader.ReadInt32();
            envelope.SlsSituation = input.SlsSituation;

            input.WallMaterial = reader.DeSerializeWallMaterial();

            input.RectangularSection = reader.DeSerializeRectangularSectionGeometry();

            input.SteelPosition = new SteelPositions();
            reader.DeSerializeSteelPosition(input.SteelPosition);

            var phaseCount = reader.ReadInt32();
            for (int i = 0; i < phaseCount; i++)
            {
                var phase = reader.DeSerializeRectangularPhase();
                // Every phase gets the same envelope instance before the zones are read; the zones
                // added below are therefore visible through each phase.
                phase.RefEnvelope = envelope;
                input.PhasesItems.Add(phase);
            }

            var sigmaSlsZonesCount = reader.ReadInt32();
            for (int i = 0; i < sigmaSlsZonesCount; i++)
            {
                // The zones are added to the shared envelope only, so a caller reaches them
                // through any phase's RefEnvelope.
                envelope.SigmaSlsZones.Add(reader.DeSerializeSigmaSlsZone());
            }

            return input;
        }

        /// <summary>
        /// Reads one SLS stress zone: level, left and right SLS stress, then left and right maximum
        /// crack width, in the order Serialize(ISigmaSlsZone) writes them. A zone is 5 values, so a
        /// list of 3 zones takes its count plus 15 quantity reads.
        /// </summary>
        public static ISigmaSlsZone DeSerializeSigmaSlsZone(this BinaryReader reader)
        {
            var sigmaZone = new SigmaSlsZone();
            sigmaZone.Level = reader.ReadLength();
            sigmaZone.SigmaSlsLeft = reader.ReadPressure();
            sigmaZone.SigmaSlsRight = reader.ReadPressure();
            sigmaZone.WkMaxLeft = reader.ReadLength();
            sigmaZone.WkMaxRight = reader.ReadLength();
            return sigmaZone;
        }

        /// <summary>
        /// A circular phase stores its load sections in CircularLoadsSection. The rectangular
        /// reader below fills LoadsSection on the same Phase type. Both streams have the same shape
        /// (bending mode, count, sections), but the section layouts differ, so each phase must be
        /// read with the reader that matches its writer.
        /// </summary>
        private static IPhase DeSerializeCircularPhase(this BinaryReader reader)
        {
            var phase = new Phase();
            phase.BendingMode = (EnumBendingMode)reader.ReadInt32();

            var loadsSectionCount = reader.ReadInt32();
            for (int i = 0; i < loadsSectionCount; i++)
            {
                var loadSection = new CircularLoadsSection();
                // The section object is created here and filled in place. Its reader also sets any
                // NaN torsor component to zero.
                reader.DeSerializeCircularLoadsSection(loadSection);
                phase.CircularLoadsSection.Add(loadSection);
            }

            return phase;
        }

        private static IPhase DeSerializeRectangularPhase(this BinaryReader reader)
        {
            var phase = new Phase();
            phase.BendingMode = (EnumBendingMode)reader.ReadInt32();

            var loadsSectionCount = reader.ReadInt32();
            for (int i = 0; i < loadsSectionCount; i++)
            {
                var loadSection = new LoadsSection();
                // Rectangular load sections are filled in place too, but get no NaN cleanup.
                reader.DeSerializeRectangularLoadsSection(loadSection);
                phase.LoadsSection.Add(loadSection);
            }

            return phase;
        }

        #endregion Deserialize Module 1 input

        #region Deserialize DesignCalculationInput

        /// <summary>
        /// Reads a rectangular design input: the default-calculation flag, the material, the
        /// geometry, then a count-prefixed list of design parameter sets. DesignParameters is
        /// replaced by a new list, so anything the constructor put there is dropped.
        /// </summary>
        public static IDesignCalculationInput DeSerializeDesignCalculationInput(this BinaryReader reader)
        {
            var item = new DesignCalculationInput();
            item.DefaultCalculation = reader.ReadBoolean();

            item.WallMaterial = reader.DeSerializeWallMaterial();
            item.Geometry = reader.DeSerializeRectangularSectionGeometry();

            var listSize = reader.ReadInt32();
            item.DesignParameters = new List<IRectangularDesignParameters>();
            for (int i = 0; i < listSize; i++)
            {
                item.DesignParameters.Add(reader.DeSerializeDesignParameters());
            }

            return item;
        }

        /// <summary>
        /// Reads the material block shared by every input format in this class. Of the concrete,
        /// only its name is stored. The concrete design parameters, steel values and four partial
        /// factor sets are written into objects reached through the new WallMaterial, so its
        /// constructor must create them.
        /// </summary>
        private static IWallMaterial DeSerializeWallMaterial(this BinaryReader reader)
        {
            // The Int32 must still be consumed, because the writer puts StandardAnnex first;
            // without this read, the concrete name would start four bytes early and every later
            // value would shift.
            reader.ReadInt32(); // Ici on lit l'annexe mais elle est obsolète
            var concrete = new Concrete();
            concrete.ConcreteName = reader.ReadString();
            var item = new WallMaterial(concrete, new Steel());

            reader.DeSerializeConcreteDesignParameters(item.ConcreteDesignParameters);
            reader.DeSerializeSteel(item.Steel);

            // The four partial factor sets are read in a fixed order: transient, accidental,
            // frequent, permanent. The writer uses the same keys in the same order, and
            // PartialFactors must hold an entry for each key.
            reader.DeSerializePartialFactorSet(item.PartialFactors[EnumUlsSituation.Transient]);
            reader.DeSerializePartialFactorSet(item.PartialFactors[EnumUlsSituation.Accidental]);
            reader.DeSerializePartialFactorSet(item.PartialFactors[EnumSlsSituation.Frequent]);
            reader.DeSerializePartialFactorSet(item.PartialFactors[EnumSlsSituation.Permanent]);

            return item;
        }

        /// <summary>
        /// Reads seven double coefficients, a pressure and a flag, then ten lockable pressure
        /// values. All are assigned into the existing parameters object.
        /// </summary>
        private static void DeSerializeConcreteDesignParameters(this BinaryReader reader, IConcreteDesignParameters item)
        {
            item.K1 = reader.ReadDouble();
            item.K2 = reader.ReadDouble();
            item.K3 = reader.ReadDouble();
            item.Kf = reader.ReadDouble();
            item.AlphaCc = reader.ReadDouble();
            item.AlphaCt = reader.ReadDouble();
            item.CotgTheta = reader.ReadDouble();
            item.Cmax = reader.ReadPressure();
            item.EnsureMeanStress = reader.ReadBoolean();

            // Each lockable value has IsLocked set to false just before its Value is assigned.
            // After reading, all ten are unlocked, whatever state the object started in.
            item.Fck.IsLocked = false;
            item.Fck.Value = reader.ReadPressure();
            item.Fctm.IsLocked = false;
            item.Fctm.Value = reader.ReadPressure();
            item.Fctk005.IsLocked = false;
            item.Fctk005.Value = reader.ReadPressure();
            item.FckStar.IsLocked = false;
            item.FckStar.Value = reader.ReadPressure();
            item.SlsSigmaMeanAllowed.IsLocked = false;
            item.SlsSigmaMeanAllowed.Value = reader.ReadPressure();
            item.SlsSigmaMaxAllowed.IsLocked = false;
            item.SlsSigmaMaxAllowed.Value = reader.ReadPressure();
            item.UlsFcd.IsLocked = false;
            item.UlsFcd.Value = reader.ReadPressure();
            item.UlsFctd.IsLocked = false;
            item.UlsFctd.Value = reader.ReadPressure();
            item.UlsAccFcd.IsLocked = false;
            item.UlsAccFcd.Value = reader.ReadPressure();
            item.UlsAccFctd.IsLocked = false;
            item.UlsAccFctd.Value = reader.ReadPressure();
        }
        /// <summary>
        /// Reads the yield strength and modulus as pressures, the strain ratio as a double, then
        /// class and branch as Int32 enum values.
        /// </summary>
        private static void DeSerializeSteel(this BinaryReader reader, ISteel item)
        {
            item.Fyk = reader.ReadPressure();
            item.Es = reader.ReadPressure();
            item.EpsilonUdEpsilonUk = reader.ReadDouble();
            item.Class = (EnumSteelClass)reader.ReadInt32();
            item.Branch = (EnumSteelBranch)reader.ReadInt32();
        }

        /// <summary>
        /// Each set is three plain doubles with no unit, read in the order GammaC, GammaS, AlphaE.
        /// </summary>
        private static void DeSerializePartialFactorSet(this BinaryReader reader, IPartialFactorSet item)
        {
            item.GammaC = reader.ReadDouble();
            item.GammaS = reader.ReadDouble();
            item.AlphaE = reader.ReadDouble();
        }

        /// <summary>
        /// Thickness is read first, then Width. The initializer runs in textual order, so swapping
        /// the two lines would swap the values.
        /// </summary>
        private static IRectangularSectionGeometry DeSerializeRectangularSectionGeometry(this BinaryReader reader)
        {
            return new RectangularSectionGeometry()
            {
                Thickness = reader.ReadLength(),
                Width = reader.ReadLength()
            };
        }
        /// <summary>
        /// Reads one design parameter set. Situations come SLS first, then ULS, unlike the
        /// module-one input header. The steel positions, crack parameters, load section and
        /// practical steel sections are filled into objects that the RectangularDesignParameters
        /// constructor must already provide.
        /// </summary>
        private static IRectangularDesignParameters DeSerializeDesignParameters(this BinaryReader reader)
        {
            var parameters = new RectangularDesignParameters();

            parameters.SlsSituation = (EnumSlsSituation)reader.ReadInt32();
            parameters.UlsSituation = (EnumUlsSituation)reader.ReadInt32();
            parameters.SlsSigmaLeft = reader.ReadPressure();
            parameters.SlsSigmaRight = reader.ReadPressure();
            parameters.WkMaxLeft = reader.ReadLength();
            parameters.WkMaxRight = reader.ReadLength();
            parameters.BendingMode = (EnumBendingMode)reader.ReadInt32();
            reader.DeSerializeSteelPosition(parameters.SteelPositionModule1);
            reader.DeSerializeCrackOpeningInputParameters(parameters.CrackOpeningInputParameters);

            //// Loading
            reader.DeSerializeRectangularLoadsSection(parameters.LoadSection);

            //// Resultats
            reader.DeSerializePracticalSteelSections(parameters.PracticalSteelSectionsSet);
            return parameters;
        }

        /// <summary>
        /// Bottom distance is read first, then top.
        /// </summary>
        private static void DeSerializeSteelPosition(this BinaryReader reader, ISteelPositions item)
        {
            item.Dbottom = reader.ReadLength();
            item.Dtop = reader.ReadLength();
        }

        /// <summary>
        /// Reads the crack-request flag, then the left and right equivalent diameters into the
        /// existing EquivalentDiametersSet.
        /// </summary>
        private static void DeSerializeCrackOpeningInputParameters(this BinaryReader reader, ICrackOpeningInputParameters item)
        {
            item.CrackOpeningRequested = reader.ReadBoolean();
            item.EquivalentDiametersSet.Left = reader.ReadLength();
            item.EquivalentDiametersSet.Right = reader.ReadLength();
        }

        /// <summary>
        /// Reads the level, then the ULS torsor, then the SLS torsor. The circular section reader
        /// below uses the opposite torsor order.
        /// </summary>
        private static void DeSerializeRectangularLoadsSection(this BinaryReader reader, ILoadsSection item)
        {
            item.Level = reader.ReadLength();
            item.Uls = reader.DeSerializeTorsor();
            item.Sls = reader.DeSerializeTorsor();
        }

        /// <summary>
        /// Reads the level, then the SLS torsor before the ULS torsor. Only after both are read are
        /// they cleaned, so the NaN check sees exactly the stored values.
        /// </summary>
        private static void DeSerializeCircularLoadsSection(this BinaryReader reader, ICircularLoadsSection item)
        {
            item.Level = reader.ReadLength();
            item.SlsTorsor = reader.DeserializeCircularTorsor();
            item.UlsTorsor = reader.DeserializeCircularTorsor();

            // NaN components become zero here; rectangular load sections get no such cleanup.
            ReplaceNaNByZero(item.SlsTorsor);
            ReplaceNaNByZero(item.UlsTorsor);
        }

        /// <summary>
        /// Reads seven values: axial force, two shear forces, then positive and negative moments
        /// about x and then about y, in initializer order.
        /// </summary>
        private static ICircularTorsor DeserializeCircularTorsor(this BinaryReader reader)
        {
            return new CircularTorsor()
            {
                N = reader.ReadForce(),
                Vx = reader.ReadForce(),
                Vy = reader.ReadForce(),
                MxPos = reader.ReadTorque(),
                MxNeg = reader.ReadTorque(),
                MyPos = reader.ReadTorque(),
                MyNeg = reader.ReadTorque()
            };
        }

        /// <summary>
        /// Replaces each NaN component with a zero of the same quantity and leaves the others
        /// unchanged. Testing in meganewtons or meganewton-metres works whatever unit was stored,
        /// since converting NaN gives NaN. For N = NaN and Vx = 3 kN, N becomes Force.Zero and Vx
        /// stays 3 kN.
        /// </summary>
        private static void ReplaceNaNByZero(ICircularTorsor torsor)
        {
            if (double.IsNaN(torsor.N.Meganewtons)) torsor.N = Force.Zero;
            if (double.IsNaN(torsor.Vx.Meganewtons)) torsor.Vx = Force.Zero;
            if (double.IsNaN(torsor.Vy.Meganewtons)) torsor.Vy = Force.Zero;
            if (double.IsNaN(torsor.MxPos.MeganewtonMeters)) torsor.MxPos = Torque.Zero;
            if (double.IsNaN(torsor.MxNeg.MeganewtonMeters)) torsor.MxNeg = Torque.Zero;
            if (double.IsNaN(torsor.MyPos.MeganewtonMeters)) torsor.MyPos = Torque.Zero;
            if (double.IsNaN(torsor.MyNeg.MeganewtonMeters)) torsor.MyNeg = Torque.Zero;
        }

        /// <summary>
        /// Reads eight values: N, MPos, MNeg, V, VPos, VNeg, NPos, NNeg. Forces and torques are
        /// interleaved, so the reader must call ReadForce and ReadTorque in exactly this pattern.
        /// </summary>
        private static ITorsor DeSerializeTorsor(this BinaryReader reader)
        {
            return new Torsor()
            {
                N = reader.ReadForce(),
                MPos = reader.ReadTorque(),
                MNeg = reader.ReadTorque(),
                V = reader.ReadForce(),
                VPos = reader.ReadForce(),
                VNeg = reader.ReadForce(),
                NPos = reader.ReadForce(),
                NNeg = reader.ReadForce()
            };
        }

        /// <summary>
        /// Reads right, left and transversal areas, in that order, into the set's existing entries.
        /// </summary>
        private static void DeSerializePracticalSteelSections(this BinaryReader reader, ISteelSectionsSet item)
        {
            item.AsRight.Section = reader.ReadArea();
            item.AsLeft.Section = reader.ReadArea();
            item.AsTrans.Section = reader.ReadArea();
        }
        #endregion Deserialize DesignCalculationInput

        #region Deserialize CircularDesignCalculationInput

        /// <summary>
        /// Reads a circular design input: the material, the diameter, then the design parameters.
        /// These are built with the geometry just read, so their bar positions refer to it.
        /// </summary>
        public static ICircularDesignCalculationInput DeSerializeCircularDesignCalculationInput(this BinaryReader reader)
        {
            var item = new CircularDesignCalculationInput();

            item.WallMaterial = reader.DeSerializeWallMaterial();
            item.Geometry = reader.DeSerializeCircularGeometry();
            item.CircularDesignParameter = reader.DeSerializeCircularDesignParameter(item.Geometry);

            return item;
        }

        private static ICircularSectionGeometry DeSerializeCircularGeometry(this BinaryReader reader)
        {
            return new CircularSectionGeometry()
            {
                Diameter = reader.ReadLength()
            };
        }

        /// <summary>
        /// The parameters are constructed with two null arguments. The transversal zone read here
        /// gets no cage element, and the longitudinal bar gets no cage; only the bar receives the
        /// section geometry.
        /// </summary>
        private static ICircularDesignParameters DeSerializeCircularDesignParameter(this BinaryReader reader, ICircularSectionGeometry sectionGeometry)
        {
            var item = new CircularDesignParameters(null, null);

            item.SlsSituation = (EnumSlsSituation)reader.ReadInt32();
            item.UlsSituation = (EnumUlsSituation)reader.ReadInt32();
            item.SlsSigma = reader.ReadPressure();
            item.PhiEq = reader.ReadLength();
            item.MinimalDistanceWithWall = reader.ReadLength();

            // WkMax is not in the stream. Every read sets it to 100 m, and the writer does not
            // store it.
            item.WkMax = Length.FromMeters(100);

            item.TransversalZone = reader.DeserializeCircularTransversalZone(null);
            item.LongitudinalBar = reader.DeserializeCircularLongitudinalBar(sectionGeometry, null);

            // Load sections follow the bar group as a count-prefixed list, and each section's NaN
            // components are set to zero by its reader.
            var loadcount = reader.ReadInt32();
            for (int i = 0; i < loadcount; i++)
            {
                var loadSection = new CircularLoadsSection();
                reader.DeSerializeCircularLoadsSection(loadSection);
                item.Loads.Add(loadSection);
            }

            return item;
        }

        /// <summary>
        /// Reads the top level, spacing and bar count, then the five bar-type values, and wraps
        /// them in a Ring inside a new zone. cageElement may be null, as when the design parameters
        /// reader calls this.
        /// </summary>
        private static ICircularTransversalZone DeserializeCircularTransversalZone(this BinaryReader reader, ICircularCageElement cageElement)
        {
            var ztop = reader.ReadLength();
            var spacing = reader.ReadLength();
            var numberOfBars = reader.ReadInt32();

            var hoopDiameter = reader.ReadLength();
            var minimalMandrel = reader.ReadLength();
            var overallDiameter = reader.ReadLength();
            var nominalSectionHoop = reader.ReadArea();
            var linearMass = reader.ReadMass();

            // The bar type name is rebuilt from the first length in millimetres: 12 mm gives
            // "HA12". Convert.ToString uses the current culture, so a fractional diameter such as
            // 12.5 mm prints that culture's decimal separator.
            var barType = new BarType(
               "HA" + Convert.ToString(hoopDiameter.Millimeters), "HA",
               hoopDiameter,
               minimalMandrel,
               overallDiameter,
               nominalSectionHoop,
               linearMass);

            // The ring's first two constructor arguments are null; it carries only the bar type.
            var ring = new Ring(null, null, barType);

            return new CircularTransversalZone(cageElement, ring)
            {
                Ztop = ztop,
                Spacing = spacing,
                NumberOfBars = numberOfBars
            };
        }

        /// <summary>
        /// Reads a longitudinal bar group: its top and bottom levels, then a count of positioned
        /// bars. Each bar has an edge distance, a polar angle and five bar-type values. The group
        /// itself is created with null arguments, and each bar is linked to the group, the section
        /// geometry and the cage, which may be null.
        /// </summary>
        private static ICircularLongitudinalBar DeserializeCircularLongitudinalBar(this BinaryReader reader, ICircularSectionGeometry sectionGeometry, ICircularCage cage)
        {
            var longitudinalBar = new CircularLongitudinalBar(null, null);
            longitudinalBar.Ztop = reader.ReadLength();
            longitudinalBar.Zbottom = reader.ReadLength();

            var barCount = reader.ReadInt32();

            for (int i = 0; i < barCount; i++)
            {
                var edgeDistance = reader.ReadLength();
                var polarAngle = reader.ReadAngle();

                var diameter = reader.ReadLength();
                var minimalMandrel = reader.ReadLength();
                var overallDiameter = reader.ReadLength();
                var nominalSection = reader.ReadArea();
                var linearMass = reader.ReadMass();

                var barType = new BarType(
                    "HA" + Convert.ToString(diameter.Millimeters), "HA",
                    diameter,
                    minimalMandrel,
                    overallDiameter,
                    nominalSection,
                    linearMass);

                // Each positioned bar refers to the group being filled, so the group must exist
                // before the loop starts.
                var item = new PositionedBarType(sectionGeometry, cage, longitudinalBar, barType)
                {
                    EdgeDistance = edgeDistance,
                    PolarAngle = polarAngle
                };
                longitudinalBar.BarItems.Add(item);
            }

            return longitudinalBar;
        }

        #endregion Deserialize CircularDesignCalculationInput

        #region Deserialize Module1CircularPreliminaryDesignInput

        /// <summary>
        /// Reads a preliminary design input: the material, the research parameters, then
        /// count-prefixed torsors, each cleaned of NaN values by its reader.
        /// </summary>
        public static IModule1CircularPreliminaryDesignInput DeserializeModule1CircularPreliminaryDesignInput(this BinaryReader reader)
        {
            var item = new Module1CircularPreliminaryDesignInput();

            item.WallMaterial = reader.DeSerializeWallMaterial();
            item.ResearchParameters = reader.DeserializeCircularPreliminaryDesignResearchParameters();
            var torsorCount = reader.ReadInt32();

            for (int i = 0; i < torsorCount; i++)
            {
                item.CircularTorsorItems.Add(reader.DeserializeCircularTorsorPreliminaryDesign());
            }

            return item;
        }

        /// <summary>
        /// Reads the search settings. Each of the three stored ratios is divided by 100 on read, so
        /// a stored 4 becomes 0.04. Each ratio type is read just before its ratio.
        /// </summary>
        private static ICircularPreliminaryDesignResearchParameters DeserializeCircularPreliminaryDesignResearchParameters(this BinaryReader reader)
        {
            var item = new CircularPreliminaryDesignResearchParameters();

            item.SteelPositionFromEdge = reader.ReadLength();
            item.SteelSlsAllowedStress = reader.ReadPressure();
            item.MaximumLongitudinalSteelRatioType = (EnumSteelRatioType)reader.ReadInt32();
            item.LongitudinalRatioSteelMax = reader.ReadDouble() / 100;
            item.MinimumLongitudinalSteelRatioType = (EnumSteelRatioType)reader.ReadInt32();
            item.LongitudinalRatioSteelMin = reader.ReadDouble() / 100;
            item.MinimumTransversalSteelRatioType = (EnumSteelRatioType)reader.ReadInt32();
            item.TransversalRatioMin = reader.ReadDouble() / 100;
            item.RatioSteelNumberOfValues = reader.ReadInt32();
            var diameterCount = reader.ReadInt32();
            // DiameterItems is replaced by a new list before the count-prefixed diameters are
            // read, so earlier contents are dropped.
            item.DiameterItems = new List<IDiameter>();

            for (int i = 0; i < diameterCount; i++)
            {
                item.DiameterItems.Add(new Diameter() { Value = reader.ReadLength() });
            }

            return item;
        }
        /// <summary>
        /// Reads the torsor, then the combination, the pile name as a length-prefixed string, and
        /// the SLS and ULS situations. NaN torsor components are set to zero only after every field
        /// is read.
        /// </summary>
        private static ICircularTorsorPreliminaryDesign DeserializeCircularTorsorPreliminaryDesign(this BinaryReader reader)
        {
            var value = new CircularTorsorPreliminaryDesign()
            {
                CircularTorsor = reader.DeserializeCircularTorsor(),
                Combination = (EnumSlsUls)reader.ReadInt32(),
                PileName = reader.ReadString(),
                SlsSituation = (EnumSlsSituation)reader.ReadInt32(),
                UlsSituation = (EnumUlsSituation)reader.ReadInt32()
            };

            ReplaceNaNByZero(value.CircularTorsor);

            return value;
        }

        #endregion Deserialize Module1CircularPreliminaryDesignInput

        #region Deserialize Module1CircularInteractionDiagramInput

        /// <summary>
        /// Reads only the material and the interaction diagram search parameters; this format has
        /// no torsors.
        /// </summary>
        public static IModule1CircularInteractionDiagramInput DeserializeModule1CircularInteractionDiagramInput(this BinaryReader reader)
        {
            return new Module1CircularInteractionDiagramInput()
            {
                WallMaterial = reader.DeSerializeWallMaterial(),
                ResearchParameters = reader.DeserializeInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(),
            };
        }

        /// <summary>
        /// The field order differs from the preliminary design parameters: ratio types and ratios
        /// come first, then the number of values, the steel position and allowed stress, then the
        /// diameters. MaxRatio and MinRatio are divided by 100, so a stored 2.5 becomes 0.025.
        /// </summary>
        private static IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters DeserializeInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(this BinaryReader reader)
        {
            var item = new InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters();

            item.MaximumLongitudinalSteelRatioType = (EnumSteelRatioType)reader.ReadInt32();
            item.MaxRatio = reader.ReadDouble() / 100;
            item.MinimumLongitudinalSteelRatioType = (EnumSteelRatioType)reader.ReadInt32();
            item.MinRatio = reader.ReadDouble() / 100;
            item.RatioSteelNumberOfValues = reader.ReadInt32();
            item.SteelPositionFromEdge = reader.ReadLength();
            item.SteelSlsAllowedStress = reader.ReadPressure();
            var diameterCount = reader.ReadInt32();
            item.DiameterItems = new List<IDiameter>();

            for (int i = 0; i < diameterCount; i++)
            {
                item.DiameterItems.Add(new Diameter() { Value = reader.ReadLength() });
            }

            return item;
        }

        #endregion Deserialize Module1CircularInteractionDiagramInput

        /// <summary>
        /// Reads rectangular cage results: the offset length, the available steel section diagrams,
        /// the envelope results, then module-two phase results, matching
        /// Serialize(IRectangularCageResults).
        /// </summary>
        public static IRectangularCageResults DeSerializeCageResult(this BinaryReader reader)
        {
            var res = new RectangularCageResults();

            res.OffsetLength = reader.ReadLength();
            res.PracticalSteelSections = reader.DeSerializeAvailableSteelSectionsDiagrams();

            res.EnvelopeResults = reader.DeSerializeEnvelopeResults();
            var phaseCount = reader.ReadInt32();
            for (int i = 0; i < phaseCount; i++)
            {
                res.PhaseResults.Add(reader.DeSerializePhaseResultModule2());
            }

            return res;
        }

        /// <summary>
        /// Module-two phase results use the load-result reader that also reads SLS checks.
        /// DeSerializePhaseResult uses the shorter one, and the two layouts cannot be swapped.
        /// </summary>
        private static IPhaseResult DeSerializePhaseResultModule2(this BinaryReader reader)
        {
            var res = new PhaseResult();
            var loadResultCount = reader.ReadInt32();

            for (int i = 0; i < loadResultCount; i++)
            {
                res.LoadResults.Add(reader.DeSerializeLoadsSectionResultsModule2());
            }

            return res;
        }

        /// <summary>
        /// Rebuilds one load result. It reads the load section, then for SLS and then ULS a set of
        /// required steel sections followed by positive and negative As2Needed flags, then the SLS
        /// checks. Only the design objects and steel sets are created here; the flexural objects
        /// that receive the flags must be created by those constructors.
        /// </summary>
        private static ILoadsSectionResults DeSerializeLoadsSectionResultsModule2(this BinaryReader reader)
        {
            var res = new LoadsSectionResults();
            res.Loads = new LoadsSection();
            reader.DeSerializeRectangularLoadsSection(res.Loads);
            res.Results = new SectionResults();
            res.Results.Design = new SectionDesignResults();

            res.Results.Design.Sls = new SectionDesignResultsSls();
            res.RequiredSteelSectionsSls = new SteelSectionsSet();
            reader.DeSerializePracticalSteelSections(res.RequiredSteelSectionsSls);
            res.Results.Design.Sls.PositiveFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Sls.NegativeFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Uls = new SectionDesignResultsUls();
            res.RequiredSteelSectionsUls = new SteelSectionsSet();
            reader.DeSerializePracticalSteelSections(res.RequiredSteelSectionsUls);
            res.Results.Design.Uls.PositiveFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Uls.NegativeFlexural.As2Needed = reader.ReadBoolean();
            res.Results.SlsCheck = reader.DeSerializeSectionCheckResultsSls();

            return res;
        }

        /// <summary>
        /// Each of the three parts is preceded by a Boolean the writer set to whether it was
        /// non-null. A false flag reads nothing for that part and leaves the property as the
        /// constructor set it.
        /// </summary>
        private static ISectionCheckResultsSls DeSerializeSectionCheckResultsSls(this BinaryReader reader)
        {
            var item = new SectionCheckResultsSls();

            if (reader.ReadBoolean())
            {
                item.PositiveFlexural = reader.DeSerializeSlsCheckFlexuralResults();
            }

            if (reader.ReadBoolean())
            {
                item.NegativeFlexural = reader.DeSerializeSlsCheckFlexuralResults();
            }

            // Crack results carry a second flag inside DeSerializeSlsCrackResults, so a present
            // crack block costs two Booleans, and that inner reader may still return null.
            if (reader.ReadBoolean())
            {
                item.CrackResults = reader.DeSerializeSlsCrackResults();
            }

            return item;
        }

        /// <summary>
        /// Reads four stresses in the order Serialize(ISectionCheckResultsSlsFlexural) writes them:
        /// SigmaC, SigmaCT, SigmaS1, SigmaS2.
        /// </summary>
        private static ISectionCheckResultsSlsFlexural DeSerializeSlsCheckFlexuralResults(this BinaryReader reader)
        {
            return new SectionCheckResultsSlsFlexural()
            {
                SigmaC = reader.ReadPressure(),
                SigmaCT = reader.ReadPressure(),
                SigmaS1 = reader.ReadPressure(),
                SigmaS2 = reader.ReadPressure()
            };
        }

        /// <summary>
        /// Reads three count-prefixed diagrams, left longitudinal, right longitudinal and
        /// transversal. Each is a list of level and area pairs appended to the lists the object
        /// already holds.
        /// </summary>
        private static IAvailableSteelSectionsDiagrams DeSerializeAvailableSteelSectionsDiagrams(this BinaryReader reader)
        {
            var item = new AvailableSteelSectionsDiagrams();

            int valueCount;

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                // Constructor arguments are evaluated left to right, so the length is read before
                // the area, matching the writer's Item1 before Item2.
                item.LongitudinalDiagramLeft.Add(new Tuple<Length, Area>(reader.ReadLength(), reader.ReadArea()));
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.LongitudinalDiagramRight.Add(new Tuple<Length, Area>(reader.ReadLength(), reader.ReadArea()));
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.TransversalDiagram.Add(new Tuple<Length, Area>(reader.ReadLength(), reader.ReadArea()));
            }

            return item;
        }

        /// <summary>
        /// Reads a count of section validity domains, then the domains, appended in stream order.
        /// </summary>
        private static IEnvelopeResults DeSerializeEnvelopeResults(this BinaryReader reader)
        {
            var item = new EnvelopeResults();
            var sectionValidityDomainCount = reader.ReadInt32();
            for (int i = 0; i < sectionValidityDomainCount; i++)
            {
                item.SectionValidityDomain.Add(reader.DeSerializeSectionValidityDomain());
            }
            return item;
        }

        /// <summary>
        /// Reads the level, then the ULS domain, then the SLS domain, in initializer order.
        /// </summary>
        private static ISectionValidityDomain DeSerializeSectionValidityDomain(this BinaryReader reader)
        {
            return new SectionValidityDomain()
            {
                Level = reader.ReadLength(),
                Uls = reader.DeSerializeSectionValidityDomainUls(),
                Sls = reader.DeSerializeSectionValidityDomainSls()
            };
        }

        /// <summary>
        /// The ULS domain is one shear force followed by the positive and negative resisting
        /// moments.
        /// </summary>
        private static ISectionValidityDomainUls DeSerializeSectionValidityDomainUls(this BinaryReader reader)
        {
            return new SectionValidityDomainUls()
            {
                ResistantShear = reader.ReadForce(),
                ResistantBending = reader.DeSerializeResistantBending()
            };
        }

        /// <summary>
        /// The SLS domain holds the resisting moments, then steel before concrete allowed stresses,
        /// then crack openings. The circular domain stores concrete before steel, so the two
        /// readers are not interchangeable.
        /// </summary>
        private static ISectionValidityDomainSls DeSerializeSectionValidityDomainSls(this BinaryReader reader)
        {
            return new SectionValidityDomainSls()
            {
                ResistantBending = reader.DeSerializeResistantBending(),
                SteelAllowedStresses = reader.DeSerializeStresses(),
                ConcreteAllowedStresses = reader.DeSerializeStresses(),
                AllowedCrackOpening = reader.DeSerializeAllowedCrackOpening()
            };
        }

        /// <summary>
        /// Positive torque first, then negative; the stress and crack-opening pairs below use the
        /// same positive-then-negative order.
        /// </summary>
        private static IResistantBending DeSerializeResistantBending(this BinaryReader reader)
        {
            return new ResistantBending()
            {
                Positive = reader.ReadTorque(),
                Negative = reader.ReadTorque()
            };
        }

        private static IStresses DeSerializeStresses(this BinaryReader reader)
        {
            return new Stresses()
            {
                Positive = reader.ReadPressure(),
                Negative = reader.ReadPressure()
            };
        }

        private static IAllowedCrackOpening DeSerializeAllowedCrackOpening(this BinaryReader reader)
        {
            return new AllowedCrackOpening()
            {
                Positive = reader.ReadLength(),
                Negative = reader.ReadLength()
            };
        }

        /// <summary>
        /// Reads circular module-one results. getCageResult is not in the stream. The caller must
        /// pass the value IsReinforcedConcreteCalculationDone had when writing, because it decides
        /// whether cage results come before the phases and whether each load result carries ULS and
        /// SLS blocks.
        /// </summary>
        public static IModule1CircularResults DeSerializeModule1CircularResults(this BinaryReader reader, bool getCageResult)
        {
            var item = new Module1CircularResults();

            if (getCageResult)
            {
                item.CircularCageResults = reader.DeSerializeCircularCageResults();
            }

            var phaseCount = reader.ReadInt32();
            for (int i = 0; i < phaseCount; i++)
            {
                // Every load result is read without the SLS interaction diagram, matching the
                // writer, which passes false for it.
                item.CircularPhaseResults.Add(reader.DeserializeCircularPhaseResult(getCageResult));
            }

            return item;
        }

        private static ICircularPhaseResult DeserializeCircularPhaseResult(this BinaryReader reader, bool getCageResult)
        {
            var item = new CircularPhaseResult();
            var loadResultCount = reader.ReadInt32();

            for (int i = 0; i < loadResultCount; i++)
            {
                item.LoadResults.Add(reader.DeSerializeCircularLoadSectionResults(getCageResult, false));
            }

            return item;
        }

        /// <summary>
        /// Reads the offset length and envelope result before the steel section diagrams, then the
        /// two minimal areas, in the writer's order.
        /// </summary>
        private static ICircularCageResults DeSerializeCircularCageResults(this BinaryReader reader)
        {
            var item = new CircularCageResults();
            item.OffsetLength = reader.ReadLength();
            item.EnvelopeResult = reader.DeSerializeCircularEnvelopeResult();

            var lSecCount = reader.ReadInt32();
            for (int i = 0; i < lSecCount; i++)
            {
                // Each point is read level first, then area, and is appended to the diagram object
                // that CircularCageResults already holds.
                item.PracticalSteelSections.LongitudinalDiagram.Diagram.Add(new CircularSteelSectionSet()
                {
                    Level = reader.ReadLength(),
                    Section = reader.ReadArea()
                });
            }

            var tSecCount = reader.ReadInt32();
            for (int i = 0; i < tSecCount; i++)
            {
                item.PracticalSteelSections.TransversalDiagram.Diagram.Add(new CircularSteelSectionSet()
                {
                    Level = reader.ReadLength(),
                    Section = reader.ReadArea()
                });
            }

            item.MinimalLongitudinalSteelSection = reader.ReadArea();
            item.MinimalTransversalSteelSection = reader.ReadArea();

            return item;
        }

        /// <summary>
        /// Reads a count of circular validity domains, then the domains in stream order.
        /// </summary>
        public static ICircularEnvelopeResult DeSerializeCircularEnvelopeResult(this BinaryReader reader)
        {
            var res = new CircularEnvelopeResult();
            var sectionValidityDomainCount = reader.ReadInt32();
            for (int i = 0; i < sectionValidityDomainCount; i++)
            {
                res.SectionValidityDomains.Add(reader.DeserializeCircularSectionValidityDomain());
            }

            return res;
        }

        /// <summary>
        /// Reads the level, then concrete before steel allowed stresses, then crack openings.
        /// </summary>
        public static ICircularSectionValidityDomain DeserializeCircularSectionValidityDomain(this BinaryReader reader)
        {
            return new CircularSectionValidityDomain()
            {
                Level = reader.ReadLength(),
                ConcreteAllowedStresses = reader.DeSerializeStresses(),
                SteelAllowedStresses = reader.DeSerializeStresses(),
                AllowedCrackOpening = reader.DeSerializeAllowedCrackOpening()
            };
        }

        /// <summary>
        /// Reads the shorter phase layout written by Serialize(IPhaseResult), whose load results
        /// have no SLS checks.
        /// </summary>
        public static IPhaseResult DeSerializePhaseResult(this BinaryReader reader)
        {
            var res = new PhaseResult();
            var loadResultCount = reader.ReadInt32();

            for (int i = 0; i < loadResultCount; i++)
            {
                res.LoadResults.Add(reader.DeSerializeLoadsSectionResults());
            }

            return res;
        }

        /// <summary>
        /// Same as the module-two load-result reader, but it stops after the ULS flags and leaves
        /// SlsCheck untouched.
        /// </summary>
        private static ILoadsSectionResults DeSerializeLoadsSectionResults(this BinaryReader reader)
        {
            var res = new LoadsSectionResults();
            res.Loads = new LoadsSection();
            reader.DeSerializeRectangularLoadsSection(res.Loads);
            res.Results = new SectionResults();
            res.Results.Design = new SectionDesignResults();

            res.Results.Design.Sls = new SectionDesignResultsSls();
            res.RequiredSteelSectionsSls = new SteelSectionsSet();
            reader.DeSerializePracticalSteelSections(res.RequiredSteelSectionsSls);
            res.Results.Design.Sls.PositiveFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Sls.NegativeFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Uls = new SectionDesignResultsUls();
            res.RequiredSteelSectionsUls = new SteelSectionsSet();
            reader.DeSerializePracticalSteelSections(res.RequiredSteelSectionsUls);
            res.Results.Design.Uls.PositiveFlexural.As2Needed = reader.ReadBoolean();
            res.Results.Design.Uls.NegativeFlexural.As2Needed = reader.ReadBoolean();

            return res;
        }

        /// <summary>
        /// Reads the load section, which zeroes NaN torsor components, then the ULS and SLS blocks
        /// only when getCageResult is true. getSlsInteractionDiagram matters only in that case, and
        /// it must equal the argument the writer used, since no flag in the stream marks it.
        /// </summary>
        public static ICircularLoadSectionResult DeSerializeCircularLoadSectionResults(this BinaryReader reader, bool getCageResult, bool getSlsInteractionDiagram)
        {
            var res = new CircularLoadSectionResult();
            // res.Loads must already exist, because it is filled in place.
            reader.DeSerializeCircularLoadsSection(res.Loads);

            if (getCageResult)
            {
                res.UlsCircularResults = reader.DeSerializeUlsCircularResult();
                res.SlsCircularResults = reader.DeSerializeSlsCircularResult(getSlsInteractionDiagram);
            }

            return res;
        }

        /// <summary>
        /// Reads the SLS block: neutral axis points, allowable bending and mobilisation rate,
        /// torsor position and equivalent torsor, validity, concrete and steel stresses, then an
        /// optional crack block behind its own flag and, if requested, the interaction diagram.
        /// </summary>
        private static ICircularResultsSls DeSerializeSlsCircularResult(this BinaryReader reader, bool getInteractionDiagram)
        {
            var item = new CircularResultsSls();

            item.NeutralAxisExtremPoints = ReadNeutralAxisExtremPoints(reader);
            item.AllowableBending = reader.ReadTorque();
            item.MobilizationRateOfBendingStrength = reader.ReadDouble();
            // Constructor arguments are read left to right: the first position length before the
            // second, and the equivalent torsor's force before its torque.
            item.TorsorPosition = new Tuple<Length, Length>(reader.ReadLength(), reader.ReadLength());
            item.EquivalentTorsor = new Tuple<Force, Torque>(reader.ReadForce(), reader.ReadTorque());
            item.IsValid = reader.ReadBoolean();

            item.ConcreteStress = reader.ReadPressure();
            item.ConcreteStressPosition = reader.ReadLength();
            item.LowerStress = reader.ReadPressure();
            item.LowerStressLevel = reader.ReadLength();

            item.SteelStress = reader.ReadPressure();
            item.SteelHomogenizedStress = reader.ReadPressure();
            item.SteelHomogenizedAllowableStress = reader.ReadPressure();
            item.SteelAllowableStress = reader.ReadPressure();
            item.SteelStressPosition = reader.ReadLength();

            item.IsThereSlsCrackSideResults = reader.ReadBoolean();
            // The stored flag is kept on the item and also decides whether the crack block
            // follows.
            if (item.IsThereSlsCrackSideResults)
            {
                item.SlsCrackSideResults = reader.DeSerializeSlsCrackSideResults();
            }

            // The diagram is present only when the caller asks for it.
            if (getInteractionDiagram)
            {
                item.SlsInteractionDiagram = reader.DeSerializeSlsInteractionDiagram();
            }

            return item;
        }

        /// <summary>
        /// Reads a count of points, then for each point two raw doubles turned into lengths in
        /// metres: a stored pair 0.25 and -0.4 becomes a point at 0.25 m, -0.4 m. This is not an
        /// extension method, so callers pass the reader explicitly.
        /// </summary>
        private static List<Point2D> ReadNeutralAxisExtremPoints(BinaryReader reader)
        {
            var points = new List<Point2D>();
            var nbPoints = reader.ReadInt32();

            for (int i = 0; i < nbPoints; i++)
            {
                var x = Length.FromMeters(reader.ReadDouble());
                var y = Length.FromMeters(reader.ReadDouble());
                points.Add(new Point2D(x, y));
            }

            return points;
        }

        /// <summary>
        /// Reads four count-prefixed point lists in a fixed order: positive, negative, positive
        /// concrete-only, negative concrete-only. Each segment and its Points list are created new
        /// here.
        /// </summary>
        private static IInteractionDiagramSls DeSerializeSlsInteractionDiagram(this BinaryReader reader)
        {
            var item = new InteractionDiagramSls();

            int nbPoints;

            nbPoints = reader.ReadInt32();
            item.SlsPositiveInteractionDiagram = new InteractionDiagramSegment();
            item.SlsPositiveInteractionDiagram.Points = new List<IResistantResultantTorsor>();
            for (int i = 0; i < nbPoints; i++)
            {
                item.SlsPositiveInteractionDiagram.Points.Add(reader.DeSerializeResistantResultantTorsor());
            }

            nbPoints = reader.ReadInt32();
            item.SlsNegativeInteractionDiagram = new InteractionDiagramSegment();
            item.SlsNegativeInteractionDiagram.Points = new List<IResistantResultantTorsor>();
            for (int i = 0; i < nbPoints; i++)
            {
                item.SlsNegativeInteractionDiagram.Points.Add(reader.DeSerializeResistantResultantTorsor());
            }

            nbPoints = reader.ReadInt32();
            item.SlsPositiveInteractionDiagramOnlyConcrete = new InteractionDiagramSegment();
            item.SlsPositiveInteractionDiagramOnlyConcrete.Points = new List<IResistantResultantTorsor>();
            for (int i = 0; i < nbPoints; i++)
            {
                item.SlsPositiveInteractionDiagramOnlyConcrete.Points.Add(reader.DeSerializeResistantResultantTorsor());
            }

            nbPoints = reader.ReadInt32();
            item.SlsNegativeInteractionDiagramOnlyConcrete = new InteractionDiagramSegment();
            item.SlsNegativeInteractionDiagramOnlyConcrete.Points = new List<IResistantResultantTorsor>();
            for (int i = 0; i < nbPoints; i++)
            {
                item.SlsNegativeInteractionDiagramOnlyConcrete.Points.Add(reader.DeSerializeResistantResultantTorsor());
            }

            return item;
        }

        /// <summary>
        /// The ULS block has the same head as the SLS block up to IsValid, then the shear results
        /// and the interaction diagram, read in initializer order.
        /// </summary>
        private static ICircularResultsUls DeSerializeUlsCircularResult(this BinaryReader reader)
        {
            return new CircularResultsUls()
            {
                NeutralAxisExtremPoints = ReadNeutralAxisExtremPoints(reader),
                AllowableBending = reader.ReadTorque(),
                MobilizationRateOfBendingStrength = reader.ReadDouble(),
                TorsorPosition = new Tuple<Length, Length>(reader.ReadLength(), reader.ReadLength()),
                EquivalentTorsor = new Tuple<Force, Torque>(reader.ReadForce(), reader.ReadTorque()),
                IsValid = reader.ReadBoolean(),

                UlsShearResults = reader.DeSerializeUlsShearResult(),

                UlsInteractionDiagram = reader.DeSerializeUlsInteractionDiagram(),
            };
        }

        /// <summary>
        /// Reads four lists of segments in the order positive, negative, positive concrete-only,
        /// negative concrete-only. Each list is count-prefixed and each segment carries its own
        /// point count, so the counts nest two levels deep. One positive list with one three-point
        /// segment is stored as 1, 3, then three force-torque pairs.
        /// </summary>
        private static IInteractionDiagramUls DeSerializeUlsInteractionDiagram(this BinaryReader reader)
        {
            var item = new InteractionDiagramUls();

            int itemCount = reader.ReadInt32();
            item.UlsPositiveInteractionDiagram = new List<IInteractionDiagramSegment>();
            for (int i = 0; i < itemCount; i++)
            {
                item.UlsPositiveInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            itemCount = reader.ReadInt32();
            item.UlsNegativeInteractionDiagram = new List<IInteractionDiagramSegment>();
            for (int i = 0; i < itemCount; i++)
            {
                item.UlsNegativeInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            itemCount = reader.ReadInt32();
            item.UlsPositiveDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>();
            for (int i = 0; i < itemCount; i++)
            {
                item.UlsPositiveDiagramInteractionOnlyConcrete.Add(reader.DeserializeInteractionDiagramSegment());
            }

            itemCount = reader.ReadInt32();
            item.UlsNegativeDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>();
            for (int i = 0; i < itemCount; i++)
            {
                item.UlsNegativeDiagramInteractionOnlyConcrete.Add(reader.DeserializeInteractionDiagramSegment());
            }

            return item;
        }

        /// <summary>
        /// Reads a count of points, then each point, into a new Points list.
        /// </summary>
        private static IInteractionDiagramSegment DeserializeInteractionDiagramSegment(this BinaryReader reader)
        {
            var item = new InteractionDiagramSegment();
            var itemCount = reader.ReadInt32();
            item.Points = new List<IResistantResultantTorsor>();
            for (int i = 0; i < itemCount; i++)
            {
                item.Points.Add(reader.DeSerializeResistantResultantTorsor());
            }

            return item;
        }
        /// <summary>
        /// The force is read before the torque into locals, so the order does not depend on the
        /// initializer.
        /// </summary>
        private static IResistantResultantTorsor DeSerializeResistantResultantTorsor(this BinaryReader reader)
        {
            var n = reader.ReadForce();
            var m = reader.ReadTorque();

            return new ResistantResultantTorsor()
            {
                N = n,
                M = m
            };
        }

        /// <summary>
        /// Reads three forces, the effort flag, three areas, the area flag, the rate and overall
        /// validity, in initializer order.
        /// </summary>
        private static IShearResultsUls DeSerializeUlsShearResult(this BinaryReader reader)
        {
            return new ShearResultsUls()
            {
                VRdc = reader.ReadForce(),
                VRdMax = reader.ReadForce(),
                VEd = reader.ReadForce(),
                IsValidShearEffort = reader.ReadBoolean(),

                AsTransMin = reader.ReadArea(),
                AsTransNeeded = reader.ReadArea(),
                AsTransAvailable = reader.ReadArea(),
                IsValidShearReinforcementArea = reader.ReadBoolean(),
                MobilizationRateOfShearStrength = reader.ReadDouble(),
                IsValid = reader.ReadBoolean()
            };
        }

        #region Deserialize Module 2 result

        /// <summary>
        /// The nested initializers Design = { … } and SlsCheck = { … } assign into objects that
        /// SectionResults already holds rather than creating new ones, so its constructor must
        /// provide Design and SlsCheck. Values are read in textual order: two validity flags, the
        /// ULS design, the SLS design, then the crack results.
        /// </summary>
        public static ISectionResults DeSerializeDesignRectangularSectionResults(this BinaryReader reader)
        {
            return new SectionResults()
            {
                IsUlsValid = reader.ReadBoolean(),
                IsSlsValid = reader.ReadBoolean(),
                Design =
                    {
                        Uls = reader.DeSerializeUlsDesignResults(),
                        Sls = reader.DeSerializeSlsDesignResults()
                    },
                SlsCheck =
                    {
                        CrackResults = reader.DeSerializeSlsCrackResults()
                    }
            };
        }

        /// <summary>
        /// Reads the calculation side, then positive and negative flexural results filled in place,
        /// then the shear results.
        /// </summary>
        private static ISectionDesignResultsUls DeSerializeUlsDesignResults(this BinaryReader reader)
        {
            var item = new SectionDesignResultsUls();

            item.CalculationSide = (Results.Design.Shared.EnumCalculationSide)reader.ReadInt32();
            reader.DeSerializeUlsDesignFlexuralResults(item.PositiveFlexural);
            reader.DeSerializeUlsDesignFlexuralResults(item.NegativeFlexural);
            item.Shear = reader.DeSerializeUlsDesignRectangularShearResults();

            return item;
        }

        /// <summary>
        /// Fills an existing flexural result with 34 values; the order and type of each read must
        /// match the writer field for field.
        /// </summary>
        private static void DeSerializeUlsDesignFlexuralResults(this BinaryReader reader, ISectionDesignResultsUlsFlexural item)
        {
            item.CompoundBendingStatus = (EnumCompoundBendingStatus)reader.ReadInt32();
            item.AlphaAB = reader.ReadDouble();
            item.AlphaLu = reader.ReadDouble();
            item.AlphaU = reader.ReadDouble();
            // AlphaUd is read as a length, unlike the doubles around it.
            item.AlphaUd = reader.ReadLength();
            item.AlphaUls = reader.ReadDouble();
            item.AlphaR = reader.ReadDouble();
            item.As2Needed = reader.ReadBoolean();
            item.As1Uls = reader.ReadArea();
            item.As2Uls = reader.ReadArea();
            item.AsBottom = reader.ReadArea();
            item.AsTop = reader.ReadArea();
            item.CalculationValide = reader.ReadBoolean();
            item.CompressedConcreteHeightReal = reader.ReadLength();
            item.CompressedConcreteHeightRectangular = reader.ReadLength();
            item.EpsilonConcreteMax = reader.ReadDouble();
            item.EpsilonConcreteMin = reader.ReadDouble();
            item.EpsilonS1 = reader.ReadDouble();
            item.EpsilonS2u = reader.ReadDouble();
            item.EpsilonTop = reader.ReadDouble();
            item.EpsilonBottom = reader.ReadDouble();
            item.MuAB = reader.ReadDouble();
            item.Mab = reader.ReadTorque();
            item.MuCu = reader.ReadDouble();
            item.MuCuFirstValue = reader.ReadDouble();
            item.MR = reader.ReadTorque();
            item.MuLs = reader.ReadDouble();
            item.MuR = reader.ReadDouble();
            item.Pivot = (EnumPivot)reader.ReadInt32();
            item.SigmaAs1 = reader.ReadPressure();
            item.SigmaAs1e = reader.ReadPressure();
            item.SigmaAs2 = reader.ReadPressure();
            item.SigmaAs2u = reader.ReadPressure();
            item.Zc = reader.ReadLength();
        }

        private static ISectionDesignResultsSls DeSerializeSlsDesignResults(this BinaryReader reader)
        {
            var item = new SectionDesignResultsSls();

            item.CalculationSide = (Results.Design.Shared.EnumCalculationSide)reader.ReadInt32();
            reader.DeSerializeSlsDesignRectangularFlexuralResults(item.PositiveFlexural);
            reader.DeSerializeSlsDesignRectangularFlexuralResults(item.NegativeFlexural);

            return item;
        }

        /// <summary>
        /// Fills an existing SLS flexural result with 19 values in the writer's order, mixing enum,
        /// doubles, flag, areas, torques, pressures and lengths.
        /// </summary>
        private static void DeSerializeSlsDesignRectangularFlexuralResults(this BinaryReader reader, ISectionDesignResultsSlsFlexural item)
        {
            item.FlexuralSectionStatus = (EnumCompoundBendingStatus)reader.ReadInt32();
            item.AlphaS = reader.ReadDouble();
            item.AlphaSLimite = reader.ReadDouble();
            item.As2Needed = reader.ReadBoolean();
            item.AsTraction = reader.ReadArea();
            item.AsCompression = reader.ReadArea();
            item.AsBottom = reader.ReadArea();
            item.AsTop = reader.ReadArea();
            item.Mrc = reader.ReadTorque();
            item.MR = reader.ReadTorque();
            item.MuCs = reader.ReadDouble();
            item.SigmaConcreteMax = reader.ReadPressure();
            item.SigmaConcreteMin = reader.ReadPressure();
            item.AlphaE = reader.ReadDouble();
            item.SigmaS1 = reader.ReadPressure();
            item.SigmaS2 = reader.ReadPressure();
            item.SigmaSteelTop = reader.ReadPressure();
            item.Zc = reader.ReadLength();
            item.X = reader.ReadLength();
        }

        /// <summary>
        /// Reads 21 shear values in initializer order. Alpha is an angle, and the remaining reads
        /// switch among doubles, areas, pressures, flags and forces exactly as the writer stores
        /// them.
        /// </summary>
        private static ISectionDesignResultsUlsShear DeSerializeUlsDesignRectangularShearResults(this BinaryReader reader)
        {
            return new SectionDesignResultsUlsShear()
            {
                Alpha = reader.ReadAngle(),
                AlphaCw = reader.ReadDouble(),
                Asl = reader.ReadArea(),
                Astrans = reader.ReadArea(),
                AstransMin = reader.ReadArea(),
                AsTransPerMeter = reader.ReadArea(),
                CRdc = reader.ReadDouble(),
                K = reader.ReadDouble(),
                K1 = reader.ReadDouble(),
                Rho1 = reader.ReadDouble(),
                SigmaCp = reader.ReadPressure(),
                SteelTransNeeded = reader.ReadBoolean(),
                V1 = reader.ReadDouble(),
                Ved = reader.ReadForce(),
                VedGreatherThanVRdc = reader.ReadBoolean(),
                Vmin = reader.ReadDouble(),
                VRdc = reader.ReadForce(),
                VRdc1 = reader.ReadForce(),
                VRdc2 = reader.ReadForce(),
                VRdMax = reader.ReadForce(),
                VRds = reader.ReadForce()
            };
        }

        /// <summary>
        /// Reads a leading flag. False returns null; true reads the positive and then the negative
        /// side results. The writer puts CrackRequested in this flag, so a result whose
        /// CrackRequested was false is read back as null.
        /// </summary>
        private static ISectionCheckResultsSlsCrackResults DeSerializeSlsCrackResults(this BinaryReader reader)
        {
            var isThereResult = reader.ReadBoolean();

            var item = new SectionCheckResultsSlsCrackResults();

            if (!isThereResult)
            {
                return null;
            }

            item.Positive = reader.DeSerializeSlsCrackSideResults();
            item.Negative = reader.DeSerializeSlsCrackSideResults();

            return item;
        }

        /// <summary>
        /// Reads 18 values in initializer order, matching Serialize(ISlsCrackSideResults).
        /// </summary>
        private static ISlsCrackSideResults DeSerializeSlsCrackSideResults(this BinaryReader reader)
        {
            return new SlsCrackSideResults()
            {
                Bw = reader.ReadLength(),
                EquivalentBarDiameter = reader.ReadLength(),
                Aceff = reader.ReadArea(),
                AsTraction = reader.ReadArea(),
                C = reader.ReadLength(),
                EpsilonSmMinusEpsilonCm = reader.ReadDouble(),
                Hceff = reader.ReadLength(),
                K1 = reader.ReadDouble(),
                K2 = reader.ReadDouble(),
                K3 = reader.ReadDouble(),
                K4 = reader.ReadDouble(),
                Kt = reader.ReadDouble(),
                RhoPeff = reader.ReadDouble(),
                SrMax = reader.ReadLength(),
                Wk = reader.ReadLength(),
                SigmaS = reader.ReadPressure(),
                Fcteff = reader.ReadPressure(),
                AlphaE = reader.ReadDouble()
            };
        }
        #endregion Deserialize Module 2 result

        #region Deserialize Module1CircularPreliminaryDesignResults

        /// <summary>
        /// Reads a count of pile results, then each pile result, appended in stream order.
        /// </summary>
        public static IModule1CircularPreliminaryDesignResults DeserializeModule1CircularPreliminaryDesignResults(this BinaryReader reader)
        {
            var item = new Module1CircularPreliminaryDesignResults();

            var resultCount = reader.ReadInt32();
            for (int i = 0; i < resultCount; i++)
            {
                item.PileAnalysisResultItems.Add(reader.DeserializeCircularPreliminaryDesignPileAnalysisResults());
            }

            return item;
        }

        /// <summary>
        /// Reads the pile name and summary values, then eight count-prefixed lists. The first four
        /// hold applied torsors for ULS persistent, ULS accidental, SLS frequent and SLS
        /// quasi-permanent; the last four hold interaction diagram segments in the same situation
        /// order.
        /// </summary>
        private static ICircularPreliminaryDesignPileAnalysisResults DeserializeCircularPreliminaryDesignPileAnalysisResults(this BinaryReader reader)
        {
            var item = new CircularPreliminaryDesignPileAnalysisResults();

            item.PileName = reader.ReadString();
            item.IsThereASolution = reader.ReadBoolean();
            item.MinimumDiameter = reader.ReadLength();
            item.LongitudinalMinimumSteelSection = reader.ReadArea();
            item.LongitudinalMinimumSteelRatio = reader.ReadDouble();
            item.TransversalSteelSection = reader.ReadArea();

            int valueCount;

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsPersistentResultantTorsorItems.Add(reader.DeserializeAppliedTorsoer());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsAccidentalResultantTorsorItems.Add(reader.DeserializeAppliedTorsoer());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsFrequentResultantTorsorItems.Add(reader.DeserializeAppliedTorsoer());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsQuasiPermanentResultantTorsorItems.Add(reader.DeserializeAppliedTorsoer());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsTransientInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsAccidentalInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsFrequentInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsQuasiPermanentInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            return item;
        }

        /// <summary>
        /// The stream order is Mx, My, N, mode, ratio, Vx, Vy and the two flags, while the
        /// constructor takes N first. Reading into locals keeps the two orders independent.
        /// RatioMyOnMx is set through the initializer after construction.
        /// </summary>
        private static IAppliedTorsor DeserializeAppliedTorsoer(this BinaryReader reader)
        {
            var mx = reader.ReadTorque();
            var my = reader.ReadTorque();
            var mn = reader.ReadForce();

            var flexionMode = (EnumFlexionMode)reader.ReadInt32();
            var ratio = reader.ReadDouble();

            var vx = reader.ReadForce();
            var vy = reader.ReadForce();

            var isInversed = reader.ReadBoolean();
            var isReverse = reader.ReadBoolean();

            return new AppliedTorsor(mn, mx, my, vx, vy, flexionMode, isInversed, isReverse)
            {
                RatioMyOnMx = ratio
            };
        }

        #endregion Deserialize Module1CircularPreliminaryDesignResults

        #region Deserialize Module1CircularInteractionDiagramResults

        /// <summary>
        /// Reads a count of diameter results, then each result.
        /// </summary>
        public static IModule1CircularInteractionDiagramResults DeserializeModule1CircularInteractionDiagramResults(this BinaryReader reader)
        {
            var item = new Module1CircularInteractionDiagramResults();

            var resultCount = reader.ReadInt32();
            for (int i = 0; i < resultCount; i++)
            {
                item.DiameterAnalysisResultItems.Add(reader.DeserializeCircularPreliminaryDesignDiameterAnalysisResults());
            }

            return item;
        }

        /// <summary>
        /// Reads the diameter, then a count of steel-ratio results and those results.
        /// </summary>
        private static ICircularPreliminaryDesignDiameterAnalysisResults DeserializeCircularPreliminaryDesignDiameterAnalysisResults(this BinaryReader reader)
        {
            var item = new CircularPreliminaryDesignDiameterAnalysisResults();
            item.Diameter = reader.ReadLength();
            var resultCount = reader.ReadInt32();
            for (int i = 0; i < resultCount; i++)
            {
                item.SteelRatioAnalysisResults.Add(reader.DeserializeCircularPreliminaryDesignSteelRatioAnalysisResults());
            }

            return item;
        }

        /// <summary>
        /// Reads the steel ratio as one double, then four count-prefixed segment lists in the order
        /// ULS transient, ULS accidental, SLS frequent, SLS quasi-permanent.
        /// </summary>
        private static ICircularPreliminaryDesignSteelRatioAnalysisResults DeserializeCircularPreliminaryDesignSteelRatioAnalysisResults(this BinaryReader reader)
        {
            var item = new CircularPreliminaryDesignSteelRatioAnalysisResults();

            item.SteelRatio = reader.ReadDouble();

            int valueCount;

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsTransientInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.UlsAccidentalInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsFrequentInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            valueCount = reader.ReadInt32();
            for (int i = 0; i < valueCount; i++)
            {
                item.SlsQuasiPermanentInteractionDiagram.Add(reader.DeserializeInteractionDiagramSegment());
            }

            return item;
        }
        #endregion

        #endregion

        #region Serialize

        #region Serialize Module2Input

        /// <summary>
        /// Writes a module-two input in the order DeSerializeModule2Input reads it. Each phase is
        /// preceded by its RefEnvelope number, so RefEnvelope must be set on every phase. The
        /// envelope data comes after all phases, from the SigmaSlsZones tuples.
        /// </summary>
        public static void Serialize(this IModule2RectangularInput item, BinaryWriter writer)
        {
            writer.Write(item.OffsetLength);
            writer.Write(item.MaxCalculationStep);
            item.WallMaterial.Serialize(writer);

            item.RectangularSection.Serialize(writer);
            item.SteelPosition.Serialize(writer);

            writer.Write(item.PhasesItems.Count);
            foreach (var loadsSet in item.PhasesItems)
            {
                writer.Write(loadsSet.RefEnvelope.Number);
                loadsSet.SerializeRectangular(writer);
            }

            writer.Write(item.SigmaSlsZones.Count);
            foreach (var sigmaZone in item.SigmaSlsZones)
            {
                // Each tuple is written as envelope number, ULS situation, SLS situation and zone
                // list; the reader uses this layout to match the envelope back to phases by
                // number.
                writer.Write(sigmaZone.Item1);
                writer.Write((int)sigmaZone.Item2);
                writer.Write((int)sigmaZone.Item3);
                writer.Write(sigmaZone.Item4.Count);
                foreach (var zone in sigmaZone.Item4)
                {
                    zone.Serialize(writer);
                }
            }

            // The cage goes last, after the envelopes, where the reader expects it.
            item.Cage.Serialize(writer);
        }


        /// <summary>
        /// Writes the cage properties, only the count of bar group positions, then the elements.
        /// The reader rebuilds the groups from that count.
        /// </summary>
        private static void Serialize(this IRectangularCage item, BinaryWriter writer)
        {
            item.CageProperties.Serialize(writer);
            writer.Write(item.BarGroupPositionItems.Count);
            writer.Write(item.CageElementItems.Count);
            foreach (var element in item.CageElementItems)
            {
                element.Serialize(writer);
            }
        }

        private static void Serialize(this ICageProperties item, BinaryWriter writer)
        {
            writer.Write(item.Width);
            writer.Write(item.Thickness);
        }

        /// <summary>
        /// Writes transversal zones first, then longitudinal bars. Each getter is called twice,
        /// once for the count and once to iterate, so it must return the same items both times or
        /// the count will not match what follows.
        /// </summary>
        private static void Serialize(this IRectangularCageElement item, BinaryWriter writer)
        {
            writer.Write(item.Ztop);
            writer.Write(item.Zbottom);
            writer.Write(item.GetTransversalZoneItems().Count);
            foreach (var zone in item.GetTransversalZoneItems())
            {
                zone.Serialize(writer);
            }
            writer.Write(item.GetLongitudinalBarItems().Count);
            foreach (var bar in item.GetLongitudinalBarItems())
            {
                bar.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the four lists in the reader's order: overlapping hoops, hoops, stirrups, cross
        /// ties.
        /// </summary>
        private static void Serialize(this IRectangularTransversalZone item, BinaryWriter writer)
        {
            writer.Write(item.Ztop);
            writer.Write(item.Spacing);

            writer.Write(item.OverlappingHoopItems.Count);
            foreach (var overlappingHoop in item.OverlappingHoopItems)
            {
                overlappingHoop.Serialize(writer);
            }

            writer.Write(item.HoopItems.Count);
            foreach (var hoop in item.HoopItems)
            {
                hoop.Serialize(writer);
            }

            writer.Write(item.StirrupItems.Count);
            foreach (var stirrup in item.StirrupItems)
            {
                stirrup.Serialize(writer);
            }
            writer.Write(item.CrossTieItems.Count);
            foreach (var crosstie in item.CrossTieItems)
            {
                crosstie.Serialize(writer);
            }
        }

        /// <summary>
        /// Hoops, stirrups and cross ties share one layout: folding lengths, bar type, position
        /// code. In the stream only the list they belong to tells them apart.
        /// </summary>
        private static void Serialize(this IHoop item, BinaryWriter writer)
        {
            item.Folding.Serialize(writer);
            item.BarType.Serialize(writer);
            // BinaryWriter.Write(string) adds a length prefix and throws on null, so PositionCode
            // must be set.
            writer.Write(item.PositionCode);
        }
        private static void Serialize(this IStirrup item, BinaryWriter writer)
        {
            item.Folding.Serialize(writer);
            item.BarType.Serialize(writer);
            writer.Write(item.PositionCode);
        }
        private static void Serialize(this ICrossTie item, BinaryWriter writer)
        {
            item.Folding.Serialize(writer);
            item.BarType.Serialize(writer);
            writer.Write(item.PositionCode);
        }

        /// <summary>
        /// Writes two lengths, AdditionalLength then Mandrel; the folding readers pass them to the
        /// folding constructors in the order read.
        /// </summary>
        private static void Serialize(this IFolding item, BinaryWriter writer)
        {
            writer.Write(item.AdditionalLength);
            writer.Write(item.Mandrel);
        }

        /// <summary>
        /// Writes five values (three lengths, an area, a mass); bar type names are not stored.
        /// </summary>
        private static void Serialize(this IBarType item, BinaryWriter writer)
        {
            writer.Write(item.NominalDiameter);
            writer.Write(item.OverallDiameter);
            writer.Write(item.MinimalMandrel);
            writer.Write(item.NominalSection);
            writer.Write(item.LinearMass);
        }

        /// <summary>
        /// Writes the bar type first, then the side as Int32, the two levels and the position code.
        /// </summary>
        private static void Serialize(this IRectangularLongitudinalBar item, BinaryWriter writer)
        {
            item.BarType.Serialize(writer);
            writer.Write((int)item.Side);
            writer.Write(item.Ztop);
            writer.Write(item.Zbottom);
            writer.Write(item.PositionCode);
        }

        #endregion Serialize Module2Input

        #region Serialize Module1CircularInput

        /// <summary>
        /// A circular cage is just an element count and the elements; unlike the rectangular cage,
        /// it has no properties or bar groups.
        /// </summary>
        private static void Serialize(this ICircularCage item, BinaryWriter writer)
        {
            writer.Write(item.CageElementItems.Count);
            foreach (var element in item.CageElementItems)
            {
                element.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes longitudinal bars before transversal zones, the reverse of the rectangular
        /// element. Each getter is called twice and must return the same items both times.
        /// </summary>
        private static void Serialize(this ICircularCageElement item, BinaryWriter writer)
        {
            writer.Write(item.Ztop);
            writer.Write(item.Zbottom);
            writer.Write(item.GetLongitudinalBarItems().Count);
            foreach (var bar in item.GetLongitudinalBarItems())
            {
                bar.Serialize(writer);
            }
            writer.Write(item.GetTransversalZoneItems().Count);
            foreach (var zone in item.GetTransversalZoneItems())
            {
                zone.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the group's top and bottom levels and a count of positioned bars, then each bar.
        /// </summary>
        private static void Serialize(this ICircularLongitudinalBar item, BinaryWriter writer)
        {
            writer.Write(item.Ztop);
            writer.Write(item.Zbottom);
            writer.Write(item.BarItems.Count);

            foreach (var barItem in item.BarItems)
            {
                barItem.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the top level, spacing and bar count, then the ring, which writes only its bar
        /// type.
        /// </summary>
        private static void Serialize(this ICircularTransversalZone item, BinaryWriter writer)
        {
            writer.Write(item.Ztop);
            writer.Write(item.Spacing);
            writer.Write(item.NumberOfBars);
            item.Ring.Serialize(writer);
        }

        /// <summary>
        /// Writes a module-one rectangular input. Here SigmaSlsZones are single zones, not numbered
        /// envelope tuples as in module two, and no envelope number comes before the phases.
        /// </summary>
        public static void Serialize(this IModule1RectangularInput item, BinaryWriter writer)
        {
            writer.Write(item.RecalculateShiftedDiagrams);
            writer.Write(item.RecalculateSteelSections);
            writer.Write(item.OffsetLength);
            writer.Write(item.MaxCalculationStep);
            writer.Write((int)item.UlsSituation);
            writer.Write((int)item.SlsSituation);
            item.WallMaterial.Serialize(writer);

            item.RectangularSection.Serialize(writer);
            item.SteelPosition.Serialize(writer);

            writer.Write(item.PhasesItems.Count);
            foreach (var phase in item.PhasesItems)
            {
                phase.SerializeRectangular(writer);
            }

            writer.Write(item.SigmaSlsZones.Count);
            foreach (var sigmaZone in item.SigmaSlsZones)
            {
                sigmaZone.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes a circular module-one input. The cage comes last, after phases and SLS zones, as
        /// DeserializeModule1CircularInput expects.
        /// </summary>
        public static void Serialize(this IModule1CircularInput item, BinaryWriter writer)
        {
            writer.Write((int)item.UlsSituation);
            writer.Write((int)item.SlsSituation);
            writer.Write(item.DoReinforcedConcreteCalculation);
            writer.Write(item.RecalculateShiftedDiagrams);
            writer.Write(item.OffsetLength);
            writer.Write(item.MaxCalculationStep);
            item.WallMaterial.Serialize(writer);

            item.CircularSection.Serialize(writer);

            writer.Write(item.PhasesItems.Count);
            foreach (var phase in item.PhasesItems)
            {
                phase.SerializeCircular(writer);
            }

            writer.Write(item.SigmaSlsZones.Count);
            foreach (var sigmaZone in item.SigmaSlsZones)
            {
                sigmaZone.Serialize(writer);
            }

            item.CircularCage.Serialize(writer);
        }

        private static void Serialize(this ISigmaSlsZone item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            writer.Write(item.SigmaSlsLeft);
            writer.Write(item.SigmaSlsRight);
            writer.Write(item.WkMaxLeft);
            writer.Write(item.WkMaxRight);
        }

        /// <summary>
        /// Writes the bending mode, then LoadsSection. SerializeCircular below writes the same
        /// shape from CircularLoadsSection. The caller chooses the variant, since a Phase holds
        /// both lists.
        /// </summary>
        private static void SerializeRectangular(this IPhase item, BinaryWriter writer)
        {
            writer.Write((int)item.BendingMode);
            writer.Write(item.LoadsSection.Count);
            foreach (var loadsSection in item.LoadsSection)
            {
                loadsSection.Serialize(writer);
            }
        }

        private static void SerializeCircular(this IPhase item, BinaryWriter writer)
        {
            writer.Write((int)item.BendingMode);
            writer.Write(item.CircularLoadsSection.Count);
            foreach (var loadsSection in item.CircularLoadsSection)
            {
                loadsSection.Serialize(writer);
            }
        }

        #endregion Serialize Module1CircularInput

        #region Serialize CircularDesignCalculationInput

        /// <summary>
        /// Writes the material, the diameter and the design parameters; WkMax is not written.
        /// </summary>
        public static void Serialize(this ICircularDesignCalculationInput item, BinaryWriter writer)
        {
            item.WallMaterial.Serialize(writer);
            item.Geometry.Serialize(writer);
            item.CircularDesignParameter.Serialize(writer);
        }

        private static void Serialize(this ICircularSectionGeometry item, BinaryWriter writer)
        {
            writer.Write(item.Diameter);
        }

        /// <summary>
        /// Writes the SLS then ULS situation, the SLS stress, equivalent diameter and wall
        /// distance, then the zone, the bar group and the count-prefixed load sections.
        /// </summary>
        private static void Serialize(this ICircularDesignParameters item, BinaryWriter writer)
        {
            writer.Write((int)item.SlsSituation);
            writer.Write((int)item.UlsSituation);
            writer.Write(item.SlsSigma);
            writer.Write(item.PhiEq);
            writer.Write(item.MinimalDistanceWithWall);

            item.TransversalZone.Serialize(writer);
            item.LongitudinalBar.Serialize(writer);

            writer.Write(item.Loads.Count);
            foreach (var section in item.Loads)
            {
                section.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the level, the SLS torsor and the ULS torsor, the same order
        /// ICircularLoadSectionResult writes inline.
        /// </summary>
        private static void Serialize(this ICircularLoadsSection item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            item.SlsTorsor.Serialize(writer);
            item.UlsTorsor.Serialize(writer);
        }

        /// <summary>
        /// Writes N, Vx, Vy, MxPos, MxNeg, MyPos, MyNeg, the order DeserializeCircularTorsor reads.
        /// </summary>
        private static void Serialize(this ICircularTorsor item, BinaryWriter writer)
        {
            writer.Write(item.N);
            writer.Write(item.Vx);
            writer.Write(item.Vy);
            writer.Write(item.MxPos);
            writer.Write(item.MxNeg);
            writer.Write(item.MyPos);
            writer.Write(item.MyNeg);
        }

        /// <summary>
        /// Edge distance and polar angle come before the bar type.
        /// </summary>
        private static void Serialize(this IPositionedBarType item, BinaryWriter writer)
        {
            writer.Write(item.EdgeDistance);
            writer.Write(item.PolarAngle);
            item.BarType.Serialize(writer);
        }

        private static void Serialize(this IRing item, BinaryWriter writer)
        {
            item.BarType.Serialize(writer);
        }

        #endregion Serialize CircularDesignCalculationInput

        #region Serialize DesignCalculationInput

        /// <summary>
        /// Writes the default-calculation flag, the material, the geometry and a count-prefixed
        /// list of design parameter sets.
        /// </summary>
        public static void Serialize(this IDesignCalculationInput item, BinaryWriter writer)
        {
            writer.Write(item.DefaultCalculation);

            item.WallMaterial.Serialize(writer);
            item.Geometry.Serialize(writer);

            writer.Write(item.DesignParameters.Count);
            foreach (var loadsSections in item.DesignParameters)
            {
                loadsSections.Serialize(writer);
            }
        }

        /// <summary>
        /// StandardAnnex is written first as an Int32, and the reader consumes and drops it. Then
        /// come the concrete name, design parameters, steel and the four partial factor sets, keyed
        /// by situation in the reader's order.
        /// </summary>
        private static void Serialize(this IWallMaterial item, BinaryWriter writer)
        {
            writer.Write((int)item.StandardAnnex);
            item.Concrete.Serialize(writer);
            item.ConcreteDesignParameters.Serialize(writer);
            item.Steel.Serialize(writer);

            item.PartialFactors[EnumUlsSituation.Transient].Serialize(writer);
            item.PartialFactors[EnumUlsSituation.Accidental].Serialize(writer);
            item.PartialFactors[EnumSlsSituation.Frequent].Serialize(writer);
            item.PartialFactors[EnumSlsSituation.Permanent].Serialize(writer);
        }

        /// <summary>
        /// Only the concrete's name is stored, and BinaryWriter throws if ConcreteName is null.
        /// </summary>
        public static void Serialize(this IConcrete item, BinaryWriter writer)
        {
            writer.Write(item.ConcreteName);
        }

        /// <summary>
        /// Writes only the Value of each lockable property; the lock state is not stored, and the
        /// reader leaves all ten unlocked.
        /// </summary>
        private static void Serialize(this IConcreteDesignParameters item, BinaryWriter writer)
        {
            writer.Write(item.K1);
            writer.Write(item.K2);
            writer.Write(item.K3);
            writer.Write(item.Kf);
            writer.Write(item.AlphaCc);
            writer.Write(item.AlphaCt);
            writer.Write(item.CotgTheta);
            writer.Write(item.Cmax);
            writer.Write(item.EnsureMeanStress);
            writer.Write(item.Fck.Value);
            writer.Write(item.Fctm.Value);
            writer.Write(item.Fctk005.Value);
            writer.Write(item.FckStar.Value);
            writer.Write(item.SlsSigmaMeanAllowed.Value);
            writer.Write(item.SlsSigmaMaxAllowed.Value);
            writer.Write(item.UlsFcd.Value);
            writer.Write(item.UlsFctd.Value);
            writer.Write(item.UlsAccFcd.Value);
            writer.Write(item.UlsAccFctd.Value);
        }

        private static void Serialize(this ISteel item, BinaryWriter writer)
        {
            writer.Write(item.Fyk);
            writer.Write(item.Es);
            writer.Write(item.EpsilonUdEpsilonUk);
            writer.Write((int)item.Class);
            writer.Write((int)item.Branch);
        }
        private static void Serialize(this IPartialFactorSet item, BinaryWriter writer)
        {
            writer.Write(item.GammaC);
            writer.Write(item.GammaS);
            writer.Write(item.AlphaE);
        }

        /// <summary>
        /// Thickness before Width, as the geometry reader expects.
        /// </summary>
        private static void Serialize(this IRectangularSectionGeometry item, BinaryWriter writer)
        {
            writer.Write(item.Thickness);
            writer.Write(item.Width);
        }

        /// <summary>
        /// Writes the SLS then ULS situation, stresses and crack widths left then right, the
        /// bending mode, then four nested blocks in the reader's order.
        /// </summary>
        private static void Serialize(this IRectangularDesignParameters item, BinaryWriter writer)
        {
            writer.Write((int)item.SlsSituation);
            writer.Write((int)item.UlsSituation);
            writer.Write(item.SlsSigmaLeft);
            writer.Write(item.SlsSigmaRight);
            writer.Write(item.WkMaxLeft);
            writer.Write(item.WkMaxRight);
            writer.Write((int)item.BendingMode);
            item.SteelPositionModule1.Serialize(writer);
            item.CrackOpeningInputParameters.Serialize(writer);

            //// Loading
            item.LoadSection.Serialize(writer);

            //// Resultats
            item.PracticalSteelSectionsSet.Serialize(writer);
        }

        private static void Serialize(this ISteelPositions item, BinaryWriter writer)
        {
            writer.Write(item.Dbottom);
            writer.Write(item.Dtop);
        }

        private static void Serialize(this ICrackOpeningInputParameters item, BinaryWriter writer)
        {
            writer.Write(item.CrackOpeningRequested);
            writer.Write(item.EquivalentDiametersSet.Left);
            writer.Write(item.EquivalentDiametersSet.Right);
        }

        private static void Serialize(this ILoadsSection item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            item.Uls.Serialize(writer);
            item.Sls.Serialize(writer);
        }

        /// <summary>
        /// Writes the right, left and transversal areas, in that order.
        /// </summary>
        private static void Serialize(this ISteelSectionsSet item, BinaryWriter writer)
        {
            writer.Write(item.AsRight.Section);
            writer.Write(item.AsLeft.Section);
            writer.Write(item.AsTrans.Section);
        }

        /// <summary>
        /// Writes N, MPos, MNeg, V, VPos, VNeg, NPos, NNeg, with forces and torques interleaved as
        /// the reader expects.
        /// </summary>
        private static void Serialize(this ITorsor item, BinaryWriter writer)
        {
            writer.Write(item.N);
            writer.Write(item.MPos);
            writer.Write(item.MNeg);
            writer.Write(item.V);
            writer.Write(item.VPos);
            writer.Write(item.VNeg);
            writer.Write(item.NPos);
            writer.Write(item.NNeg);
        }

        #endregion Serialize DesignCalculationInput

        #region Serialize Module1CircularPreliminaryDesignInput

        /// <summary>
        /// Writes the material, the research parameters and a count-prefixed list of torsors.
        /// </summary>
        public static void Serialize(this IModule1CircularPreliminaryDesignInput item, BinaryWriter writer)
        {
            item.WallMaterial.Serialize(writer);
            item.ResearchParameters.Serialize(writer);

            writer.Write(item.CircularTorsorItems.Count);

            foreach (var itemTorsor in item.CircularTorsorItems)
            {
                itemTorsor.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes fields in the order DeserializeCircularPreliminaryDesignResearchParameters reads
        /// them.
        /// </summary>
        private static void Serialize(this ICircularPreliminaryDesignResearchParameters item, BinaryWriter writer)
        {
            writer.Write(item.SteelPositionFromEdge);
            writer.Write(item.SteelSlsAllowedStress);
            writer.Write((int)item.MaximumLongitudinalSteelRatioType);
            writer.Write(item.LongitudinalRatioSteelMax);
            writer.Write((int)item.MinimumLongitudinalSteelRatioType);
            writer.Write(item.LongitudinalRatioSteelMin);
            writer.Write((int)item.MinimumTransversalSteelRatioType);
            writer.Write(item.TransversalRatioMin);
            writer.Write(item.RatioSteelNumberOfValues);

            writer.Write(item.DiameterItems.Count);
            foreach (var diameter in item.DiameterItems)
            {
                writer.Write(diameter.Value);
            }
        }

        /// <summary>
        /// Writes the torsor, the combination, the pile name, and the SLS then ULS situation; a
        /// null PileName makes BinaryWriter throw.
        /// </summary>
        private static void Serialize(this ICircularTorsorPreliminaryDesign item, BinaryWriter writer)
        {
            item.CircularTorsor.Serialize(writer);
            writer.Write((int)item.Combination);
            writer.Write(item.PileName);
            writer.Write((int)item.SlsSituation);
            writer.Write((int)item.UlsSituation);
        }

        #endregion Serialize Module1CircularPreliminaryDesignInput

        #region Serialize Module1CircularInteractionDiagramInput

        public static void Serialize(this IModule1CircularInteractionDiagramInput item, BinaryWriter writer)
        {
            item.WallMaterial.Serialize(writer);
            item.ResearchParameters.Serialize(writer);
        }

        /// <summary>
        /// Writes ratio types and ratios, the number of values, the steel position, the allowed
        /// stress and the diameters; this order differs from the preliminary design parameters.
        /// </summary>
        private static void Serialize(this IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters item, BinaryWriter writer)
        {
            writer.Write((int)item.MaximumLongitudinalSteelRatioType);
            writer.Write(item.MaxRatio);
            writer.Write((int)item.MinimumLongitudinalSteelRatioType);
            writer.Write(item.MinRatio);
            writer.Write(item.RatioSteelNumberOfValues);
            writer.Write(item.SteelPositionFromEdge);
            writer.Write(item.SteelSlsAllowedStress);

            writer.Write(item.DiameterItems.Count);
            foreach (var diameter in item.DiameterItems)
            {
                writer.Write(diameter.Value);
            }
        }

        #endregion Serialize Module1CircularInteractionDiagramInput

        /// <summary>
        /// Writes the offset length, the steel diagrams, the envelope results and the module-two
        /// phase results.
        /// </summary>
        public static void Serialize(this IRectangularCageResults item, BinaryWriter writer)
        {
            writer.Write(item.OffsetLength);
            item.PracticalSteelSections.Serialize(writer);
            item.EnvelopeResults.Serialize(writer);
            writer.Write(item.PhaseResults.Count);
            foreach (var phaseResult in item.PhaseResults)
            {
                phaseResult.SerializePhaseResultModule2(writer);
            }
        }

        /// <summary>
        /// Writes the module-two phase layout, whose load results include SLS checks;
        /// DeSerializePhaseResultModule2 reads it back.
        /// </summary>
        public static void SerializePhaseResultModule2(this IPhaseResult item, BinaryWriter writer)
        {
            writer.Write(item.LoadResults.Count);
            foreach (var loadResult in item.LoadResults)
            {
                loadResult.SerializeModule2(writer);
            }
        }

        /// <summary>
        /// item must also implement ILoadsSectionResultsModule1, or the cast throws
        /// InvalidCastException. It writes the loads, the required SLS sections and two flags, the
        /// required ULS sections and two flags, then the SLS checks.
        /// </summary>
        public static void SerializeModule2(this ILoadsSectionResults item, BinaryWriter writer)
        {
            ((ILoadsSectionResultsModule1)item).Loads.Serialize(writer);

            ((ILoadsSectionResultsModule1)item).RequiredSteelSectionsSls.Serialize(writer);
            writer.Write(item.Results.Design.Sls.PositiveFlexural.As2Needed);
            writer.Write(item.Results.Design.Sls.NegativeFlexural.As2Needed);

            ((ILoadsSectionResultsModule1)item).RequiredSteelSectionsUls.Serialize(writer);
            writer.Write(item.Results.Design.Uls.PositiveFlexural.As2Needed);
            writer.Write(item.Results.Design.Uls.NegativeFlexural.As2Needed);

            item.Results.SlsCheck.Serialize(writer);
        }

        /// <summary>
        /// Each part is preceded by whether it is non-null, so the reader knows whether to read it.
        /// </summary>
        public static void Serialize(this ISectionCheckResultsSls item, BinaryWriter writer)
        {
            writer.Write(item.PositiveFlexural != null);
            if (item.PositiveFlexural != null)
            {
                item.PositiveFlexural.Serialize(writer);
            }

            writer.Write(item.NegativeFlexural != null);
            if (item.NegativeFlexural != null)
            {
                item.NegativeFlexural.Serialize(writer);
            }

            writer.Write(item.CrackResults != null);
            if (item.CrackResults != null)
            {
                item.CrackResults.Serialize(writer);
            }
        }

        public static void Serialize(this ISectionCheckResultsSlsFlexural item, BinaryWriter writer)
        {
            writer.Write(item.SigmaC);
            writer.Write(item.SigmaCT);
            writer.Write(item.SigmaS1);
            writer.Write(item.SigmaS2);
        }

        /// <summary>
        /// Writes each of the three diagrams as a count followed by level and area pairs.
        /// </summary>
        private static void Serialize(this IAvailableSteelSectionsDiagrams item, BinaryWriter writer)
        {
            writer.Write(item.LongitudinalDiagramLeft.Count);
            foreach (var value in item.LongitudinalDiagramLeft)
            {
                writer.Write(value.Item1);
                writer.Write(value.Item2);
            }

            writer.Write(item.LongitudinalDiagramRight.Count);
            foreach (var value in item.LongitudinalDiagramRight)
            {
                writer.Write(value.Item1);
                writer.Write(value.Item2);
            }

            writer.Write(item.TransversalDiagram.Count);
            foreach (var value in item.TransversalDiagram)
            {
                writer.Write(value.Item1);
                writer.Write(value.Item2);
            }
        }

        /// <summary>
        /// Writes a count of domains, then each domain.
        /// </summary>
        private static void Serialize(this IEnvelopeResults item, BinaryWriter writer)
        {
            writer.Write(item.SectionValidityDomain.Count);
            foreach (var sectionValidityDomain in item.SectionValidityDomain)
            {
                sectionValidityDomain.Serialize(writer);
            }
        }

        private static void Serialize(this ISectionValidityDomain item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            item.Uls.Serialize(writer);
            item.Sls.Serialize(writer);
        }

        private static void Serialize(this ISectionValidityDomainUls item, BinaryWriter writer)
        {
            writer.Write(item.ResistantShear);
            item.ResistantBending.Serialize(writer);
        }

        /// <summary>
        /// Steel before concrete, unlike the circular domain writer.
        /// </summary>
        private static void Serialize(this ISectionValidityDomainSls item, BinaryWriter writer)
        {
            item.ResistantBending.Serialize(writer);
            item.SteelAllowedStresses.Serialize(writer);
            item.ConcreteAllowedStresses.Serialize(writer);
            item.AllowedCrackOpening.Serialize(writer);
        }

        private static void Serialize(this IResistantBending item, BinaryWriter writer)
        {
            writer.Write(item.Positive);
            writer.Write(item.Negative);
        }

        private static void Serialize(this IStresses item, BinaryWriter writer)
        {
            writer.Write(item.Positive);
            writer.Write(item.Negative);
        }

        private static void Serialize(this IAllowedCrackOpening item, BinaryWriter writer)
        {
            writer.Write(item.Positive);
            writer.Write(item.Negative);
        }

        #region Serialize Module 2

        /// <summary>
        /// Shorter layout: load results without SLS checks, read back by DeSerializePhaseResult.
        /// </summary>
        public static void Serialize(this IPhaseResult item, BinaryWriter writer)
        {
            writer.Write(item.LoadResults.Count);
            foreach (var loadResult in item.LoadResults)
            {
                loadResult.Serialize(writer);
            }
        }

        /// <summary>
        /// Same as SerializeModule2 but without the trailing SLS checks; the same cast requirement
        /// applies.
        /// </summary>
        public static void Serialize(this ILoadsSectionResults item, BinaryWriter writer)
        {
            ((ILoadsSectionResultsModule1)item).Loads.Serialize(writer);

            ((ILoadsSectionResultsModule1)item).RequiredSteelSectionsSls.Serialize(writer);
            writer.Write(item.Results.Design.Sls.PositiveFlexural.As2Needed);
            writer.Write(item.Results.Design.Sls.NegativeFlexural.As2Needed);

            ((ILoadsSectionResultsModule1)item).RequiredSteelSectionsUls.Serialize(writer);
            writer.Write(item.Results.Design.Uls.PositiveFlexural.As2Needed);
            writer.Write(item.Results.Design.Uls.NegativeFlexural.As2Needed);
        }

        /// <summary>
        /// Writes the validity flags, the ULS and SLS design results, then the crack results. These
        /// may be null, in which case a single false is written.
        /// </summary>
        public static void Serialize(this ISectionResults item, BinaryWriter writer)
        {
            writer.Write(item.IsUlsValid);
            writer.Write(item.IsSlsValid);
            item.Design.Uls.Serialize(writer);
            item.Design.Sls.Serialize(writer);
            item.SlsCheck.CrackResults.Serialize(writer);
        }

        /// <summary>
        /// Writes the calculation side, the positive and negative flexural results, then the shear
        /// results.
        /// </summary>
        private static void Serialize(this ISectionDesignResultsUls item, BinaryWriter writer)
        {
            writer.Write((int)item.CalculationSide);
            item.PositiveFlexural.Serialize(writer);
            item.NegativeFlexural.Serialize(writer);
            item.Shear.Serialize(writer);
        }

        /// <summary>
        /// Writes 34 values in the order DeSerializeUlsDesignFlexuralResults reads them.
        /// </summary>
        private static void Serialize(this ISectionDesignResultsUlsFlexural item, BinaryWriter writer)
        {
            writer.Write((int)item.CompoundBendingStatus);
            writer.Write(item.AlphaAB);
            writer.Write(item.AlphaLu);
            writer.Write(item.AlphaU);
            writer.Write(item.AlphaUd);
            writer.Write(item.AlphaUls);
            writer.Write(item.AlphaR);
            writer.Write(item.As2Needed);
            writer.Write(item.As1Uls);
            writer.Write(item.As2Uls);
            writer.Write(item.AsBottom);
            writer.Write(item.AsTop);
            writer.Write(item.CalculationValide);
            writer.Write(item.CompressedConcreteHeightReal);
            writer.Write(item.CompressedConcreteHeightRectangular);
            writer.Write(item.EpsilonConcreteMax);
            writer.Write(item.EpsilonConcreteMin);
            writer.Write(item.EpsilonS1);
            writer.Write(item.EpsilonS2u);
            writer.Write(item.EpsilonTop);
            writer.Write(item.EpsilonBottom);
            writer.Write(item.MuAB);
            writer.Write(item.Mab);
            writer.Write(item.MuCu);
            writer.Write(item.MuCuFirstValue);
            writer.Write(item.MR);
            writer.Write(item.MuLs);
            writer.Write(item.MuR);
            writer.Write((int)item.Pivot);
            writer.Write(item.SigmaAs1);
            writer.Write(item.SigmaAs1e);
            writer.Write(item.SigmaAs2);
            writer.Write(item.SigmaAs2u);
            writer.Write(item.Zc);
        }
        
        /// <summary>
        /// Writes the calculation side and both SLS flexural results.
        /// </summary>
        private static void Serialize(this ISectionDesignResultsSls item, BinaryWriter writer)
        {
            writer.Write((int)item.CalculationSide);
            item.PositiveFlexural.Serialize(writer);
            item.NegativeFlexural.Serialize(writer);
        }

        /// <summary>
        /// Writes 19 values, in the order the SLS flexural reader expects.
        /// </summary>
        private static void Serialize(this ISectionDesignResultsSlsFlexural item, BinaryWriter writer)
        {
            writer.Write((int)item.FlexuralSectionStatus);
            writer.Write(item.AlphaS);
            writer.Write(item.AlphaSLimite);
            writer.Write(item.As2Needed);
            writer.Write(item.AsTraction);
            writer.Write(item.AsCompression);
            writer.Write(item.AsBottom);
            writer.Write(item.AsTop);
            writer.Write(item.Mrc);
            writer.Write(item.MR);
            writer.Write(item.MuCs);
            writer.Write(item.SigmaConcreteMax);
            writer.Write(item.SigmaConcreteMin);
            writer.Write(item.AlphaE);
            writer.Write(item.SigmaS1);
            writer.Write(item.SigmaS2);
            writer.Write(item.SigmaSteelTop);
            writer.Write(item.Zc);
            writer.Write(item.X);
        }

        /// <summary>
        /// Writes 21 shear values in the reader's order.
        /// </summary>
        private static void Serialize(this ISectionDesignResultsUlsShear item, BinaryWriter writer)
        {
            writer.Write(item.Alpha);
            writer.Write(item.AlphaCw);
            writer.Write(item.Asl);
            writer.Write(item.Astrans);
            writer.Write(item.AstransMin);
            writer.Write(item.AsTransPerMeter);
            writer.Write(item.CRdc);
            writer.Write(item.K);
            writer.Write(item.K1);
            writer.Write(item.Rho1);
            writer.Write(item.SigmaCp);
            writer.Write(item.SteelTransNeeded);
            writer.Write(item.V1);
            writer.Write(item.Ved);
            writer.Write(item.VedGreatherThanVRdc);
            writer.Write(item.Vmin);
            writer.Write(item.VRdc);
            writer.Write(item.VRdc1);
            writer.Write(item.VRdc2);
            writer.Write(item.VRdMax);
            writer.Write(item.VRds);
        }

        /// <summary>
        /// A null result writes false. Otherwise CrackRequested becomes the flag, and the side
        /// results follow only when it is true, so a result with CrackRequested false comes back as
        /// null from the reader.
        /// </summary>
        private static void Serialize(this ISectionCheckResultsSlsCrackResults item, BinaryWriter writer)
        {
            if (item == null)
            {
                writer.Write(false);
                return;
            }

            writer.Write(item.CrackRequested);

            if (item.CrackRequested)
            {
                item.Positive.Serialize(writer);
                item.Negative.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes 18 values in the order DeSerializeSlsCrackSideResults reads them.
        /// </summary>
        private static void Serialize(this ISlsCrackSideResults item, BinaryWriter writer)
        {
            writer.Write(item.Bw);
            writer.Write(item.EquivalentBarDiameter);
            writer.Write(item.Aceff);
            writer.Write(item.AsTraction);
            writer.Write(item.C);
            writer.Write(item.EpsilonSmMinusEpsilonCm);
            writer.Write(item.Hceff);
            writer.Write(item.K1);
            writer.Write(item.K2);
            writer.Write(item.K3);
            writer.Write(item.K4);
            writer.Write(item.Kt);
            writer.Write(item.RhoPeff);
            writer.Write(item.SrMax);
            writer.Write(item.Wk);
            writer.Write(item.SigmaS);
            writer.Write(item.Fcteff);
            writer.Write(item.AlphaE);
        }

        #endregion Serialize Module 2

        #region Serialize Module1CircularResults

        /// <summary>
        /// Writes cage results only when IsReinforcedConcreteCalculationDone is true, and passes
        /// the same flag down so load results include or leave out their ULS and SLS blocks. The
        /// flag itself is not written, so the reader's getCageResult must equal it.
        /// </summary>
        public static void Serialize(this IModule1CircularResults item, BinaryWriter writer)
        {
            if (item.IsReinforcedConcreteCalculationDone)
            {
                item.CircularCageResults.Serialize(writer);
            }
            writer.Write(item.CircularPhaseResults.Count);
            foreach (var phase in item.CircularPhaseResults)
            {
                phase.Serialize(item.IsReinforcedConcreteCalculationDone, writer);
            }
        }

        /// <summary>
        /// Each load result is written with false for the SLS interaction diagram.
        /// </summary>
        private static void Serialize(this ICircularPhaseResult item, bool isReinforcedConcreteCalculationDone, BinaryWriter writer)
        {
            writer.Write(item.LoadResults.Count);
            foreach (var loadResult in item.LoadResults)
            {
                loadResult.Serialize(isReinforcedConcreteCalculationDone, false, writer);
            }
        }

        /// <summary>
        /// Writes the offset, the envelope, the steel diagrams and the two minimal areas.
        /// </summary>
        private static void Serialize(this ICircularCageResults item, BinaryWriter writer)
        {
            writer.Write(item.OffsetLength);
            item.EnvelopeResult.Serialize(writer);
            item.PracticalSteelSections.Serialize(writer);
            writer.Write(item.MinimalLongitudinalSteelSection);
            writer.Write(item.MinimalTransversalSteelSection);
        }

        /// <summary>
        /// Each diagram is written as a count followed by level and area points.
        /// </summary>
        private static void Serialize(this IAvailableCircularSteelSectionsDiagrams item, BinaryWriter writer)
        {
            writer.Write(item.LongitudinalDiagram.Diagram.Count);
            foreach (var value in item.LongitudinalDiagram.Diagram)
            {
                value.Serialize(writer);
            }

            writer.Write(item.TransversalDiagram.Diagram.Count);
            foreach (var value in item.TransversalDiagram.Diagram)
            {
                value.Serialize(writer);
            }
        }

        private static void Serialize(this ICircularSteelSectionSet item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            writer.Write(item.Section);
        }

        private static void Serialize(this ICircularEnvelopeResult item, BinaryWriter writer)
        {
            writer.Write(item.SectionValidityDomains.Count);
            foreach (var domain in item.SectionValidityDomains)
            {
                domain.Serialize(writer);
            }
        }

        private static void Serialize(this ICircularSectionValidityDomain item, BinaryWriter writer)
        {
            writer.Write(item.Level);
            item.ConcreteAllowedStresses.Serialize(writer);
            item.SteelAllowedStresses.Serialize(writer);
            item.AllowedCrackOpening.Serialize(writer);
        }

        /// <summary>
        /// Writes the load section inline (level, SLS torsor, ULS torsor), then the ULS and SLS
        /// results when isReinforcedConcreteCalculationDone is true. With getSlsInteractionDiagram
        /// set, the SLS block ends with the diagram. No flag in the stream marks either choice.
        /// </summary>
        public static void Serialize(this ICircularLoadSectionResult item, bool isReinforcedConcreteCalculationDone, bool getSlsInteractionDiagram, BinaryWriter writer)
        {
            writer.Write(item.Loads.Level);
            item.Loads.SlsTorsor.Serialize(writer);
            item.Loads.UlsTorsor.Serialize(writer);

            if (isReinforcedConcreteCalculationDone)
            {
                item.UlsCircularResults.Serialize(writer);
                item.SlsCircularResults.Serialize(writer, getSlsInteractionDiagram);
            }
        }

        /// <summary>
        /// Same head as the SLS block, then the shear results and the interaction diagram.
        /// </summary>
        private static void Serialize(this ICircularResultsUls item, BinaryWriter writer)
        {
            item.NeutralAxisExtremPoints.Serialize(writer);
            writer.Write(item.AllowableBending);
            writer.Write(item.MobilizationRateOfBendingStrength);
            writer.Write(item.TorsorPosition.Item1);
            writer.Write(item.TorsorPosition.Item2);
            writer.Write(item.EquivalentTorsor.Item1);
            writer.Write(item.EquivalentTorsor.Item2);
            writer.Write(item.IsValid);

            item.UlsShearResults.Serialize(writer);
            item.UlsInteractionDiagram.Serialize(writer);
        }

        /// <summary>
        /// Writes the count, then X and Y of each point; the reader turns each stored value into a
        /// length in metres.
        /// </summary>
        private static void Serialize(this List<Point2D> item, BinaryWriter writer)
        {
            writer.Write(item.Count);
            for (int i = 0; i < item.Count; i++)
            {
                writer.Write(item[i].X);
                writer.Write(item[i].Y);
            }
        }

        private static void Serialize(this IShearResultsUls item, BinaryWriter writer)
        {
            writer.Write(item.VRdc);
            writer.Write(item.VRdMax);
            writer.Write(item.VEd);
            writer.Write(item.IsValidShearEffort);
            writer.Write(item.AsTransMin);
            writer.Write(item.AsTransNeeded);
            writer.Write(item.AsTransAvailable);
            writer.Write(item.IsValidShearReinforcementArea);
            writer.Write(item.MobilizationRateOfShearStrength);
            writer.Write(item.IsValid);
        }

        /// <summary>
        /// Writes four segment lists, each count-prefixed, and each segment writes its own point
        /// count.
        /// </summary>
        private static void Serialize(this IInteractionDiagramUls item, BinaryWriter writer)
        {
            writer.Write(item.UlsPositiveInteractionDiagram.Count);
            for (int i = 0; i < item.UlsPositiveInteractionDiagram.Count; i++)
            {
                item.UlsPositiveInteractionDiagram[i].Serialize(writer);
            }

            writer.Write(item.UlsNegativeInteractionDiagram.Count);
            for (int i = 0; i < item.UlsNegativeInteractionDiagram.Count; i++)
            {
                item.UlsNegativeInteractionDiagram[i].Serialize(writer);
            }

            writer.Write(item.UlsPositiveDiagramInteractionOnlyConcrete.Count);
            for (int i = 0; i < item.UlsPositiveDiagramInteractionOnlyConcrete.Count; i++)
            {
                item.UlsPositiveDiagramInteractionOnlyConcrete[i].Serialize(writer);
            }

            writer.Write(item.UlsNegativeDiagramInteractionOnlyConcrete.Count);
            for (int i = 0; i < item.UlsNegativeDiagramInteractionOnlyConcrete.Count; i++)
            {
                item.UlsNegativeDiagramInteractionOnlyConcrete[i].Serialize(writer);
            }
        }

        /// <summary>
        /// IsThereSlsCrackSideResults is written and then decides whether the crack block follows;
        /// the interaction diagram depends only on the argument.
        /// </summary>
        private static void Serialize(this ICircularResultsSls item, BinaryWriter writer, bool getInteractionDiagram)
        {
            item.NeutralAxisExtremPoints.Serialize(writer);
            writer.Write(item.AllowableBending);
            writer.Write(item.MobilizationRateOfBendingStrength);
            writer.Write(item.TorsorPosition.Item1);
            writer.Write(item.TorsorPosition.Item2);
            writer.Write(item.EquivalentTorsor.Item1);
            writer.Write(item.EquivalentTorsor.Item2);
            writer.Write(item.IsValid);

            writer.Write(item.ConcreteStress);
            writer.Write(item.ConcreteStressPosition);
            writer.Write(item.LowerStress);
            writer.Write(item.LowerStressLevel);

            writer.Write(item.SteelStress);
            writer.Write(item.SteelHomogenizedStress);
            writer.Write(item.SteelHomogenizedAllowableStress);
            writer.Write(item.SteelAllowableStress);
            writer.Write(item.SteelStressPosition);

            writer.Write(item.IsThereSlsCrackSideResults);
            if (item.IsThereSlsCrackSideResults)
            {
                item.SlsCrackSideResults.Serialize(writer);
            }

            if (getInteractionDiagram)
            {
                item.SlsInteractionDiagram.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes four segments in the reader's fixed order, each as a count followed by its
        /// points.
        /// </summary>
        private static void Serialize(this IInteractionDiagramSls item, BinaryWriter writer)
        {
            item.SlsPositiveInteractionDiagram.Serialize(writer);
            item.SlsNegativeInteractionDiagram.Serialize(writer);
            item.SlsPositiveInteractionDiagramOnlyConcrete.Serialize(writer);
            item.SlsNegativeInteractionDiagramOnlyConcrete.Serialize(writer);
        }

        private static void Serialize(this IInteractionDiagramSegment item, BinaryWriter writer)
        {
            writer.Write(item.Points.Count);
            for (int i = 0; i < item.Points.Count; i++)
            {
                item.Points[i].Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the force before the torque.
        /// </summary>
        private static void Serialize(this IResistantResultantTorsor item, BinaryWriter writer)
        {
            writer.Write(item.N);
            writer.Write(item.M);
        }

        #endregion Serialize Module1CircularResults

        #region Serialize Module1CircularPreliminaryDesignResults

        /// <summary>
        /// Writes a count of pile results, then each result.
        /// </summary>
        public static void Serialize(this IModule1CircularPreliminaryDesignResults item, BinaryWriter writer)
        {
            writer.Write(item.PileAnalysisResultItems.Count);
            foreach (var itemResult in item.PileAnalysisResultItems)
            {
                itemResult.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the summary values, then eight count-prefixed lists in the order the reader fills
        /// them: four of applied torsors, then four of segments.
        /// </summary>
        private static void Serialize(this ICircularPreliminaryDesignPileAnalysisResults item, BinaryWriter writer)
        {
            writer.Write(item.PileName);
            writer.Write(item.IsThereASolution);
            writer.Write(item.MinimumDiameter);
            writer.Write(item.LongitudinalMinimumSteelSection);
            writer.Write(item.LongitudinalMinimumSteelRatio);
            writer.Write(item.TransversalSteelSection);


            writer.Write(item.UlsPersistentResultantTorsorItems.Count);
            foreach (var itemTorsor in item.UlsPersistentResultantTorsorItems)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.UlsAccidentalResultantTorsorItems.Count);
            foreach (var itemTorsor in item.UlsAccidentalResultantTorsorItems)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsFrequentResultantTorsorItems.Count);
            foreach (var itemTorsor in item.SlsFrequentResultantTorsorItems)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsQuasiPermanentResultantTorsorItems.Count);
            foreach (var itemTorsor in item.SlsQuasiPermanentResultantTorsorItems)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.UlsTransientInteractionDiagram.Count);
            foreach (var itemTorsor in item.UlsTransientInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.UlsAccidentalInteractionDiagram.Count);
            foreach (var itemTorsor in item.UlsAccidentalInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsFrequentInteractionDiagram.Count);
            foreach (var itemTorsor in item.SlsFrequentInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsQuasiPermanentInteractionDiagram.Count);
            foreach (var itemTorsor in item.SlsQuasiPermanentInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes Mx, My and N, then the mode, the ratio, the shears and the two flags.
        /// </summary>
        private static void Serialize(this IAppliedTorsor item, BinaryWriter writer)
        {
            writer.Write(item.Mx);
            writer.Write(item.My);
            writer.Write(item.N);

            writer.Write((int)item.FlexionMode);
            writer.Write(item.RatioMyOnMx);
            writer.Write(item.Vx);
            writer.Write(item.Vy);
            writer.Write(item.IsInversed);
            writer.Write(item.IsReverse);
        }

        #endregion

        #region Serialize Module1CircularInteractionDiagramResults

        /// <summary>
        /// Writes a count of diameter results, then each one.
        /// </summary>
        public static void Serialize(this IModule1CircularInteractionDiagramResults item, BinaryWriter writer)
        {
            writer.Write(item.DiameterAnalysisResultItems.Count);
            foreach (var itemresult in item.DiameterAnalysisResultItems)
            {
                itemresult.Serialize(writer);
            }
        }

        /// <summary>
        /// Writes the diameter, then a count of steel-ratio results.
        /// </summary>
        private static void Serialize(this ICircularPreliminaryDesignDiameterAnalysisResults item, BinaryWriter writer)
        {
            writer.Write(item.Diameter);
            writer.Write(item.SteelRatioAnalysisResults.Count);
            foreach (var itemresult in item.SteelRatioAnalysisResults)
            {
                itemresult.Serialize(writer);
            }
        }

        /// <summary>
        /// SteelRatio is written multiplied by 100, so 0.015 goes out as 1.5; four segment lists
        /// follow in situation order.
        /// </summary>
        private static void Serialize(this ICircularPreliminaryDesignSteelRatioAnalysisResults item, BinaryWriter writer)
        {
            writer.Write(item.SteelRatio * 100);

            writer.Write(item.UlsTransientInteractionDiagram.Count);
            foreach (var itemTorsor in item.UlsTransientInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.UlsAccidentalInteractionDiagram.Count);
            foreach (var itemTorsor in item.UlsAccidentalInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsFrequentInteractionDiagram.Count);
            foreach (var itemTorsor in item.SlsFrequentInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }

            writer.Write(item.SlsQuasiPermanentInteractionDiagram.Count);
            foreach (var itemTorsor in item.SlsQuasiPermanentInteractionDiagram)
            {
                itemTorsor.Serialize(writer);
            }
        }

        #endregion

        #endregion
    }
}
