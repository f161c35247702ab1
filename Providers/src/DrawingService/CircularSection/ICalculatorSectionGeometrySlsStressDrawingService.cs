/*
 * Declares a drawing service for circular load-section results that works against a
 * reinforced-concrete calculator context.
 */
namespace Providers.DrawingService.CircularSection
{
    using ScageBusinessLibrary;
    using ScageBusinessLibrary.Results.Circular;
    using ScageBusinessLibrary.Wall;
    using SydeNo.InteractiveDrawing.Utils;
    using SydeNo.ModelUtils;

    public interface ICalculatorSectionGeometrySlsStressDrawingService : IDrawingService<ICircularLoadSectionResult, IReinforcedConcreteCalculator>
    {
        /// <summary>
        /// Supplies in one call the model and context together with the circular design parameters,
        /// the scaling and the unit-system holder that drawing relies on.
        /// </summary>
        void SetModel(ICircularLoadSectionResult model, ICircularDesignParameters designParameters, IReinforcedConcreteCalculator context, IScalingParameters scale, IHasEnumSystem hasEnumSystem);
    }
}
