/*
 * Lists four failure cases: unsynchronised spreadsheet files, and missing ULS results, reference
 * level or load.
 */
namespace Providers.Shared
{
    public enum FileProviderExceptionType
    {
        ExcelFilesNotSynchro, NoULSResultsFound, NoRefLevelFound, NoLoadFound
    }
}
