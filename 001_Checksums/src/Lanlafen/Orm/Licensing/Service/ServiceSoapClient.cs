/*
 * Wraps a SOAP licensing service in a typed WCF client. Each public method packs its arguments
 * into a request body and sends it through the matching explicit ServiceSoap member, which
 * forwards it to the channel supplied by ClientBase. The method then returns the single result
 * field from the response body. The explicit members keep the message-level request and response
 * types off the class's public surface while still fulfilling the contract. The constructors only
 * choose how the endpoint is configured.
 */
namespace Lanlafen.Orm.Licensing.Service
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;

    /// <summary>
    /// ClientBase owns the underlying communication channel, so an instance should be closed, or
    /// aborted after a fault, once the caller is done with it.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal class ServiceSoapClient : ClientBase<ServiceSoap>, ServiceSoap
    {
        #region Constructors

        /// <summary>
        /// Uses the default endpoint configured for the ServiceSoap contract in the application's
        /// configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// The address string replaces the address of the named configuration endpoint, while that
        /// endpoint's binding is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Builds the client entirely in code, so no configuration entry is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetHardwareLicenseResponse ServiceSoap.GetHardwareLicense(GetHardwareLicenseRequest request)
        {
            // The call is synchronous, and communication or fault exceptions from the channel
            // reach the caller unchanged.
            return Channel.GetHardwareLicense(request);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HardwareLicenseInfo GetHardwareLicense(string license, string hardwareId, string name)
        {
            GetHardwareLicenseRequest inValue = new GetHardwareLicenseRequest();
            inValue.Body = new GetHardwareLicenseRequestBody();
            inValue.Body.license = license;
            inValue.Body.hardwareId = hardwareId;
            inValue.Body.name = name;
            // The cast is needed to reach the explicit member, because the public overload of the
            // same name takes different parameters.
            GetHardwareLicenseResponse retVal = ((ServiceSoap)this).GetHardwareLicense(inValue);
            // If the response has no body, this dereference throws instead of returning null.
            return retVal.Body.GetHardwareLicenseResult;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetHardwareLicenseExtendedResponse ServiceSoap.GetHardwareLicenseExtended(GetHardwareLicenseExtendedRequest request)
        {
            return Channel.GetHardwareLicenseExtended(request);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HardwareLicenseInfo GetHardwareLicenseExtended(string license, string hardwareId, string name, string extraInfo)
        {
            GetHardwareLicenseExtendedRequest inValue = new GetHardwareLicenseExtendedRequest();
            inValue.Body = new GetHardwareLicenseExtendedRequestBody();
            inValue.Body.license = license;
            inValue.Body.hardwareId = hardwareId;
            inValue.Body.name = name;
            // extraInfo is the only field that differs from the plain GetHardwareLicense request.
            inValue.Body.extraInfo = extraInfo;
            GetHardwareLicenseExtendedResponse retVal = ((ServiceSoap)this).GetHardwareLicenseExtended(inValue);
            return retVal.Body.GetHardwareLicenseExtendedResult;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CheckLicenseResponse ServiceSoap.CheckLicense(CheckLicenseRequest request)
        {
            return Channel.CheckLicense(request);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidationResult CheckLicense(string license, DateTime licenseExpiryDate, string version, string hardwareId)
        {
            CheckLicenseRequest inValue = new CheckLicenseRequest();
            inValue.Body = new CheckLicenseRequestBody();
            inValue.Body.license = license;
            inValue.Body.licenseExpiryDate = licenseExpiryDate;
            inValue.Body.version = version;
            inValue.Body.hardwareId = hardwareId;
            CheckLicenseResponse retVal = ((ServiceSoap)this).CheckLicense(inValue);
            // The validation result is passed back as received, and the service's verdict is not
            // checked here.
            return retVal.Body.CheckLicenseResult;
        }
    }
}
