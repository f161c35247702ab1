/*
 * Holds maximized cards in nested observable collections and minimized cards in a single one, and
 * can produce or restore an ILayout.
 */
using System.Collections.ObjectModel;

namespace ScageBusinessLibrary.Options;

public interface ILayoutContainer
{
    public ObservableCollection<ObservableCollection<ILayoutableItem>> MaximizedCards { get; }
    public ObservableCollection<ILayoutableItem> MinimizedCards { get; }
    ILayout GetLayout();
    void RestoreLayout(ILayout layout);
}
