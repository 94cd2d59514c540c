using System.IO.Pipes;
using BinarySerialization;
using LicenseConfiguration;
using Results;

namespace PipeClients
{
    internal class PipeClient
    {
        public static PipeClient GetInstance()
        {
            return new PipeClient();
        }

        /// <summary>
        /// Waits for the caller's pipe server, then writes the result's dictionary to it.
        /// </summary>
        public void SendResult(OperationResult result)
        {
            using (NamedPipeClientStream stream = new NamedPipeClientStream(".", LicenseConstants.PipeConfiguration.PipeName, PipeDirection.Out))
            {
                stream.Connect();
                BinarySerializer.Serialize(result.ToDictionary(), stream);
            }
        }
    }
}
