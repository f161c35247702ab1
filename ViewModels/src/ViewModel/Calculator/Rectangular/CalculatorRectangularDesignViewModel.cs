/*
 * Calculator version of the rectangular design view model. It reads parameters from the context's
 * reinforced concrete calculator and supplies the line view models that RectangularDesignViewModel
 * obtains through CreateLineDesign. Changes are reported by sending a DataChangedCalculatorMessage
 * through the messenger.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Data;
using ViewModels.ViewModel.Shared.Rectangular;
using Unity;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ScageBusinessLibrary.Wall;

namespace ViewModels.ViewModel.Calculator.Rectangular
{
    public class CalculatorRectangularDesignViewModel : RectangularDesignViewModel, ICalculatorRectangularDesignViewModel
    {
        /// <summary>
        /// Fills two sample lines that share one parameter object set to combined biaxial bending.
        /// They have no-op change callbacks and no entries in the calculator.
        /// </summary>
        public CalculatorRectangularDesignViewModel()
        {
            var designParam = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
            designParam.BendingMode = EnumBendingMode.CombinedBiaxialFlexion;
            DesignLines.Add(new CalculatorRectangularLineDesignViewModel(DesignLines.Count + 1, _context,
                _calculator.CalculationParameters.RectangularSectionGeometry, designParam, () => { }));
            DesignLines.Add(new CalculatorRectangularLineDesignViewModel(DesignLines.Count + 1, _context,
                _calculator.CalculationParameters.RectangularSectionGeometry, designParam, () => { }));
        }

        [InjectionConstructor]
        public CalculatorRectangularDesignViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        protected override IReinforcedConcreteCalculator _calculator => _context.ReinforcedConcreteCalculator;

        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>()
                .Send(new DataChangedCalculatorMessage());
        }

        protected override IRectangularLineDesignViewModel CreateLineDesign(IRectangularDesignParameters fromParams)
        {
            return new CalculatorRectangularLineDesignViewModel(DesignLines.Count + 1, _context,
                _calculator.CalculationParameters.RectangularSectionGeometry, fromParams, () =>
                {
                    // Edits made while the view is read only send no change message.
                    if (!IsReadOnly)
                    {
                        ServiceLocator.Current.GetInstance<IMessenger>()
                            .Send(new DataChangedCalculatorMessage());
                    }
                })
            {
                // The new line shares this view model's UndoRootValue.
                UndoRootValue = UndoRootValue
            };
        }
    }
}
