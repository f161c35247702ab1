using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Providers.Files;
using ScageBusinessLibrary.Options;
using System;
using System.IO;
using System.Reflection;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared
{
    /// <summary>
    /// Permet l'édition des informations de pied de page
    /// </summary>
    public class FooterViewModel : ViewModelBase, IFooterViewModel
    {
        #region fields
        private IProtectionProvider _protectionProvider;
        #endregion

        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public FooterViewModel()
        {
            // The fake provider is set first, so the licence bindings have values before a real
            // provider is supplied.
            ChangeCustormerImageCommand = new RelayCommand(ChangeCustormerImage);
            SetProtectionProvider(new FakeProtectionProvider());
            RaisePropertyChanged(nameof(CustomerImageUrl));
        }
        #endregion

        /// <summary>
        /// Définit le fournisseur des informations de licence
        /// </summary>
        public void SetProtectionProvider(IProtectionProvider provider)
        {
            _protectionProvider = provider;
            RaisePropertyChanged(nameof(LicenseNumber));
            RaisePropertyChanged(nameof(CustomerName));
            RaisePropertyChanged(nameof(ExpirationDate));
        }

        #region Command

        /// <summary>
        /// Permet le changement d'image client depuis l'envloppe l'entête.
        /// </summary>
        public RelayCommand ChangeCustormerImageCommand { get; }

        private void ChangeCustormerImage()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = Resources.Strings.ScageFiles + " (*.png)|*.png"
            };

            // ShowDialog returns a nullable bool; cancel or closing the dialog gives false or
            // null, and the path is then left unchanged.
            if (openFileDialog.ShowDialog() == true)
                CustomerImageUrl = openFileDialog.FileName;
        }
        #endregion



        #region props
        /// <summary>
        /// Source de l'image du client.
        /// </summary>
        public string CustomerImageUrl
        {
            // If the saved path no longer points to an existing file, the blank logo beside the
            // entry executable is shown instead.
            get
            {
                var global = ServiceLocator.Current.GetInstance<IOptionFile>();
                if (File.Exists(global.CustomerImagePath))
                    return global.CustomerImagePath;
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Images\\empty_logo.png";
            }

            set
            {
                var opt = ServiceLocator.Current.GetInstance<IOptionFile>();
                opt.CustomerImagePath = value;
                // The option is saved to disk only outside the designer; in the designer the
                // change stays in memory.
                if (!IsInDesignMode)
                    opt.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(opt.DestPath);

                RaisePropertyChanged(nameof(CustomerImageUrl));
            }
        }

        /// <summary>
        /// Numéro de licence du logiciel.
        /// </summary>
        public string LicenseNumber => _protectionProvider.LicenseNumber;

        /// <summary>
        /// Renvoi Le Nom du propriétaire de la licence.
        /// </summary>
        public string CustomerName => _protectionProvider.CustomerName;

        /// <summary>
        /// Date d'expiration de la licence (empty for DateTime.MinValue: no expiry, or no licence read)
        /// </summary>
        public string ExpirationDate => _protectionProvider.ExpirationDate == DateTime.MinValue
            ? ""
            : _protectionProvider.ExpirationDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        #endregion

        /// <summary>
        /// These are placeholder licence details, used until SetProtectionProvider is called; the
        /// expiry date always shows today.
        /// </summary>
        private class FakeProtectionProvider : IProtectionProvider
        {
            public string LicenseNumber => "123456789";
            public DateTime ExpirationDate => DateTime.Now;
            public string CustomerName => "CustomerName";
        }
    }
}
