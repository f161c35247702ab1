/*
 * An MvvmLight message that tells receivers how far a data change reaches, whether they must
 * reload anyway, and which method sent it. The caller-info attributes fill in the file path and
 * member name, so senders usually pass only the first two arguments.
 */
using System.IO;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class DataChangedMessage : MessageBase
{
    public string CallerName { get; }

    public bool ForceReload { get; }

    public DataChangedType DataChangedType { get; }

    public DataChangedMessage(DataChangedType dataChangedType = DataChangedType.NoImpact, bool forceReload = false, [CallerMemberName] string memberName = "",
            [CallerFilePath] string filePath = "")
    {
        DataChangedType = dataChangedType;
        string classFileName = Path.GetFileNameWithoutExtension(filePath);
        // Example: sent from Save in a file FooViewModel.cs, CallerName becomes
        // "FooViewModel.Save".
        CallerName = classFileName + "." + memberName;

        ForceReload = forceReload;
    }
}

public enum DataChangedType
{
    Module1ShiftedCurves, 
    PilePreliminaryDesign,
    CircularPreliminaryDesignInteractionDiagram,
    Module1, 
    Module1AndCage,
    Module1AllCases, 
    Cage,
    All,
    NoImpact
}
