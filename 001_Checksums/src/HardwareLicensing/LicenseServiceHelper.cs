namespace HardwareLicensing {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    public static class LicenseServiceHelper
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private static global::System.ServiceModel.Channels.Binding CreateBinding()
        {
            global::System.ServiceModel.BasicHttpBinding binding=new global::System.ServiceModel.BasicHttpBinding();
            SetBindingName(binding, global::StringTable.StringLookup.GetString(1026));
            SetCloseTimeout(binding, new global::System.TimeSpan(0, 0, 30));
            SetOpenTimeout(binding, new global::System.TimeSpan(0, 0, 30));
            SetReceiveTimeout(binding, new global::System.TimeSpan(0, 0, 20));
            SetAllowCookies(binding, false);
            SetBypassProxyOnLocal(binding, false);
            SetHostNameComparisonMode(binding, global::System.ServiceModel.HostNameComparisonMode.StrongWildcard);
            SetMaxBufferPoolSize(binding, 524288L);
            SetMaxReceivedMessageSize(binding, 65536L);
            SetMessageEncoding(binding, global::System.ServiceModel.WSMessageEncoding.Text);
            SetTextEncoding(binding, GetUtf8Encoding());
            SetTransferMode(binding, global::System.ServiceModel.TransferMode.Buffered);
            SetUseDefaultWebProxy(binding, true);
            global::System.Xml.XmlDictionaryReaderQuotas quotas=new global::System.Xml.XmlDictionaryReaderQuotas();
            SetMaxDepth(quotas, 32);
            SetMaxStringContentLength(quotas, 8192);
            SetMaxArrayLength(quotas, 16384);
            SetMaxBytesPerRead(quotas, 4096);
            SetMaxNameTableCharCount(quotas, 16384);
            SetReaderQuotas(binding, quotas);
            SetSecurityMode(GetBasicHttpSecurity(binding), global::System.ServiceModel.BasicHttpSecurityMode.None);
            SetMessageClientCredentialType(GetMessageSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.BasicHttpMessageCredentialType.UserName);
            SetAlgorithmSuite(GetMessageSecurity(GetBasicHttpSecurity(binding)), GetDefaultAlgorithmSuite());
            SetTransportClientCredentialType(GetTransportSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.HttpClientCredentialType.None);
            SetProxyCredentialType(GetTransportSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.HttpProxyCredentialType.None);
            SetRealm(GetTransportSecurity(GetBasicHttpSecurity(binding)), "");
            return binding;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private static global::System.ServiceModel.EndpointAddress CreateEndpointAddress()
        {
            return new global::System.ServiceModel.EndpointAddress(
                    new global::System.Uri(global::StringTable.StringLookup.GetString(1064)), new global::System.ServiceModel.Channels.AddressHeader[0]);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::YF0bLFlggJekFKXxx1.LicenseResult FetchHardwareLicense(object e)
        {
            global::YF0bLFlggJekFKXxx1.LicenseResult result=null;
            try {
                global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient client=new global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient((global::System.ServiceModel.Channels.Binding)GetBinding(), (global::System.ServiceModel.EndpointAddress)GetEndpointAddress());
                try {
                    object response;
                    if (IsEmptyString(ExtractLicenseKey(e))) {
                        response=InvokeGetHardwareLicense(client, ExtractLicenseId(e), ExtractProductCode(e), ExtractMachineId(e));
                    } else {
                        response=InvokeGetHardwareLicenseExtended(client, ExtractLicenseId(e), ExtractProductCode(e), ExtractMachineId(e), ExtractLicenseKey(e));
                    }
                    global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo info=(global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)response;
                    result=new global::YF0bLFlggJekFKXxx1.LicenseResult((string)GetHardwareLicenseText(info), (string)GetHardwareErrorText(info));
                }
                finally {
                    if (client!=null) {
                        DisposeClient(client);
                    }
                }
            }
            catch (global::System.Exception exception) {
                result=new global::YF0bLFlggJekFKXxx1.LicenseResult(string.Empty, (string)GetExceptionMessage(exception));
            }
            return result;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::LicenseStatusModels.LicenseStatus ValidateLicense(object e)
        {
            global::LicenseStatusModels.LicenseStatus status=null;
            try {
                global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient client=new global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient((global::System.ServiceModel.Channels.Binding)GetBinding(), (global::System.ServiceModel.EndpointAddress)GetEndpointAddress());
                try {
                    global::Lanlafen.Orm.Licensing.Service.ValidationResult validationResult=(global::Lanlafen.Orm.Licensing.Service.ValidationResult)InvokeCheckLicense(client, ExtractLicenseId(e), GetLicenseExpiry(e), GetLicenseVersion(e), ExtractProductCode(e));
                    status=new global::LicenseStatusModels.LicenseStatus(new bool?(GetIsValid(validationResult)), (string)GetLatestVersion(validationResult), (string)GetValidationErrorText(validationResult));
                }
                finally {
                    if (client!=null) {
                        DisposeClient(client);
                    }
                }
            }
            catch (global::System.Exception exception) {
                status=new global::LicenseStatusModels.LicenseStatus(null, null, (string)GetExceptionMessage(exception));
            }
            return status;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBindingName(object e, object m)
        {
            ((global::System.ServiceModel.Channels.Binding)e).Name=(string)m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCloseTimeout(object e, global::System.TimeSpan m)
        {
            ((global::System.ServiceModel.Channels.Binding)e).CloseTimeout=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOpenTimeout(object e, global::System.TimeSpan m)
        {
            ((global::System.ServiceModel.Channels.Binding)e).OpenTimeout=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetReceiveTimeout(object e, global::System.TimeSpan m)
        {
            ((global::System.ServiceModel.Channels.Binding)e).ReceiveTimeout=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAllowCookies(object e, bool m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).AllowCookies=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBypassProxyOnLocal(object e, bool m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).BypassProxyOnLocal=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHostNameComparisonMode(object e, global::System.ServiceModel.HostNameComparisonMode m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).HostNameComparisonMode=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxBufferPoolSize(object e, long m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).MaxBufferPoolSize=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxReceivedMessageSize(object e, long m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).MaxReceivedMessageSize=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMessageEncoding(object e, global::System.ServiceModel.WSMessageEncoding m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).MessageEncoding=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return global::System.Text.Encoding.UTF8;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTextEncoding(object e, object m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).TextEncoding=(global::System.Text.Encoding)m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTransferMode(object e, global::System.ServiceModel.TransferMode m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).TransferMode=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseDefaultWebProxy(object e, bool m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).UseDefaultWebProxy=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxDepth(object e, int m)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)e).MaxDepth=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxStringContentLength(object e, int m)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)e).MaxStringContentLength=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxArrayLength(object e, int m)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)e).MaxArrayLength=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxBytesPerRead(object e, int m)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)e).MaxBytesPerRead=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxNameTableCharCount(object e, int m)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)e).MaxNameTableCharCount=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetReaderQuotas(object e, object m)
        {
            ((global::System.ServiceModel.BasicHttpBinding)e).ReaderQuotas=(global::System.Xml.XmlDictionaryReaderQuotas)m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBasicHttpSecurity(object e)
        {
            return ((global::System.ServiceModel.BasicHttpBinding)e).Security;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSecurityMode(object e, global::System.ServiceModel.BasicHttpSecurityMode m)
        {
            ((global::System.ServiceModel.BasicHttpSecurity)e).Mode=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMessageSecurity(object e)
        {
            return ((global::System.ServiceModel.BasicHttpSecurity)e).Message;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMessageClientCredentialType(object e, global::System.ServiceModel.BasicHttpMessageCredentialType m)
        {
            ((global::System.ServiceModel.BasicHttpMessageSecurity)e).ClientCredentialType=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDefaultAlgorithmSuite()
        {
            return global::System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAlgorithmSuite(object e, object m)
        {
            ((global::System.ServiceModel.BasicHttpMessageSecurity)e).AlgorithmSuite=(global::System.ServiceModel.Security.SecurityAlgorithmSuite)m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTransportSecurity(object e)
        {
            return ((global::System.ServiceModel.BasicHttpSecurity)e).Transport;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTransportClientCredentialType(object e, global::System.ServiceModel.HttpClientCredentialType m)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)e).ClientCredentialType=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetProxyCredentialType(object e, global::System.ServiceModel.HttpProxyCredentialType m)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)e).ProxyCredentialType=m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRealm(object e, object m)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)e).Realm=(string)m;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBinding()
        {
            return CreateBinding();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEndpointAddress()
        {
            return CreateEndpointAddress();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractLicenseKey(object e)
        {
            return ((global::dKsfuZGklC0nTpvly2.LicenseRequest)e).GetExtraInfo();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEmptyString(object e)
        {
            return string.IsNullOrEmpty((string)e);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractLicenseId(object e)
        {
            return ((global::LicenseModels.LicenseDataBase)e).GetLicense();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractProductCode(object e)
        {
            return ((global::LicenseModels.LicenseDataBase)e).GetHardwareId();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractMachineId(object e)
        {
            return ((global::dKsfuZGklC0nTpvly2.LicenseRequest)e).GetMachineName();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeGetHardwareLicenseExtended(object e, object m, object o, object p, object q)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)e).GetHardwareLicenseExtended((string)m, (string)o, (string)p, (string)q);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeGetHardwareLicense(object e, object m, object o, object p)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)e).GetHardwareLicense((string)m, (string)o, (string)p);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHardwareLicenseText(object e)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)e).HardwareLicense;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHardwareErrorText(object e)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)e).ErrorText;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeClient(object e)
        {
            ((global::System.IDisposable)e).Dispose();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object e)
        {
            return ((global::System.Exception)e).Message;
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.DateTime GetLicenseExpiry(object e)
        {
            return ((global::LicenseModels.LicenseRecord)e).GetExpiryDate();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLicenseVersion(object e)
        {
            return ((global::LicenseModels.LicenseRecord)e).Version;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeCheckLicense(object e, object m, global::System.DateTime licenseExpiryDate, object o, object p)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)e).CheckLicense((string)m, licenseExpiryDate, (string)o, (string)p);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetIsValid(object e)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)e).IsValid;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLatestVersion(object e)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)e).LatestVersion;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetValidationErrorText(object e)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)e).ErrorText;
        }
    }
}
namespace LicenseModels
{
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    public class LicenseRecord : global::LicenseModels.LicenseDataBase
    {
        private string VersionField;
        
        private System.DateTime latestVersionExpiryDateField;
        
        public LicenseRecord(string license, global::System.DateTime latestVersionExpiryDate, string version, string hardwareId) : base(license, hardwareId)
        {
            ValidateLicenseType(GetTypeFromHandle(typeof(LicenseRecord).TypeHandle));
            RunBootstrapper();
            this.SetExpiryDate(latestVersionExpiryDate);
            this.Version=version;
        }
        
        public string Version
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.VersionField;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                this.VersionField=value;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public global::System.DateTime GetExpiryDate()
        {
            return this.latestVersionExpiryDateField;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private void SetExpiryDate(global::System.DateTime latestVersionExpiryDate)
        {
            this.latestVersionExpiryDateField=latestVersionExpiryDate;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.Type GetTypeFromHandle(global::System.RuntimeTypeHandle handle)
        {
            return global::System.Type.GetTypeFromHandle(handle);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateLicenseType(global::System.Type type)
        {
            global::System.ComponentModel.LicenseManager.Validate(type);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunBootstrapper()
        {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
}
