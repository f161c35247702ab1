/*
 * A licence held on a HASP key through the Aladdin HASP library. It carries customer, key, host
 * and IP details, a full or trial type, an optional expiration date, products as string pairs and
 * a feature list. It exposes HASP objects for the main program and its evaluation mode, a status
 * string, and LogIn, which reports success as a bool, paired with LogOut.
 */
using Aladdin.HASP;
using System;
using System.Collections.Generic;

namespace SydeNo.Licence
{
    public interface ILicence
    {
        String LicenceDescription { get; }
        string CustomerName { get; set; }
        string KeyType { get; set; }
        string KeyId { get; set; }
        string HostName { get; set; }
        string Ip { get; set; }
        LicenceTypeEnum LicenceType { get; set; }
        DateTime ExpirationDate { get; set; }
        bool HasExpirationDate { get; set; }
        List<Tuple<String, String>> Products { get; set; }
        List<string> Features { get; set; }
        Hasp MainProgramHaspObject { get; }
        Hasp MainProgramHaspObjectEvaluation { get; }
        bool IsLoggedScage { get; }
        bool IsEvaluation { get; }
        String Status { get; }

        bool LogIn();
        void LogOut();
    }
}
