namespace Lanlafen.Orm.Licensing.Service {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/Licensing/v3", ConfigurationName="Service.ServiceSoap")]
    internal interface ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Licensing/v3/GetHardwareLicense", ReplyAction="*")]
        GetHardwareLicenseResponse GetHardwareLicense(GetHardwareLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Licensing/v3/GetHardwareLicenseExtended", ReplyAction="*")]
        GetHardwareLicenseExtendedResponse GetHardwareLicenseExtended(GetHardwareLicenseExtendedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Licensing/v3/CheckLicense", ReplyAction="*")]
        CheckLicenseResponse CheckLicense(CheckLicenseRequest request);
    }
}
