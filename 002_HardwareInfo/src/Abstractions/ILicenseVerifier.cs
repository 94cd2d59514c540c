namespace Abstractions
{
	internal interface ILicenseVerifier
	{
		/// <summary>
		/// Implementations check a license using the given request handler callback.
		/// </summary>
		RMAN5KkV9LSQfJccA6.OperationResult Verify(Execution.LicenseRequestHandler callback);
	}
}
