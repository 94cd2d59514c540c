using System;
using System.Numerics;

namespace Checksums
{
	internal sealed partial class CryptoHelper
	{
		/// <summary>
		/// Sign of a comparison of two big numbers.
		/// </summary>
		internal enum BigNumberSeed
		{
			Negative = -1,
			Zero = 0,
			Positive = 1
		}

		/// <summary>
		/// Unsigned big number kept as a System.Numerics.BigInteger. Digits shows it as
		/// little-endian 32-bit words, Length as their count (at least 1).
		/// </summary>
		internal sealed class BigNumber
		{
			internal BigInteger value;

			internal BigNumber(BigInteger value)
			{
				this.value = value;
			}

			/// <summary>
			/// The bytes are read big-endian and unsigned, as RSAParameters hold them.
			/// </summary>
			public BigNumber(byte[] bytes)
			{
				// The extra high zero byte stops BigInteger from reading a set top bit as a sign,
				// so {0x80} becomes 128, not -128. An empty array gives zero.
				byte[] little = new byte[bytes.Length + 1];
				for (int i = 0; i < bytes.Length; i++)
				{
					little[i] = bytes[bytes.Length - 1 - i];
				}
				value = new BigInteger(little);
			}

			internal uint[] Digits
			{
				get
				{
					// ToByteArray is little-endian two's complement, so 128 comes back as 80 00
					// and 2^32 as 00 00 00 00 01, giving the words {0, 1}.
					byte[] bytes = value.ToByteArray();
					uint[] digits = new uint[(bytes.Length + 3) / 4];
					for (int i = 0; i < bytes.Length; i++)
					{
						digits[i / 4] |= (uint)bytes[i] << (8 * (i % 4));
					}
					int length = digits.Length;
					// Zero words left over from the sign byte are dropped, but one word is always
					// kept so that zero has Length 1.
					while (length > 1 && digits[length - 1] == 0u)
					{
						length--;
					}
					Array.Resize(ref digits, length);
					return digits;
				}
			}

			internal uint Length
			{
				// Rebuilds the whole Digits array on every read.
				get { return (uint)Digits.Length; }
			}

			/// <summary>
			/// Big-endian unsigned bytes without leading zeros (zero gives one zero byte).
			/// </summary>
			internal byte[] GetBytes()
			{
				byte[] little = value.ToByteArray();
				int length = little.Length;
				// Drops the sign byte: 128 gives 80 00, which is trimmed to the single byte 80.
				while (length > 1 && little[length - 1] == 0)
				{
					length--;
				}
				byte[] result = new byte[length];
				for (int i = 0; i < length; i++)
				{
					result[i] = little[length - 1 - i];
				}
				return result;
			}

			internal BigNumber ModPow(BigNumber exponent, BigNumber modulus)
			{
				// Throws DivideByZeroException for a zero modulus and ArgumentOutOfRangeException
				// for a negative exponent.
				return new BigNumber(BigInteger.ModPow(value, exponent.value, modulus.value));
			}

			internal BigNumber Gcd(BigNumber other)
			{
				return new BigNumber(BigInteger.GreatestCommonDivisor(value, other.value));
			}

			/// <summary>
			/// Wipes the value.
			/// </summary>
			internal void Wipe()
			{
				value = BigInteger.Zero;
			}

			internal static BigNumberSeed Compare(BigNumber left, BigNumber right)
			{
				// CompareTo may return any negative or positive number; Math.Sign maps it onto the
				// three enum values.
				return (BigNumberSeed)Math.Sign(left.value.CompareTo(right.value));
			}

			public static implicit operator BigNumber(uint value)
			{
				return new BigNumber(new BigInteger(value));
			}

			public static implicit operator BigNumber(int value)
			{
				return new BigNumber(new BigInteger(value));
			}

			public static BigNumber operator *(BigNumber left, BigNumber right)
			{
				return new BigNumber(left.value * right.value);
			}

			public static BigNumber operator -(BigNumber left, BigNumber right)
			{
				// There is no wrap-around, so a smaller left gives a negative value.
				// ReductionContext.Subtract gives the result reduced by a modulus.
				return new BigNumber(left.value - right.value);
			}

			public static BigNumber operator %(BigNumber left, BigNumber right)
			{
				return new BigNumber(left.value % right.value);
			}

			public static uint operator %(BigNumber left, uint right)
			{
				return (uint)(left.value % right);
			}

			public static BigNumber operator <<(BigNumber left, int count)
			{
				return new BigNumber(left.value << count);
			}

			public static BigNumber operator >>(BigNumber left, int count)
			{
				return new BigNumber(left.value >> count);
			}

			/// <summary>
			/// Only BigNumber against uint is overloaded. == between two BigNumbers compares
			/// references, so use Equals or Compare for value equality.
			/// </summary>
			public static bool operator ==(BigNumber left, uint right)
			{
				return left.value == right;
			}

			public static bool operator !=(BigNumber left, uint right)
			{
				return left.value != right;
			}

			public override bool Equals(object obj)
			{
				return obj is BigNumber && ((BigNumber)obj).value == value;
			}

			public override int GetHashCode()
			{
				return value.GetHashCode();
			}
		}

		/// <summary>
		/// Arithmetic modulo a fixed modulus, as the inverse computation in ModularArithmetic
		/// needs it.
		/// </summary>
		internal sealed class ReductionContext
		{
			private readonly BigInteger modulus;

			internal ReductionContext(BigNumber modulus)
			{
				this.modulus = modulus.value;
			}

			/// <summary>
			/// (left - right) mod modulus, never negative.
			/// </summary>
			internal BigNumber Subtract(BigNumber left, BigNumber right)
			{
				// Remainder keeps the sign of the dividend: modulo 7, 3 - 5 gives -2, which is
				// moved up to 5.
				BigInteger difference = BigInteger.Remainder(left.value - right.value, modulus);
				return new BigNumber(difference.Sign < 0 ? difference + modulus : difference);
			}
		}

		private sealed partial class ModularArithmetic
		{
			internal static BigNumberSeed CompareNumbers(object left, object right)
			{
				return BigNumber.Compare((BigNumber)left, (BigNumber)right);
			}

			internal static object DivideNumber(object left, uint right)
			{
				// The result is truncated, and a zero divisor throws DivideByZeroException.
				return new BigNumber(((BigNumber)left).value / right);
			}

			/// <summary>
			/// Index 0 is the quotient, index 1 the remainder.
			/// </summary>
			internal static object DivRemNumbers(object left, object right)
			{
				BigInteger remainder;
				// For 17 and 5 this gives {3, 2}.
				BigInteger quotient = BigInteger.DivRem(((BigNumber)left).value, ((BigNumber)right).value, out remainder);
				return new BigNumber[] { new BigNumber(quotient), new BigNumber(remainder) };
			}
		}
	}
}
