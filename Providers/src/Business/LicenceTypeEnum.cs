/*
 * Names the two licence kinds an ILicence reports through LicenceType.
 */
namespace Providers.Business
{
    public enum LicenceTypeEnum
    {
        Full,
        Trial
    }
}
