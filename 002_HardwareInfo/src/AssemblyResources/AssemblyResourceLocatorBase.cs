using Results;
using Abstractions;
using Execution;
using Licensing;
using LicenseLauncher;
namespace AssemblyResources
{
    abstract class AssemblyResourceLocatorBase : ILicenseVerifier
    {
        protected LicenseManager2 resourceLocator;
        public abstract OperationResult Verify(LicenseRequestHandler handler);

        protected AssemblyResourceLocatorBase()
        {
            // Every derived verifier gets a LicenseManager2 bound to the path of the assembly
            // containing Program.
            resourceLocator = new LicenseManager2(typeof(Program).Assembly.Location);
        }
    }
}
