/*
 * Describes where phases come from, using an Excel, Krea or Foxta source type with separate file
 * fields for each. It also holds a Krea wall choice, a pile spacing, an Excel reference level, and
 * Foxta ULS and SLS configs. SlsSourceFile and UlsSourceFile read and write the field that belongs
 * to the current PhaseSourceType, so set the type before the file. CopyInto and GetCopy copy the
 * settings but not Number or PhasesRef.
 */
using CommonServiceLocator;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Phasage
{
    public class PhaseSource : IPhaseSource
    {
        public int Number { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, like the Excel file fields.
        /// </summary>
        public string KreaPhaseSourceFile { get; set; } = "";

        public Shared.EnumWallChoice KreaWallChoice { get; set; }

        /// <summary>
        /// Zero until set (UnitsNet refuses NaN).
        /// </summary>
        public Length PileSpacing { get; set; } = Length.FromMeters(0);

        public string ExcelUlsPhaseSourceFile { get; set; } = "";

        public string ExcelSlsPhaseSourceFile { get; set; } = "";

        /// <summary>
        /// Zero until the user provides one (UnitsNet refuses NaN).
        /// </summary>
        public Length ExcelRefLevel { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// Both Foxta configs are created up front, because SlsSourceFile, UlsSourceFile and
        /// CopyInto use them directly.
        /// </summary>
        public IUlsFoxtaPhaseSourceConfig FoxtaUlsConfig { get; set; } = new UlsFoxtaPhaseSourceConfig();
        public ISlsFoxtaPhaseSourceConfig FoxtaSlsConfig { get; set; } = new SlsFoxtaPhaseSourceConfig();

        public EnumPhaseSourceType PhaseSourceType { get; set; }

        /// <summary>
        /// For Krea the SLS file is the single Krea file field. Any type outside the three listed
        /// reads null and ignores writes.
        /// </summary>
        public string SlsSourceFile
        {
            get => PhaseSourceType switch
            {
                EnumPhaseSourceType.Excel => ExcelSlsPhaseSourceFile,
                EnumPhaseSourceType.Krea => KreaPhaseSourceFile,
                EnumPhaseSourceType.Foxta => FoxtaSlsConfig.PhaseSourceFile,
                _ => null,
            };
            set
            {
                switch (PhaseSourceType)
                {
                    case EnumPhaseSourceType.Excel:
                        ExcelSlsPhaseSourceFile = value;
                        break;
                    case EnumPhaseSourceType.Krea:
                        KreaPhaseSourceFile = value;
                        break;
                    case EnumPhaseSourceType.Foxta:
                        FoxtaSlsConfig.PhaseSourceFile = value;
                        break;
                }
            }
        }
        /// <summary>
        /// Krea has no ULS file here, so reading gives null and writing is ignored, the same as for
        /// unknown types.
        /// </summary>
        public string UlsSourceFile
        {
            get => PhaseSourceType switch
            {
                EnumPhaseSourceType.Excel => ExcelUlsPhaseSourceFile,
                EnumPhaseSourceType.Foxta => FoxtaUlsConfig.PhaseSourceFile,
                _ => null,
            };
            set
            {
                switch (PhaseSourceType)
                {
                    case EnumPhaseSourceType.Excel:
                        ExcelUlsPhaseSourceFile = value;
                        break;
                    case EnumPhaseSourceType.Foxta:
                        FoxtaUlsConfig.PhaseSourceFile = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Foxta values are copied into the target's existing config objects, which must already
        /// exist. The target's Number and PhasesRef are left unchanged.
        /// </summary>
        public void CopyInto(IPhaseSource toCopy)
        {
            toCopy.KreaPhaseSourceFile = KreaPhaseSourceFile;
            toCopy.KreaWallChoice = KreaWallChoice;
            toCopy.PileSpacing = PileSpacing;

            toCopy.ExcelUlsPhaseSourceFile = ExcelUlsPhaseSourceFile;
            toCopy.ExcelSlsPhaseSourceFile = ExcelSlsPhaseSourceFile;
            toCopy.ExcelRefLevel = ExcelRefLevel;
            toCopy.PhaseSourceType = PhaseSourceType;
            FoxtaUlsConfig.CopyInto(toCopy.FoxtaUlsConfig);
            FoxtaSlsConfig.CopyInto(toCopy.FoxtaSlsConfig);
        }
        public IPhaseSource GetCopy()
        {
            PhaseSource copy = new PhaseSource();
            CopyInto(copy);
            return copy;
        }

        /// <summary>
        /// Builds a file dialog filter of the form "description|pattern"; Excel accepts both .xls
        /// and .xlsx, and an unknown type gives an empty filter.
        /// </summary>
        public static string GetFilter(EnumPhaseSourceType source) => source switch
        {
            EnumPhaseSourceType.Excel => "(*.xls;*.xlsx)| *.xls;*.xlsx",
            EnumPhaseSourceType.Krea => "(*.k4p)|*.k4p",
            EnumPhaseSourceType.Foxta => "(*.f4p)|*.f4p",
            _ => "",
        };

        /// <summary>
        /// Not copied by CopyInto, so a copy from GetCopy starts with an empty list.
        /// </summary>
        public List<IPhase> PhasesRef { get; set; } = new List<IPhase>();
    }
}
