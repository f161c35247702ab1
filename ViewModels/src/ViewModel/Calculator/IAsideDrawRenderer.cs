/*
 * Builds chart series for a section result. GetAsideDrawSeries combines the section results, the
 * calculation and design parameters and the selected Sls or Uls graph into a series collection for
 * the settable ChartModel.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;

namespace ViewModels.ViewModel.Calculator
{
    public interface IAsideDrawRenderer
    {
        IGraphWithTableViewModel ChartModel { get; set; }

        ISeriesCollection GetAsideDrawSeries(
            ISectionResults results, 
            ICalculationParameters calcParameters, 
            IRectangularDesignParameters designParameters,
            EnumSlsUls selectedGraph);

        ISeries TransparentOthonormalizedYSeries(bool zeroX, ICalculationParameters calcParams);
    }
}
