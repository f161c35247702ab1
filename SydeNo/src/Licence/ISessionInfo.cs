namespace SydeNo.Licence
{
    // Pour le chargement de la licence hasp
    public interface ISessionInfo
    {
        /// <summary>
        /// Session settings used when opening the HASP licence.
        /// </summary>
        string HaspId { get; }
        string IpHost { get; }
        EnumKeyType KeyType { get; }
        bool Local { get; }
        /// <summary>
        /// Kept as a raw int rather than an enum.
        /// </summary>
        int NetHaspType { get; }
    }
}
