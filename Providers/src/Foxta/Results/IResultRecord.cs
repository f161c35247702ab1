/*
 * Describes a result record by header, content and total sizes, plus a settable Location, all as
 * longs.
 */
namespace Providers.Foxta.Results
{
    public interface IResultRecord
    {
        long HeaderSize { get; }
        long ContentSize { get; }
        long TotalSize { get; }
        long Location { get; set; }
    }
}
