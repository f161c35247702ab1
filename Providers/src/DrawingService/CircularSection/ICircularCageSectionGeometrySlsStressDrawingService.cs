/*
 * Declares a drawing service for circular load-section results within a project context, with a
 * read-write ShowSlsStress switch that callers can toggle.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService.CircularSection
{
    public interface ICircularCageSectionGeometrySlsStressDrawingService : IDrawingService<ICircularLoadSectionResult, IScageProject>
    {
        bool ShowSlsStress { get; set; }
    }
}
