using GalaSoft.MvvmLight.Messaging;
using UnitsNet;

namespace ViewModels.Messages;

/// <summary>
/// Sent from the graph to the table with the level that was clicked.
/// </summary>
public class GraphicalClickMessage : MessageBase
{
    public Length Level { get; }

    /// <summary>
    /// Level is expressed in metres, the storage unit, whatever unit the display shows.
    /// </summary>
    public GraphicalClickMessage(Length level) // De l'affichage vers le tableau => Level est exprimé en mètre (unité de stockage)
    {
        Level = level;
    }
}
