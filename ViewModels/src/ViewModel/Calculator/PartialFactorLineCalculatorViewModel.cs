/*
 * Single partial factor row whose changes are broadcast as a calculator data change.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using System;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;

using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Calculator
{
    public class PartialFactorLineCalculatorViewModel : PartialFactorLineViewModel, IPartialFactorLineCalculatorViewModel
    {
        public PartialFactorLineCalculatorViewModel(Enum indentifier, IPartialFactorSet partialFactors) : base(indentifier, partialFactors) { }
        /// <summary>
        /// Resolves the messenger on each call and sends DataChangedCalculatorMessage.
        /// </summary>
        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().
                Send(new DataChangedCalculatorMessage());
        }
    }
}
