/*
 * Builds a WCF client for a licensing SOAP service and exposes three calls: hardware license
 * lookup, an extended lookup with extra info, and license checking. Each public method copies its
 * arguments into a request message body and calls the interface member through an interface cast.
 * That member forwards the message to the channel from ClientBase, and the caller gets back the
 * unwrapped result from the response body.
 */
namespace Lanlafen.Orm.Licensing.Service
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0")]
	internal class ServiceSoapClient : ClientBase<ServiceSoap>, ServiceSoap
	{
		/// <summary>
		/// Takes its endpoint from application configuration for the ServiceSoap contract rather
		/// than from code.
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
        /// The string address replaces the address given in the named configuration endpoint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
		{
		}

        /// <summary>
        /// Needs no configuration file, because both binding and address come from the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), MethodImpl(MethodImplOptions.NoInlining)]
		GetHardwareLicenseResponse ServiceSoap.GetHardwareLicense(GetHardwareLicenseRequest request)
		{
            // Passes the message unchanged to the channel proxy, so WCF communication and fault
            // exceptions reach the caller directly.
            return Channel.GetHardwareLicense(request);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HardwareLicenseInfo GetHardwareLicense(string license, string hardwareId, string name)
		{
			GetHardwareLicenseRequest e = new GetHardwareLicenseRequest();
			e.Body = new GetHardwareLicenseRequestBody();
			e.Body.license = license;
			e.Body.hardwareId = hardwareId;
			e.Body.name = name;
            // The cast is needed because the message-level member is an explicit interface
            // implementation and is reachable only through ServiceSoap.
            GetHardwareLicenseResponse o = ((ServiceSoap) this).GetHardwareLicense(e);
			return o.Body.GetHardwareLicenseResult;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), MethodImpl(MethodImplOptions.NoInlining)]
		GetHardwareLicenseExtendedResponse ServiceSoap.GetHardwareLicenseExtended(GetHardwareLicenseExtendedRequest request)
		{
            return Channel.GetHardwareLicenseExtended(request);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HardwareLicenseInfo GetHardwareLicenseExtended(string license, string hardwareId, string name, string extraInfo)
		{
			GetHardwareLicenseExtendedRequest e = new GetHardwareLicenseExtendedRequest();
			e.Body = new GetHardwareLicenseExtendedRequestBody();
			e.Body.license = license;
			e.Body.hardwareId = hardwareId;
			e.Body.name = name;
			// This field is all that separates the extended request from the plain one.
			e.Body.extraInfo = extraInfo;
            GetHardwareLicenseExtendedResponse o = ((ServiceSoap) this).GetHardwareLicenseExtended(e);
			return o.Body.GetHardwareLicenseExtendedResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Advanced)]
		CheckLicenseResponse ServiceSoap.CheckLicense(CheckLicenseRequest request)
		{
            return Channel.CheckLicense(request);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidationResult CheckLicense(string license, DateTime licenseExpiryDate, string version, string hardwareId)
		{
			CheckLicenseRequest e = new CheckLicenseRequest();
			e.Body = new CheckLicenseRequestBody();
			e.Body.license = license;
			// The DateTime is sent as given, with no conversion here, and is serialized by the
			// binding.
			e.Body.licenseExpiryDate = licenseExpiryDate;
			e.Body.version = version;
			e.Body.hardwareId = hardwareId;
			CheckLicenseResponse o = ((ServiceSoap) this).CheckLicense(e);

			// Returns only the result member of the response body, so the envelope is dropped
			// here.
			return o.Body.CheckLicenseResult;
		}
	}
}
