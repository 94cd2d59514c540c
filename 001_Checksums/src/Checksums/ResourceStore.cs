/*
 * Reads the hardware address of the first network adapter that GetAdaptersInfo reports and returns
 * it as text, with each byte formatted through a format string from the string table. The native
 * buffer starts at the size of one AdapterInfoRecord and is grown once if the call reports that it
 * needs more. The buffer is freed after both a successful and a failed call. Any exception is
 * swallowed, so callers get an empty string whenever the address cannot be read.
 */
using System;
using System.Runtime.InteropServices;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal partial class ResourceStore
        {
            [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
            public static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long bufferSize);
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static string GetAdapterAddress()
			{
				string text = string.Empty;
				try
				{
					// The first call is sized for one record; GetAdaptersInfo writes the size it
					// needs back into size.
					long size = SizeOfType(GetTypeFromHandle(typeof(AdapterInfoRecord).TypeHandle));
					IntPtr buffer = AllocateBuffer(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					// On result 111 the buffer is reallocated to the size the call reported and
					// the call is made once more; a second failure goes to the else branch and
					// frees the buffer.
					if (result == 111)
					{
						buffer = ReallocateBuffer(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}
					if (result == 0)
					{
						// Only the record at the start of the buffer is marshaled, so any later
						// adapters in the returned list are ignored.
						AdapterInfoRecord record = (AdapterInfoRecord)ReadStructure(buffer, GetTypeFromHandle(typeof(AdapterInfoRecord).TypeHandle));
						// Each byte is formatted and appended in order, up to the count held in
						// AddressLength.
						for (int index = 0; index < record.AddressLength; index++)
						{
							// An address of zero length leaves text empty, and so does a thrown
							// exception, since text is only assigned inside this loop.
							text = (string)Concatenate(text, record.Address[index].ToString(StringTable.StringLookup.GetString(8340)));
						}
						FreeBuffer(buffer);
					}
					else
					{
						FreeBuffer(buffer);
					}
				}
				catch
				{
				}
				if (StringsEqual(text, string.Empty))
				{
					text = "";
				}
				return text;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ResourceStore()
			{
				RunStaticInit();
				InitializeInstance(this);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static System.Type GetTypeFromHandle(RuntimeTypeHandle handle)
			{
				return Type.GetTypeFromHandle(handle);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static int SizeOfType(System.Type type)
			{
				return Marshal.SizeOf(type);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static IntPtr AllocateBuffer(IntPtr size)
			{
				return Marshal.AllocHGlobal(size);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static IntPtr ReallocateBuffer(IntPtr buffer, IntPtr size)
			{
				return Marshal.ReAllocHGlobal(buffer, size);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ReadStructure(IntPtr buffer, System.Type type)
			{
				return Marshal.PtrToStructure(buffer, type);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object Concatenate(object first, object second)
			{
				return string.Concat((string)first, (string)second);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void FreeBuffer(IntPtr buffer)
			{
				Marshal.FreeHGlobal(buffer);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool StringsEqual(object first, object second)
			{
				return (string)first == (string)second;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void RunStaticInit()
			{
				App.Startup.Bootstrapper.Initialize();
			}
		}
    }
}
