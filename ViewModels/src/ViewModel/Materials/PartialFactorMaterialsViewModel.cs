/*
 * Binds the shared partial-factor table to the partial-factor sets of the current case's wall
 * material. The base class builds one row per dictionary entry through CreateLine, and each row is
 * the materials variant that broadcasts a DataChangedMessage when it is edited.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using Unity;
using ViewModels.ViewModel.Shared;

using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Materials
{
    public class PartialFactorMaterialsViewModel : PartialFactorViewModel, IPartialFactorMaterialsViewModel
    {
        [InjectionConstructor]
        public PartialFactorMaterialsViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        public PartialFactorMaterialsViewModel()
        {
        }

        /// <summary>
        /// Re-read from the current case on every access, so the table follows case switches.
        /// </summary>
        protected override IDictionary<Enum, IPartialFactorSet> _partialFactorsDict => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial.PartialFactors;
        /// <summary>
        /// Each entry's enum key and factor set are passed unchanged to the new row.
        /// </summary>
        protected override IPartialFactorLineViewModel CreateLine(Enum indentifier, IPartialFactorSet partialFactors)
        {
            return new PartialFactorLineMaterialsViewModel(indentifier, partialFactors);
        }
    }
}
