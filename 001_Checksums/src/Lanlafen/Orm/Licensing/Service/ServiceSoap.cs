using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using LicenseProviders;

[LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
internal class LicenseCounters
{
    #region Static fields

    internal static Dictionary<string, int> LimitCounts;

    #endregion
}

[LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
internal static class ProductInfo
{
    #region Static fields

    public const string ProductName = "DataObjects.Net";
    public const string CompanyName = "Lanlafen LLC";
    public const string Copyright = "© 2003-2016 Lanlafen LLC";
    public const string VersionDescription = "5.0.8, Net40-Release, 6c67500d76d2:2016-02-15";
    public const string AssemblyVersion = "5.0.0.0";
    public const string BuildVersion = "5.0.8.1635";
    public const string SignatureHash = "93a6c53d77a5296c";
    public const string BuildConfiguration = "Net40-Release";

    #endregion
}

namespace Lanlafen.Orm.Licensing.Service
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://licensing.example/Licensing/v3", ConfigurationName="Service.Service" + "Soap")]
    internal interface ServiceSoap
    {
        [OperationContractAttribute(Action="http://licensing.example/Licensing/v3/Get" + @"HardwareLicense", ReplyAction="*")]
        GetHardwareLicenseResponse GetHardwareLicense(GetHardwareLicenseRequest request);

        [OperationContractAttribute(Action="http://licensing.example/Licensing/v3/Get" + @"HardwareLicenseExtended", ReplyAction="*")]
        GetHardwareLicenseExtendedResponse GetHardwareLicenseExtended(GetHardwareLicenseExtendedRequest request);

        [OperationContractAttribute(Action="http://licensing.example/Licensing/v3/Check" + @"License", ReplyAction="*")]
        CheckLicenseResponse CheckLicense(CheckLicenseRequest request);
    }
}

[LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
internal static class ProductDetails
{
    #region Static fields

    public const string DetailProductName = "DataObjects.Net";
    public const string DetailCompanyName = "Lanlafen LLC";
    public const string DetailCopyright = "© 2003-2016 Lanlafen LLC";
    public const string DetailVersionDescription = "5.0.8, Net40-Release, 6c67500d76d2:2016-02-15";
    public const string DetailAssemblyVersion = "5.0.0.0";
    public const string DetailBuildVersion = "5.0.8.1635";
    public const string DetailSignatureHash = "93a6c53d77a5296c";
    public const string DetailBuildConfiguration = "Net40-Release";

    #endregion
}

namespace LicenseTerms
{
    internal enum TrialLimit : int
    {
        Trial_Days = 0,
        Runtime_Minutes = 1
    }
}
