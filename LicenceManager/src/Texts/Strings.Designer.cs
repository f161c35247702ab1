namespace LicenceManager.Texts {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LicenceManager.Texts.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer.
        /// </summary>
        internal static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation.
        /// </summary>
        internal static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter SolnerexAdress.
        /// </summary>
        internal static string AddSolnerexAddress {
            get {
                return ResourceManager.GetString("AddSolnerexAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue.
        /// </summary>
        internal static string AnErrorOccured {
            get {
                return ResourceManager.GetString("AnErrorOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Concerne l&apos;activation de nouvelles licences, ou pour les utilisateurs ne disposant pas de débit correct pour télécharger et envoyer un fichier, ou pour les administrateurs-réseau qui ne peuvent accepter les envois de fichiers par mail..
        /// </summary>
        internal static string AutomaticActivationDescription {
            get {
                return ResourceManager.GetString("AutomaticActivationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation automatique.
        /// </summary>
        internal static string AutomaticLicenceActivation {
            get {
                return ResourceManager.GetString("AutomaticLicenceActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à échec de l&apos;activation automatique de licence. Utilisez plutot la procedure manuelle.
        /// </summary>
        internal static string AutomaticLicenceActivationFailed {
            get {
                return ResourceManager.GetString("AutomaticLicenceActivationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clés disponibles :.
        /// </summary>
        internal static string AvailableKeysOnThisComputer {
            get {
                return ResourceManager.GetString("AvailableKeysOnThisComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir.
        /// </summary>
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génération C2V.
        /// </summary>
        internal static string C2VGeneration {
            get {
                return ResourceManager.GetString("C2VGeneration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La génération du C2V a échoué..
        /// </summary>
        internal static string C2vGenerationFailed {
            get {
                return ResourceManager.GetString("C2vGenerationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune adresse comme 127.0.0.1:1947 n&apos;a pu être trouvée dans votre EmsUrl.json ...
        /// </summary>
        internal static string CannotFindSolnerexAdressInEmsUrl {
            get {
                return ResourceManager.GetString("CannotFindSolnerexAdressInEmsUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de mettre à jour EMS pour la SolnerexAddress : .
        /// </summary>
        internal static string CannotUpdateEMSForSolnerexAddress {
            get {
                return ResourceManager.GetString("CannotUpdateEMSForSolnerexAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifier.
        /// </summary>
        internal static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifier les mises à jour.
        /// </summary>
        internal static string CheckForUpdate {
            get {
                return ResourceManager.GetString("CheckForUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le port 1947 est nécessaire pour communiquer avec votre clé leggiero ou bien avec votre clé client centralisée...
        /// </summary>
        internal static string CheckPort1947 {
            get {
                return ResourceManager.GetString("CheckPort1947", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le port 8443 est nécessaire pour que l&apos;application communique avec les bases de données centralisées des licences... .
        /// </summary>
        internal static string CheckPort8443 {
            get {
                return ResourceManager.GetString("CheckPort8443", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifier le SolnerexAddress dans EMS.
        /// </summary>
        internal static string CheckSolnerexAddressInEMS {
            get {
                return ResourceManager.GetString("CheckSolnerexAddressInEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contactez votre administrateur réseau au moyen des informations qui suivent :.
        /// </summary>
        internal static string ContactNetworkAdministrator {
            get {
                return ResourceManager.GetString("ContactNetworkAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacter Solnerex.
        /// </summary>
        internal static string ContactSupport {
            get {
                return ResourceManager.GetString("ContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Client.
        /// </summary>
        internal static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostic.
        /// </summary>
        internal static string Diagnostic {
            get {
                return ResourceManager.GetString("Diagnostic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Des mises à jour sont disponibles pour votre licence : &lt;LF/&gt;Voulez-vous mettre a jour votre clé maintenant ?.
        /// </summary>
        internal static string DoYouWantToUpdateLicence {
            get {
                return ResourceManager.GetString("DoYouWantToUpdateLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrez votre clé produit.
        /// </summary>
        internal static string EnterProductKey {
            get {
                return ResourceManager.GetString("EnterProductKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer votre licence au format v2c.
        /// </summary>
        internal static string EnterV2C {
            get {
                return ResourceManager.GetString("EnterV2C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour des clés ne peut se terminer.
        ///Veuillez sauvegarder votre C2V et l&apos;envoyer au support pour permettre la génération d&apos;un V2C qui mettra à jour votre clé..
        /// </summary>
        internal static string ErrorApplyUpdateSendOrSaveC2V {
            get {
                return ResourceManager.GetString("ErrorApplyUpdateSendOrSaveC2V", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue : .
        /// </summary>
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de la récupération des informations de mises à jour envoyées..
        /// </summary>
        internal static string ErrorOccuredDuringUpdateInformationRevoery {
            get {
                return ResourceManager.GetString("ErrorOccuredDuringUpdateInformationRevoery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le {0} n&apos;a pas été correctement validé....
        /// </summary>
        internal static string ErrorV2CMail {
            get {
                return ResourceManager.GetString("ErrorV2CMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de validation de v2c.
        /// </summary>
        internal static string ErrorV2CObject {
            get {
                return ResourceManager.GetString("ErrorV2CObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date d&apos;expiration.
        /// </summary>
        internal static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Caractéristiques.
        /// </summary>
        internal static string Features {
            get {
                return ResourceManager.GetString("Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer le C2V.
        /// </summary>
        internal static string GenerateC2V {
            get {
                return ResourceManager.GetString("GenerateC2V", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Id.
        /// </summary>
        internal static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La LDK peut communiquer sur l&apos;adresse {0}.
        /// </summary>
        internal static string LDKAvailableAtAddress {
            get {
                return ResourceManager.GetString("LDKAvailableAtAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Versions LDK disponibles.
        /// </summary>
        internal static string LDKVersionCheck {
            get {
                return ResourceManager.GetString("LDKVersionCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les versions LDK disponibles sont les suivantes :.
        /// </summary>
        internal static string LDKVersionCheckStr {
            get {
                return ResourceManager.GetString("LDKVersionCheckStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La licence a été activée avec succès.
        /// </summary>
        internal static string LicenceActivatedSuccessfully {
            get {
                return ResourceManager.GetString("LicenceActivatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre licence ne peut être automatiquement activée sur cet ordinateur...
        /// </summary>
        internal static string LicenceC2vMail {
            get {
                return ResourceManager.GetString("LicenceC2vMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur d&apos;activation automatique de licence.
        /// </summary>
        internal static string LicenceC2vObject {
            get {
                return ResourceManager.GetString("LicenceC2vObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inventaire.
        /// </summary>
        internal static string LicenceListing {
            get {
                return ResourceManager.GetString("LicenceListing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cet onglet permet de vérifier les licences qui sont disponibles sur votre ordinateur ou sur le réseau..
        /// </summary>
        internal static string LicenceListingDescription {
            get {
                return ResourceManager.GetString("LicenceListingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licences.
        /// </summary>
        internal static string Licences {
            get {
                return ResourceManager.GetString("Licences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour de licence.
        /// </summary>
        internal static string LicenceUpdate {
            get {
                return ResourceManager.GetString("LicenceUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour pour votre licence a été appliquée avec succès, et est maintenant en vigueur.. Veuillez boucler votre application pour terminer le processus de mise-à-jour..
        /// </summary>
        internal static string LicenceUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("LicenceUpdatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de contacter le LM.exe de la clé Sentinel.
        ///Veuillez vérifier que vous avez au minimum la version {0} de la LDK et que
        ///le port 1947 de votre installation est ouvert.
        ///Vous pouvez également essayer de revenir à une version de la Ldk qui contiendrait toutes les versions antérieures de la ldk en local..
        /// </summary>
        internal static string LMNotFound {
            get {
                return ResourceManager.GetString("LMNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Procédure manuelle.
        /// </summary>
        internal static string ManualProcedure {
            get {
                return ResourceManager.GetString("ManualProcedure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation locale : pour les licences Leggiero et Client Centralisée, concerne principalement les utilisateurs ne disposant pas de débit correct pour télécharger ou envoyer un fichier. &lt;LF/&gt;Activation réseau : Pour les clients Réseau. Concerne plutôt les administrateurs-réseau qui peuvent difficilement accepter les envois de fichiers par messagerie..
        /// </summary>
        internal static string ManualProcedureActivationDescription {
            get {
                return ResourceManager.GetString("ManualProcedureActivationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si vous avez déjà une licence v2c :.
        /// </summary>
        internal static string ManualProcedureActivationDescriptionHighlighted {
            get {
                return ResourceManager.GetString("ManualProcedureActivationDescriptionHighlighted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rendez-vous sur l&apos;onglet Activation, cliquez sur le bouton &quot;Générer le C2V&quot;puis enregistrez le fichier, le nom importe peu..
        /// </summary>
        internal static string ManualProcedureActivationDescriptionStep1 {
            get {
                return ResourceManager.GetString("ManualProcedureActivationDescriptionStep1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ensuite, envoyez votre fichier C2V au support.
        ///Après réception, Solnerex vous fera suivre un fichier V2C qu&apos;il vous suffit d&apos;importer dans l&apos;onglet Activation une fois reçu, en faisant « Parcourir » et en cliquant ensuite sur valider..
        /// </summary>
        internal static string ManualProcedureActivationDescriptionStep2 {
            get {
                return ResourceManager.GetString("ManualProcedureActivationDescriptionStep2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rendez-vous à l&apos;onglet Activation, cliquez sur le bouton &quot;GenererC2v&quot;puis enregistrez le fichier, le nom importe peu.
        /// </summary>
        internal static string ManualProcedureActivationStep1 {
            get {
                return ResourceManager.GetString("ManualProcedureActivationStep1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ensuite, envoyez votre fichier C2V au support.
        ///Après réception, Solnerex vous fera suivre un fichier V2C qu&apos;il vous suffit d&apos;importer dans l&apos;onglet Activation une fois reçu, en faisant « Parcourir » et en cliquant ensuite sur valider..
        /// </summary>
        internal static string ManualProcedureActivationStep2 {
            get {
                return ResourceManager.GetString("ManualProcedureActivationStep2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Documentation de l&apos;activation manuelle.
        /// </summary>
        internal static string ManualProcedureDocumentation {
            get {
                return ResourceManager.GetString("ManualProcedureDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour les licences Réseau uniquement : Rendez-vous à l&apos;onglet &quot;Activation&quot; et cliquez le bouton &quot;Générer un C2V&quot;, puis cliquez sur le bouton envoyer par mail le C2V. .
        /// </summary>
        internal static string ManualProcedureUpdateDescription {
            get {
                return ResourceManager.GetString("ManualProcedureUpdateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune licence détectée.
        /// </summary>
        internal static string NoLicenceDetected {
            get {
                return ResourceManager.GetString("NoLicenceDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez lire attentivement la documentation.
        /// </summary>
        internal static string PleaseReadManualDocumentation {
            get {
                return ResourceManager.GetString("PleaseReadManualDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le port 1947 semble ouvert...
        /// </summary>
        internal static string Port1947Opened {
            get {
                return ResourceManager.GetString("Port1947Opened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le port 8443 semble ouvert...
        /// </summary>
        internal static string Port8443Opened {
            get {
                return ResourceManager.GetString("Port8443Opened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recharger.
        /// </summary>
        internal static string Reload {
            get {
                return ResourceManager.GetString("Reload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostic.
        /// </summary>
        internal static string RunDiagnostic {
            get {
                return ResourceManager.GetString("RunDiagnostic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarder le C2V.
        /// </summary>
        internal static string SaveC2V {
            get {
                return ResourceManager.GetString("SaveC2V", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer le C2V par mail.
        /// </summary>
        internal static string SendC2VByMail {
            get {
                return ResourceManager.GetString("SendC2VByMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer le C2V, enregistrez le, ou envoyez le par mail. Si vous êtes sur le réseau, envoyez le par mail, sinon enregistrez le sur disque C:.
        /// </summary>
        internal static string SendOrSaveC2V {
            get {
                return ResourceManager.GetString("SendOrSaveC2V", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SolnerexSoftware.
        /// </summary>
        internal static string Softwares {
            get {
                return ResourceManager.GetString("Softwares", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Status.
        /// </summary>
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre SolnerexAddress est correcte.
        /// </summary>
        internal static string SolnerexAddressOk {
            get {
                return ResourceManager.GetString("SolnerexAddressOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez transférer cette erreur au service de support Solnerex..
        /// </summary>
        internal static string TransferErrorToSupport {
            get {
                return ResourceManager.GetString("TransferErrorToSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démo.
        /// </summary>
        internal static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez essayer de réaliser l&apos;activation manuellement..
        /// </summary>
        internal static string TryManualActivation {
            get {
                return ResourceManager.GetString("TryManualActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre à jour.
        /// </summary>
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise a jour disponible.
        /// </summary>
        internal static string UpdateAvailable {
            get {
                return ResourceManager.GetString("UpdateAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mis à Jour.
        /// </summary>
        internal static string UpdateVerb {
            get {
                return ResourceManager.GetString("UpdateVerb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A jour.
        /// </summary>
        internal static string UpToDate {
            get {
                return ResourceManager.GetString("UpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;activation a échoué..
        /// </summary>
        internal static string V2cActivationFailed {
            get {
                return ResourceManager.GetString("V2cActivationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier v2c n&apos;a pu être appliqué.
        ///Contactez le support..
        /// </summary>
        internal static string V2cApplicationFailed {
            get {
                return ResourceManager.GetString("V2cApplicationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        internal static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
