/*
 * Computes modular inverses of BigNumber values and reads a hardware address from the first
 * adapter that the Windows adapter query returns. The two inverse routines use the extended
 * Euclidean algorithm. ModularInverse handles a one-word modulus by calling WordModularInverse and
 * keeps multi-word coefficients through a Reducer built on the modulus. The remaining ModMath
 * members are thin wrappers that cast object arguments to BigNumber and apply one operator or
 * helper each. AdapterInfoReader allocates unmanaged memory for GetAdaptersInfo, marshals the
 * first entry and hex-joins its address bytes. DeviceInterop only declares constants and kernel32
 * entry points.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		private sealed partial class ModMath
		{
			/// <summary>
			/// Returns the inverse of value modulo modulus, found by the extended Euclidean
			/// algorithm in single words. Example: value 3, modulus 7 gives 5,
			/// because 3 * 5 = 15 = 2 * 7 + 1. It returns 0 when value is a multiple of modulus or
			/// shares a factor with it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static uint WordModularInverse(object value, uint modulus)
			{
				// The two accumulators hold coefficient sizes whose signs alternate. So when
				// divisor reaches 1 the inverse is modulus minus previous, and when remainder
				// reaches 1 it is current. Example: value 5, modulus 7 makes previous 1, divisor
				// 2, then current 3 and remainder 1, so 3 is returned (5 * 3 = 15 = 2 * 7 + 1).
				uint divisor = modulus;
				uint remainder = RemainderUInt(value, modulus);
				uint previous = 0u;
				uint current = 1u;
				while (remainder != 0u)
				{
					if (remainder == 1u)
					{
						return current;
					}
					previous += divisor / remainder * current;
					divisor %= remainder;
					// A zero divisor before reaching 1 means value and modulus share a factor, so
					// 0 signals that there is no inverse.
					if (divisor == 0u)
					{
						return 0u;
					}
					if (divisor == 1u)
					{
						return modulus - previous;
					}
					current += remainder / divisor * previous;
					remainder %= divisor;
				}
				return 0u;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static BigNumber ModularInverse(object value, object modulus)
			{
				BigNumber modulusValue = (BigNumber)modulus;
				// A one-word modulus goes through the single-word routine, so a value with no
				// inverse gives 0 there instead of the exception thrown below.
				if (modulusValue.length == 1u)
				{
					return (BigNumber)WrapUInt(WordModularInverseOf(value, modulusValue.digits[0]));
				}
				// Index 0 of each pair holds the older entry and index 1 the newer one; each
				// division shifts the pairs down by one.
				BigNumber[] coefficients = new BigNumber[2];
				coefficients[0] = (BigNumber)WrapInt(0);
				coefficients[1] = (BigNumber)WrapInt(1);
				BigNumber[] quotients = new BigNumber[2];
				BigNumber[] remainders = new BigNumber[2];
				remainders[0] = (BigNumber)WrapInt(0);
				remainders[1] = (BigNumber)value;
				int step = 0;
				BigNumber dividend = modulusValue;
				BigNumber divisor = (BigNumber)value;
				Reducer reducer = new Reducer(modulusValue);
				while (IsNotEqual(divisor, 0u))
				{
					// Coefficient updates lag one division behind, so each update uses
					// quotients[0], the quotient from two divisions back. The first two passes
					// have no quotient to use yet.
					if (step > 1)
					{
						BigNumber next = (BigNumber)ReduceWith(reducer, coefficients[0], Multiply(coefficients[1], quotients[0]));
						coefficients[0] = coefficients[1];
						coefficients[1] = next;
					}
					BigNumber[] division = (BigNumber[])DivideWithRemainderOf(dividend, divisor);
					quotients[0] = quotients[1];
					quotients[1] = division[0];
					remainders[0] = remainders[1];
					remainders[1] = division[1];
					dividend = divisor;
					divisor = division[1];
					step++;
				}
				// When the loop ends, remainders[0] holds the last nonzero remainder, the common
				// divisor. A value of zero skips the loop, leaves it 0 and throws here.
				if (IsNotEqual(remainders[0], 1u))
				{
					throw new ArithmeticException(Strings.Lookup.GetString(13100));
				}
				// The loop stops before the last pending coefficient update, so it is applied
				// here; after a single division the value is 1, which is its own inverse.
				return step == 1 ? coefficients[1] : (BigNumber)ReduceWith(reducer, coefficients[0], Multiply(coefficients[1], quotients[0]));
			}

			/// <summary>
			/// Passes the value to BigNumber.Clear. An argument that is not a BigNumber fails the
			/// cast, as in every wrapper below.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ReleaseValue(object value)
			{
				((BigNumber)value).Clear();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsEnabled()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsDisabled()
			{
				return false;
			}

			/// <summary>
			/// Each wrapper below casts its object arguments to BigNumber and returns the result of
			/// one BigNumber operator or helper.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object WrapUInt(uint value)
			{
				return (BigNumber)value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static DivisionResult CompareValues(object value, object other)
			{
				return Compare((BigNumber)value, (BigNumber)other);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object WrapInt(int value)
			{
				return (BigNumber)value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DivideByWordOf(object value, uint operand)
			{
				return DivideByWord((BigNumber)value, operand);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ShiftLeft(object value, int count)
			{
				return (BigNumber)value << count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ShiftRight(object value, int count)
			{
				return (BigNumber)value >> count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Remainder(object value, object divisor)
			{
				return (BigNumber)value % (BigNumber)divisor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsEqual(object value, uint other)
			{
				return (BigNumber)value == other;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static uint RemainderUInt(object value, uint divisor)
			{
				return (BigNumber)value % divisor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static uint WordModularInverseOf(object value, uint modulus)
			{
				return WordModularInverse(value, modulus);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Multiply(object left, object right)
			{
				return (BigNumber)left * (BigNumber)right;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ReduceWith(object reducer, object left, object right)
			{
				return ((Reducer)reducer).Reduce((BigNumber)left, (BigNumber)right);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DivideWithRemainderOf(object dividend, object divisor)
			{
				return DivideWithRemainder((BigNumber)dividend, (BigNumber)divisor);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsNotEqual(object value, uint other)
			{
				return (BigNumber)value != other;
			}
		}

		internal class AdapterInfoReader
		{
			/// <summary>
			/// The size argument is passed by reference so the call can report the buffer size it
			/// needs.
			/// </summary>
			[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
			public static extern int GetAdaptersInfo(IntPtr buffer, ref long size);

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetMacAddress()
			{
				string address = string.Empty;
				try
				{
					// The first attempt allocates room for exactly one AdapterInfoList.
					long size = SizeOf(TypeOf(typeof(AdapterInfoList).TypeHandle));
					IntPtr buffer = AllocateMemory(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					// On result 111 the buffer is resized to the size the first call wrote back
					// and the query is repeated once.
					if (result == 111)
					{
						buffer = ReallocateMemory(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}
					// Any other nonzero result frees the buffer and leaves the address empty.
					if (result != 0)
					{
						FreeMemory(buffer);
					}
					else
					{
						// Only the structure at the start of the buffer is marshalled, so the
						// address comes from the first adapter in the list.
						AdapterInfoList info = (AdapterInfoList)PtrToStructure(buffer, TypeOf(typeof(AdapterInfoList).TypeHandle));
						// info.AddressLength bounds the number of bytes taken from info.Address. Each
						// byte is formatted with the lookup string and appended in order.
						for (int i = 0; i < info.AddressLength; i++)
						{
							address = (string)Concatenate(address, info.Address[i].ToString(Strings.Lookup.GetString(13126)));
						}
						FreeMemory(buffer);
					}
				}
				catch { }
				if (IsStringEqual(address, string.Empty))
				{
					address = "";
				}
				return address;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Type TypeOf(RuntimeTypeHandle handle)
			{
				return Type.GetTypeFromHandle(handle);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int SizeOf(Type type)
			{
				return Marshal.SizeOf(type);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr AllocateMemory(IntPtr size)
			{
				return Marshal.AllocHGlobal(size);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr ReallocateMemory(IntPtr buffer, IntPtr size)
			{
				return Marshal.ReAllocHGlobal(buffer, size);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object PtrToStructure(IntPtr buffer, Type type)
			{
				return Marshal.PtrToStructure(buffer, type);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Concatenate(object first, object second)
			{
				return string.Concat((string)first, (string)second);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void FreeMemory(IntPtr buffer)
			{
				Marshal.FreeHGlobal(buffer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsStringEqual(object first, object second)
			{
				return (string)first == (string)second;
			}
		}

		internal partial class DeviceInterop
		{
			private const int StorageQueryControlCode = 0x2D1400;
			private const int DiskControlCode = 0x2D0C10;
			private const uint GenericRead = 0x80000000;
			private const uint GenericWrite = 0x40000000;
			private const int ShareModeRead = 1;
			private const int ShareModeWrite = 2;
			private const int OpenExisting = 3;
			private const int InvalidHandle = -1;
			private const int DefaultFlag = 1;

			[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
			private static extern IntPtr CreateFile(
				string fileName,
				uint desiredAccess,
				int shareMode,
				IntPtr securityAttributes,
				int creationDisposition,
				int flagsAndAttributes,
				IntPtr templateFile);

			[DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
			private static extern bool CloseHandle(IntPtr handle);

			/// <summary>
			/// SetLastError = true lets callers read the failure code with
			/// Marshal.GetLastWin32Error after a false return.
			/// </summary>
			[DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
			internal static extern bool DeviceIoControl(
				IntPtr device,
				uint controlCode,
				IntPtr inBuffer,
				uint inBufferSize,
				[Out] IntPtr outBuffer,
				uint outBufferSize,
				ref uint bytesReturned,
				IntPtr overlapped);
		}
	}
}
