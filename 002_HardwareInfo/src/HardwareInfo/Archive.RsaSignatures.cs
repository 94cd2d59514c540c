/*
 * Implements RSA PKCS#1 v1.5 signing and verification over the class's public and private
 * exponentiation. Signing and verifying hash the data with MD5 or SHA-1, map the hash type to a
 * DigestAlgorithm, and pass the digest to CreatePkcs1Signature or VerifyPkcs1Signature.
 * Verification raises the signature to the public exponent and checks the padded block and its
 * DigestInfo prefix. BigNumber stores integers as uint digits plus a count of digits in use.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml;

namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		internal partial class CustomRsa : RSA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool VerifyPkcs1Signature(byte[] hash, byte[] signature, DigestAlgorithm algorithm)
			{
				// A signature whose length differs from the key's byte size is rejected before any
				// arithmetic.
				int length = signature.Length;
				if (length != this.keySizeBytes)
				{
					return false;
				}
				// The recovered block must read 00 01, then a run of FF bytes, a 00 separator and
				// the payload. With a 128-byte key and a 35-byte SHA-1 payload, that leaves 90 FF
				// bytes.
				byte[] block = this.ExponentiatePublic(signature);
				if (block[0] != 0)
				{
					return false;
				}
				if (block[1] != 1)
				{
					return false;
				}
				int blockLength = block.Length;
				int index = 2;
				while (true)
				{
					// The scan stops one byte short of the end, so a block with no 00 separator
					// before its last byte fails here.
					if (index >= blockLength - 1)
					{
						return false;
					}
					byte value = block[index];
					if (value == 0)
					{
						break;
					}
					if (value != 255)
					{
						return false;
					}
					index++;
				}
				// Skips the 00 separator so that index points at the first payload byte.
				index++;
				int remaining = blockLength - index;
				// A 34-byte payload is an 18-byte prefix plus a 16-byte digest. The byte at offset
				// 13 must equal the algorithm's value and is then zeroed in place, so one shared
				// mdPrefix can be compared for every algorithm with this layout.
				if (remaining == 34)
				{
					if (block[index + 13] != (byte)algorithm)
					{
						return false;
					}
					block[index + 13] = 0;
					if (!this.SegmentsEqual(block, index, mdPrefix, 0, 18))
					{
						return false;
					}
					return this.SegmentsEqual(block, index + 18, hash, 0, 16);
				}
				// A 35-byte payload is a 15-byte SHA-1 prefix plus a 20-byte digest.
				if (remaining == 35 && algorithm == DigestAlgorithm.Sha1)
				{
					if (!this.SegmentsEqual(block, index, sha1Prefix, 0, 15))
					{
						return false;
					}
					return this.SegmentsEqual(block, index + 15, hash, 0, 20);
				}
				// Any other payload passes only as a bare digest under DigestAlgorithm.None, with
				// an exactly matching length.
				if (remaining != hash.Length)
				{
					return false;
				}
				if (algorithm != DigestAlgorithm.None)
				{
					return false;
				}
				return this.SegmentsEqual(block, index, hash, 0, remaining);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public byte[] SignHashedData(byte[] data, HashAlgorithm hashAlgorithm)
			{
				// GetHashKind throws for unsupported hash types before any hashing is done.
				DigestAlgorithm kind = this.GetHashKind(hashAlgorithm);
				byte[] hash = hashAlgorithm.ComputeHash(data);
				return this.CreatePkcs1Signature(hash, kind);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool VerifyHashedData(byte[] data, HashAlgorithm hashAlgorithm, byte[] signature)
			{
				DigestAlgorithm kind = this.GetHashKind(hashAlgorithm);
				byte[] hash = hashAlgorithm.ComputeHash(data);
				return this.VerifyPkcs1Signature(hash, signature, kind);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override byte[] EncryptValue(byte[] data)
			{
				return this.ExponentiatePublic(data);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override byte[] DecryptValue(byte[] data)
			{
				return this.ExponentiatePrivate(data);
			}

			public override string KeyExchangeAlgorithm
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return Strings.Lookup.Get(12772);
				}
			}

			public override string SignatureAlgorithm
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return Strings.Lookup.Get(12806);
				}
			}

			public override int KeySize
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// The size is fixed by the loaded key, so the setter always throws.
					return this.keySizeBytes * 8;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					throw new ArgumentException();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void Dispose(bool disposing)
			{
				// Drops the references to every key component held by this instance.
				this.privateExponent = null;
				this.inverseQ = null;
				this.exponentDq = null;
				this.exponentDp = null;
				this.primeQ = null;
				this.primeP = null;
				this.publicExponent = null;
				this.modulus = null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool SegmentsEqual(byte[] first, int firstOffset, byte[] second, int secondOffset, int count)
			{
				for (int i = 0; i < count; i++)
				{
					if (first[i + firstOffset] != second[i + secondOffset])
					{
						return false;
					}
				}
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private byte[] ZeroPadTo(byte[] data, int size)
			{
				int length = data.Length;
				// When the input is already at least size bytes long, the same array comes back
				// rather than a copy. Otherwise it is left-padded with zeros: 3 bytes padded to
				// size 5 gives two zero bytes, then the data.
				if (length >= size)
				{
					return data;
				}
				byte[] result = new byte[size];
				int padding = size - length;
				for (int i = 0; i < padding; i++)
				{
					result[i] = 0;
				}
				Array.Copy(data, 0, result, padding, length);
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private string BigNumberToBase64(BigNumber number)
			{
				byte[] bytes = number.GetBytes();
				return Convert.ToBase64String(bytes);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool ReadXmlNumber(XmlReader reader, string name, string expectedName, ref BigNumber result)
			{
				// The element name is matched case-insensitively. On a match, the element text is
				// decoded from Base64 into result; on a mismatch, result is left untouched.
				if (string.Compare(name, expectedName, true) != 0)
				{
					return false;
				}
				string text = reader.ReadString();
				byte[] bytes = Convert.FromBase64String(text);
				result = new BigNumber(bytes);
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private DigestAlgorithm GetHashKind(HashAlgorithm hashAlgorithm)
			{
				Type type = hashAlgorithm.GetType();
				// Matching is by exact runtime type, so subclasses and other MD5 or SHA-1
				// implementations are rejected.
				if (type == typeof(MD5CryptoServiceProvider))
				{
					return DigestAlgorithm.Md5;
				}
				if (type == typeof(SHA1CryptoServiceProvider))
				{
					return DigestAlgorithm.Sha1;
				}
				throw new ArgumentException(Strings.Lookup.Get(12894));
			}
		}

		internal partial class BigNumber
		{
			/// <summary>
			/// length counts the digits in use, and the digits array may be longer than that.
			/// </summary>
			internal uint length = 1;
			internal uint[] digits;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public BigNumber(DivisionResult sign, uint len)
			{
				this.digits = new uint[len];
				this.length = len;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public BigNumber(BigNumber other)
			{
				this.digits = (uint[])other.digits.Clone();
				this.length = other.length;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public BigNumber(BigNumber other, uint len)
			{
				this.digits = new uint[len];
				// Only other.length digits are copied into a new array of len digits, so len must
				// be at least other.length or the indexing throws.
				for (uint i = 0u; i < other.length; i++)
				{
					this.digits[i] = other.digits[i];
				}
				this.length = other.length;
			}
		}
	}
}
