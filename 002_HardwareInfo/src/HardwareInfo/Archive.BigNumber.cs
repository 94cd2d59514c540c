using System;
using System.Numerics;

namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		/// <summary>
		/// The sign of a comparison. BigNumber's (sign, length) constructor takes it, and ModMath's
		/// CompareValues hands it on.
		/// </summary>
		internal enum DivisionResult
		{
			/// <summary>
			/// The values match Math.Sign's results, so Compare casts its output straight to this
			/// type.
			/// </summary>
			Negative = -1,
			Zero = 0,
			Positive = 1
		}

		/// <summary>
		/// An unsigned number held in 32-bit words, lowest word first. The arithmetic is done by
		/// System.Numerics.BigInteger; length always counts the words up to the highest non-zero
		/// one, and at least one.
		/// </summary>
		internal partial class BigNumber
		{
			/// <summary>
			/// Reads unsigned big-endian bytes, the order of RSA key and block bytes.
			/// </summary>
			public BigNumber(byte[] data)
				: this(FromBytes(data))
			{
			}

			public byte[] GetBytes()
			{
				byte[] bytes = this.ToBig().ToByteArray();
				int size = bytes.Length;
				// ToByteArray is little-endian two's complement and can end in a 0 sign byte,
				// which is dropped here. For example, 128 gives {0x80, 0x00} and so {0x80}. Zero
				// still yields one byte.
				if (size > 1 && bytes[size - 1] == 0)
				{
					size--;
				}
				byte[] result = new byte[size];
				// The bytes are reversed into big-endian order.
				for (int i = 0; i < size; i++)
				{
					result[i] = bytes[size - 1 - i];
				}
				return result;
			}

			public BigNumber ModPow(BigNumber exponent, BigNumber modulus)
			{
				return FromBig(BigInteger.ModPow(this.ToBig(), exponent.ToBig(), modulus.ToBig()));
			}

			public BigNumber Gcd(BigNumber other)
			{
				return FromBig(BigInteger.GreatestCommonDivisor(this.ToBig(), other.ToBig()));
			}

			public void Clear()
			{
				// The digits array keeps its size; only the length is reset, so the number reads
				// as zero.
				Array.Clear(this.digits, 0, this.digits.Length);
				this.length = 1;
			}

			internal BigInteger ToBig()
			{
				// The extra top byte stays 0, so BigInteger reads the words as non-negative. For
				// example, the word 0xFFFFFFFF gives FF FF FF FF 00, which is 4294967295, not -1.
				byte[] bytes = new byte[this.length * 4 + 1];
				for (int i = 0; i < this.length * 4; i++)
				{
					bytes[i] = (byte)(this.digits[i / 4] >> (i % 4 * 8));
				}
				return new BigInteger(bytes);
			}

			internal static BigNumber FromBig(BigInteger value)
			{
				// A negative value cannot be held, so subtraction that goes below zero throws
				// here.
				if (value.Sign < 0)
				{
					throw new ArithmeticException();
				}
				byte[] bytes = value.ToByteArray();
				// The word count rounds the byte count up. For example, 5 bytes give (5 + 3) / 4 =
				// 2 words.
				BigNumber result = new BigNumber(DivisionResult.Positive, (uint)(bytes.Length + 3) / 4);
				for (int i = 0; i < bytes.Length; i++)
				{
					result.digits[i / 4] |= (uint)bytes[i] << (i % 4 * 8);
				}
				// A sign byte can leave a zero top word, which is trimmed to keep the length rule.
				// For example, 0xFFFFFFFF comes as 5 bytes, fills 2 words, and ends with length 1.
				while (result.length > 1 && result.digits[result.length - 1] == 0)
				{
					result.length--;
				}
				return result;
			}

			private static BigNumber FromBytes(byte[] data)
			{
				// The input is reversed into little-endian order with a trailing 0 byte so it
				// reads as unsigned. Empty input gives zero.
				byte[] bytes = new byte[data.Length + 1];
				for (int i = 0; i < data.Length; i++)
				{
					bytes[i] = data[data.Length - 1 - i];
				}
				return FromBig(new BigInteger(bytes));
			}

			public static implicit operator BigNumber(uint value)
			{
				return FromBig(value);
			}

			public static implicit operator BigNumber(int value)
			{
				// The checked cast throws OverflowException for a negative int instead of wrapping
				// it to a large value.
				return FromBig(checked((uint)value));
			}

			public static BigNumber operator -(BigNumber left, BigNumber right)
			{
				return FromBig(left.ToBig() - right.ToBig());
			}

			public static BigNumber operator *(BigNumber left, BigNumber right)
			{
				return FromBig(left.ToBig() * right.ToBig());
			}

			public static BigNumber operator %(BigNumber left, BigNumber right)
			{
				return FromBig(left.ToBig() % right.ToBig());
			}

			public static uint operator %(BigNumber left, uint right)
			{
				// The remainder is below right, so it always fits in a uint.
				return (uint)(left.ToBig() % right);
			}

			public static BigNumber operator <<(BigNumber value, int count)
			{
				return FromBig(value.ToBig() << count);
			}

			public static BigNumber operator >>(BigNumber value, int count)
			{
				return FromBig(value.ToBig() >> count);
			}

			public static bool operator ==(BigNumber left, BigNumber right)
			{
				return left.ToBig() == right.ToBig();
			}

			public static bool operator !=(BigNumber left, BigNumber right)
			{
				return !(left == right);
			}

			public static bool operator ==(BigNumber left, uint right)
			{
				return left.ToBig() == right;
			}

			public static bool operator !=(BigNumber left, uint right)
			{
				return !(left == right);
			}

			public static bool operator >=(BigNumber left, BigNumber right)
			{
				return left.ToBig() >= right.ToBig();
			}

			public static bool operator <=(BigNumber left, BigNumber right)
			{
				return left.ToBig() <= right.ToBig();
			}

			public override bool Equals(object obj)
			{
				return obj is BigNumber && this == (BigNumber)obj;
			}

			public override int GetHashCode()
			{
				return this.ToBig().GetHashCode();
			}
		}

		/// <summary>
		/// Subtraction modulo a fixed modulus, as the inverse search in ModMath needs it.
		/// </summary>
		internal class Reducer
		{
			private BigNumber modulus;

			public Reducer(BigNumber modulus)
			{
				this.modulus = modulus;
			}

			/// <summary>
			/// Returns (left - right) mod modulus, never negative.
			/// </summary>
			public BigNumber Reduce(BigNumber left, BigNumber right)
			{
				// BigInteger's % keeps the dividend's sign, so a negative result is raised by one
				// modulus. For example, (3 - 5) mod 7 is -2, then 5.
				BigInteger value = (left.ToBig() - right.ToBig()) % this.modulus.ToBig();
				if (value.Sign < 0)
				{
					value += this.modulus.ToBig();
				}
				return BigNumber.FromBig(value);
			}
		}

		private sealed partial class ModMath
		{
			/// <summary>
			/// Compares the two numbers; the sign says which is greater.
			/// </summary>
			private static DivisionResult Compare(BigNumber left, BigNumber right)
			{
				return (DivisionResult)Math.Sign(left.ToBig().CompareTo(right.ToBig()));
			}

			/// <summary>
			/// The quotient by a single word, beside RemainderUInt's remainder.
			/// </summary>
			private static BigNumber DivideByWord(BigNumber value, uint divisor)
			{
				// A zero divisor throws DivideByZeroException.
				return BigNumber.FromBig(value.ToBig() / divisor);
			}

			/// <summary>
			/// Index 0 holds the quotient and index 1 the remainder.
			/// </summary>
			private static BigNumber[] DivideWithRemainder(BigNumber dividend, BigNumber divisor)
			{
				BigInteger remainder;
				// A zero divisor throws DivideByZeroException, and a negative remainder cannot
				// occur because both operands are non-negative.
				BigInteger quotient = BigInteger.DivRem(dividend.ToBig(), divisor.ToBig(), out remainder);
				return new BigNumber[] { BigNumber.FromBig(quotient), BigNumber.FromBig(remainder) };
			}
		}
	}
}
