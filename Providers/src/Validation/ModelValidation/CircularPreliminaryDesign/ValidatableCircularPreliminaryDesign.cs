/*
 * Validates a circular preliminary design by building one validator for its research parameters
 * and one for each torsor item. The only check of its own requires the design to contain at least
 * one torsor item. The project infos and wall material are passed on to the research parameters
 * validator.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public class ValidatableCircularPreliminaryDesign : ValidatableModel<ICircularPreliminaryDesign>, IValidatableCircularPreliminaryDesign
    {
        private ICircularSectionGeometry _sectionGeometry;
        private IProjectInfos _projectInfos;
        private IWallMaterial _wallMaterial;

        public IValidatableCircularPreliminaryDesignResearchParameters CircularPreliminaryDesignResearchParameters { get; private set; }

        public List<IValidatableCircularTorsorPreliminaryDesign> CircularTorsorPreliminaryDesignItems { get; private set; }

        public ValidatableCircularPreliminaryDesign(ICircularPreliminaryDesign model, IProjectInfos projectInfos, IWallMaterial wallMaterial, ICircularSectionGeometry sectionGeometry) : base(model)
        {
            // These fields must be set before the research parameters validator is created,
            // because it receives _projectInfos and _wallMaterial.
            _projectInfos = projectInfos;
            _sectionGeometry = sectionGeometry;
            _wallMaterial = wallMaterial;

            CircularPreliminaryDesignResearchParameters = new ValidatableCircularPreliminaryDesignResearchParameters(Model.CircularPreliminaryDesignResearchParameters,_projectInfos,_wallMaterial);
            CircularTorsorPreliminaryDesignItems = new List<IValidatableCircularTorsorPreliminaryDesign>();
            foreach (ICircularTorsorPreliminaryDesign item in Model.CircularTorsorPreliminaryDesignItems)
            {
                // Torsor validators get only their item, not the project or geometry context.
                CircularTorsorPreliminaryDesignItems.Add(new ValidatableCircularTorsorPreliminaryDesign(item));
            }
        }

        /// <summary>
        /// An empty torsor list adds the error; the torsor validators built in the constructor come
        /// from that same list, so with an empty list there are no torsor validators.
        /// </summary>
        protected override List<string> AdditionalValidation()
        {
            List<string> result = base.AdditionalValidation();
            if (Model.CircularTorsorPreliminaryDesignItems.Count < 1)
            {
                result.Add(LocalizationProvider.Get("OneTorsorPreliminaryDesignError"));
            }
            return result;
        }
    }
}
