/*
 * Kinds of licence key: a USB key or a software key.
 */
namespace SydeNo.Licence
{
    public enum EnumKeyType
    {
        Usb, 
        SoftKey
    }
}
