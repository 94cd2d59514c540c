namespace Lanlafen.Orm.Licensing.Service {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    [MessageContractAttribute(IsWrapped=false)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class CheckLicenseRequest {
        
        [MessageBodyMemberAttribute(Name="CheckLicense", Namespace="http://x-tensive.com/Licensing/v3", Order=0)]
        public CheckLicenseRequestBody Body;
        
        public CheckLicenseRequest() {
            ValidateRequestLicense(ResolveRequestType(typeof(CheckLicenseRequest).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
        }
        
        public CheckLicenseRequest(CheckLicenseRequestBody Body) {
            ValidateRequestLicense(ResolveRequestType(typeof(CheckLicenseRequest).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
            this.Body = Body;
        }
        
        internal static Type ResolveRequestType(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        internal static void ValidateRequestLicense(Type type) {
            LicenseManager.Validate(type);
        }
        
        internal static void RunBootstrapper() {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class CheckLicenseResponse {
        
        [MessageBodyMemberAttribute(Name="CheckLicenseResponse", Namespace="http://x-tensive.com/Licensing/v3", Order=0)]
        public CheckLicenseResponseBody Body;
        
        public CheckLicenseResponse() {
            ValidateResponseLicense(ResolveResponseType(typeof(CheckLicenseResponse).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
        }
        
        public CheckLicenseResponse(CheckLicenseResponseBody Body) {
            ValidateResponseLicense(ResolveResponseType(typeof(CheckLicenseResponse).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
            this.Body = Body;
        }
        
        internal static Type ResolveResponseType(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        internal static void ValidateResponseLicense(Type type) {
            LicenseManager.Validate(type);
        }
        
        internal static void RunBootstrapper() {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    [DataContractAttribute(Namespace="http://x-tensive.com/Licensing/v3")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class CheckLicenseRequestBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string license;
        
        [DataMemberAttribute(Order=1)]
        public System.DateTime licenseExpiryDate;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string version;
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string hardwareId;
        
        public CheckLicenseRequestBody() {
            ValidateBodyLicense(ResolveBodyType(typeof(CheckLicenseRequestBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
        }
        
        public CheckLicenseRequestBody(string license, System.DateTime licenseExpiryDate, string version, string hardwareId) {
            ValidateBodyLicense(ResolveBodyType(typeof(CheckLicenseRequestBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
            this.license = license;
            this.licenseExpiryDate = licenseExpiryDate;
            this.version = version;
            this.hardwareId = hardwareId;
        }
        
        internal static Type ResolveBodyType(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        internal static void ValidateBodyLicense(Type type) {
            LicenseManager.Validate(type);
        }
        
        internal static void RunBootstrapper() {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    [DataContractAttribute(Namespace="http://x-tensive.com/Licensing/v3")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class CheckLicenseResponseBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ValidationResult CheckLicenseResult;
        
        public CheckLicenseResponseBody() {
            ValidateResponseBodyLicense(ResolveResponseBodyType(typeof(CheckLicenseResponseBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
        }
        
        public CheckLicenseResponseBody(ValidationResult CheckLicenseResult) {
            ValidateResponseBodyLicense(ResolveResponseBodyType(typeof(CheckLicenseResponseBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
            this.CheckLicenseResult = CheckLicenseResult;
        }
        
        internal static Type ResolveResponseBodyType(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        internal static void ValidateResponseBodyLicense(Type type) {
            LicenseManager.Validate(type);
        }
        
        internal static void RunBootstrapper() {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
}
