/*
 * Whether a licence is a full one or a trial.
 */
namespace SydeNo.Licence
{
    public enum LicenceTypeEnum
    {
        Full,
        Trial
    }
}
