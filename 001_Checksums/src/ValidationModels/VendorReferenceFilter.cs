using Lanlafen.Orm.Weaver;
using Mono.Cecil;

namespace ValidationModels
{
    /// <summary>
    /// The filter that the stage runs over the target's references when the license asks for a
    /// required reference: one to an assembly signed with the vendor's key.
    /// </summary>
    internal sealed class VendorReferenceFilter
    {
        private static readonly VendorReferenceFilter instance = new VendorReferenceFilter();

        public static object GetInstance()
        {
            return instance;
        }

        public bool IsVendorReference(AssemblyNameReference reference)
        {
            return reference.GetPublicKeyTokenText() == WellKnown.LanlafenPublicKeyToken;
        }
    }
}
