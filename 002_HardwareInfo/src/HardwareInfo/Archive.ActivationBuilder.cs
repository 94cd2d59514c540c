using System;
using System.IO;
using System.Security.Cryptography;

namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		internal sealed partial class ActivationBuilder
		{
			/// <summary>
			/// Returns the verifier, creating it on first use. A failure to create it is swallowed,
			/// so the result can be null.
			/// </summary>
			public CustomRsa GetVerifier()
			{
				// The try guards only the creation. When the constructor throws, the field stays
				// null and the next call tries again.
				try
				{
					if (verifier == null)
					{
						verifier = new CustomRsa();
					}
				}
				catch
				{
				}
				// A null field passes this cast and reaches the caller as null.
				return (CustomRsa)verifier;
			}

			/// <summary>
			/// Signs the data with the verifier's private key; any failure gives an empty array.
			/// </summary>
			internal static object SignData(object verifier, object data)
			{
				try
				{
					// The hash name comes from the string table, and HashAlgorithm.Create returns
					// null for a name it does not know. The result is empty, not null, on failure,
					// so callers must test its length.
					return ((CustomRsa)verifier).SignHashedData((byte[])data, HashAlgorithm.Create(Strings.Lookup.GetString(13246)));
				}
				catch
				{
					return new byte[0];
				}
			}

			/// <summary>
			/// Checks the signature of the data against the verifier's public key; any failure
			/// reads as a mismatch.
			/// </summary>
			internal static bool VerifyHash(object verifier, object data, object signature)
			{
				try
				{
					// This reads a different table entry from SignData's, so both entries must
					// name the same algorithm for a signature made there to verify here.
					return ((CustomRsa)verifier).VerifyHashedData((byte[])data, HashAlgorithm.Create(Strings.Lookup.GetString(13256)), (byte[])signature);
				}
				catch
				{
					return false;
				}
			}

			internal static void Initialize()
			{
				global::Bootstrap.Bootstrapper.Initialize();
			}

			/// <summary>
			/// GetBytes fills the whole buffer, so the buffer's length sets how many random bytes
			/// are made.
			/// </summary>
			internal static void FillRandomBytes(object generator, object buffer)
			{
				((RandomNumberGenerator)generator).GetBytes((byte[])buffer);
			}

			internal static object GetBaseStream(object reader)
			{
				return ((BinaryReader)reader).BaseStream;
			}

			internal static long GetStreamLength(object stream)
			{
				return ((Stream)stream).Length;
			}

			/// <summary>
			/// Near the end of the stream this returns fewer than count bytes instead of throwing.
			/// </summary>
			internal static object ReadBytes(object reader, int count)
			{
				return ((BinaryReader)reader).ReadBytes(count);
			}

			/// <summary>
			/// Closing the reader also closes its base stream.
			/// </summary>
			internal static void CloseReader(object reader)
			{
				((BinaryReader)reader).Close();
			}

			internal static void CloseStream(object stream)
			{
				((Stream)stream).Close();
			}

			/// <summary>
			/// At the end of the text this returns null.
			/// </summary>
			internal static object ReadTextLine(object reader)
			{
				return ((TextReader)reader).ReadLine();
			}

			internal static object SplitText(object text, object separators)
			{
				return ((string)text).Split((char[])separators);
			}

			internal static void ImportXmlKey(object algorithm, object xml)
			{
				((AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
			}

			internal static int GetTextLength(object text)
			{
				return ((string)text).Length;
			}

			/// <summary>
			/// True puts the private parameters in the XML; false gives only the public key.
			/// </summary>
			internal static object ExportXmlKey(object algorithm, bool includePrivateParameters)
			{
				return ((AsymmetricAlgorithm)algorithm).ToXmlString(includePrivateParameters);
			}

			internal static void DisposeObject(object target)
			{
				((IDisposable)target).Dispose();
			}

			internal static object TrimText(object text)
			{
				return ((string)text).Trim();
			}

			internal static bool TextEquals(object left, object right)
			{
				return (string)left == (string)right;
			}

			internal static object GetChars(object text)
			{
				return ((string)text).ToCharArray();
			}

			internal static object ExtractText(object text, int start, int length)
			{
				return ((string)text).Substring(start, length);
			}

			internal static object EncodeBase64(object data)
			{
				return Convert.ToBase64String((byte[])data);
			}

			internal static object JoinText(object first, object second, object third)
			{
				return string.Concat((string)first, (string)second, (string)third);
			}

			internal static void WriteText(object writer, object text)
			{
				((TextWriter)writer).Write((string)text);
			}

			/// <summary>
			/// File.Open throws when mode and access conflict, such as Append with read access.
			/// </summary>
			internal static object OpenFile(object path, FileMode mode, FileAccess access, FileShare share)
			{
				return File.Open((string)path, mode, access, share);
			}

			internal static int ReadStream(object stream, object buffer, int offset, int count)
			{
				// Read can return fewer than count bytes, and 0 at the end of the stream.
				return ((Stream)stream).Read((byte[])buffer, offset, count);
			}
		}
	}
}
