/*
 * Presents one diameter's analysis result for the interaction diagram generator. The constructor
 * builds SubLines with the All entry first and then one sub-line per steel ratio result. So the
 * sub-line at position k+1 matches result k. Diameter and SteelRatio format the model's values for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;
using ScageBusinessLibrary.Results.Circular;
using Providers.DataFormater;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignResultLineViewModel : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel
    {
        public ICircularPreliminaryDesignDiameterAnalysisResults Line { get; }

        public InteractionDiagramGeneratorPreliminaryDesignResultLineViewModel(IScageFile context, ICircularPreliminaryDesignDiameterAnalysisResults line) : base(context)
        {
            Line = line;

            // The All entry is added before the per-ratio entries, which shifts their positions by
            // one.
            SubLines.Add(new AllInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel(context));
            line.SteelRatioAnalysisResults.ForEach(x =>
            {
                SubLines.Add(new InteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel(context, x));
            });
        }

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;
        public List<IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel> SubLines { get; } = new List<IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel>();

        /// <summary>
        /// Formatted as a millimetre length for the project's unit system; null when Line is null.
        /// </summary>
        public string Diameter => Line == null ? null : DataFormater.Formater(Line.Diameter, EnumDataFormat.MilimeterLength).Get(_context.ProjectInfos.UnitSystem);
        /// <summary>
        /// Ratios come from the kernel in percent and are shown with two decimals, for example 1.234 becomes 1.23. A
        /// null result becomes NaN rather than being dropped, so the positions stay aligned.
        /// </summary>
        public List<string> SteelRatio => Line?.SteelRatioAnalysisResults.Select(x => DataFormater.Getter(Math.Round(x?.SteelRatio ?? double.NaN, 2)))
                    .ToList();
    }
}
