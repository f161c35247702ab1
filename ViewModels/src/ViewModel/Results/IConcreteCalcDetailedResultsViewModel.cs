/*
 * Declares the detailed concrete calculation results panel. Each result is a read-only string
 * ready for display, and many results have a matching Show flag that tells the view whether to
 * display it. Refresh is the only member declared here that takes input; it receives section
 * results, the file, rectangular design parameters and a calculator flag.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Wall;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Results
{
    public interface IConcreteCalcDetailedResultsViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// These values are strings, so the implementation decides on formatting and units and the
        /// view only shows them.
        /// </summary>
        string AlphaAB { get; }
        bool ShowAlphaAB { get; }
        string HCompressed { get; }
        string AlphaU { get; }
        bool ShowAlphaU { get; }
        string AlphaR { get; }
        bool ShowAlphaR { get; }
        string Astrans { get; }
        string AstransMin { get; }
        string AsTransPerMeter { get; }
        string CRdc { get; }
        string EpsilonC { get; }
        bool ShowEpsilonC { get; }
        string EpsilonS1 { get; }
        bool ShowEpsilonS1 { get; }
        /// <summary>
        /// EpsilonS2u is paired with the flag ShowEpsilonS2; the two names differ.
        /// </summary>
        string EpsilonS2u { get; }
        bool ShowEpsilonS2 { get; }
        string Mrc { get; }
        string MuAB { get; }
        bool ShowMuAB { get; }
        string MuCs { get; }
        string MuCu { get; }
        bool ShowMuCu { get; }
        string MuR { get; }
        bool ShowMuR { get; }
        string Pivot { get; }
        bool ShowPivot { get; }
        string Rho1 { get; }
        string SigmaCp { get; }
        string SlsSigmaC { get; }
        string SlsSigmaS1 { get; }
        string SlsSigmaS2 { get; }
        string SlsZc { get; }
        string UlsSigmaS1 { get; }
        bool ShowSigmaS1 { get; }
        string UlsSigmaS2 { get; }
        bool ShowSigmaS2 { get; }
        string UlsZc { get; }
        bool ShowZc { get; }
        string Vmin { get; }
        string VRdc { get; }
        string VRdMax { get; }
        /// <summary>
        /// Every property in this interface is read-only, so this call is the only member declared
        /// here that can change what the panel shows.
        /// </summary>
        void Refresh(ISectionResults results, IScageFile scageFile, IRectangularDesignParameters parameters, bool isCalculator);
    }
}
