/*
 * Partial factor table bound to the calculator's wall material.
 */
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    public class PartialFactorCalculatorViewModel : PartialFactorViewModel, IPartialFactorCalculatorViewModel
    {
        public PartialFactorCalculatorViewModel(IScageFile scageFile) : base(scageFile)
        {
        }
        /// <summary>
        /// The dictionary is fetched from _context each time it is read.
        /// </summary>
        protected override IDictionary<System.Enum, IPartialFactorSet> _partialFactorsDict => _context.ReinforcedConcreteCalculator.WallMaterial.PartialFactors;
        /// <summary>
        /// Each row is a calculator line view model, so edits to a row raise the calculator change
        /// message.
        /// </summary>
        protected override IPartialFactorLineViewModel CreateLine(System.Enum indentifier, IPartialFactorSet partialFactors) => new PartialFactorLineCalculatorViewModel(indentifier, partialFactors);
    }
}
