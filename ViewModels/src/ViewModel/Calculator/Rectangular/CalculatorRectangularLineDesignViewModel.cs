/*
 * Rectangular design line used by the calculator. It passes every constructor argument to
 * RectangularLineDesignViewModel unchanged and only replaces the side labels, showing the
 * localized "Bottom" text on the left and "Top" on the right.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using System;
using SydeNo.Localisation;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Calculator.Rectangular
{
    public class CalculatorRectangularLineDesignViewModel : RectangularLineDesignViewModel, ICalculatorRectangularLineDesignViewModel
    {
        public CalculatorRectangularLineDesignViewModel(int lineNb, IScageFile scageFile, IRectangularSectionGeometry geometry,
            IRectangularDesignParameters param, Action onChanged) : base(lineNb, scageFile, geometry, param, onChanged)
        {
        }

        public override string LeftDescription => LocalizationProvider.Get("Bottom");
        public override string RightDescription => LocalizationProvider.Get("Top");
    }
}
