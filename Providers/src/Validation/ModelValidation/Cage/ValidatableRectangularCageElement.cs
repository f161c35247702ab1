/*
 * Validates one rectangular cage element: its top and bottom levels, their order, and its height
 * against the cage's maximum element length. The constructor also wraps each longitudinal bar and
 * each transversal zone in a child validator, so callers can walk the element's tree.
 * AdditionalValidation adds element-wide rules: the element needs at least one transversal zone,
 * plus longitudinal bar groups on both the left and the right.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SydeNo.Localisation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using UnitsNet;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using Providers.DataFormater;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableRectangularCageElement : ValidatableModel<IRectangularCageElement>, IValidatableRectangularCageElement
    {
        private readonly IProjectInfos _projectInfos;
        public IValidatableProperty<Length> Ztop { get; }
        public IValidatableProperty<Length> Zbottom { get; }
        /// <summary>
        /// The child lists are filled once in the constructor from the items present at that time.
        /// AdditionalValidation, by contrast, queries the model live.
        /// </summary>
        public List<IValidatableRectangularLongitudinalBar> LongitudinalBars { get; private set; }
        public List<IValidatableRectangularTransversalZone> TransversalBars { get; private set; }

        public ValidatableRectangularCageElement(IRectangularCageElement model
            , IProjectInfos infos
            , IScageProject project)
            : base(model)
        {
            _projectInfos = infos;
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop);
            // The lambda reads Zbottom at validation time, so it can refer to the property even
            // though Zbottom is only assigned a few lines below.
            Ztop.Validations.Add(new IsAboveRule(() => Zbottom, false, () => String.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Top"), "z" + LocalizationProvider.Get("Bottom"))));
            Ztop.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Top")), () => true));

            Zbottom = new ValidatableProperty<Length>(() => Model.Zbottom);
            Zbottom.Validations.Add(new IsBelowRule(() => Ztop, false, () => String.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "z" + LocalizationProvider.Get("Bottom"), "z" + LocalizationProvider.Get("Top"))));
            Zbottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Bottom")), () => true));
            // Keeps the element no taller than MaxElementLength. For example, with Ztop at 10 m
            // and MaxElementLength at 6 m, Zbottom is checked against 4 m. The bound is recomputed
            // from the model on each run, and the message shows it in the project unit system.
            Zbottom.Validations.Add(new LengthIsAboveValueRule(() => Model.Ztop - Model.ParentRectangularCage.CageProperties.MaxElementLength
                , true
                , () => String.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Bottom"), (Model.Ztop - Model.ParentRectangularCage.CageProperties.MaxElementLength).Formater(EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem))));

            LongitudinalBars = new List<IValidatableRectangularLongitudinalBar>();
            foreach (var bar in Model.GetLongitudinalBarItems())
                LongitudinalBars.Add(new ValidatableRectangularLongitudinalBar(bar, infos));

            TransversalBars = new List<IValidatableRectangularTransversalZone>();
            foreach (var zone in Model.GetTransversalZoneItems())
                TransversalBars.Add(new ValidatableRectangularTransversalZone(zone, infos, project.CalculationParameters.RectangularSectionGeometry));
        }

        protected override List<string> AdditionalValidation()
        {
            var respose = base.AdditionalValidation();

            // A missing transversal zone gives its own error, separate from the side check below,
            // so both errors can appear together.
            if (Model.GetTransversalZoneItems().Count < 1)
                respose.Add(LocalizationProvider.Get("OneTransversalZoneErrorMessage"));
            // At least one longitudinal bar group is needed on each side, left and right;
            // one error covers either side missing.
            if (Model.GetLongitudinalBarItems().Where(n => n.Side == EnumSide.Left).ToList().Count < 1 ||
                Model.GetLongitudinalBarItems().Where(n => n.Side == EnumSide.Right).ToList().Count<1)
                respose.Add(LocalizationProvider.Get("OneLongitudinalGroupEachSideErrorMessage"));

            return respose;
        }
    }
}
