/*
 * Holds layout items as a list of inner lists, created empty so callers can append without null
 * checks.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Options;

namespace Providers.Options
{
    public class Layout : ILayout
    {
        public IList<IList<ILayoutableItem>> LayoutableItems { get; set; }

        public Layout()
        {
            LayoutableItems = new List<IList<ILayoutableItem>>();
        }
    }
}
