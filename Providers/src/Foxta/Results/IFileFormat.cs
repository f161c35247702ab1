/*
 * Exposes read-only software version and extension strings that describe a result file format.
 */
namespace Providers.Foxta.Results
{
    public interface IFileFormat
    {
        string SoftwareVersion { get; }
        string SoftwareExtension { get; }
    }
}
