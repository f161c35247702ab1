/*
 * Presents one steel ratio result of a diameter line. SteelRatio rounds to two decimals before
 * formatting, so 2.456 gives 2.46. A null SubLine gives NaN instead of throwing.
 */
using System;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;
using ScageBusinessLibrary.Results.Circular;
using Providers.DataFormater;
using SydeNo.Localisation;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel
    {
        public InteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel(IScageFile context, ICircularPreliminaryDesignSteelRatioAnalysisResults subLine) : 
            base(context)
        {
            SubLine = subLine;
        }

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;
        public ICircularPreliminaryDesignSteelRatioAnalysisResults SubLine { get; }
        public string SteelRatio => DataFormater.Getter(Math.Round(SubLine?.SteelRatio ?? double.NaN, 2));
    }
}
