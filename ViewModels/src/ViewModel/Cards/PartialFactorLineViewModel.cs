/*
 * View model for one row of partial safety factors, identified by an SLS or ULS situation enum
 * value. It wraps the given factor set in an observable, validatable set and exposes GammaC,
 * GammaS and AlphaE from it, plus flags that choose which of them the row shows.
 */
using System;

using CommonServiceLocator;

using Providers.Validation.ModelValidation;

using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

using SydeNo.Localisation;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;

using ViewModels.ObservableModels;

using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Cards
{
    public abstract class PartialFactorLineViewModel: UndoableDataVm<IScageFile>, IPartialFactorLineViewModel
    {
        private readonly Enum _indentifier;
        private readonly IObservablePartialFactorSet _partialFactors;

        public PartialFactorLineViewModel(Enum indentifier, IPartialFactorSet partialFactors) : base(IsInDesignModeStatic?ServiceLocator.Current.GetInstance<IScageFile>():null)
        {
            _indentifier = indentifier;
            // The subclass's Notify is handed to the observable set as its callback.
            _partialFactors =new ObservablePartialFactorSet(partialFactors, Notify, new ValidatablePartialFactorSet(partialFactors));
        }

        public abstract void Notify();

        /// <summary>
        /// The label is looked up by the enum member's name, for example "Frequent".
        /// </summary>
        public string Indentifier => LocalizationProvider.Get(_indentifier.ToString());

        public IObservableProperty<double> GammaC => _partialFactors.GammaC;

        public IObservableProperty<double> GammaS => _partialFactors.GammaS;

        public IObservableProperty<double> AlphaE => _partialFactors.AlphaE;

        /// <summary>
        /// AlphaE shows only for SLS rows and the gamma factors only for ULS rows. An identifier of
        /// any other enum type shows neither.
        /// </summary>
        public bool AlphaEIsVisible => _indentifier is EnumSlsSituation;
        
        public bool GammaVisible => _indentifier is EnumUlsSituation;
    }
}
