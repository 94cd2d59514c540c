/*
 * Computes greatest common divisors and modular inverses of BigNumber values, passing arguments as
 * object and casting them back inside small wrapper methods. BinaryGcd and ModularInverse both run
 * Euclidean division on full numbers. BinaryGcd switches to a word-sized binary GCD once the
 * divisor fits in one digit. ModularInverse hands a one-digit modulus to the uint extended Euclid
 * in ModularInverseUInt, and otherwise keeps its coefficients through subtraction in a
 * ReductionContext built on the modulus. Each constructed instance runs the bootstrapper before
 * its own initialization.
 */
using System;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
		private sealed partial class ModularArithmetic
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static BigNumber BinaryGcd(object value, object modulus)
			{
				BigNumber divisor = (BigNumber)value;
				BigNumber dividend = (BigNumber)modulus;
				BigNumber previous = dividend;
				// Plain Euclidean steps run while the divisor has more than one digit; previous
				// keeps the last divisor, so an exact division can return it directly.
				while (divisor.Length > 1u)
				{
					previous = divisor;
					divisor = (BigNumber)Remainder(dividend, divisor);
					dividend = previous;
				}
				// A zero divisor means the last division was exact, so the last nonzero remainder,
				// held in previous, is the gcd.
				if (IsEqualTo(divisor, 0u))
				{
					return previous;
				}
				uint first = divisor.Digits[0];
				// Reducing the big dividend by the one-word divisor lets the rest of the search
				// run on uint values.
				uint second = RemainderUInt(dividend, first);
				int shift = 0;
				// Shared factors of two are removed and counted in shift, then restored on the
				// result.
				while (((second | first) & 1u) == 0u)
				{
					second >>= 1;
					first >>= 1;
					shift++;
				}
				// Each pass strips factors of two, which can no longer be shared, then replaces
				// the larger odd value by half their even difference; equal values send second to
				// zero and end the loop. Example: first 12 and second 18 % 12 = 6 lose one shared
				// two (shift 1), giving 6 and 3; first drops to 3, equal values zero second, and 3
				// << 1 = 6 is returned.
				while (second != 0u)
				{
					while ((second & 1u) == 0u)
					{
						second >>= 1;
					}
					while ((first & 1u) == 0u)
					{
						first >>= 1;
					}
					if (second < first)
					{
						first = first - second >> 1;
					}
					else
					{
						second = second - first >> 1;
					}
				}
				return (BigNumber)ToLargeIntegerObject(first << shift);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static uint ModularInverseUInt(object value, uint modulus)
			{
				uint dividend = modulus;
				uint divisor = RemainderUInt(value, modulus);
				uint lower = 0u;
				uint upper = 1u;
				while (divisor != 0u)
				{
					if (divisor == 1u)
					{
						return upper;
					}
					lower += dividend / divisor * upper;
					dividend %= divisor;
					// A zero remainder leaves the gcd in divisor, and it is above 1, so no inverse
					// exists.
					if (dividend == 0u)
					{
						break;
					}
					if (dividend == 1u)
					{
						return modulus - lower;
					}
					upper += divisor / dividend * lower;
					divisor %= dividend;
				}
				return 0u;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static BigNumber ModularInverse(object value, object modulus)
			{
				BigNumber modulusNumber = (BigNumber)modulus;
				// A one-digit modulus goes to the uint routine, where no inverse comes back as 0
				// rather than an exception.
				if (modulusNumber.Length == 1u)
				{
					return (BigNumber)ToLargeIntegerObject(ModularInverseOf(value, modulusNumber.Digits[0]));
				}
				BigNumber[] coefficients = new BigNumber[2];
				coefficients[0] = (BigNumber)IntToLargeInteger(0);
				coefficients[1] = (BigNumber)IntToLargeInteger(1);
				BigNumber[] quotients = new BigNumber[2];
				BigNumber[] remainders = new BigNumber[2];
				// remainders[0] starts at zero, so a zero value, which skips the loop, fails the
				// gcd check.
				remainders[0] = (BigNumber)IntToLargeInteger(0);
				remainders[1] = (BigNumber)value;
				int step = 0;
				BigNumber dividend = modulusNumber;
				BigNumber divisor = (BigNumber)value;
				ReductionContext context = new ReductionContext(modulusNumber);
				while (IsNotEqualTo(divisor, 0u))
				{
					if (step > 1)
					{
						BigNumber next = (BigNumber)SubtractModulo(context, coefficients[0], Multiply(coefficients[1], quotients[0]));
						coefficients[0] = coefficients[1];
						coefficients[1] = next;
					}
					BigNumber[] division = (BigNumber[])DivideWithRemainder(dividend, divisor);
					quotients[0] = quotients[1];
					quotients[1] = division[0];
					remainders[0] = remainders[1];
					remainders[1] = division[1];
					dividend = divisor;
					divisor = division[1];
					step++;
				}
				if (IsNotEqualTo(remainders[0], 1u))
				{
					throw new ArithmeticException(StringTable.StringLookup.GetString(8314));
				}
				// The loop ends before its last lagged update, so that update is applied here; after a
				// single division the value is 1, which is its own inverse.
				return step == 1 ? coefficients[1] : (BigNumber)SubtractModulo(context, coefficients[0], Multiply(coefficients[1], quotients[0]));
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ModularArithmetic()
			{
				RunStaticInit();
				InitializeInstance(this);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void WipeValue(object value)
			{
				((BigNumber)value).Wipe();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ToLargeIntegerObject(uint value)
			{
				return (BigNumber)value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static BigNumberSeed CompareValues(object left, object right)
			{
				return CompareNumbers(left, right);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object IntToLargeInteger(int value)
			{
				return (BigNumber)value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object DivideByUInt(object left, uint right)
			{
				return DivideNumber(left, right);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ShiftLeft(object value, int count)
			{
				return (BigNumber)value << count;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ShiftRight(object value, int count)
			{
				return (BigNumber)value >> count;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object Remainder(object left, object right)
			{
				return (BigNumber)left % (BigNumber)right;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool IsEqualTo(object left, uint right)
			{
				return (BigNumber)left == right;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static uint RemainderUInt(object left, uint right)
			{
				return (BigNumber)left % right;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static uint ModularInverseOf(object value, uint modulus)
			{
				return ModularInverseUInt(value, modulus);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object Multiply(object left, object right)
			{
				return (BigNumber)left * (BigNumber)right;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object SubtractModulo(object context, object left, object right)
			{
				return ((ReductionContext)context).Subtract((BigNumber)left, (BigNumber)right);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object DivideWithRemainder(object left, object right)
			{
				return DivRemNumbers(left, right);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool IsNotEqualTo(object left, uint right)
			{
				return (BigNumber)left != right;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void RunStaticInit()
			{
				App.Startup.Bootstrapper.Initialize();
			}
		}
    }
}
