using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Calculator.Circular;
using ViewModels.ViewModel.Materials;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// ViewModel du calculateur
    /// </summary>
    public interface IConcreteCalculatorViewModel : IUndoableDataVm<IScageFile>, IViewModelBased, ILayoutContainer
    {
        /// <summary>
        /// ViewModel des coefficients partiels
        /// </summary>
        IPartialFactorCalculatorViewModel PartialFactors { get; }

        /// <summary>
        /// ViewModel de l'éditeur de béton
        /// </summary>
        IConcreteEditorCalculatorViewModel ConcreteEditor { get; }

        /// <summary>
        /// ViewModel de l'éditeur d'acier
        /// </summary>
        ISteelEditorCalculatorViewModel SteelEditor { get; }

        /// <summary>
        /// ViewModel des courbes de contraintes
        /// </summary>
        Materials.IStressesCurvesViewModel StressesCharts { get; }

        /// <summary>
        /// ViewModel de l'Annexe Nationale
        /// </summary>
        IStandardAnnexCalculatorViewModel StandardAnnexViewModel { get; }

        /// <summary>
        /// ViewModel de la carte des graphiques des résultats du calculateur
        /// </summary>
        ICalculatorDesignGraphCardViewModel CalculatorResultsCardViewModel { get; }

        /// <summary>
        /// ViewModel de dimensionnement
        /// </summary>
        Rectangular.ICalculatorRectangularDesignViewModel Design { get; }

        /// <summary>
        /// ViewModel de dimensionnement circulaire
        /// </summary>
        Circular.ICalculatorCircularDesignViewModel CircularDesign { get; }

        /// <summary>
        /// ViewModel de l'onglet des sections et des actions
        /// </summary>
        IGeometryEditorCalculatorViewModel GeometryViewModel { get; }
    }
}
