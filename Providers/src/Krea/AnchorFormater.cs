/*
 * Chooses, for each anchor action type, a formatter that turns an action and its anchor effort
 * results into one display line and tells the synthesis whether to show force, moment or both.
 * GetFormater maps the EnumActions value to one of four formatter classes and returns a new
 * instance on each call; the formatters hold no fields, so nothing is shared between uses.
 */
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;
using static KReaBusinessLibrary.Actions.KReaAction;
using static KReaBusinessLibrary.Project;

namespace Providers.Krea
{
    internal static class AnchorFormater
    {
        /// <summary>
        /// Axial kinds share one formatter and sollicitation kinds share another. Any EnumActions
        /// value not listed throws ArgumentOutOfRangeException, so each anchor action type that
        /// reaches this method needs a case here.
        /// </summary>
        public static IAnchorResultFormater GetFormater(EnumActions actionType)
        {
            switch (actionType)
            {
                case EnumActions.EffortAxialPrec:
                case EnumActions.EffortAxialClassique:
                case EnumActions.EffortAxialExc:
                    return new ForceAnchorFormater();

                case EnumActions.MomentPrec:
                    return new MomentAnchorFormater();

                case EnumActions.EffortOrthogonalPrec:
                    return new OrthoradialAnchorFormater();

                case EnumActions.EffortSollicitationPrec:
                case EnumActions.EffortSollicitationExc:
                    return new ForceAndMomentAnchorFormater();

                default:
                    throw new System.ArgumentOutOfRangeException(nameof(actionType), actionType, null);
            }
        }

        /// <summary>
        /// Labelled as an orthoradial force, and it prints results.Effort. It reports force, not
        /// moment, on the synthesis.
        /// </summary>
        public class OrthoradialAnchorFormater : IAnchorResultFormater
        {
            public string GetDisplayString(KReaAction action, ResultatsEffortsAncrage results)
            {
                // The line reads: localized action type name, "n°" and the action number, a pipe,
                // then the localized label and the value with its unit, ending in a space. The
                // type name key is built from action.TypeAction, so each anchor action value needs
                // an EnumComboActionsAncragesEcran entry in the Enums group.
                return $"{Localizer[$"EnumComboActionsAncragesEcran.{action.TypeAction}", LocalizedGroup.Enums]} n°{action.NumeroAction} | {Localizer["KreaPrintResultsTab.EffortOrthoradial", LocalizedGroup.Print]} {results.Effort.DisplayValueAndUnit} ";
            }

            public bool ShowMomentOnSynthesis => false;

            public bool ShowForceOnSynthesis => true;
        }

        public class MomentAnchorFormater : IAnchorResultFormater
        {
            public string GetDisplayString(KReaAction action, ResultatsEffortsAncrage results)
            {
                // Same layout as the other formatters, but it prints results.Moment under the
                // MomentRappel label.
                return $"{Localizer[$"EnumComboActionsAncragesEcran.{action.TypeAction}", LocalizedGroup.Enums]} n°{action.NumeroAction} | {Localizer["KreaPrintResultsTab.MomentRappel", LocalizedGroup.Print]} {results.Moment.DisplayValueAndUnit} ";
            }

            public bool ShowMomentOnSynthesis => true;

            public bool ShowForceOnSynthesis => false;
        }


        public class ForceAnchorFormater : IAnchorResultFormater
        {
            public string GetDisplayString( KReaAction action, ResultatsEffortsAncrage results)
            {
                // Prints results.Effort under the EffortAxial label, the same value the
                // orthoradial formatter prints under its own label.
                return $"{Localizer[$"EnumComboActionsAncragesEcran.{action.TypeAction}", LocalizedGroup.Enums]} n°{action.NumeroAction} | {Localizer["KreaPrintResultsTab.EffortAxial", LocalizedGroup.Print]} {results.Effort.DisplayValueAndUnit} ";
            }

            public bool ShowMomentOnSynthesis => false;

            public bool ShowForceOnSynthesis => true;
        }
        public class ForceAndMomentAnchorFormater : IAnchorResultFormater
        {
            public string GetDisplayString(KReaAction action, ResultatsEffortsAncrage results)
            {
                // Joins axial effort and moment with a dash; unlike the single-value formatters,
                // this line has no trailing space.
                return $"{Localizer[$"EnumComboActionsAncragesEcran.{action.TypeAction}", LocalizedGroup.Enums]} n°{action.NumeroAction} | {Localizer["KreaPrintResultsTab.EffortAxial", LocalizedGroup.Print]} {results.Effort.DisplayValueAndUnit} - {Localizer["KreaPrintResultsTab.MomentRappel", LocalizedGroup.Print]} {results.Moment.DisplayValueAndUnit}";
            }

            public bool ShowMomentOnSynthesis => true;

            public bool ShowForceOnSynthesis => true;
        }
    }
}
