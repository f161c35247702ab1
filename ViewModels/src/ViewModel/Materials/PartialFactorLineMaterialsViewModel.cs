/*
 * Makes a partial-factor row for the materials page. Every edit made through the shared row logic
 * is reported by sending a DataChangedMessage of type All, with false, through the messenger.
 */
using System;
using System.Linq;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary.CalcParameters;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;

using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Materials
{
    public class PartialFactorLineMaterialsViewModel : PartialFactorLineViewModel, IPartialFactorLineMaterialsViewModel
    {
        #region Constructor

        public PartialFactorLineMaterialsViewModel(Enum indentifier, IPartialFactorSet partialFactors):base(indentifier, partialFactors)
        {
        }

        #endregion

        /// <summary>
        /// Uses the same notification as the other materials cards, so a change to one gamma value
        /// reaches every listener of DataChangedType.All.
        /// </summary>
        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All, false));
        }
    }
}
