using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// ViewModel for design line on the  CalculationDetails window
    /// </summary>
    public class CalculationDetailsLineDesignViewModel : RectangularLineDesignViewModel, ICalculationDetailsLineDesignViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lineNb"></param>
        /// <param name="scageFile"></param>
        /// <param name="geometry"></param>
        /// <param name="param"></param>
        /// <param name="onChanged"></param>
        public CalculationDetailsLineDesignViewModel(int lineNb, IScageFile scageFile,
            IRectangularSectionGeometry geometry, IRectangularDesignParameters param,
            System.Action onChanged) : base(lineNb, scageFile, geometry, param, onChanged)
        {
        }

        /// <summary>
        /// Label of the left axis on the graphs
        /// </summary>
        public override string LeftDescription =>
            _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.LeftLegendOfGraph;
        /// <summary>
        /// Label of the right axis on the graphs
        /// </summary>
        public override string RightDescription =>
            _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.RightLegendOfGraph;
    }
}
