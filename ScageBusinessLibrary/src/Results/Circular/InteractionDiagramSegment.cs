/*
 * One interaction-diagram segment as a list of resistant torsor points, plus a helper that flips
 * the sign of M across whole segment lists.
 */
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.Results.Circular;

public class InteractionDiagramSegment : IInteractionDiagramSegment
{
    public InteractionDiagramSegment()
    {
        Points = new List<IResistantResultantTorsor>();
    }

    public List<IResistantResultantTorsor> Points { get; set; }

    public static List<IInteractionDiagramSegment> InvertSegmentList(List<IInteractionDiagramSegment> list)
    {
        // Builds new segments and points and leaves the input untouched. N is kept and M negated,
        // so N 100, M 50 becomes N 100, M -50.
        return list.Select(x => new InteractionDiagramSegment
        {
            Points = x.Points.Select(torsor => new ResistantResultantTorsor { N = torsor.N, M = -torsor.M }).ToList<IResistantResultantTorsor>()
        }).ToList<IInteractionDiagramSegment>();
    }
}
