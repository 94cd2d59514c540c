/*
 * Runs a verifier and sends its outcome through the PipeClient instance. The verifier receives
 * this handler, and any exception it throws becomes a SessionState holding the exception text, so
 * a result is still sent.
 */
using System;
using Results;
using Sessions;
using Abstractions;
using PipeClients;
namespace Execution
{
    internal class LicenseRequestHandler
    {
        private readonly PipeClient pipeClient;

        public void Handle(ILicenseVerifier verifier)
        {
            OperationResult handleResult;
            try
            {
                handleResult = verifier.Verify(this);
            }
            catch (Exception exception)
            {
                handleResult = new SessionState(exception.ToString());
            }

            pipeClient.SendResult(handleResult);
        }

        // Constructors

        public LicenseRequestHandler()
        {
            pipeClient = PipeClient.GetInstance();
        }
    }
}
