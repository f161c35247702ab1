/*
 * Settable pair of a type name and a minimized flag.
 */
using ScageBusinessLibrary.Options;

namespace Providers.Options
{
    public class LayoutableItem : ILayoutableItem
    {
        public string TypeName { get; set; }
        public bool IsMinimized { get; set; }
    }
}
