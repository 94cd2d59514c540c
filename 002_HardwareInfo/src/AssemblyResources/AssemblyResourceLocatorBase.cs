using Results;
using Abstractions;
using Execution;
using Licensing;
using LicenseLauncher;
namespace AssemblyResources
{
    abstract class AssemblyResourceLocatorBase : ILicenseVerifier
    {
        protected LicenseLoader licenseLoader;
        public abstract OperationResult Verify(LicenseRequestHandler handler);

        protected AssemblyResourceLocatorBase()
        {
            // Every derived verifier gets a LicenseLoader bound to the path of the assembly
            // containing Program.
            licenseLoader = new LicenseLoader(typeof(Program).Assembly.Location);
        }
    }
}
