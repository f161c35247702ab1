/*
 * Holds the application options. The constructor first assigns every default, then looks for
 * scage.xml beside the executable and, if the file exists, runs the serializer proxy's
 * DeserializeFromFile on this instance with that path. Because the defaults are assigned first,
 * that call always runs against a fully initialized object, and a missing file leaves the defaults
 * in place. The display names of the supported languages are built lazily from a fixed list of
 * culture codes and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SydeNo.Logging;
using System.IO;
using Common;
using Providers.Files;
using ScageBusinessLibrary.Options;
using SydeNo.ModelUtils;

namespace Providers.Options
{
    public class ScageOptions : IOptionFile
    {
        private static List<string> _availableLanguages = null;
        public static List<string> AvailableLanguages
        {
            get
            {
                // The list is built on the first access and cached. It follows the order of
                // AvailableLanguageCode, so "en" maps to the first entry, whose native culture
                // name has its first character upper-cased.
                if (_availableLanguages == null)
                {
                    _availableLanguages = new List<string>();
                    AvailableLanguageCode.ForEach(x => _availableLanguages.Add(CultureInfo.GetCultureInfo(x).NativeName.FirstCharToUpper()));
                }
                return _availableLanguages;
            }
        }
        /// <summary>
        /// The getter above reads this static list, which is initialized with the type before any
        /// property access can run.
        /// </summary>
        public static readonly List<string> AvailableLanguageCode = new List<string>() { "en", "fr" };

        public string CustomerImagePath
        {
            set; get;
        }
        public int NumberOfBarsPerGroup
        {
            set; get;
        }
        public string FilePath { get; private set; } = "scage.xml";
        /// <summary>
        /// FilePath has only a private setter and no code here changes it, so this resolves to
        /// scage.xml under the application base directory.
        /// </summary>
        public string DestPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FilePath); } }
        public string Language { get; set; }
        public string SelectedKey { get; set; }

        public EnumUnitSystem UnitSystem
        {
            get; set;
        }

        public bool DisableModule2 { get; set; }

        public ILayout MaterialsLayout { get; set; }
        public ILayout CalculatorLayout { get; set; }
        public ILayout CrossSectionsLayout { get; set; }

        public bool CalculateAutomatically { get; set; }
        public bool ChangeBendingMomentSignConvention { get; set; }

        public bool FillAutomaticallyLongitudinalBarDimensions { get; set; }

        public EnumDiameterSteelBarRepresentation DiameterUsedForSteelBarRepresentation { get; set; }

        public ScageOptions()
        {
            CustomerImagePath = "";
            NumberOfBarsPerGroup = 3;
            CalculateAutomatically = false;
            ChangeBendingMomentSignConvention = false;
            DisableModule2 = false;
            SelectedKey = "";
            FillAutomaticallyLongitudinalBarDimensions = true;
            DiameterUsedForSteelBarRepresentation = EnumDiameterSteelBarRepresentation.NominalDiameter;
            MaterialsLayout = new Layout();
            CalculatorLayout = new Layout();
            CrossSectionsLayout = new Layout();
            // The logger is resolved through the global service locator, so the locator must be
            // configured before any options instance is created.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Looking for config file at {DestPath}");
            if (File.Exists(DestPath))
            {
                // Deserialization is attempted only when the file exists. When it does not, the
                // defaults above stay and the absence is only logged.
                this.GetSerializerProxy<IOptionFile>().DeserializeFromFile<ISerializerProxy<IOptionFile>, IOptionFile>(DestPath);
            }
            else
            {
                CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Cannot find config file");
            }
        }
    }
}
