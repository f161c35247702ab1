/*
 * Wraps a rectangular cage model for validation by building one validator for its cage properties
 * and one per cage element item, passing the project and project infos down to each. The element
 * list is filled once in the constructor, so items added to the model afterwards get no validator.
 */
using System.Collections.Generic;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Module2;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;


namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableRectangularCage : ValidatableModel<IRectangularCage>, IValidatableRectangularCage
    {
        private readonly IProjectInfos _projectInfos;
        private  IScageProject _project;

        public List<IValidatableRectangularCageElement> CageElements { get; private set; }
        public IValidatableCageProperties CageProperties { get; private set; }

        public ValidatableRectangularCage(IRectangularCage model, IScageProject project ,IProjectInfos projectInfos):base(model,null)
        {
            _projectInfos = projectInfos;
            _project = project;
            CageProperties = new ValidatableCageProperties(Model.CageProperties,_project, _projectInfos);
            CageElements = new List<IValidatableRectangularCageElement>();
            // One wrapper per item, in the model's order; an empty item collection leaves
            // CageElements empty but not null.
            foreach (var cageItem in Model.CageElementItems)
            {
                CageElements.Add(new ValidatableRectangularCageElement(cageItem,projectInfos, project));
            }
        }
    }
}
