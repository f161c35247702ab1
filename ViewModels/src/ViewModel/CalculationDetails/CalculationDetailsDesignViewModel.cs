using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using Unity;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.ViewModel.Data;
using ViewModels.ViewModel.Shared.Rectangular;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// Design tab of the calculation details window
    /// and of the validation window
    /// </summary>
    public class CalculationDetailsDesignViewModel : RectangularDesignViewModel, ICalculationDetailsDesignViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationDetailsDesignViewModel() :
            base()
        {
            // Both default lines share this one parameters object, so an edit through either line
            // reaches the other.
            var designParams = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
            // Set before the lines are built, so both start in double symmetric bending.
            designParams.BendingMode = EnumBendingMode.Simple;
            // Line numbers come from the current count, so this line is 1 and the next is 2; the
            // empty callback means edits to these default lines send no refresh message.
            DesignLines.Add(new CalculationDetailsLineDesignViewModel(DesignLines.Count + 1, _context, _calculator.CalculationParameters.RectangularSectionGeometry, designParams, () => { }));
            DesignLines.Add(new CalculationDetailsLineDesignViewModel(DesignLines.Count + 1, _context, _calculator.CalculationParameters.RectangularSectionGeometry, designParams, () => { }));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scageFile"></param>
        [InjectionConstructor]
        public CalculationDetailsDesignViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        /// <summary>
        /// The concrete calculator, accessed from context
        /// </summary>
        protected override IReinforcedConcreteCalculator _calculator =>
            _context.ProjectCaseManager.CurrentCase.ScageProject.CrossSectionsCalculator;

        /// <summary>
        /// Notify a new calculus is to be launched
        /// Trigger graph updates
        /// </summary>
        public override void Notify()
        {
            // Same message as the graph card, so editing a design line refreshes the graphs on
            // this window.
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedCalculationDetailsMessage());
        }

        /// <summary>
        /// Create LineDesign
        /// Create callback on changed linked to Notify
        /// </summary>
        /// <param name="fromParams"></param>
        /// <returns></returns>
        protected override IRectangularLineDesignViewModel CreateLineDesign(IRectangularDesignParameters fromParams)
        {
            // Unlike the default lines, lines made here call Notify on change and share the
            // window's UndoRootValue, so their edits refresh the graphs and join the same undo
            // history.
            return new CalculationDetailsLineDesignViewModel(
                DesignLines.Count + 1,
                _context,
                _calculator.CalculationParameters.RectangularSectionGeometry,
                fromParams, () => Notify())
            { UndoRootValue = UndoRootValue };
        }
    }
}
