using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;

namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		internal partial class ColorConverter
		{
			/// <summary>
			/// Processor id, machine UUID, drive serial and adapter address, each taken when its flag
			/// is set. A separator goes in only once the text is non-empty.
			/// </summary>
			internal static object CollectPrimarySource(bool first, bool second, bool third, bool fourth)
			{
				// The three separators for this source are entries 8278, 8284 and 8290. They go
				// before the second, third and fourth source respectively.
				return JoinSources(new bool[] { first, second, third, fourth }, new Func<object>[] { ReadProcessorId, ReadMachineUuid, ReadDriveSerial, ReadAdapterAddress }, 8278);
			}

			/// <summary>
			/// As CollectPrimarySource, with the BIOS serial in place of the processor id.
			/// </summary>
			internal static object CollectSecondarySource(bool first, bool second, bool third, bool fourth)
			{
				// Separators here are 8296, 8302 and 8308, directly after the primary set.
				return JoinSources(new bool[] { first, second, third, fourth }, new Func<object>[] { ReadBiosSerial, ReadMachineUuid, ReadDriveSerial, ReadAdapterAddress }, 8296);
			}

			/// <summary>
			/// Processor id, board serial, disk serial and BIOS serial.
			/// </summary>
			internal static object CollectTertiarySource(bool first, bool second, bool third, bool fourth)
			{
				return JoinSources(new bool[] { first, second, third, fourth }, new Func<object>[] { ReadProcessorId, ReadBoardSerial, ReadDiskSerial, ReadBiosSerial }, 8314);
			}

			/// <summary>
			/// Only the selected sources are queried. The three separators are consecutive
			/// string-table entries six apart, starting at separator; like all entries added here they
			/// follow part 001's CryptoHelper's, shifted as the rest of this part's table is.
			/// </summary>
			private static object JoinSources(bool[] flags, Func<object>[] sources, int separator)
			{
				string text = "";
				for (int index = 0; index < flags.Length; index++)
				{
					if (!flags[index])
						continue;
					if (text.Length > 0)
						text += StringTable.StringTable.GetString(separator + (index - 1) * 6);
					// A source that returns an empty string or null adds nothing, so the next
					// selected source gets no separator either.
					text += sources[index]();
				}
				return text;
			}

			internal static object CreatePrimaryAlias(bool first, bool second, bool third, bool fourth)
			{
				return BuildAlias(first, second, third, fourth, ReadDriveSerial, 8350);
			}

			internal static object CreateSecondaryAlias(bool first, bool second, bool third, bool fourth)
			{
				return BuildAlias(first, second, third, fourth, ReadMacAddress, 8534);
			}

			/// <summary>
			/// As part 001's CryptoHelper builds it. Each slot adds two formatted bytes of an MD5
			/// and a suffix: of its source when its flag is set, otherwise of the text built so far,
			/// at other indexes. A closing pair hashes the whole text. table is the first of the
			/// builder's string-table entries; the others follow at the same distances in both
			/// builders.
			/// </summary>
			private static object BuildAlias(bool first, bool second, bool third, bool fourth, Func<object> last, int table)
			{
				PrepareDigest();
				MD5 md5 = new MD5CryptoServiceProvider();
				// With the first flag clear, the text starts from entry table + 22 rather than
				// empty, so the later self-hashing slots hash that entry.
				string text = first ? AppendDigestBytes(md5, "", ReadProcessorId(), 3, 11, table) : StringTable.StringTable.GetString(table + 22);
				// An unselected slot hashes the text built so far, so every later pair depends on
				// all earlier slots and their order.
				text = second ? AppendDigestBytes(md5, text, ReadBoardSerial(), 3, 11, table + 36) : AppendDigestBytes(md5, text, text, 15, 7, table + 58);
				text = third ? AppendDigestBytes(md5, text, ReadDiskSerial(), 3, 11, table + 80) : AppendDigestBytes(md5, text, text, 2, 14, table + 102);
				text = fourth ? AppendDigestBytes(md5, text, last(), 3, 11, table + 124) : AppendDigestBytes(md5, text, text, 1, 9, table + 146);
				byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(text));
				// The closing pair uses bytes 1 and 9 of a hash over the whole text, suffixes
				// included.
				return text + hash[1].ToString(StringTable.StringTable.GetString(table + 168)) + hash[9].ToString(StringTable.StringTable.GetString(table + 176));
			}

			private static string AppendDigestBytes(MD5 md5, string text, object source, int first, int second, int format)
			{
				// A null source makes GetBytes throw ArgumentNullException, and a non-string one
				// fails the cast.
				byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes((string)source));
				// The pattern for the first byte is at format, for the second at format + 8, and
				// the suffix at format + 16. first and second must be 0 to 15, as an MD5 is 16
				// bytes.
				return text + hash[first].ToString(StringTable.StringTable.GetString(format)) + hash[second].ToString(StringTable.StringTable.GetString(format + 8)) + StringTable.StringTable.GetString(format + 16);
			}

			/// <summary>
			/// The SHA-256 of the text's UTF-16 bytes.
			/// </summary>
			internal static object ComputeFirstDigest(object text)
			{
				return SHA256.Create().ComputeHash(Encoding.Unicode.GetBytes((string)text));
			}

			/// <summary>
			/// The SHA-256 of the text's UTF-16 bytes in reverse order, so it differs from the first
			/// digest of the same text.
			/// </summary>
			internal static object ComputeSecondDigest(object text)
			{
				byte[] bytes = Encoding.Unicode.GetBytes((string)text);
				// The reversal swaps the bytes within each character as well as the character
				// order: "ab" is 61 00 62 00 and is hashed as 00 62 00 61.
				Array.Reverse(bytes);
				return SHA256.Create().ComputeHash(bytes);
			}

			/// <summary>
			/// The MD5 of the text's UTF-16 bytes.
			/// </summary>
			internal static object ComputeAlternateDigest(object text)
			{
				return new MD5CryptoServiceProvider().ComputeHash(Encoding.Unicode.GetBytes((string)text));
			}

			/// <summary>
			/// Keys go to the machine store, as part 001's CryptoHelper sets it before it builds a
			/// provider.
			/// </summary>
			internal static void PrepareDigest()
			{
				// The flag is static, so it applies to every RSACryptoServiceProvider created
				// afterwards in the process.
				RSACryptoServiceProvider.UseMachineKeyStore = true;
			}

			internal static object AppendText(object text, object value)
			{
				return string.Concat((string)text, (string)value);
			}

			internal static object TakeText(object text, int startIndex, int length)
			{
				return ((string)text).Substring(startIndex, length);
			}

			internal static object JoinParts(object parts)
			{
				return string.Concat((string[])parts);
			}

			internal static object ToHtml(Color color)
			{
				// The alpha channel is not written, so a round trip through FromHtml loses
				// transparency.
				return ColorTranslator.ToHtml(color);
			}

			internal static Color FromHtml(object text)
			{
				return ColorTranslator.FromHtml((string)text);
			}
		}
	}
}
