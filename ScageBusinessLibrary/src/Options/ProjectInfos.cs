/*
 * Serializable project information whose constructor sets defaults, so a new instance can be used
 * right away. Strings start empty, crack opening and the initial moment are enabled, the source is
 * KRea, the landmark is Ngf and the units are metric.
 */
using System;
using System.Collections.Generic;
using SydeNo.ModelUtils;

namespace ScageBusinessLibrary.Options
{
    [Serializable]
    public class ProjectInfos : IProjectInfos
    {
        public ProjectInfos()
        {
            // ProjectFilePath is not set here, so it stays null until assigned, unlike the other
            // string properties.
            SourceFilesPath = new List<string>();
            Name = string.Empty;
            ShowInitialMoment = true;
            EnableCrackOpening = true;
            ProgramSource = ProgramSource.KRea;
            PersonnalizedLandmark = string.Empty;
            CalculationSection = string.Empty;
            LandMark = EnumLandmark.Ngf;
            UnitSystem = EnumUnitSystem.Metric;
            WkMaxCoefficient = 1000;
        }

        public string Name { get; set; }
        public string ProjectFilePath { get; set; }
        public string CalculationSection { get; set; }
        public bool EnableCrackOpening { get; set; }
        public ProgramSource ProgramSource { get; set; }
        /// <summary>
        /// The setter is private, so callers fill the list created in the constructor instead of
        /// replacing it.
        /// </summary>
        public List<string> SourceFilesPath { get; private set; }
        public EnumUnitSystem UnitSystem { get; set; }
        public EnumLandmark LandMark { get; set; }
        public bool ShowInitialMoment { get; set; }
        public string PersonnalizedLandmark { get; set; }
        public double WkMaxCoefficient { get; set; }
    }
}
