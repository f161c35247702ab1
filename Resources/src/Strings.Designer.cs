namespace Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutScage {
            get {
                return ResourceManager.GetString("AboutScage", resourceCulture);
            }
        }
        
        public static string Accidental {
            get {
                return ResourceManager.GetString("Accidental", resourceCulture);
            }
        }
        
        public static string AccidentalCalculationResistanceULS {
            get {
                return ResourceManager.GetString("AccidentalCalculationResistanceULS", resourceCulture);
            }
        }
        
        public static string AceffDesc {
            get {
                return ResourceManager.GetString("AceffDesc", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddCrossTie {
            get {
                return ResourceManager.GetString("AddCrossTie", resourceCulture);
            }
        }
        
        public static string AddElementText {
            get {
                return ResourceManager.GetString("AddElementText", resourceCulture);
            }
        }
        
        public static string AddHoop {
            get {
                return ResourceManager.GetString("AddHoop", resourceCulture);
            }
        }
        
        public static string AddLongitudinalBar {
            get {
                return ResourceManager.GetString("AddLongitudinalBar", resourceCulture);
            }
        }
        
        public static string AddOverlappingHoop {
            get {
                return ResourceManager.GetString("AddOverlappingHoop", resourceCulture);
            }
        }
        
        public static string AddStirrup {
            get {
                return ResourceManager.GetString("AddStirrup", resourceCulture);
            }
        }
        
        public static string AddTransversalZone {
            get {
                return ResourceManager.GetString("AddTransversalZone", resourceCulture);
            }
        }
        
        public static string AdvancedOptions {
            get {
                return ResourceManager.GetString("AdvancedOptions", resourceCulture);
            }
        }
        
        public static string Allowable {
            get {
                return ResourceManager.GetString("Allowable", resourceCulture);
            }
        }
        
        public static string AllowableMoment {
            get {
                return ResourceManager.GetString("AllowableMoment", resourceCulture);
            }
        }
        
        public static string AllowableShear {
            get {
                return ResourceManager.GetString("AllowableShear", resourceCulture);
            }
        }
        
        public static string AllowableSteelStressSLS {
            get {
                return ResourceManager.GetString("AllowableSteelStressSLS", resourceCulture);
            }
        }
        
        public static string Alpha {
            get {
                return ResourceManager.GetString("Alpha", resourceCulture);
            }
        }
        
        public static string alphacc_description {
            get {
                return ResourceManager.GetString("alphacc_description", resourceCulture);
            }
        }
        
        public static string alphact_description {
            get {
                return ResourceManager.GetString("alphact_description", resourceCulture);
            }
        }
        
        public static string Alphae_description {
            get {
                return ResourceManager.GetString("Alphae_description", resourceCulture);
            }
        }
        
        public static string AlphaEDesc {
            get {
                return ResourceManager.GetString("AlphaEDesc", resourceCulture);
            }
        }
        
        public static string Amount {
            get {
                return ResourceManager.GetString("Amount", resourceCulture);
            }
        }
        
        public static string AnErrorOccured {
            get {
                return ResourceManager.GetString("AnErrorOccured", resourceCulture);
            }
        }
        
        public static string AsAvailable {
            get {
                return ResourceManager.GetString("AsAvailable", resourceCulture);
            }
        }
        
        public static string AsCompressed {
            get {
                return ResourceManager.GetString("AsCompressed", resourceCulture);
            }
        }
        
        public static string AskSave {
            get {
                return ResourceManager.GetString("AskSave", resourceCulture);
            }
        }
        
        public static string AsLong {
            get {
                return ResourceManager.GetString("AsLong", resourceCulture);
            }
        }
        
        public static string AsLongBottom {
            get {
                return ResourceManager.GetString("AsLongBottom", resourceCulture);
            }
        }
        
        public static string AsLongInError {
            get {
                return ResourceManager.GetString("AsLongInError", resourceCulture);
            }
        }
        
        public static string AsLongTop {
            get {
                return ResourceManager.GetString("AsLongTop", resourceCulture);
            }
        }
        
        public static string AsMin {
            get {
                return ResourceManager.GetString("AsMin", resourceCulture);
            }
        }
        
        public static string AsTensionedDesc {
            get {
                return ResourceManager.GetString("AsTensionedDesc", resourceCulture);
            }
        }
        
        public static string AsTrans {
            get {
                return ResourceManager.GetString("AsTrans", resourceCulture);
            }
        }
        
        public static string AsTransAvailableDesc {
            get {
                return ResourceManager.GetString("AsTransAvailableDesc", resourceCulture);
            }
        }
        
        public static string AsTransInError {
            get {
                return ResourceManager.GetString("AsTransInError", resourceCulture);
            }
        }
        
        public static string AsTransMinDesc {
            get {
                return ResourceManager.GetString("AsTransMinDesc", resourceCulture);
            }
        }
        
        public static string AsTransNeededDesc {
            get {
                return ResourceManager.GetString("AsTransNeededDesc", resourceCulture);
            }
        }
        
        public static string Available {
            get {
                return ResourceManager.GetString("Available", resourceCulture);
            }
        }
        
        public static string AvailableSection {
            get {
                return ResourceManager.GetString("AvailableSection", resourceCulture);
            }
        }
        
        public static string AvailableSectionsGraphs {
            get {
                return ResourceManager.GetString("AvailableSectionsGraphs", resourceCulture);
            }
        }
        
        public static string AvailableSteelGraphTitle {
            get {
                return ResourceManager.GetString("AvailableSteelGraphTitle", resourceCulture);
            }
        }
        
        public static string AverageCompression {
            get {
                return ResourceManager.GetString("AverageCompression", resourceCulture);
            }
        }
        
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        public static string BarAndFoldingNotCompatible {
            get {
                return ResourceManager.GetString("BarAndFoldingNotCompatible", resourceCulture);
            }
        }
        
        public static string BarCount {
            get {
                return ResourceManager.GetString("BarCount", resourceCulture);
            }
        }
        
        public static string barCount_description {
            get {
                return ResourceManager.GetString("barCount_description", resourceCulture);
            }
        }
        
        public static string BarLength {
            get {
                return ResourceManager.GetString("BarLength", resourceCulture);
            }
        }
        
        public static string BarPositionInError {
            get {
                return ResourceManager.GetString("BarPositionInError", resourceCulture);
            }
        }
        
        public static string Bars {
            get {
                return ResourceManager.GetString("Bars", resourceCulture);
            }
        }
        
        public static string Bars_Maj {
            get {
                return ResourceManager.GetString("Bars_Maj", resourceCulture);
            }
        }
        
        public static string BarType {
            get {
                return ResourceManager.GetString("BarType", resourceCulture);
            }
        }
        
        public static string BehavioralLaw {
            get {
                return ResourceManager.GetString("BehavioralLaw", resourceCulture);
            }
        }
        
        public static string BehaviorLaw {
            get {
                return ResourceManager.GetString("BehaviorLaw", resourceCulture);
            }
        }
        
        public static string Bending {
            get {
                return ResourceManager.GetString("Bending", resourceCulture);
            }
        }
        
        public static string BendingCheck {
            get {
                return ResourceManager.GetString("BendingCheck", resourceCulture);
            }
        }
        
        public static string BendingMode {
            get {
                return ResourceManager.GetString("BendingMode", resourceCulture);
            }
        }
        
        public static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }
        
        public static string BottomElementLevel {
            get {
                return ResourceManager.GetString("BottomElementLevel", resourceCulture);
            }
        }
        
        public static string BottomLevel {
            get {
                return ResourceManager.GetString("BottomLevel", resourceCulture);
            }
        }
        
        public static string BP {
            get {
                return ResourceManager.GetString("BP", resourceCulture);
            }
        }
        
        public static string BP_description {
            get {
                return ResourceManager.GetString("BP_description", resourceCulture);
            }
        }
        
        public static string Branch {
            get {
                return ResourceManager.GetString("Branch", resourceCulture);
            }
        }
        
        public static string Branch_description {
            get {
                return ResourceManager.GetString("Branch_description", resourceCulture);
            }
        }
        
        public static string bw_description {
            get {
                return ResourceManager.GetString("bw_description", resourceCulture);
            }
        }
        
        public static string BwDesc {
            get {
                return ResourceManager.GetString("BwDesc", resourceCulture);
            }
        }
        
        public static string Cage {
            get {
                return ResourceManager.GetString("Cage", resourceCulture);
            }
        }
        
        public static string Cage_ {
            get {
                return ResourceManager.GetString("Cage_", resourceCulture);
            }
        }
        
        public static string CageComposition {
            get {
                return ResourceManager.GetString("CageComposition", resourceCulture);
            }
        }
        
        public static string CageElements {
            get {
                return ResourceManager.GetString("CageElements", resourceCulture);
            }
        }
        
        public static string CageProperties {
            get {
                return ResourceManager.GetString("CageProperties", resourceCulture);
            }
        }
        
        public static string Calcul {
            get {
                return ResourceManager.GetString("Calcul", resourceCulture);
            }
        }
        
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        public static string CalculateAutomatically {
            get {
                return ResourceManager.GetString("CalculateAutomatically", resourceCulture);
            }
        }
        
        public static string CalculationModel {
            get {
                return ResourceManager.GetString("CalculationModel", resourceCulture);
            }
        }
        
        public static string CalculationParameters {
            get {
                return ResourceManager.GetString("CalculationParameters", resourceCulture);
            }
        }
        
        public static string CalculationResistanceULS {
            get {
                return ResourceManager.GetString("CalculationResistanceULS", resourceCulture);
            }
        }
        
        public static string CalculationSection {
            get {
                return ResourceManager.GetString("CalculationSection", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CannotDefineStepToImportFoxtaVariant {
            get {
                return ResourceManager.GetString("CannotDefineStepToImportFoxtaVariant", resourceCulture);
            }
        }
        
        public static string Case {
            get {
                return ResourceManager.GetString("Case", resourceCulture);
            }
        }
        
        public static string CaseClassificationDescription {
            get {
                return ResourceManager.GetString("CaseClassificationDescription", resourceCulture);
            }
        }
        
        public static string CaseClassificationTitle {
            get {
                return ResourceManager.GetString("CaseClassificationTitle", resourceCulture);
            }
        }
        
        public static string Cases {
            get {
                return ResourceManager.GetString("Cases", resourceCulture);
            }
        }
        
        public static string CasesTitle {
            get {
                return ResourceManager.GetString("CasesTitle", resourceCulture);
            }
        }
        
        public static string CDesc {
            get {
                return ResourceManager.GetString("CDesc", resourceCulture);
            }
        }
        
        public static string CenterGraph {
            get {
                return ResourceManager.GetString("CenterGraph", resourceCulture);
            }
        }
        
        public static string ChangeBendingMomentSignConvention {
            get {
                return ResourceManager.GetString("ChangeBendingMomentSignConvention", resourceCulture);
            }
        }
        
        public static string Characteristic {
            get {
                return ResourceManager.GetString("Characteristic", resourceCulture);
            }
        }
        
        public static string CharacteristicDiagram {
            get {
                return ResourceManager.GetString("CharacteristicDiagram", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckCageWidth {
            get {
                return ResourceManager.GetString("CheckCageWidth", resourceCulture);
            }
        }
        
        public static string CheckPileSpacing {
            get {
                return ResourceManager.GetString("CheckPileSpacing", resourceCulture);
            }
        }
        
        public static string ChooseAnImage {
            get {
                return ResourceManager.GetString("ChooseAnImage", resourceCulture);
            }
        }
        
        public static string ChooseIconForPrint {
            get {
                return ResourceManager.GetString("ChooseIconForPrint", resourceCulture);
            }
        }
        
        public static string ChoosePersonnalizedLevel {
            get {
                return ResourceManager.GetString("ChoosePersonnalizedLevel", resourceCulture);
            }
        }
        
        public static string ChooseWall {
            get {
                return ResourceManager.GetString("ChooseWall", resourceCulture);
            }
        }
        
        public static string Chosen {
            get {
                return ResourceManager.GetString("Chosen", resourceCulture);
            }
        }
        
        public static string Circular {
            get {
                return ResourceManager.GetString("Circular", resourceCulture);
            }
        }
        
        public static string CircularConcreteSection {
            get {
                return ResourceManager.GetString("CircularConcreteSection", resourceCulture);
            }
        }
        
        public static string CircularElevation {
            get {
                return ResourceManager.GetString("CircularElevation", resourceCulture);
            }
        }
        
        public static string CircularSection {
            get {
                return ResourceManager.GetString("CircularSection", resourceCulture);
            }
        }
        
        public static string Class {
            get {
                return ResourceManager.GetString("Class", resourceCulture);
            }
        }
        
        public static string Class_description {
            get {
                return ResourceManager.GetString("Class_description", resourceCulture);
            }
        }
        
        public static string ClickOnGraphToSeeDetailedResults {
            get {
                return ResourceManager.GetString("ClickOnGraphToSeeDetailedResults", resourceCulture);
            }
        }
        
        public static string Clone {
            get {
                return ResourceManager.GetString("Clone", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CMax {
            get {
                return ResourceManager.GetString("CMax", resourceCulture);
            }
        }
        
        public static string Cmax_description {
            get {
                return ResourceManager.GetString("Cmax_description", resourceCulture);
            }
        }
        
        public static string CMoy {
            get {
                return ResourceManager.GetString("CMoy", resourceCulture);
            }
        }
        
        public static string Combination {
            get {
                return ResourceManager.GetString("Combination", resourceCulture);
            }
        }
        
        public static string CompoundBending {
            get {
                return ResourceManager.GetString("CompoundBending", resourceCulture);
            }
        }
        
        public static string Compressed {
            get {
                return ResourceManager.GetString("Compressed", resourceCulture);
            }
        }
        
        public static string CompressedArea {
            get {
                return ResourceManager.GetString("CompressedArea", resourceCulture);
            }
        }
        
        public static string Compression {
            get {
                return ResourceManager.GetString("Compression", resourceCulture);
            }
        }
        
        public static string CompressionLimited {
            get {
                return ResourceManager.GetString("CompressionLimited", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string ConcreteAndSteel {
            get {
                return ResourceManager.GetString("ConcreteAndSteel", resourceCulture);
            }
        }
        
        public static string ConcreteAndSteelDescription {
            get {
                return ResourceManager.GetString("ConcreteAndSteelDescription", resourceCulture);
            }
        }
        
        public static string ConcreteClass {
            get {
                return ResourceManager.GetString("ConcreteClass", resourceCulture);
            }
        }
        
        public static string ConcreteColumnD_description {
            get {
                return ResourceManager.GetString("ConcreteColumnD_description", resourceCulture);
            }
        }
        
        public static string ConcreteColumnX_description {
            get {
                return ResourceManager.GetString("ConcreteColumnX_description", resourceCulture);
            }
        }
        
        public static string ConcreteColumnY_description {
            get {
                return ResourceManager.GetString("ConcreteColumnY_description", resourceCulture);
            }
        }
        
        public static string ConcreteDetails {
            get {
                return ResourceManager.GetString("ConcreteDetails", resourceCulture);
            }
        }
        
        public static string ConcreteNfpWarning {
            get {
                return ResourceManager.GetString("ConcreteNfpWarning", resourceCulture);
            }
        }
        
        public static string ConcreteStress {
            get {
                return ResourceManager.GetString("ConcreteStress", resourceCulture);
            }
        }
        
        public static string ConcreteStressCheckChartTitle {
            get {
                return ResourceManager.GetString("ConcreteStressCheckChartTitle", resourceCulture);
            }
        }
        
        public static string ConcretingColumn {
            get {
                return ResourceManager.GetString("ConcretingColumn", resourceCulture);
            }
        }
        
        public static string ConcretingColumns {
            get {
                return ResourceManager.GetString("ConcretingColumns", resourceCulture);
            }
        }
        
        public static string ConstructionnalMesures {
            get {
                return ResourceManager.GetString("ConstructionnalMesures", resourceCulture);
            }
        }
        
        public static string ConstructionnalMesuresDescription {
            get {
                return ResourceManager.GetString("ConstructionnalMesuresDescription", resourceCulture);
            }
        }
        
        public static string ConstructionnalMesuresTitle {
            get {
                return ResourceManager.GetString("ConstructionnalMesuresTitle", resourceCulture);
            }
        }
        
        public static string ConstructiveMeasures {
            get {
                return ResourceManager.GetString("ConstructiveMeasures", resourceCulture);
            }
        }
        
        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CopyDrawing {
            get {
                return ResourceManager.GetString("CopyDrawing", resourceCulture);
            }
        }
        
        public static string CopyrightProgram {
            get {
                return ResourceManager.GetString("CopyrightProgram", resourceCulture);
            }
        }
        
        public static string CopyValuesToClipBoard {
            get {
                return ResourceManager.GetString("CopyValuesToClipBoard", resourceCulture);
            }
        }
        
        public static string CotgTheta_description {
            get {
                return ResourceManager.GetString("CotgTheta_description", resourceCulture);
            }
        }
        
        public static string CrackOpening {
            get {
                return ResourceManager.GetString("CrackOpening", resourceCulture);
            }
        }
        
        public static string CrackOpeningChartTitle {
            get {
                return ResourceManager.GetString("CrackOpeningChartTitle", resourceCulture);
            }
        }
        
        public static string CrossSectionDetails {
            get {
                return ResourceManager.GetString("CrossSectionDetails", resourceCulture);
            }
        }
        
        public static string CrossTie {
            get {
                return ResourceManager.GetString("CrossTie", resourceCulture);
            }
        }
        
        public static string CrossTieAdditionalLengthTooShort {
            get {
                return ResourceManager.GetString("CrossTieAdditionalLengthTooShort", resourceCulture);
            }
        }
        
        public static string CrossTieLengthTooLong {
            get {
                return ResourceManager.GetString("CrossTieLengthTooLong", resourceCulture);
            }
        }
        
        public static string CrossTieMandrelTooShort {
            get {
                return ResourceManager.GetString("CrossTieMandrelTooShort", resourceCulture);
            }
        }
        
        public static string CrossTiePositionInvalid {
            get {
                return ResourceManager.GetString("CrossTiePositionInvalid", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentCase {
            get {
                return ResourceManager.GetString("CurrentCase", resourceCulture);
            }
        }
        
        public static string d_edge {
            get {
                return ResourceManager.GetString("d_edge", resourceCulture);
            }
        }
        
        public static string DefineSteelCage {
            get {
                return ResourceManager.GetString("DefineSteelCage", resourceCulture);
            }
        }
        
        public static string DefineYourProject {
            get {
                return ResourceManager.GetString("DefineYourProject", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DepositDate {
            get {
                return ResourceManager.GetString("DepositDate", resourceCulture);
            }
        }
        
        public static string DepositNumber {
            get {
                return ResourceManager.GetString("DepositNumber", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DesignTitle {
            get {
                return ResourceManager.GetString("DesignTitle", resourceCulture);
            }
        }
        
        public static string DevBySolnerex {
            get {
                return ResourceManager.GetString("DevBySolnerex", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string diameter_description {
            get {
                return ResourceManager.GetString("diameter_description", resourceCulture);
            }
        }
        
        public static string DiaphragmWall {
            get {
                return ResourceManager.GetString("DiaphragmWall", resourceCulture);
            }
        }
        
        public static string DiaphragmWallDescription {
            get {
                return ResourceManager.GetString("DiaphragmWallDescription", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string DirectionX {
            get {
                return ResourceManager.GetString("DirectionX", resourceCulture);
            }
        }
        
        public static string DirectionY {
            get {
                return ResourceManager.GetString("DirectionY", resourceCulture);
            }
        }
        
        public static string DirectionZ {
            get {
                return ResourceManager.GetString("DirectionZ", resourceCulture);
            }
        }
        
        public static string DLeft_description {
            get {
                return ResourceManager.GetString("DLeft_description", resourceCulture);
            }
        }
        
        public static string DMOY {
            get {
                return ResourceManager.GetString("DMOY", resourceCulture);
            }
        }
        
        public static string DoYouReallyWantToImportCage {
            get {
                return ResourceManager.GetString("DoYouReallyWantToImportCage", resourceCulture);
            }
        }
        
        public static string DRight_description {
            get {
                return ResourceManager.GetString("DRight_description", resourceCulture);
            }
        }
        
        public static string Duplicate {
            get {
                return ResourceManager.GetString("Duplicate", resourceCulture);
            }
        }
        
        public static string Edge {
            get {
                return ResourceManager.GetString("Edge", resourceCulture);
            }
        }
        
        public static string ElaFcd_description {
            get {
                return ResourceManager.GetString("ElaFcd_description", resourceCulture);
            }
        }
        
        public static string ElaFctd_description {
            get {
                return ResourceManager.GetString("ElaFctd_description", resourceCulture);
            }
        }
        
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        public static string ElementHasWrongData {
            get {
                return ResourceManager.GetString("ElementHasWrongData", resourceCulture);
            }
        }
        
        public static string ElementsListing {
            get {
                return ResourceManager.GetString("ElementsListing", resourceCulture);
            }
        }
        
        public static string ElementsToPrint {
            get {
                return ResourceManager.GetString("ElementsToPrint", resourceCulture);
            }
        }
        
        public static string ElementZbottom {
            get {
                return ResourceManager.GetString("ElementZbottom", resourceCulture);
            }
        }
        
        public static string ElementZtop {
            get {
                return ResourceManager.GetString("ElementZtop", resourceCulture);
            }
        }
        
        public static string ElevationView {
            get {
                return ResourceManager.GetString("ElevationView", resourceCulture);
            }
        }
        
        public static string EluFcd_description {
            get {
                return ResourceManager.GetString("EluFcd_description", resourceCulture);
            }
        }
        
        public static string EluFctd_description {
            get {
                return ResourceManager.GetString("EluFctd_description", resourceCulture);
            }
        }
        
        public static string EnableCrackOpening {
            get {
                return ResourceManager.GetString("EnableCrackOpening", resourceCulture);
            }
        }
        
        public static string EnsureMeanCompressionOfTheConcrete {
            get {
                return ResourceManager.GetString("EnsureMeanCompressionOfTheConcrete", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_BiaxialFlexion {
            get {
                return ResourceManager.GetString("EnumBendingMode_BiaxialFlexion", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_CombinedBiaxialFlexion {
            get {
                return ResourceManager.GetString("EnumBendingMode_CombinedBiaxialFlexion", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_Compound {
            get {
                return ResourceManager.GetString("EnumBendingMode_Compound", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_CompoundFlexionX {
            get {
                return ResourceManager.GetString("EnumBendingMode_CompoundFlexionX", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_CompoundFlexionY {
            get {
                return ResourceManager.GetString("EnumBendingMode_CompoundFlexionY", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_Simple {
            get {
                return ResourceManager.GetString("EnumBendingMode_Simple", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_SimpleFlexionX {
            get {
                return ResourceManager.GetString("EnumBendingMode_SimpleFlexionX", resourceCulture);
            }
        }
        
        public static string EnumBendingMode_SimpleFlexionY {
            get {
                return ResourceManager.GetString("EnumBendingMode_SimpleFlexionY", resourceCulture);
            }
        }
        
        public static string EnumGraph_Axial {
            get {
                return ResourceManager.GetString("EnumGraph_Axial", resourceCulture);
            }
        }
        
        public static string EnumGraph_Bending {
            get {
                return ResourceManager.GetString("EnumGraph_Bending", resourceCulture);
            }
        }
        
        public static string EnumGraph_BendingX {
            get {
                return ResourceManager.GetString("EnumGraph_BendingX", resourceCulture);
            }
        }
        
        public static string EnumGraph_BendingY {
            get {
                return ResourceManager.GetString("EnumGraph_BendingY", resourceCulture);
            }
        }
        
        public static string EnumGraph_Longitudinal {
            get {
                return ResourceManager.GetString("EnumGraph_Longitudinal", resourceCulture);
            }
        }
        
        public static string EnumGraph_MCombined {
            get {
                return ResourceManager.GetString("EnumGraph_MCombined", resourceCulture);
            }
        }
        
        public static string EnumGraph_Shear {
            get {
                return ResourceManager.GetString("EnumGraph_Shear", resourceCulture);
            }
        }
        
        public static string EnumGraph_ShearX {
            get {
                return ResourceManager.GetString("EnumGraph_ShearX", resourceCulture);
            }
        }
        
        public static string EnumGraph_ShearY {
            get {
                return ResourceManager.GetString("EnumGraph_ShearY", resourceCulture);
            }
        }
        
        public static string EnumGraph_TauFlexuralMobilised {
            get {
                return ResourceManager.GetString("EnumGraph_TauFlexuralMobilised", resourceCulture);
            }
        }
        
        public static string EnumGraph_TauShearMobilised {
            get {
                return ResourceManager.GetString("EnumGraph_TauShearMobilised", resourceCulture);
            }
        }
        
        public static string EnumGraph_Transversal {
            get {
                return ResourceManager.GetString("EnumGraph_Transversal", resourceCulture);
            }
        }
        
        public static string EnumGraph_VCombined {
            get {
                return ResourceManager.GetString("EnumGraph_VCombined", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Cmg {
            get {
                return ResourceManager.GetString("EnumLandmark_Cmg", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Ngf {
            get {
                return ResourceManager.GetString("EnumLandmark_Ngf", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Ngm {
            get {
                return ResourceManager.GetString("EnumLandmark_Ngm", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Nvp {
            get {
                return ResourceManager.GetString("EnumLandmark_Nvp", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Personnalized {
            get {
                return ResourceManager.GetString("EnumLandmark_Personnalized", resourceCulture);
            }
        }
        
        public static string EnumLandmark_Ref {
            get {
                return ResourceManager.GetString("EnumLandmark_Ref", resourceCulture);
            }
        }
        
        public static string EnumPhaseSourceType_Excel {
            get {
                return ResourceManager.GetString("EnumPhaseSourceType_Excel", resourceCulture);
            }
        }
        
        public static string EnumPhaseSourceType_FoXta {
            get {
                return ResourceManager.GetString("EnumPhaseSourceType_FoXta", resourceCulture);
            }
        }
        
        public static string EnumPhaseSourceType_Krea {
            get {
                return ResourceManager.GetString("EnumPhaseSourceType_Krea", resourceCulture);
            }
        }
        
        public static string EnumSectionZone_CurrentElement {
            get {
                return ResourceManager.GetString("EnumSectionZone_CurrentElement", resourceCulture);
            }
        }
        
        public static string EnumSectionZone_CurrentLongitudinalBar {
            get {
                return ResourceManager.GetString("EnumSectionZone_CurrentLongitudinalBar", resourceCulture);
            }
        }
        
        public static string EnumSectionZone_CurrentTransversalZone {
            get {
                return ResourceManager.GetString("EnumSectionZone_CurrentTransversalZone", resourceCulture);
            }
        }
        
        public static string EnumSectionZone_PersonnalizedLevel {
            get {
                return ResourceManager.GetString("EnumSectionZone_PersonnalizedLevel", resourceCulture);
            }
        }
        
        public static string EnumSide_Left {
            get {
                return ResourceManager.GetString("EnumSide_Left", resourceCulture);
            }
        }
        
        public static string EnumSide_Right {
            get {
                return ResourceManager.GetString("EnumSide_Right", resourceCulture);
            }
        }
        
        public static string EnumSlsSituation_Frequent {
            get {
                return ResourceManager.GetString("EnumSlsSituation_Frequent", resourceCulture);
            }
        }
        
        public static string EnumSlsSituation_Permanent {
            get {
                return ResourceManager.GetString("EnumSlsSituation_Permanent", resourceCulture);
            }
        }
        
        public static string EnumSteelBranch_Horizontal {
            get {
                return ResourceManager.GetString("EnumSteelBranch_Horizontal", resourceCulture);
            }
        }
        
        public static string EnumSteelBranch_Inclined {
            get {
                return ResourceManager.GetString("EnumSteelBranch_Inclined", resourceCulture);
            }
        }
        
        public static string EnumSteelClass_A {
            get {
                return ResourceManager.GetString("EnumSteelClass_A", resourceCulture);
            }
        }
        
        public static string EnumSteelClass_B {
            get {
                return ResourceManager.GetString("EnumSteelClass_B", resourceCulture);
            }
        }
        
        public static string EnumSteelClass_C {
            get {
                return ResourceManager.GetString("EnumSteelClass_C", resourceCulture);
            }
        }
        
        public static string EnumUlsSituation_Accidental {
            get {
                return ResourceManager.GetString("EnumUlsSituation_Accidental", resourceCulture);
            }
        }
        
        public static string EnumUlsSituation_Transient {
            get {
                return ResourceManager.GetString("EnumUlsSituation_Transient", resourceCulture);
            }
        }
        
        public static string EnumUnitSystem_Imperial {
            get {
                return ResourceManager.GetString("EnumUnitSystem_Imperial", resourceCulture);
            }
        }
        
        public static string EnumUnitSystem_Metric {
            get {
                return ResourceManager.GetString("EnumUnitSystem_Metric", resourceCulture);
            }
        }
        
        public static string EnumWallChoice_Wall1 {
            get {
                return ResourceManager.GetString("EnumWallChoice_Wall1", resourceCulture);
            }
        }
        
        public static string EnumWallChoice_Wall2 {
            get {
                return ResourceManager.GetString("EnumWallChoice_Wall2", resourceCulture);
            }
        }
        
        public static string EnumWorkWidth_Cage {
            get {
                return ResourceManager.GetString("EnumWorkWidth_Cage", resourceCulture);
            }
        }
        
        public static string EnumWorkWidth_UnitLength {
            get {
                return ResourceManager.GetString("EnumWorkWidth_UnitLength", resourceCulture);
            }
        }
        
        public static string Envelope {
            get {
                return ResourceManager.GetString("Envelope", resourceCulture);
            }
        }
        
        public static string EnvelopesGraph {
            get {
                return ResourceManager.GetString("EnvelopesGraph", resourceCulture);
            }
        }
        
        public static string EnvelopesList {
            get {
                return ResourceManager.GetString("EnvelopesList", resourceCulture);
            }
        }
        
        public static string EnvelopesTable {
            get {
                return ResourceManager.GetString("EnvelopesTable", resourceCulture);
            }
        }
        
        public static string EnvelopsTitle {
            get {
                return ResourceManager.GetString("EnvelopsTitle", resourceCulture);
            }
        }
        
        public static string EpsilonSmMinusEpsilonCmDesc {
            get {
                return ResourceManager.GetString("EpsilonSmMinusEpsilonCmDesc", resourceCulture);
            }
        }
        
        public static string EpsilonUd_description {
            get {
                return ResourceManager.GetString("EpsilonUd_description", resourceCulture);
            }
        }
        
        public static string EpsilonUdEpsilonUk_description {
            get {
                return ResourceManager.GetString("EpsilonUdEpsilonUk_description", resourceCulture);
            }
        }
        
        public static string EpsilonUk_description {
            get {
                return ResourceManager.GetString("EpsilonUk_description", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorResultNotFound {
            get {
                return ResourceManager.GetString("ErrorResultNotFound", resourceCulture);
            }
        }
        
        public static string Es_description {
            get {
                return ResourceManager.GetString("Es_description", resourceCulture);
            }
        }
        
        public static string EvaluationVersion {
            get {
                return ResourceManager.GetString("EvaluationVersion", resourceCulture);
            }
        }
        
        public static string Examples {
            get {
                return ResourceManager.GetString("Examples", resourceCulture);
            }
        }
        
        public static string ExcelFiles {
            get {
                return ResourceManager.GetString("ExcelFiles", resourceCulture);
            }
        }
        
        public static string ExcelFilesNotSynchro {
            get {
                return ResourceManager.GetString("ExcelFilesNotSynchro", resourceCulture);
            }
        }
        
        public static string ExcelManual {
            get {
                return ResourceManager.GetString("ExcelManual", resourceCulture);
            }
        }
        
        public static string ExcelRefLevelShouldBeProvided {
            get {
                return ResourceManager.GetString("ExcelRefLevelShouldBeProvided", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string ExportPNG {
            get {
                return ResourceManager.GetString("ExportPNG", resourceCulture);
            }
        }
        
        public static string Favorites {
            get {
                return ResourceManager.GetString("Favorites", resourceCulture);
            }
        }
        
        public static string FavoritesCases {
            get {
                return ResourceManager.GetString("FavoritesCases", resourceCulture);
            }
        }
        
        public static string Fck_description {
            get {
                return ResourceManager.GetString("Fck_description", resourceCulture);
            }
        }
        
        public static string Fckstar_description {
            get {
                return ResourceManager.GetString("Fckstar_description", resourceCulture);
            }
        }
        
        public static string FcteffDesc {
            get {
                return ResourceManager.GetString("FcteffDesc", resourceCulture);
            }
        }
        
        public static string Fctk005_description {
            get {
                return ResourceManager.GetString("Fctk005_description", resourceCulture);
            }
        }
        
        public static string Fctm_description {
            get {
                return ResourceManager.GetString("Fctm_description", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FillAutomaticallyLongitudinalBarDimensions {
            get {
                return ResourceManager.GetString("FillAutomaticallyLongitudinalBarDimensions", resourceCulture);
            }
        }
        
        public static string FindSolnerex {
            get {
                return ResourceManager.GetString("FindSolnerex", resourceCulture);
            }
        }
        
        public static string Flexural_ {
            get {
                return ResourceManager.GetString("Flexural_", resourceCulture);
            }
        }
        
        public static string FlexuralAnalysis {
            get {
                return ResourceManager.GetString("FlexuralAnalysis", resourceCulture);
            }
        }
        
        public static string FlexuralAndShearAnalysis {
            get {
                return ResourceManager.GetString("FlexuralAndShearAnalysis", resourceCulture);
            }
        }
        
        public static string FoxtaImportPartialFactorHelp {
            get {
                return ResourceManager.GetString("FoxtaImportPartialFactorHelp", resourceCulture);
            }
        }
        
        public static string FoxtaPhaseSourceCreationWizard {
            get {
                return ResourceManager.GetString("FoxtaPhaseSourceCreationWizard", resourceCulture);
            }
        }
        
        public static string FoxtaProject {
            get {
                return ResourceManager.GetString("FoxtaProject", resourceCulture);
            }
        }
        
        public static string FoxtaResultFileCannotBeFound {
            get {
                return ResourceManager.GetString("FoxtaResultFileCannotBeFound", resourceCulture);
            }
        }
        
        public static string Frequent {
            get {
                return ResourceManager.GetString("Frequent", resourceCulture);
            }
        }
        
        public static string FromExcel {
            get {
                return ResourceManager.GetString("FromExcel", resourceCulture);
            }
        }
        
        public static string FullyCompressed {
            get {
                return ResourceManager.GetString("FullyCompressed", resourceCulture);
            }
        }
        
        public static string FullyCompressedOnBottom {
            get {
                return ResourceManager.GetString("FullyCompressedOnBottom", resourceCulture);
            }
        }
        
        public static string FullyCompressedOnTop {
            get {
                return ResourceManager.GetString("FullyCompressedOnTop", resourceCulture);
            }
        }
        
        public static string FullyOnTension {
            get {
                return ResourceManager.GetString("FullyOnTension", resourceCulture);
            }
        }
        
        public static string Fyk_description {
            get {
                return ResourceManager.GetString("Fyk_description", resourceCulture);
            }
        }
        
        public static string GammaC {
            get {
                return ResourceManager.GetString("GammaC", resourceCulture);
            }
        }
        
        public static string GammaC_description {
            get {
                return ResourceManager.GetString("GammaC_description", resourceCulture);
            }
        }
        
        public static string GammaS {
            get {
                return ResourceManager.GetString("GammaS", resourceCulture);
            }
        }
        
        public static string GammaS_description {
            get {
                return ResourceManager.GetString("GammaS_description", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneralData {
            get {
                return ResourceManager.GetString("GeneralData", resourceCulture);
            }
        }
        
        public static string Generality {
            get {
                return ResourceManager.GetString("Generality", resourceCulture);
            }
        }
        
        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        public static string GeometricalParameters {
            get {
                return ResourceManager.GetString("GeometricalParameters", resourceCulture);
            }
        }
        
        public static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        public static string GlobalCheck {
            get {
                return ResourceManager.GetString("GlobalCheck", resourceCulture);
            }
        }
        
        public static string Graph {
            get {
                return ResourceManager.GetString("Graph", resourceCulture);
            }
        }
        
        public static string GreaterOrEqualToZeroErrorMessage {
            get {
                return ResourceManager.GetString("GreaterOrEqualToZeroErrorMessage", resourceCulture);
            }
        }
        
        public static string GreaterToZeroErrorMessage {
            get {
                return ResourceManager.GetString("GreaterToZeroErrorMessage", resourceCulture);
            }
        }
        
        public static string Groupie {
            get {
                return ResourceManager.GetString("Groupie", resourceCulture);
            }
        }
        
        public static string GroupsCount {
            get {
                return ResourceManager.GetString("GroupsCount", resourceCulture);
            }
        }
        
        public static string h_description {
            get {
                return ResourceManager.GetString("h_description", resourceCulture);
            }
        }
        
        public static string HceffDesc {
            get {
                return ResourceManager.GetString("HceffDesc", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string height_description {
            get {
                return ResourceManager.GetString("height_description", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string Hoop {
            get {
                return ResourceManager.GetString("Hoop", resourceCulture);
            }
        }
        
        public static string HostedOnMachine {
            get {
                return ResourceManager.GetString("HostedOnMachine", resourceCulture);
            }
        }
        
        public static string HowToDefineSteelCage {
            get {
                return ResourceManager.GetString("HowToDefineSteelCage", resourceCulture);
            }
        }
        
        public static string HowToFillExcelFile {
            get {
                return ResourceManager.GetString("HowToFillExcelFile", resourceCulture);
            }
        }
        
        public static string HowUseScage {
            get {
                return ResourceManager.GetString("HowUseScage", resourceCulture);
            }
        }
        
        public static string HowUseScageDescription {
            get {
                return ResourceManager.GetString("HowUseScageDescription", resourceCulture);
            }
        }
        
        public static string ImportCageFromCase {
            get {
                return ResourceManager.GetString("ImportCageFromCase", resourceCulture);
            }
        }
        
        public static string ImportInternalEfforts {
            get {
                return ResourceManager.GetString("ImportInternalEfforts", resourceCulture);
            }
        }
        
        public static string ImportPhasesAndResults {
            get {
                return ResourceManager.GetString("ImportPhasesAndResults", resourceCulture);
            }
        }
        
        public static string ImportWizard {
            get {
                return ResourceManager.GetString("ImportWizard", resourceCulture);
            }
        }
        
        public static string InclinationOfBendingAxis {
            get {
                return ResourceManager.GetString("InclinationOfBendingAxis", resourceCulture);
            }
        }
        
        public static string Informations {
            get {
                return ResourceManager.GetString("Informations", resourceCulture);
            }
        }
        
        public static string InitialOffsetAngle {
            get {
                return ResourceManager.GetString("InitialOffsetAngle", resourceCulture);
            }
        }
        
        public static string InteractionDiagram {
            get {
                return ResourceManager.GetString("InteractionDiagram", resourceCulture);
            }
        }
        
        public static string IntermediateResults {
            get {
                return ResourceManager.GetString("IntermediateResults", resourceCulture);
            }
        }
        
        public static string InternalEffort {
            get {
                return ResourceManager.GetString("InternalEffort", resourceCulture);
            }
        }
        
        public static string InternalEffortFile {
            get {
                return ResourceManager.GetString("InternalEffortFile", resourceCulture);
            }
        }
        
        public static string IsGreaterThanZeroErrorMessage {
            get {
                return ResourceManager.GetString("IsGreaterThanZeroErrorMessage", resourceCulture);
            }
        }
        
        public static string IsNeededErrorMessage {
            get {
                return ResourceManager.GetString("IsNeededErrorMessage", resourceCulture);
            }
        }
        
        public static string k1_description {
            get {
                return ResourceManager.GetString("k1_description", resourceCulture);
            }
        }
        
        public static string K1Desc {
            get {
                return ResourceManager.GetString("K1Desc", resourceCulture);
            }
        }
        
        public static string k2_description {
            get {
                return ResourceManager.GetString("k2_description", resourceCulture);
            }
        }
        
        public static string K2Desc {
            get {
                return ResourceManager.GetString("K2Desc", resourceCulture);
            }
        }
        
        public static string k3_description {
            get {
                return ResourceManager.GetString("k3_description", resourceCulture);
            }
        }
        
        public static string K3Desc {
            get {
                return ResourceManager.GetString("K3Desc", resourceCulture);
            }
        }
        
        public static string K4Desc {
            get {
                return ResourceManager.GetString("K4Desc", resourceCulture);
            }
        }
        
        public static string KeyId {
            get {
                return ResourceManager.GetString("KeyId", resourceCulture);
            }
        }
        
        public static string KeyLicenceInformation {
            get {
                return ResourceManager.GetString("KeyLicenceInformation", resourceCulture);
            }
        }
        
        public static string KeysLicencesInformation {
            get {
                return ResourceManager.GetString("KeysLicencesInformation", resourceCulture);
            }
        }
        
        public static string kf_description {
            get {
                return ResourceManager.GetString("kf_description", resourceCulture);
            }
        }
        
        public static string KtDesc {
            get {
                return ResourceManager.GetString("KtDesc", resourceCulture);
            }
        }
        
        public static string Landmark {
            get {
                return ResourceManager.GetString("Landmark", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftLegendOfGraph {
            get {
                return ResourceManager.GetString("LeftLegendOfGraph", resourceCulture);
            }
        }
        
        public static string LeftPosition {
            get {
                return ResourceManager.GetString("LeftPosition", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        public static string Levels {
            get {
                return ResourceManager.GetString("Levels", resourceCulture);
            }
        }
        
        public static string LicenceErrorMessage {
            get {
                return ResourceManager.GetString("LicenceErrorMessage", resourceCulture);
            }
        }
        
        public static string LicenceInformation {
            get {
                return ResourceManager.GetString("LicenceInformation", resourceCulture);
            }
        }
        
        public static string LicenceKeysMailContent {
            get {
                return ResourceManager.GetString("LicenceKeysMailContent", resourceCulture);
            }
        }
        
        public static string LicenceKeysMailHeader {
            get {
                return ResourceManager.GetString("LicenceKeysMailHeader", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsEla {
            get {
                return ResourceManager.GetString("LimitingConstrainsEla", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsElaStandard {
            get {
                return ResourceManager.GetString("LimitingConstrainsElaStandard", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsSls {
            get {
                return ResourceManager.GetString("LimitingConstrainsSls", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsSlsStandard {
            get {
                return ResourceManager.GetString("LimitingConstrainsSlsStandard", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsUls {
            get {
                return ResourceManager.GetString("LimitingConstrainsUls", resourceCulture);
            }
        }
        
        public static string LimitingConstrainsUlsStandard {
            get {
                return ResourceManager.GetString("LimitingConstrainsUlsStandard", resourceCulture);
            }
        }
        
        public static string LimSls {
            get {
                return ResourceManager.GetString("LimSls", resourceCulture);
            }
        }
        
        public static string LinearMass {
            get {
                return ResourceManager.GetString("LinearMass", resourceCulture);
            }
        }
        
        public static string LoadCase {
            get {
                return ResourceManager.GetString("LoadCase", resourceCulture);
            }
        }
        
        public static string Loads {
            get {
                return ResourceManager.GetString("Loads", resourceCulture);
            }
        }
        
        public static string LoadsTitle {
            get {
                return ResourceManager.GetString("LoadsTitle", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        public static string Long {
            get {
                return ResourceManager.GetString("Long", resourceCulture);
            }
        }
        
        public static string LongitudinalAndTransverseDesign {
            get {
                return ResourceManager.GetString("LongitudinalAndTransverseDesign", resourceCulture);
            }
        }
        
        public static string LongitudinalBarConflict {
            get {
                return ResourceManager.GetString("LongitudinalBarConflict", resourceCulture);
            }
        }
        
        public static string LongitudinalBars {
            get {
                return ResourceManager.GetString("LongitudinalBars", resourceCulture);
            }
        }
        
        public static string LongitudinalBarWizard {
            get {
                return ResourceManager.GetString("LongitudinalBarWizard", resourceCulture);
            }
        }
        
        public static string LongitudinalBarWizardIntro {
            get {
                return ResourceManager.GetString("LongitudinalBarWizardIntro", resourceCulture);
            }
        }
        
        public static string LongitudinalMassPercentage {
            get {
                return ResourceManager.GetString("LongitudinalMassPercentage", resourceCulture);
            }
        }
        
        public static string LongitudinalReinforcement {
            get {
                return ResourceManager.GetString("LongitudinalReinforcement", resourceCulture);
            }
        }
        
        public static string LongitudinalSteelSection {
            get {
                return ResourceManager.GetString("LongitudinalSteelSection", resourceCulture);
            }
        }
        
        public static string LongitunalBarCreationWizard {
            get {
                return ResourceManager.GetString("LongitunalBarCreationWizard", resourceCulture);
            }
        }
        
        public static string MainMenuCage {
            get {
                return ResourceManager.GetString("MainMenuCage", resourceCulture);
            }
        }
        
        public static string MainMenuCageChecks {
            get {
                return ResourceManager.GetString("MainMenuCageChecks", resourceCulture);
            }
        }
        
        public static string MainMenuCageListing {
            get {
                return ResourceManager.GetString("MainMenuCageListing", resourceCulture);
            }
        }
        
        public static string MainMenuCageUlsChecks {
            get {
                return ResourceManager.GetString("MainMenuCageUlsChecks", resourceCulture);
            }
        }
        
        public static string MainMenuCalcCases {
            get {
                return ResourceManager.GetString("MainMenuCalcCases", resourceCulture);
            }
        }
        
        public static string MainMenuCalculator {
            get {
                return ResourceManager.GetString("MainMenuCalculator", resourceCulture);
            }
        }
        
        public static string MainMenuCases {
            get {
                return ResourceManager.GetString("MainMenuCases", resourceCulture);
            }
        }
        
        public static string MainMenuCrossSections {
            get {
                return ResourceManager.GetString("MainMenuCrossSections", resourceCulture);
            }
        }
        
        public static string MainMenuGeometry {
            get {
                return ResourceManager.GetString("MainMenuGeometry", resourceCulture);
            }
        }
        
        public static string MainMenuMaterials {
            get {
                return ResourceManager.GetString("MainMenuMaterials", resourceCulture);
            }
        }
        
        public static string MainMenuNew {
            get {
                return ResourceManager.GetString("MainMenuNew", resourceCulture);
            }
        }
        
        public static string MainMenuOpen {
            get {
                return ResourceManager.GetString("MainMenuOpen", resourceCulture);
            }
        }
        
        public static string MainMenuParameters {
            get {
                return ResourceManager.GetString("MainMenuParameters", resourceCulture);
            }
        }
        
        public static string MainMenuPhasesEnvelopes {
            get {
                return ResourceManager.GetString("MainMenuPhasesEnvelopes", resourceCulture);
            }
        }
        
        public static string MainMenuPrint {
            get {
                return ResourceManager.GetString("MainMenuPrint", resourceCulture);
            }
        }
        
        public static string MainMenuProperties {
            get {
                return ResourceManager.GetString("MainMenuProperties", resourceCulture);
            }
        }
        
        public static string MainMenuResults {
            get {
                return ResourceManager.GetString("MainMenuResults", resourceCulture);
            }
        }
        
        public static string MainMenuSave {
            get {
                return ResourceManager.GetString("MainMenuSave", resourceCulture);
            }
        }
        
        public static string MainMenuSaveAs {
            get {
                return ResourceManager.GetString("MainMenuSaveAs", resourceCulture);
            }
        }
        
        public static string MainMenuSteelDesign {
            get {
                return ResourceManager.GetString("MainMenuSteelDesign", resourceCulture);
            }
        }
        
        public static string MainMenuSwitchLanguage {
            get {
                return ResourceManager.GetString("MainMenuSwitchLanguage", resourceCulture);
            }
        }
        
        public static string MainResults {
            get {
                return ResourceManager.GetString("MainResults", resourceCulture);
            }
        }
        
        public static string Mandrel {
            get {
                return ResourceManager.GetString("Mandrel", resourceCulture);
            }
        }
        
        public static string Mass {
            get {
                return ResourceManager.GetString("Mass", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string Materials {
            get {
                return ResourceManager.GetString("Materials", resourceCulture);
            }
        }
        
        public static string MaxCalculationStep {
            get {
                return ResourceManager.GetString("MaxCalculationStep", resourceCulture);
            }
        }
        
        public static string MaxCalculationStep_description {
            get {
                return ResourceManager.GetString("MaxCalculationStep_description", resourceCulture);
            }
        }
        
        public static string MaxElementLength {
            get {
                return ResourceManager.GetString("MaxElementLength", resourceCulture);
            }
        }
        
        public static string MaximalCompression {
            get {
                return ResourceManager.GetString("MaximalCompression", resourceCulture);
            }
        }
        
        public static string MaxLongitudinalBarLength {
            get {
                return ResourceManager.GetString("MaxLongitudinalBarLength", resourceCulture);
            }
        }
        
        public static string MinimalDistanceBetweenZone {
            get {
                return ResourceManager.GetString("MinimalDistanceBetweenZone", resourceCulture);
            }
        }
        
        public static string MinimalDistanceWithWall {
            get {
                return ResourceManager.GetString("MinimalDistanceWithWall", resourceCulture);
            }
        }
        
        public static string MobilizationRate {
            get {
                return ResourceManager.GetString("MobilizationRate", resourceCulture);
            }
        }
        
        public static string MobilizationRateOfBendingStrength {
            get {
                return ResourceManager.GetString("MobilizationRateOfBendingStrength", resourceCulture);
            }
        }
        
        public static string Mod2Graphs {
            get {
                return ResourceManager.GetString("Mod2Graphs", resourceCulture);
            }
        }
        
        public static string Mod2Sections {
            get {
                return ResourceManager.GetString("Mod2Sections", resourceCulture);
            }
        }
        
        public static string MomentAppliedToTheSection {
            get {
                return ResourceManager.GetString("MomentAppliedToTheSection", resourceCulture);
            }
        }
        
        public static string Moredetails {
            get {
                return ResourceManager.GetString("Moredetails", resourceCulture);
            }
        }
        
        public static string MUlsMSlsShouldHaveSameSignErrorMessage {
            get {
                return ResourceManager.GetString("MUlsMSlsShouldHaveSameSignErrorMessage", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NationalAnnex {
            get {
                return ResourceManager.GetString("NationalAnnex", resourceCulture);
            }
        }
        
        public static string NBR {
            get {
                return ResourceManager.GetString("NBR", resourceCulture);
            }
        }
        
        public static string NBR_description {
            get {
                return ResourceManager.GetString("NBR_description", resourceCulture);
            }
        }
        
        public static string Needed {
            get {
                return ResourceManager.GetString("Needed", resourceCulture);
            }
        }
        
        public static string NeededSteelGraphTitle {
            get {
                return ResourceManager.GetString("NeededSteelGraphTitle", resourceCulture);
            }
        }
        
        public static string NofoldingCompatible {
            get {
                return ResourceManager.GetString("NofoldingCompatible", resourceCulture);
            }
        }
        
        public static string NoLoadFound {
            get {
                return ResourceManager.GetString("NoLoadFound", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoRefLevelFound {
            get {
                return ResourceManager.GetString("NoRefLevelFound", resourceCulture);
            }
        }
        
        public static string NormalStressAppliedToTheSection {
            get {
                return ResourceManager.GetString("NormalStressAppliedToTheSection", resourceCulture);
            }
        }
        
        public static string NoScageLicence {
            get {
                return ResourceManager.GetString("NoScageLicence", resourceCulture);
            }
        }
        
        public static string NothingToImportFromFoxtaVariant {
            get {
                return ResourceManager.GetString("NothingToImportFromFoxtaVariant", resourceCulture);
            }
        }
        
        public static string NoULSResultsFound {
            get {
                return ResourceManager.GetString("NoULSResultsFound", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberOfBarEndsToBeChecked {
            get {
                return ResourceManager.GetString("NumberOfBarEndsToBeChecked", resourceCulture);
            }
        }
        
        public static string NumberOfBars {
            get {
                return ResourceManager.GetString("NumberOfBars", resourceCulture);
            }
        }
        
        public static string NumberOfBarsInLongitudinalGroup {
            get {
                return ResourceManager.GetString("NumberOfBarsInLongitudinalGroup", resourceCulture);
            }
        }
        
        public static string NumberOfBarsPerGroup {
            get {
                return ResourceManager.GetString("NumberOfBarsPerGroup", resourceCulture);
            }
        }
        
        public static string NumberOfCircles {
            get {
                return ResourceManager.GetString("NumberOfCircles", resourceCulture);
            }
        }
        
        public static string NumberOfLevels {
            get {
                return ResourceManager.GetString("NumberOfLevels", resourceCulture);
            }
        }
        
        public static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }
        
        public static string Offset_description {
            get {
                return ResourceManager.GetString("Offset_description", resourceCulture);
            }
        }
        
        public static string OffsetCalculation {
            get {
                return ResourceManager.GetString("OffsetCalculation", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string OneCageElementErrorMessage {
            get {
                return ResourceManager.GetString("OneCageElementErrorMessage", resourceCulture);
            }
        }
        
        public static string OneLongitudinalBarErrorMessage {
            get {
                return ResourceManager.GetString("OneLongitudinalBarErrorMessage", resourceCulture);
            }
        }
        
        public static string OneLongitudinalGroupEachSideErrorMessage {
            get {
                return ResourceManager.GetString("OneLongitudinalGroupEachSideErrorMessage", resourceCulture);
            }
        }
        
        public static string OneTransversalZoneErrorMessage {
            get {
                return ResourceManager.GetString("OneTransversalZoneErrorMessage", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenLicenceManagerSolnerex {
            get {
                return ResourceManager.GetString("OpenLicenceManagerSolnerex", resourceCulture);
            }
        }
        
        public static string OptionsText {
            get {
                return ResourceManager.GetString("OptionsText", resourceCulture);
            }
        }
        
        public static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        public static string OverlappingHoop {
            get {
                return ResourceManager.GetString("OverlappingHoop", resourceCulture);
            }
        }
        
        public static string PartialFactor {
            get {
                return ResourceManager.GetString("PartialFactor", resourceCulture);
            }
        }
        
        public static string PartialFactors {
            get {
                return ResourceManager.GetString("PartialFactors", resourceCulture);
            }
        }
        
        public static string PartialFactorsTitle {
            get {
                return ResourceManager.GetString("PartialFactorsTitle", resourceCulture);
            }
        }
        
        public static string PartiallyCompressed {
            get {
                return ResourceManager.GetString("PartiallyCompressed", resourceCulture);
            }
        }
        
        public static string PartiallyCompressedOnBottom {
            get {
                return ResourceManager.GetString("PartiallyCompressedOnBottom", resourceCulture);
            }
        }
        
        public static string PartiallyCompressedOnTop {
            get {
                return ResourceManager.GetString("PartiallyCompressedOnTop", resourceCulture);
            }
        }
        
        public static string Permanent {
            get {
                return ResourceManager.GetString("Permanent", resourceCulture);
            }
        }
        
        public static string PersonnalizedLandmark {
            get {
                return ResourceManager.GetString("PersonnalizedLandmark", resourceCulture);
            }
        }
        
        public static string PersonnalizedLevel {
            get {
                return ResourceManager.GetString("PersonnalizedLevel", resourceCulture);
            }
        }
        
        public static string PhaseDesignSteelGraph {
            get {
                return ResourceManager.GetString("PhaseDesignSteelGraph", resourceCulture);
            }
        }
        
        public static string PhaseDesignSteelTable {
            get {
                return ResourceManager.GetString("PhaseDesignSteelTable", resourceCulture);
            }
        }
        
        public static string PhasesEnvelopes {
            get {
                return ResourceManager.GetString("PhasesEnvelopes", resourceCulture);
            }
        }
        
        public static string PhiEqDesc {
            get {
                return ResourceManager.GetString("PhiEqDesc", resourceCulture);
            }
        }
        
        public static string PiecoefAndOrTaspie {
            get {
                return ResourceManager.GetString("PiecoefAndOrTaspie", resourceCulture);
            }
        }
        
        public static string Pile {
            get {
                return ResourceManager.GetString("Pile", resourceCulture);
            }
        }
        
        public static string PileSpacing {
            get {
                return ResourceManager.GetString("PileSpacing", resourceCulture);
            }
        }
        
        public static string Pivot {
            get {
                return ResourceManager.GetString("Pivot", resourceCulture);
            }
        }
        
        public static string PleaseSelectTableLineToSeeResultDetails {
            get {
                return ResourceManager.GetString("PleaseSelectTableLineToSeeResultDetails", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PositionRelativeToTheEdgeOfSection {
            get {
                return ResourceManager.GetString("PositionRelativeToTheEdgeOfSection", resourceCulture);
            }
        }
        
        public static string PracticesToBeFollowed {
            get {
                return ResourceManager.GetString("PracticesToBeFollowed", resourceCulture);
            }
        }
        
        public static string PrintDisabledOnEvaluation {
            get {
                return ResourceManager.GetString("PrintDisabledOnEvaluation", resourceCulture);
            }
        }
        
        public static string PrintNotAvailableInTrialMode {
            get {
                return ResourceManager.GetString("PrintNotAvailableInTrialMode", resourceCulture);
            }
        }
        
        public static string ProblemReadingExcelFilePhase {
            get {
                return ResourceManager.GetString("ProblemReadingExcelFilePhase", resourceCulture);
            }
        }
        
        public static string ProblemReadingFoxtaFile {
            get {
                return ResourceManager.GetString("ProblemReadingFoxtaFile", resourceCulture);
            }
        }
        
        public static string ProblemReadingKreaFilePhase {
            get {
                return ResourceManager.GetString("ProblemReadingKreaFilePhase", resourceCulture);
            }
        }
        
        public static string ProblemReadingPiecoefVariant {
            get {
                return ResourceManager.GetString("ProblemReadingPiecoefVariant", resourceCulture);
            }
        }
        
        public static string ProblemReadingTaspieVariant {
            get {
                return ResourceManager.GetString("ProblemReadingTaspieVariant", resourceCulture);
            }
        }
        
        public static string ProgramSource {
            get {
                return ResourceManager.GetString("ProgramSource", resourceCulture);
            }
        }
        
        public static string ProgramSource_KRea {
            get {
                return ResourceManager.GetString("ProgramSource_KRea", resourceCulture);
            }
        }
        
        public static string ProgramSource_Rido {
            get {
                return ResourceManager.GetString("ProgramSource_Rido", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectHistory {
            get {
                return ResourceManager.GetString("ProjectHistory", resourceCulture);
            }
        }
        
        public static string ProjectName {
            get {
                return ResourceManager.GetString("ProjectName", resourceCulture);
            }
        }
        
        public static string r {
            get {
                return ResourceManager.GetString("r", resourceCulture);
            }
        }
        
        public static string Recents {
            get {
                return ResourceManager.GetString("Recents", resourceCulture);
            }
        }
        
        public static string Rectangular {
            get {
                return ResourceManager.GetString("Rectangular", resourceCulture);
            }
        }
        
        public static string Rectd {
            get {
                return ResourceManager.GetString("Rectd", resourceCulture);
            }
        }
        
        public static string Rectdprime {
            get {
                return ResourceManager.GetString("Rectdprime", resourceCulture);
            }
        }
        
        public static string ReferenceDocument {
            get {
                return ResourceManager.GetString("ReferenceDocument", resourceCulture);
            }
        }
        
        public static string ReferenceLevel_ {
            get {
                return ResourceManager.GetString("ReferenceLevel_", resourceCulture);
            }
        }
        
        public static string RefLevel {
            get {
                return ResourceManager.GetString("RefLevel", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string Region {
            get {
                return ResourceManager.GetString("Region", resourceCulture);
            }
        }
        
        public static string ReinforcedConcreteDefinition {
            get {
                return ResourceManager.GetString("ReinforcedConcreteDefinition", resourceCulture);
            }
        }
        
        public static string ReinforcementNoNeeded {
            get {
                return ResourceManager.GetString("ReinforcementNoNeeded", resourceCulture);
            }
        }
        
        public static string Reinforcements {
            get {
                return ResourceManager.GetString("Reinforcements", resourceCulture);
            }
        }
        
        public static string ReloadResults {
            get {
                return ResourceManager.GetString("ReloadResults", resourceCulture);
            }
        }
        
        public static string Required {
            get {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }
        
        public static string ResetZoom {
            get {
                return ResourceManager.GetString("ResetZoom", resourceCulture);
            }
        }
        
        public static string ResistantMomentOfTheSection {
            get {
                return ResourceManager.GetString("ResistantMomentOfTheSection", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string RetainedLongitudinalSection {
            get {
                return ResourceManager.GetString("RetainedLongitudinalSection", resourceCulture);
            }
        }
        
        public static string RetainedSteelSection {
            get {
                return ResourceManager.GetString("RetainedSteelSection", resourceCulture);
            }
        }
        
        public static string RetainedTransversalSection {
            get {
                return ResourceManager.GetString("RetainedTransversalSection", resourceCulture);
            }
        }
        
        public static string RetainingWallTitle {
            get {
                return ResourceManager.GetString("RetainingWallTitle", resourceCulture);
            }
        }
        
        public static string RhoPeffDesc {
            get {
                return ResourceManager.GetString("RhoPeffDesc", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightLegendOfGraph {
            get {
                return ResourceManager.GetString("RightLegendOfGraph", resourceCulture);
            }
        }
        
        public static string Ring {
            get {
                return ResourceManager.GetString("Ring", resourceCulture);
            }
        }
        
        public static string RSLS {
            get {
                return ResourceManager.GetString("RSLS", resourceCulture);
            }
        }
        
        public static string RULS {
            get {
                return ResourceManager.GetString("RULS", resourceCulture);
            }
        }
        
        public static string SaveAsPngCommandText {
            get {
                return ResourceManager.GetString("SaveAsPngCommandText", resourceCulture);
            }
        }
        
        public static string SaveZoomedZoneAsPngCommandText {
            get {
                return ResourceManager.GetString("SaveZoomedZoneAsPngCommandText", resourceCulture);
            }
        }
        
        public static string SBottomRequired {
            get {
                return ResourceManager.GetString("SBottomRequired", resourceCulture);
            }
        }
        
        public static string ScageDescription {
            get {
                return ResourceManager.GetString("ScageDescription", resourceCulture);
            }
        }
        
        public static string ScageFiles {
            get {
                return ResourceManager.GetString("ScageFiles", resourceCulture);
            }
        }
        
        public static string ScageShortDescription {
            get {
                return ResourceManager.GetString("ScageShortDescription", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SectionAnalysisDescription {
            get {
                return ResourceManager.GetString("SectionAnalysisDescription", resourceCulture);
            }
        }
        
        public static string SectionAnalysisTitle {
            get {
                return ResourceManager.GetString("SectionAnalysisTitle", resourceCulture);
            }
        }
        
        public static string SectionGeometry {
            get {
                return ResourceManager.GetString("SectionGeometry", resourceCulture);
            }
        }
        
        public static string SectionGeometrySlsStressesDistribution {
            get {
                return ResourceManager.GetString("SectionGeometrySlsStressesDistribution", resourceCulture);
            }
        }
        
        public static string SectionToDraw {
            get {
                return ResourceManager.GetString("SectionToDraw", resourceCulture);
            }
        }
        
        public static string SelectLevelAndPhaseToShowInteractionDiagram {
            get {
                return ResourceManager.GetString("SelectLevelAndPhaseToShowInteractionDiagram", resourceCulture);
            }
        }
        
        public static string SelectLicenceKey {
            get {
                return ResourceManager.GetString("SelectLicenceKey", resourceCulture);
            }
        }
        
        public static string SendInformationByEmail {
            get {
                return ResourceManager.GetString("SendInformationByEmail", resourceCulture);
            }
        }
        
        public static string Shear {
            get {
                return ResourceManager.GetString("Shear", resourceCulture);
            }
        }
        
        public static string Shear_ {
            get {
                return ResourceManager.GetString("Shear_", resourceCulture);
            }
        }
        
        public static string ShearAnalysis {
            get {
                return ResourceManager.GetString("ShearAnalysis", resourceCulture);
            }
        }
        
        public static string ShearCheck {
            get {
                return ResourceManager.GetString("ShearCheck", resourceCulture);
            }
        }
        
        public static string ShearDescription {
            get {
                return ResourceManager.GetString("ShearDescription", resourceCulture);
            }
        }
        
        public static string ShearTitle {
            get {
                return ResourceManager.GetString("ShearTitle", resourceCulture);
            }
        }
        
        public static string ShouldBeAboveErrorMessage {
            get {
                return ResourceManager.GetString("ShouldBeAboveErrorMessage", resourceCulture);
            }
        }
        
        public static string ShouldBeBelowErrorMessage {
            get {
                return ResourceManager.GetString("ShouldBeBelowErrorMessage", resourceCulture);
            }
        }
        
        public static string ShouldBeGreaterThan {
            get {
                return ResourceManager.GetString("ShouldBeGreaterThan", resourceCulture);
            }
        }
        
        public static string ShouldBeLesserErrorMessage {
            get {
                return ResourceManager.GetString("ShouldBeLesserErrorMessage", resourceCulture);
            }
        }
        
        public static string ShouldBeMoreErrorMessage {
            get {
                return ResourceManager.GetString("ShouldBeMoreErrorMessage", resourceCulture);
            }
        }
        
        public static string ShowInitialMoment {
            get {
                return ResourceManager.GetString("ShowInitialMoment", resourceCulture);
            }
        }
        
        public static string ShowLegend {
            get {
                return ResourceManager.GetString("ShowLegend", resourceCulture);
            }
        }
        
        public static string ShowPhasesGraph {
            get {
                return ResourceManager.GetString("ShowPhasesGraph", resourceCulture);
            }
        }
        
        public static string Side {
            get {
                return ResourceManager.GetString("Side", resourceCulture);
            }
        }
        
        public static string SigmaSDesc {
            get {
                return ResourceManager.GetString("SigmaSDesc", resourceCulture);
            }
        }
        
        public static string SigmaSls_description {
            get {
                return ResourceManager.GetString("SigmaSls_description", resourceCulture);
            }
        }
        
        public static string SimpleBending {
            get {
                return ResourceManager.GetString("SimpleBending", resourceCulture);
            }
        }
        
        public static string SimpleCompressed {
            get {
                return ResourceManager.GetString("SimpleCompressed", resourceCulture);
            }
        }
        
        public static string SimpleTension {
            get {
                return ResourceManager.GetString("SimpleTension", resourceCulture);
            }
        }
        
        public static string Situation {
            get {
                return ResourceManager.GetString("Situation", resourceCulture);
            }
        }
        
        public static string Sls {
            get {
                return ResourceManager.GetString("Sls", resourceCulture);
            }
        }
        
        public static string sls_design_simple_bending {
            get {
                return ResourceManager.GetString("sls_design_simple_bending", resourceCulture);
            }
        }
        
        public static string SlsAllowableBendingMoment {
            get {
                return ResourceManager.GetString("SlsAllowableBendingMoment", resourceCulture);
            }
        }
        
        public static string SlsAnalysis {
            get {
                return ResourceManager.GetString("SlsAnalysis", resourceCulture);
            }
        }
        
        public static string SlsAnalysisDescription {
            get {
                return ResourceManager.GetString("SlsAnalysisDescription", resourceCulture);
            }
        }
        
        public static string SLSAndULS {
            get {
                return ResourceManager.GetString("SLSAndULS", resourceCulture);
            }
        }
        
        public static string SLSDetails {
            get {
                return ResourceManager.GetString("SLSDetails", resourceCulture);
            }
        }
        
        public static string SlsInteractionDiagram {
            get {
                return ResourceManager.GetString("SlsInteractionDiagram", resourceCulture);
            }
        }
        
        public static string SlsInternalSolicitations {
            get {
                return ResourceManager.GetString("SlsInternalSolicitations", resourceCulture);
            }
        }
        
        public static string SLSLimit {
            get {
                return ResourceManager.GetString("SLSLimit", resourceCulture);
            }
        }
        
        public static string SlsLoads {
            get {
                return ResourceManager.GetString("SlsLoads", resourceCulture);
            }
        }
        
        public static string SlsMeanStressErrorMessage {
            get {
                return ResourceManager.GetString("SlsMeanStressErrorMessage", resourceCulture);
            }
        }
        
        public static string SlsResults {
            get {
                return ResourceManager.GetString("SlsResults", resourceCulture);
            }
        }
        
        public static string SlsSimpleBendingDescription {
            get {
                return ResourceManager.GetString("SlsSimpleBendingDescription", resourceCulture);
            }
        }
        
        public static string SlsSimpleBendingTitle {
            get {
                return ResourceManager.GetString("SlsSimpleBendingTitle", resourceCulture);
            }
        }
        
        public static string SlsSituation {
            get {
                return ResourceManager.GetString("SlsSituation", resourceCulture);
            }
        }
        
        public static string SlsSteelSections {
            get {
                return ResourceManager.GetString("SlsSteelSections", resourceCulture);
            }
        }
        
        public static string SlsStress {
            get {
                return ResourceManager.GetString("SlsStress", resourceCulture);
            }
        }
        
        public static string SlsStressDiagram {
            get {
                return ResourceManager.GetString("SlsStressDiagram", resourceCulture);
            }
        }
        
        public static string Smaxlim_description {
            get {
                return ResourceManager.GetString("Smaxlim_description", resourceCulture);
            }
        }
        
        public static string Smoylim_description {
            get {
                return ResourceManager.GetString("Smoylim_description", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string SourceFileTitle {
            get {
                return ResourceManager.GetString("SourceFileTitle", resourceCulture);
            }
        }
        
        public static string Spacing {
            get {
                return ResourceManager.GetString("Spacing", resourceCulture);
            }
        }
        
        public static string SrMaxDesc {
            get {
                return ResourceManager.GetString("SrMaxDesc", resourceCulture);
            }
        }
        
        public static string StandardAnnexEnum_Belgian {
            get {
                return ResourceManager.GetString("StandardAnnexEnum_Belgian", resourceCulture);
            }
        }
        
        public static string StandardAnnexEnum_French {
            get {
                return ResourceManager.GetString("StandardAnnexEnum_French", resourceCulture);
            }
        }
        
        public static string StandardCode {
            get {
                return ResourceManager.GetString("StandardCode", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        public static string SteelCage {
            get {
                return ResourceManager.GetString("SteelCage", resourceCulture);
            }
        }
        
        public static string SteelClassDescription {
            get {
                return ResourceManager.GetString("SteelClassDescription", resourceCulture);
            }
        }
        
        public static string SteelConcreteRatio {
            get {
                return ResourceManager.GetString("SteelConcreteRatio", resourceCulture);
            }
        }
        
        public static string SteelDefinition {
            get {
                return ResourceManager.GetString("SteelDefinition", resourceCulture);
            }
        }
        
        public static string SteelPosition {
            get {
                return ResourceManager.GetString("SteelPosition", resourceCulture);
            }
        }
        
        public static string SteelSectionRatio {
            get {
                return ResourceManager.GetString("SteelSectionRatio", resourceCulture);
            }
        }
        
        public static string SteelSections {
            get {
                return ResourceManager.GetString("SteelSections", resourceCulture);
            }
        }
        
        public static string SteelSectionToBeRespected {
            get {
                return ResourceManager.GetString("SteelSectionToBeRespected", resourceCulture);
            }
        }
        
        public static string SteelSectionToBeRespectedDescription {
            get {
                return ResourceManager.GetString("SteelSectionToBeRespectedDescription", resourceCulture);
            }
        }
        
        public static string SteelStress {
            get {
                return ResourceManager.GetString("SteelStress", resourceCulture);
            }
        }
        
        public static string SteelStressCheckChartTitle {
            get {
                return ResourceManager.GetString("SteelStressCheckChartTitle", resourceCulture);
            }
        }
        
        public static string Stirrup {
            get {
                return ResourceManager.GetString("Stirrup", resourceCulture);
            }
        }
        
        public static string StirrupAdditionalLengthTooShort {
            get {
                return ResourceManager.GetString("StirrupAdditionalLengthTooShort", resourceCulture);
            }
        }
        
        public static string StirrupLengthTooLong {
            get {
                return ResourceManager.GetString("StirrupLengthTooLong", resourceCulture);
            }
        }
        
        public static string StirrupMandrelTooShort {
            get {
                return ResourceManager.GetString("StirrupMandrelTooShort", resourceCulture);
            }
        }
        
        public static string StirrupPositionInvalid {
            get {
                return ResourceManager.GetString("StirrupPositionInvalid", resourceCulture);
            }
        }
        
        public static string STopRequired {
            get {
                return ResourceManager.GetString("STopRequired", resourceCulture);
            }
        }
        
        public static string Strains {
            get {
                return ResourceManager.GetString("Strains", resourceCulture);
            }
        }
        
        public static string Stress {
            get {
                return ResourceManager.GetString("Stress", resourceCulture);
            }
        }
        
        public static string StressDistribution {
            get {
                return ResourceManager.GetString("StressDistribution", resourceCulture);
            }
        }
        
        public static string StressLimit {
            get {
                return ResourceManager.GetString("StressLimit", resourceCulture);
            }
        }
        
        public static string SynthesisTitle {
            get {
                return ResourceManager.GetString("SynthesisTitle", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string Tensioned {
            get {
                return ResourceManager.GetString("Tensioned", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string TooMuchBarsAtPosition {
            get {
                return ResourceManager.GetString("TooMuchBarsAtPosition", resourceCulture);
            }
        }
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        public static string TopElementLevel {
            get {
                return ResourceManager.GetString("TopElementLevel", resourceCulture);
            }
        }
        
        public static string TopLevel {
            get {
                return ResourceManager.GetString("TopLevel", resourceCulture);
            }
        }
        
        public static string TopPosition {
            get {
                return ResourceManager.GetString("TopPosition", resourceCulture);
            }
        }
        
        public static string Torsors {
            get {
                return ResourceManager.GetString("Torsors", resourceCulture);
            }
        }
        
        public static string TOTAL {
            get {
                return ResourceManager.GetString("TOTAL", resourceCulture);
            }
        }
        
        public static string TotalLength {
            get {
                return ResourceManager.GetString("TotalLength", resourceCulture);
            }
        }
        
        public static string TotalMass {
            get {
                return ResourceManager.GetString("TotalMass", resourceCulture);
            }
        }
        
        public static string Traction {
            get {
                return ResourceManager.GetString("Traction", resourceCulture);
            }
        }
        
        public static string Transient {
            get {
                return ResourceManager.GetString("Transient", resourceCulture);
            }
        }
        
        public static string TransNeeded {
            get {
                return ResourceManager.GetString("TransNeeded", resourceCulture);
            }
        }
        
        public static string TransversalMassPercentage {
            get {
                return ResourceManager.GetString("TransversalMassPercentage", resourceCulture);
            }
        }
        
        public static string TransversalSteelSection {
            get {
                return ResourceManager.GetString("TransversalSteelSection", resourceCulture);
            }
        }
        
        public static string TransversalZones {
            get {
                return ResourceManager.GetString("TransversalZones", resourceCulture);
            }
        }
        
        public static string TransversalZonesHaveWrongData {
            get {
                return ResourceManager.GetString("TransversalZonesHaveWrongData", resourceCulture);
            }
        }
        
        public static string TransverseReinforcement {
            get {
                return ResourceManager.GetString("TransverseReinforcement", resourceCulture);
            }
        }
        
        public static string TransverseReinforcementDescription {
            get {
                return ResourceManager.GetString("TransverseReinforcementDescription", resourceCulture);
            }
        }
        
        public static string TransverseReinforcementTitle {
            get {
                return ResourceManager.GetString("TransverseReinforcementTitle", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string Uls {
            get {
                return ResourceManager.GetString("Uls", resourceCulture);
            }
        }
        
        public static string uls_design_simple_bending {
            get {
                return ResourceManager.GetString("uls_design_simple_bending", resourceCulture);
            }
        }
        
        public static string UlsAllowableBendingMoment {
            get {
                return ResourceManager.GetString("UlsAllowableBendingMoment", resourceCulture);
            }
        }
        
        public static string UlsAllowableShear {
            get {
                return ResourceManager.GetString("UlsAllowableShear", resourceCulture);
            }
        }
        
        public static string UlsAnalysis {
            get {
                return ResourceManager.GetString("UlsAnalysis", resourceCulture);
            }
        }
        
        public static string UlsAnalysisDescription {
            get {
                return ResourceManager.GetString("UlsAnalysisDescription", resourceCulture);
            }
        }
        
        public static string ULSDetails {
            get {
                return ResourceManager.GetString("ULSDetails", resourceCulture);
            }
        }
        
        public static string UlsInteractionDiagram {
            get {
                return ResourceManager.GetString("UlsInteractionDiagram", resourceCulture);
            }
        }
        
        public static string UlsInternalSolicitations {
            get {
                return ResourceManager.GetString("UlsInternalSolicitations", resourceCulture);
            }
        }
        
        public static string UlsLoads {
            get {
                return ResourceManager.GetString("UlsLoads", resourceCulture);
            }
        }
        
        public static string UlsResults {
            get {
                return ResourceManager.GetString("UlsResults", resourceCulture);
            }
        }
        
        public static string UlsShear {
            get {
                return ResourceManager.GetString("UlsShear", resourceCulture);
            }
        }
        
        public static string UlsSimpleBendingDescription {
            get {
                return ResourceManager.GetString("UlsSimpleBendingDescription", resourceCulture);
            }
        }
        
        public static string UlsSimpleBendingTitle {
            get {
                return ResourceManager.GetString("UlsSimpleBendingTitle", resourceCulture);
            }
        }
        
        public static string UlsSituation {
            get {
                return ResourceManager.GetString("UlsSituation", resourceCulture);
            }
        }
        
        public static string UlsSteelSections {
            get {
                return ResourceManager.GetString("UlsSteelSections", resourceCulture);
            }
        }
        
        public static string UnassignedPhases {
            get {
                return ResourceManager.GetString("UnassignedPhases", resourceCulture);
            }
        }
        
        public static string UnexpectedErrorOccurred {
            get {
                return ResourceManager.GetString("UnexpectedErrorOccurred", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string UnitSytem {
            get {
                return ResourceManager.GetString("UnitSytem", resourceCulture);
            }
        }
        
        public static string UserManualTitle {
            get {
                return ResourceManager.GetString("UserManualTitle", resourceCulture);
            }
        }
        
        public static string ValuesToAdaptNFP94 {
            get {
                return ResourceManager.GetString("ValuesToAdaptNFP94", resourceCulture);
            }
        }
        
        public static string Variant {
            get {
                return ResourceManager.GetString("Variant", resourceCulture);
            }
        }
        
        public static string VedDesc {
            get {
                return ResourceManager.GetString("VedDesc", resourceCulture);
            }
        }
        
        public static string VerificationOfShearReinforcement {
            get {
                return ResourceManager.GetString("VerificationOfShearReinforcement", resourceCulture);
            }
        }
        
        public static string VerificationOfTheAllowableShearEffort {
            get {
                return ResourceManager.GetString("VerificationOfTheAllowableShearEffort", resourceCulture);
            }
        }
        
        public static string VerificationOfTheMaximumShearForce {
            get {
                return ResourceManager.GetString("VerificationOfTheMaximumShearForce", resourceCulture);
            }
        }
        
        public static string VerificationOfTheShearReinforcementArea {
            get {
                return ResourceManager.GetString("VerificationOfTheShearReinforcementArea", resourceCulture);
            }
        }
        
        public static string VisitFAQLicenses {
            get {
                return ResourceManager.GetString("VisitFAQLicenses", resourceCulture);
            }
        }
        
        public static string VRdcDesc {
            get {
                return ResourceManager.GetString("VRdcDesc", resourceCulture);
            }
        }
        
        public static string VRmaxDesc {
            get {
                return ResourceManager.GetString("VRmaxDesc", resourceCulture);
            }
        }
        
        public static string Wall {
            get {
                return ResourceManager.GetString("Wall", resourceCulture);
            }
        }
        
        public static string Wall1 {
            get {
                return ResourceManager.GetString("Wall1", resourceCulture);
            }
        }
        
        public static string Wall2 {
            get {
                return ResourceManager.GetString("Wall2", resourceCulture);
            }
        }
        
        public static string WarningMessageChangeOffset {
            get {
                return ResourceManager.GetString("WarningMessageChangeOffset", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WithCompressionDescription {
            get {
                return ResourceManager.GetString("WithCompressionDescription", resourceCulture);
            }
        }
        
        public static string WithCompressionTitle {
            get {
                return ResourceManager.GetString("WithCompressionTitle", resourceCulture);
            }
        }
        
        public static string WithoutCompressionDescription {
            get {
                return ResourceManager.GetString("WithoutCompressionDescription", resourceCulture);
            }
        }
        
        public static string WithoutCompressionTitle {
            get {
                return ResourceManager.GetString("WithoutCompressionTitle", resourceCulture);
            }
        }
        
        public static string WkDesc {
            get {
                return ResourceManager.GetString("WkDesc", resourceCulture);
            }
        }
        
        public static string WkMax_description {
            get {
                return ResourceManager.GetString("WkMax_description", resourceCulture);
            }
        }
        
        public static string WkMaxCoefficient {
            get {
                return ResourceManager.GetString("WkMaxCoefficient", resourceCulture);
            }
        }
        
        public static string WorkWidth {
            get {
                return ResourceManager.GetString("WorkWidth", resourceCulture);
            }
        }
        
        public static string Zbottom {
            get {
                return ResourceManager.GetString("Zbottom", resourceCulture);
            }
        }
        
        public static string zBottom_description {
            get {
                return ResourceManager.GetString("zBottom_description", resourceCulture);
            }
        }
        
        public static string ZoneNotCoveredErrorMessage {
            get {
                return ResourceManager.GetString("ZoneNotCoveredErrorMessage", resourceCulture);
            }
        }
        
        public static string Zones {
            get {
                return ResourceManager.GetString("Zones", resourceCulture);
            }
        }
        
        public static string ZoneTooCloseFromPreviousZone {
            get {
                return ResourceManager.GetString("ZoneTooCloseFromPreviousZone", resourceCulture);
            }
        }
        
        public static string ZSup_description {
            get {
                return ResourceManager.GetString("ZSup_description", resourceCulture);
            }
        }
        
        public static string Ztop {
            get {
                return ResourceManager.GetString("Ztop", resourceCulture);
            }
        }
        
        public static string zTop_description {
            get {
                return ResourceManager.GetString("zTop_description", resourceCulture);
            }
        }
    }
}
