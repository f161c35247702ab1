/*
 * Stores layoutable items grouped as a list of lists.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Options;

public interface ILayout
{
    IList<IList<ILayoutableItem>> LayoutableItems { get; set; }
}
