/*
 * Asks a remote SOAP licensing service either to issue a hardware-bound license or to validate an
 * existing one, and turns the reply into LicenseResult or LicenseStatus objects. Each public call
 * builds a new BasicHttpBinding and endpoint address, opens a generated service client, reads the
 * license, hardware id and other fields from the passed object, and disposes the client in a
 * finally block. Any exception along the way, from building the address to reading the reply,
 * becomes a result that carries only the exception message. Most members are small non-inlined
 * wrappers that cast object arguments to the concrete WCF or model type and read or set one
 * member. LicenseRecord, in the second namespace, holds the data for a validation call and checks
 * its own license through LicenseManager before storing anything.
 */
namespace HardwareLicensing {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    /// <summary>
    /// The attribute names the provider that LicenseManager would consult for this type. No method
    /// in this class calls LicenseManager.Validate on itself.
    /// </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    public static class LicenseServiceHelper
    {
        /// <summary>
        /// Called through GetBinding, so every service call gets its own freshly configured binding
        /// and no binding state is shared between calls.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private static global::System.ServiceModel.Channels.Binding CreateBinding()
        {
            global::System.ServiceModel.BasicHttpBinding binding=new global::System.ServiceModel.BasicHttpBinding();
            // The binding name is read from string table entry 1026 rather than written inline.
            SetBindingName(binding, global::StringTable.StringLookup.GetString(1026));
            // Opening and closing may take up to 30 seconds each, and waiting for a reply up to 20
            // seconds. A timeout throws, and the public methods turn that into an error result.
            SetCloseTimeout(binding, new global::System.TimeSpan(0, 0, 30));
            SetOpenTimeout(binding, new global::System.TimeSpan(0, 0, 30));
            SetReceiveTimeout(binding, new global::System.TimeSpan(0, 0, 20));
            SetAllowCookies(binding, false);
            SetBypassProxyOnLocal(binding, false);
            SetHostNameComparisonMode(binding, global::System.ServiceModel.HostNameComparisonMode.StrongWildcard);
            // The 512 KiB buffer pool and the 64 KiB message limit cap memory per reply. A larger
            // response throws and ends up as error text. With Buffered transfer, WCF requires
            // MaxBufferSize to equal MaxReceivedMessageSize, and its default is also 65536, so
            // raising this value alone makes the binding fail validation.
            SetMaxBufferPoolSize(binding, 524288L);
            SetMaxReceivedMessageSize(binding, 65536L);
            SetMessageEncoding(binding, global::System.ServiceModel.WSMessageEncoding.Text);
            SetTextEncoding(binding, GetUtf8Encoding());
            SetTransferMode(binding, global::System.ServiceModel.TransferMode.Buffered);
            SetUseDefaultWebProxy(binding, true);
            // These reader quotas bound XML parsing of replies. Nesting may go 32 levels deep, one
            // string may hold 8192 characters, arrays may hold 16384 items and name tables 16384
            // characters, and 4096 bytes are read at a time. Exceeding any of them throws while
            // the reply is being read.
            global::System.Xml.XmlDictionaryReaderQuotas quotas=new global::System.Xml.XmlDictionaryReaderQuotas();
            SetMaxDepth(quotas, 32);
            SetMaxStringContentLength(quotas, 8192);
            SetMaxArrayLength(quotas, 16384);
            SetMaxBytesPerRead(quotas, 4096);
            SetMaxNameTableCharCount(quotas, 16384);
            // The quotas object is filled in completely before it is assigned, so the binding
            // receives the final values.
            SetReaderQuotas(binding, quotas);
            // Each GetBasicHttpSecurity call returns the binding's own Security object, so setting
            // values through the nested getters changes the binding in place. With mode None, WCF
            // applies neither message nor transport security, so the credential and algorithm
            // settings below only matter if the mode is changed.
            SetSecurityMode(GetBasicHttpSecurity(binding), global::System.ServiceModel.BasicHttpSecurityMode.None);
            SetMessageClientCredentialType(GetMessageSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.BasicHttpMessageCredentialType.UserName);
            SetAlgorithmSuite(GetMessageSecurity(GetBasicHttpSecurity(binding)), GetDefaultAlgorithmSuite());
            SetTransportClientCredentialType(GetTransportSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.HttpClientCredentialType.None);
            SetProxyCredentialType(GetTransportSecurity(GetBasicHttpSecurity(binding)), global::System.ServiceModel.HttpProxyCredentialType.None);
            SetRealm(GetTransportSecurity(GetBasicHttpSecurity(binding)), "");
            return binding;
        }
        
        /// <summary>
        /// The URI comes from string table entry 1064, and no address headers are added. A
        /// malformed or relative string makes the Uri constructor throw, and since this runs inside
        /// the public methods' try blocks, it becomes an error result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private static global::System.ServiceModel.EndpointAddress CreateEndpointAddress()
        {
            return new global::System.ServiceModel.EndpointAddress(
                    new global::System.Uri(global::StringTable.StringLookup.GetString(1064)), new global::System.ServiceModel.Channels.AddressHeader[0]);
        }
        
        /// <summary>
        /// The request is cast to LicenseRequest for the machine name and extra info, and to
        /// LicenseDataBase for the license and hardware id, so it has to satisfy both casts. The
        /// method never throws: it returns either the service's license and error text, or an empty
        /// license with the exception message.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::LicenseModels.LicenseResult FetchHardwareLicense(object request)
        {
            // Every path through the try or the catch assigns this before it is returned.
            global::LicenseModels.LicenseResult result=null;
            try {
                // If creating the client throws, the inner finally never runs and control goes
                // straight to the catch below.
                global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient client=new global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient((global::System.ServiceModel.Channels.Binding)GetBinding(), (global::System.ServiceModel.EndpointAddress)GetEndpointAddress());
                try {
                    object response;
                    // A null or empty extra info string selects the three-argument operation. Any
                    // other string, even one made of spaces, selects the extended operation, which
                    // passes it as a fourth argument.
                    if (IsEmptyString(ExtractExtraInfo(request))) {
                        response=InvokeGetHardwareLicense(client, ExtractLicense(request), ExtractHardwareId(request), ExtractMachineName(request));
                    } else {
                        response=InvokeGetHardwareLicenseExtended(client, ExtractLicense(request), ExtractHardwareId(request), ExtractMachineName(request), ExtractExtraInfo(request));
                    }
                    // A null reply passes this cast but makes GetHardwareLicenseText throw a
                    // NullReferenceException. A reply of another type throws InvalidCastException.
                    // Both are caught and reported as error text.
                    global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo info=(global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)response;
                    result=new global::LicenseModels.LicenseResult((string)GetHardwareLicenseText(info), (string)GetHardwareErrorText(info));
                }
                finally {
                    if (client!=null) {
                        DisposeClient(client);
                    }
                }
            }
            catch (global::System.Exception exception) {
                // The license text is string.Empty, not null, so callers can read it without a
                // null check and still detect failure from the error text.
                result=new global::LicenseModels.LicenseResult(string.Empty, (string)GetExceptionMessage(exception));
            }
            return result;
        }
        
        /// <summary>
        /// The record must be a LicenseRecord, because GetLicenseExpiry and GetLicenseVersion cast
        /// to it. Like FetchHardwareLicense, this method returns a status instead of throwing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::LicenseStatusModels.LicenseStatus ValidateLicense(object record)
        {
            global::LicenseStatusModels.LicenseStatus status=null;
            try {
                global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient client=new global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient((global::System.ServiceModel.Channels.Binding)GetBinding(), (global::System.ServiceModel.EndpointAddress)GetEndpointAddress());
                try {
                    // The operation receives the license, the stored expiry date, the version and
                    // the hardware id, in that order.
                    global::Lanlafen.Orm.Licensing.Service.ValidationResult validationResult=(global::Lanlafen.Orm.Licensing.Service.ValidationResult)InvokeCheckLicense(client, ExtractLicense(record), GetLicenseExpiry(record), GetLicenseVersion(record), ExtractHardwareId(record));
                    // IsValid is wrapped in a nullable bool that always has a value on this path.
                    // Null validity occurs only in the catch branch.
                    status=new global::LicenseStatusModels.LicenseStatus(new bool?(GetIsValid(validationResult)), (string)GetLatestVersion(validationResult), (string)GetValidationErrorText(validationResult));
                }
                finally {
                    if (client!=null) {
                        DisposeClient(client);
                    }
                }
            }
            catch (global::System.Exception exception) {
                // Validity and latest version are both null here. A caller can therefore tell a
                // failed call from a negative answer by checking for null instead of false.
                status=new global::LicenseStatusModels.LicenseStatus(null, null, (string)GetExceptionMessage(exception));
            }
            return status;
        }
        
        /// <summary>
        /// This and the following setters and getters each perform one cast and one member access.
        /// An argument of the wrong type throws InvalidCastException. The first three cast to the
        /// Binding base class, the rest to BasicHttpBinding or to a security type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBindingName(object binding, object value)
        {
            ((global::System.ServiceModel.Channels.Binding)binding).Name=(string)value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCloseTimeout(object binding, global::System.TimeSpan value)
        {
            ((global::System.ServiceModel.Channels.Binding)binding).CloseTimeout=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOpenTimeout(object binding, global::System.TimeSpan value)
        {
            ((global::System.ServiceModel.Channels.Binding)binding).OpenTimeout=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetReceiveTimeout(object binding, global::System.TimeSpan value)
        {
            ((global::System.ServiceModel.Channels.Binding)binding).ReceiveTimeout=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAllowCookies(object binding, bool value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).AllowCookies=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBypassProxyOnLocal(object binding, bool value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).BypassProxyOnLocal=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHostNameComparisonMode(object binding, global::System.ServiceModel.HostNameComparisonMode value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).HostNameComparisonMode=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxBufferPoolSize(object binding, long value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).MaxBufferPoolSize=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxReceivedMessageSize(object binding, long value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).MaxReceivedMessageSize=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMessageEncoding(object binding, global::System.ServiceModel.WSMessageEncoding value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).MessageEncoding=value;
        }
        
        /// <summary>
        /// Returned as object so that SetTextEncoding can cast it back to Encoding. UTF-8 is the
        /// text encoding CreateBinding assigns to SOAP messages.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return global::System.Text.Encoding.UTF8;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTextEncoding(object binding, object value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).TextEncoding=(global::System.Text.Encoding)value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTransferMode(object binding, global::System.ServiceModel.TransferMode value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).TransferMode=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseDefaultWebProxy(object binding, bool value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).UseDefaultWebProxy=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxDepth(object quotas, int value)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)quotas).MaxDepth=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxStringContentLength(object quotas, int value)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)quotas).MaxStringContentLength=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxArrayLength(object quotas, int value)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)quotas).MaxArrayLength=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxBytesPerRead(object quotas, int value)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)quotas).MaxBytesPerRead=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxNameTableCharCount(object quotas, int value)
        {
            ((global::System.Xml.XmlDictionaryReaderQuotas)quotas).MaxNameTableCharCount=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetReaderQuotas(object binding, object value)
        {
            ((global::System.ServiceModel.BasicHttpBinding)binding).ReaderQuotas=(global::System.Xml.XmlDictionaryReaderQuotas)value;
        }
        
        /// <summary>
        /// Returns the binding's own security object, not a copy, which is why the nested setters
        /// in CreateBinding take effect on the binding.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBasicHttpSecurity(object binding)
        {
            return ((global::System.ServiceModel.BasicHttpBinding)binding).Security;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSecurityMode(object security, global::System.ServiceModel.BasicHttpSecurityMode value)
        {
            ((global::System.ServiceModel.BasicHttpSecurity)security).Mode=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMessageSecurity(object security)
        {
            return ((global::System.ServiceModel.BasicHttpSecurity)security).Message;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMessageClientCredentialType(object messageSecurity, global::System.ServiceModel.BasicHttpMessageCredentialType value)
        {
            ((global::System.ServiceModel.BasicHttpMessageSecurity)messageSecurity).ClientCredentialType=value;
        }
        
        /// <summary>
        /// SecurityAlgorithmSuite.Default is a shared static instance, passed on to
        /// SetAlgorithmSuite as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDefaultAlgorithmSuite()
        {
            return global::System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAlgorithmSuite(object messageSecurity, object value)
        {
            ((global::System.ServiceModel.BasicHttpMessageSecurity)messageSecurity).AlgorithmSuite=(global::System.ServiceModel.Security.SecurityAlgorithmSuite)value;
        }
        
        /// <summary>
        /// Returns the transport settings object owned by the security object, so setting its
        /// members changes the binding.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTransportSecurity(object security)
        {
            return ((global::System.ServiceModel.BasicHttpSecurity)security).Transport;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTransportClientCredentialType(object transportSecurity, global::System.ServiceModel.HttpClientCredentialType value)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)transportSecurity).ClientCredentialType=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetProxyCredentialType(object transportSecurity, global::System.ServiceModel.HttpProxyCredentialType value)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)transportSecurity).ProxyCredentialType=value;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRealm(object transportSecurity, object value)
        {
            ((global::System.ServiceModel.HttpTransportSecurity)transportSecurity).Realm=(string)value;
        }
        
        /// <summary>
        /// Creates a new binding on every call, and nothing is cached between service calls.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBinding()
        {
            return CreateBinding();
        }
        
        /// <summary>
        /// Rebuilds the address from the string table on every call, so a bad URI fails each call
        /// in the same way.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEndpointAddress()
        {
            return CreateEndpointAddress();
        }
        
        /// <summary>
        /// Requires a LicenseRequest. It is used both to choose between the two service operations
        /// and as the fourth argument of the extended call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractExtraInfo(object request)
        {
            return ((global::LicenseModels.LicenseRequest)request).GetExtraInfo();
        }
        
        /// <summary>
        /// Treats null and "" alike. A non-null argument that is not a string throws
        /// InvalidCastException instead of returning false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEmptyString(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }
        
        /// <summary>
        /// Casts to the shared base class, so both FetchHardwareLicense and ValidateLicense can use
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractLicense(object request)
        {
            return ((global::LicenseModels.LicenseDataBase)request).GetLicense();
        }
        
        /// <summary>
        /// Shared by both public methods for the same reason: the cast targets the base class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractHardwareId(object request)
        {
            return ((global::LicenseModels.LicenseDataBase)request).GetHardwareId();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExtractMachineName(object request)
        {
            return ((global::LicenseModels.LicenseRequest)request).GetMachineName();
        }
        
        /// <summary>
        /// The arguments go to the generated client in the order license, hardware id, machine
        /// name, extra info.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeGetHardwareLicenseExtended(object client, object license, object hardwareId, object name, object extraInfo)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)client).GetHardwareLicenseExtended((string)license, (string)hardwareId, (string)name, (string)extraInfo);
        }
        
        /// <summary>
        /// The three-argument form used when extra info is null or empty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeGetHardwareLicense(object client, object license, object hardwareId, object name)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)client).GetHardwareLicense((string)license, (string)hardwareId, (string)name);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHardwareLicenseText(object info)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)info).HardwareLicense;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHardwareErrorText(object info)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.HardwareLicenseInfo)info).ErrorText;
        }
        
        /// <summary>
        /// The client is disposed through IDisposable, which is the only way this class releases
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeClient(object client)
        {
            ((global::System.IDisposable)client).Dispose();
        }
        
        /// <summary>
        /// Only the message is kept, and the exception type and stack trace are dropped from the
        /// result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((global::System.Exception)exception).Message;
        }

        /// <summary>
        /// Returns the date the LicenseRecord constructor stored through SetExpiryDate.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.DateTime GetLicenseExpiry(object record)
        {
            return ((global::LicenseModels.LicenseRecord)record).GetExpiryDate();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLicenseVersion(object record)
        {
            return ((global::LicenseModels.LicenseRecord)record).Version;
        }
        
        /// <summary>
        /// The expiry date is passed as a DateTime value, and the other three arguments are cast to
        /// string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeCheckLicense(object client, object license, global::System.DateTime licenseExpiryDate, object version, object hardwareId)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ServiceSoapClient)client).CheckLicense((string)license, licenseExpiryDate, (string)version, (string)hardwareId);
        }
        
        /// <summary>
        /// A plain bool. ValidateLicense makes it nullable only when it builds the status.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetIsValid(object result)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)result).IsValid;
        }
        
        /// <summary>
        /// Passed unchanged as the second value of the LicenseStatus.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLatestVersion(object result)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)result).LatestVersion;
        }
        
        /// <summary>
        /// On a successful call this becomes the status's error text, so a call can succeed and
        /// still carry a message from the service.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetValidationErrorText(object result)
        {
            return ((global::Lanlafen.Orm.Licensing.Service.ValidationResult)result).ErrorText;
        }
    }
}
namespace LicenseModels
{
    /// <summary>
    /// LicenseManager.Validate, called in the constructor, looks up this attribute to find the
    /// provider that decides whether the type may be created.
    /// </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::LicenseProviders.LicenseProvider))]
    public class LicenseRecord : global::LicenseModels.LicenseDataBase
    {
        /// <summary>
        /// Backing store for Version. It is set once in the constructor, since the setter is
        /// private.
        /// </summary>
        private string VersionField;
        
        /// <summary>
        /// Holds the date read by GetExpiryDate and sent to the service by ValidateLicense.
        /// </summary>
        private System.DateTime latestVersionExpiryDateField;
        
        /// <summary>
        /// The base constructor runs first with the license and hardware id. Validation comes next:
        /// if no license is granted, LicenseManager.Validate throws and construction stops before
        /// the bootstrapper runs or any field of this class is set.
        /// </summary>
        public LicenseRecord(string license, global::System.DateTime latestVersionExpiryDate, string version, string hardwareId) : base(license, hardwareId)
        {
            ValidateLicenseType(GetTypeFromHandle(typeof(LicenseRecord).TypeHandle));
            // Runs on every construction, but only after validation has succeeded.
            RunBootstrapper();
            this.SetExpiryDate(latestVersionExpiryDate);
            this.Version=version;
        }
        
        /// <summary>
        /// The setter is private, so Version cannot change after construction.
        /// </summary>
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
        
        /// <summary>
        /// Public accessor whose value ValidateLicense reads through GetLicenseExpiry.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public global::System.DateTime GetExpiryDate()
        {
            return this.latestVersionExpiryDateField;
        }
        
        /// <summary>
        /// Private, so only the constructor sets the expiry date.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        private void SetExpiryDate(global::System.DateTime latestVersionExpiryDate)
        {
            this.latestVersionExpiryDateField=latestVersionExpiryDate;
        }
        
        /// <summary>
        /// Turns the type handle from the constructor back into a Type for ValidateLicenseType.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.Type GetTypeFromHandle(global::System.RuntimeTypeHandle handle)
        {
            return global::System.Type.GetTypeFromHandle(handle);
        }
        
        /// <summary>
        /// Throws LicenseException when the provider named by the type's LicenseProvider attribute
        /// does not grant a license, which aborts the LicenseRecord constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateLicenseType(global::System.Type type)
        {
            global::System.ComponentModel.LicenseManager.Validate(type);
        }

        /// <summary>
        /// A static call made from the constructor, so it runs once for each LicenseRecord created.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunBootstrapper()
        {
            global::App.Startup.Bootstrapper.Initialize();
        }
    }
}
