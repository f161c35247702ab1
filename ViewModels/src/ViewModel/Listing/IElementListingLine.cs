/*
 * One row of an element listing. Every column is already text, and the dimensions are a sequence
 * of strings.
 */
using System.Collections.Generic;

namespace ViewModels.ViewModel.Listing
{
    public interface IElementListingLine
    {
        string Number { get; }

        string Name { get; }

        string Type { get; }

        string ElementType { get; }

        string Diameter { get; }

        string Amount { get; }

        string Length { get; }

        IEnumerable<string> Dimensions { get; }

        string Mandrel { get; }

        string TotalLength { get; }

        string TotalMass { get; }
    }
}
