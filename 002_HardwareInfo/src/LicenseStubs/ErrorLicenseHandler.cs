/*
 * Verifier that always fails: Verify ignores the request and returns a session state carrying the
 * error message given at construction.
 */
using Abstractions;
using Execution;
using Results;
using Sessions;

namespace LicenseStubs
{
    internal class ErrorLicenseHandler : ILicenseVerifier
    {
        private readonly string errorMessage;

        public OperationResult Verify(LicenseRequestHandler request)
        {
            return new SessionState(errorMessage);
        }

        public ErrorLicenseHandler(string errorMessage)
        {
            this.errorMessage = errorMessage;
        }
    }
}
