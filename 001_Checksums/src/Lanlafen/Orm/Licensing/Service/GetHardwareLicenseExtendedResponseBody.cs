namespace Lanlafen.Orm.Licensing.Service {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    [DataContractAttribute(Namespace="http://x-tensive.com/Licensing/v3")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class GetHardwareLicenseExtendedResponseBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public HardwareLicenseInfo GetHardwareLicenseExtendedResult;
        
        public GetHardwareLicenseExtendedResponseBody() {
            ValidateLicenseType(ResolveTypeHandle(typeof(GetHardwareLicenseExtendedResponseBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
        }
        
        public GetHardwareLicenseExtendedResponseBody(HardwareLicenseInfo GetHardwareLicenseExtendedResult) {
            ValidateLicenseType(ResolveTypeHandle(typeof(GetHardwareLicenseExtendedResponseBody).TypeHandle));
            RunBootstrapper();
            PrepareInstance(this);
            this.GetHardwareLicenseExtendedResult = GetHardwareLicenseExtendedResult;
        }
        
        internal static Type ResolveTypeHandle(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        internal static void ValidateLicenseType(Type type) {
            LicenseManager.Validate(type);
        }
        
        internal static void RunBootstrapper() {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
}
