/*
 * Declares license verification that runs through a supplied handler and returns an operation
 * result.
 */
namespace Abstractions
{
	internal interface ILicenseVerifier
	{
		Results.OperationResult Verify(Execution.LicenseRequestHandler callback);
	}
}
