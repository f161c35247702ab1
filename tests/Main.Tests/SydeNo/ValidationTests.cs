/*
 * Tests the validation layer from the bottom up: single rules with their bounds and strictness
 * flags, a ValidatableProperty that runs its rules against a value read through a delegate, and a
 * ValidatableModel that gathers its properties' errors followed by its own. Values are captured in
 * closures or held in a plain model object, so each test changes them between Validate calls to
 * check that the result follows the current value.
 */
using System.Collections.Generic;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;
using Xunit;

namespace Main.Tests.SydeNo
{
    public class ValidationTests
    {
        [Fact]
        public void Rules_accept_good_values_and_refuse_others_with_their_message()
        {
            var greaterThanZero = new DoubleGreaterThanZeroValidationRule();
            Assert.True(greaterThanZero.Check(0.1));
            // The rule is strict: zero fails.
            Assert.False(greaterThanZero.Check(0));
            // The message comes from the program's strings, whose text is the key.
            Assert.Equal("GreaterToZeroErrorMessage", greaterThanZero.ValidationMessage);

            var mandatory = new DoubleMandatoryRule(() => "missing", () => true);
            Assert.True(mandatory.Check(0));
            // NaN counts as missing while zero counts as given. With a false predicate the rule
            // does not apply, so NaN passes.
            Assert.False(mandatory.Check(double.NaN));
            Assert.True(new DoubleMandatoryRule(() => "missing", () => false).Check(double.NaN));

            // With false, the bound is excluded: 99 cm passes and exactly 1 m fails. With true, 1
            // m also passes.
            var below = new LengthIsBelowValueRule(() => Length.FromMeters(1), false, () => "too long");
            Assert.True(below.Check(Length.FromCentimeters(99)));
            Assert.False(below.Check(Length.FromMeters(1)));
            Assert.True(new LengthIsBelowValueRule(() => Length.FromMeters(1), true, () => "too long").Check(Length.FromMeters(1)));

            // The first flag makes the lower bound inclusive (20 MPa passes) and the second makes
            // the upper bound exclusive (50 MPa fails).
            var between = new PressureIsBetweenRule(() => Pressure.FromMegapascals(20), () => Pressure.FromMegapascals(50), true, false, () => "out");
            Assert.True(between.Check(Pressure.FromMegapascals(20)));
            Assert.False(between.Check(Pressure.FromMegapascals(50)));
            Assert.False(between.Check(Pressure.FromMegapascals(10)));
            Assert.Equal("out", between.ValidationMessage);

            var other = new ValidatableProperty<Torque>(() => Torque.FromKilonewtonMeters(-2));
            // The sign is compared with the other property's value of -2 kN·m: -5 passes, 3 fails,
            // and zero is accepted against the negative value.
            var sameSign = new TorqueIsSameSign(() => other, false, () => "sign");
            Assert.True(sameSign.Check(Torque.FromKilonewtonMeters(-5)));
            Assert.True(sameSign.Check(Torque.Zero));
            Assert.False(sameSign.Check(Torque.FromKilonewtonMeters(3)));
        }

        [Fact]
        public void ValidatableProperty_reads_its_value_live_and_lists_the_broken_rules()
        {
            double value = 2;
            bool active = true;
            // Value and activity are lambdas over the locals, so changing the locals changes what
            // the next Validate sees without rebuilding the property.
            var property = new ValidatableProperty<double>(() => value, () => active);
            property.Validations.Add(new DoubleGreaterThanZeroValidationRule());
            property.Validations.Add(new DoubleMandatoryRule(() => "missing", () => true));

            Assert.True(property.Validate());
            Assert.Empty(property.Errors);

            value = -1;
            Assert.False(property.Validate());
            // At -1 only the greater-than-zero rule breaks, since the mandatory rule accepts any
            // non-NaN number.
            Assert.Equal("GreaterToZeroErrorMessage", property.FirstError);

            // A property whose predicate is false is not checked.
            active = false;
            Assert.True(property.Validate());
        }

        private class Section
        {
            public double Width = 1;
            public double Height = 1;
        }

        /// <summary>
        /// Wraps Section with one property per field and adds a model-level rule that the width
        /// must not exceed twice the height.
        /// </summary>
        private class ValidatableSection : ValidatableModel<Section>
        {
            public ValidatableSection(Section section) : base(section)
            {
                Width = new ValidatableProperty<double>(() => Model.Width);
                Width.Validations.Add(new DoubleGreaterThanZeroValidationRule());
                Height = new ValidatableProperty<double>(() => Model.Height);
                Height.Validations.Add(new DoubleGreaterThanZeroValidationRule());
            }

            public ValidatableProperty<double> Width { get; }
            public ValidatableProperty<double> Height { get; }

            protected override List<string> AdditionalValidation() =>
                Model.Width > 2 * Model.Height ? new List<string> { "too flat" } : new List<string>();
        }

        [Fact]
        public void ValidatableModel_gathers_its_properties_errors_then_its_own()
        {
            var section = new Section();
            var model = new ValidatableSection(section);

            Assert.True(model.Validate());

            // Width 3 passes its rule and height -1 fails its rule. Since 3 > 2 × -1, the model
            // rule also fires.
            section.Width = 3;
            section.Height = -1;
            Assert.False(model.Validate());
            // The property errors come first, then the model's own.
            Assert.Equal(new[] { "GreaterToZeroErrorMessage", "too flat" }, model.Errors);
            // AllErrorsInOne joins the same list with a newline.
            Assert.Equal("GreaterToZeroErrorMessage\ntoo flat", model.AllErrorsInOne);
        }
    }
}
