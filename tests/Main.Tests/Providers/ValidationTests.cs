/*
 * Fills a new file's rectangular project with a section, concrete, steel covers and a cage with
 * one element, one transversal zone and two bars, which together pass validation. Each test then
 * spoils one thing and checks the ordered list of error keys that ValidatableScageProject reports.
 */
using System.Collections.Generic;
using CommonServiceLocator;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using UnitsNet;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// The project checks the main view model and the calculation provider run before a calculation (section, wall
    /// material, phasage steel positions, cage), on a new file's project filled as the user does.
    /// </summary>
    [Collection("Providers")]
    public class ValidationTests
    {
        /// <summary>
        /// The element is returned as well, so that a test can change the cage after the project is
        /// built.
        /// </summary>
        private static (IScageFile File, IScageProject Project, RectangularCageElement Element) NewProject()
        {
            var file = ServiceLocator.Current.GetInstance<IScageFile>();
            var project = file.ProjectCaseManager.CurrentCase.ScageProject;
            project.CalculationParameters.SectionType = WallSectionType.Rectangular;
            project.CalculationParameters.RectangularSectionGeometry.Thickness = Length.FromMeters(0.8);
            project.CalculationParameters.RectangularSectionGeometry.Width = Length.FromMeters(2.4);
            project.WallMaterial.Concrete.ConcreteName = "C35/45";
            project.Phasage.PhasageParameters.Dtop = Length.FromCentimeters(8);
            project.Phasage.PhasageParameters.Dbottom = Length.FromCentimeters(8);

            var cage = project.Cage;
            // The cage, 0.7 by 2.2 m, fits inside the 0.8 by 2.4 m section.
            cage.CageProperties.Thickness = Length.FromMeters(0.7);
            cage.CageProperties.Width = Length.FromMeters(2.2);
            cage.CageProperties.MaxElementLength = Length.FromMeters(12);
            cage.CageProperties.MaxLongitudinalBarLength = Length.FromMeters(12);
            cage.SetBarItemsCount(2, () => new BarGroupPosition(cage));
            // The element spans 0 to -10 m. The zone and both bars below start at its top, so none
            // of them lies outside it.
            var element = new RectangularCageElement(cage) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-10) };
            cage.AddCageElement(element);
            element.AddTransversalZone(new RectangularTransversalZone(element) { Ztop = Length.Zero, Spacing = Length.FromMeters(0.2) });
            var barType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16");
            // The first layer of both groups on each face.
            foreach (var code in new[] { "L1-2A", "R1-2A" })
            {
                var bar = new RectangularLongitudinalBar(element, barType) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-10) };
                element.AddLongitudinalBar(bar, false);
                bar.PositionCode = code;
            }
            return (file, project, element);
        }

        [Fact]
        public void Project_validation_accepts_a_good_project_and_refuses_a_negative_steel_cover()
        {
            var (file, project, _) = NewProject();
            var validation = new ValidatableScageProject(project, file.ProjectInfos);
            // When the assertion fails, AllErrorsInOne is shown as its message.
            Assert.True(validation.Validate(), validation.AllErrorsInOne);

            // The same validation object is run again after the change. A cover of -2 cm leads to
            // exactly one error key.
            project.Phasage.PhasageParameters.Dtop = Length.FromCentimeters(-2);
            Assert.False(validation.Validate());
            Assert.Equal(new List<string> { "GreaterOrEqualToZeroErrorMessage" }, validation.Errors);
        }

        [Fact]
        public void Cage_validation_refuses_a_zone_above_its_element_and_an_inner_bar_without_its_outer_one()
        {
            var (file, project, element) = NewProject();
            // This puts the zone's top 0.5 m above the element's top of 0 m.
            element.GetTransversalZoneItems()[0].Ztop = Length.FromMeters(0.5);
            // Second layer of group 1 on the right face, with no first layer under it.
            var inner = new RectangularLongitudinalBar(element, ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16"))
                { Ztop = Length.FromMeters(-2), Zbottom = Length.FromMeters(-6) };
            element.AddLongitudinalBar(inner, false);
            inner.PositionCode = "R1D";

            // Both faults are present together, and the expected list fixes the order in which
            // they are reported.
            var validation = new ValidatableScageProject(project, file.ProjectInfos);
            Assert.False(validation.Validate());
            // Messages are the string keys and their values here; the bar is reported at both its ends, before the zone.
            Assert.Equal(new List<string> { "BarPositionInError Right 1 -2.00 m", "BarPositionInError Right 1 -6.00 m", "ShouldBeBelowErrorMessage zTop ElementZtop" },
                validation.Errors);
        }
    }
}
