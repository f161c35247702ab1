/*
 * Wraps a circular cage model for validation, building one validatable wrapper for its cage
 * properties and one for each cage element at construction. The project, its calculation
 * parameters and the project infos are handed down to those children. The cage itself adds a check
 * that at least one element exists.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularCage : ValidatableModel<ICircularCage>, IValidatableCircularCage
    {
        private readonly IProjectInfos _projectInfos;
        private IScageProject _project;
        public List<IValidatableCircularCageElement> CageElements { get; private set; }

        public IValidatableCircularCageProperties CageProperties { get; private set; }

        public ValidatableCircularCage(ICircularCage model, IScageProject project, IProjectInfos projectInfos)
            : base(model)
        {
            _projectInfos = projectInfos;
            _project = project;

            CageProperties = new ValidatableCircularCageProperties(Model.CageProperties, _project, _projectInfos);

            CageElements = new List<IValidatableCircularCageElement>();
            foreach (var item in Model.CageElementItems)
            {
                // The minimal wall distance is passed as a delegate that reads
                // Model.CageProperties on every call, so the elements see the current value rather
                // than the one at construction.
                CageElements.Add(new ValidatableCircularCageElement(item, projectInfos, project, project.CalculationParameters, () => { return Model.CageProperties.MinimalDistanceWithWall; }));
            }
        }

        protected override List<string> AdditionalValidation()
        {
            var _additionalValidationResult = base.AdditionalValidation();
            if (Model.CageElementItems.Count < 1)
            {
                _additionalValidationResult.Add(LocalizationProvider.Get("OneCageElementErrorMessage"));
            }
            return _additionalValidationResult;
        }
    }
}
