namespace Lanlafen.Orm.Licensing.Service {
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [DataContractAttribute(Namespace="http://vendor.example/Licensing/v3")]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseRequestBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string license;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string hardwareId;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string name;
        
        public GetHardwareLicenseRequestBody() {
            LicenseManager.Validate(typeof(GetHardwareLicenseRequestBody));
        }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseResponse {
        
        [MessageBodyMemberAttribute(Name="GetHardwareLicenseResponse", Namespace="http://vendor.example/Licensing/v3", Order=0)]
        public GetHardwareLicenseResponseBody Body;
        
        public GetHardwareLicenseResponse() {
            LicenseManager.Validate(typeof(GetHardwareLicenseResponse));
        }
    }
    
    [DataContractAttribute(Namespace="http://vendor.example/Licensing/v3")]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseResponseBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public HardwareLicenseInfo GetHardwareLicenseResult;
        
        public GetHardwareLicenseResponseBody() {
            LicenseManager.Validate(typeof(GetHardwareLicenseResponseBody));
        }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseExtendedRequest {
        
        [MessageBodyMemberAttribute(Name="GetHardwareLicenseExtended", Namespace="http://vendor.example/Licensing/v3", Order=0)]
        public GetHardwareLicenseExtendedRequestBody Body;
        
        public GetHardwareLicenseExtendedRequest() {
            LicenseManager.Validate(typeof(GetHardwareLicenseExtendedRequest));
        }
    }
    
    [DataContractAttribute(Namespace="http://vendor.example/Licensing/v3")]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseExtendedRequestBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string license;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string hardwareId;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string name;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string extraInfo;
        
        public GetHardwareLicenseExtendedRequestBody() {
            LicenseManager.Validate(typeof(GetHardwareLicenseExtendedRequestBody));
        }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseExtendedResponse {
        
        [MessageBodyMemberAttribute(Name="GetHardwareLicenseExtendedResponse", Namespace="http://vendor.example/Licensing/v3", Order=0)]
        public GetHardwareLicenseExtendedResponseBody Body;
        
        public GetHardwareLicenseExtendedResponse() {
            LicenseManager.Validate(typeof(GetHardwareLicenseExtendedResponse));
        }
    }
}
