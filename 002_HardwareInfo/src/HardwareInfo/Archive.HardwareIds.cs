/*
 * Provides thin static wrappers that cast object arguments and forward them to WMI queries,
 * ArrayList and enumerator calls, Convert conversions, string helpers, stream positioning, and the
 * Archive hardware readers and stream transforms. It also contains a nested class that turns
 * collected hardware text into grouped identifier strings. Each wrapper is marked NoInlining and
 * performs a single cast followed by a single call, so an argument of the wrong type fails with
 * InvalidCastException at the cast. The ColorConverter builders share one pipeline: gather source
 * text from four flags, compute two digests around a PrepareDigest call, format every digest byte
 * with a table format string, and slice the result into five four-character groups joined by
 * separators.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Runtime.CompilerServices;
namespace HardwareInfo
{
	internal sealed partial class Archive
	{
		/// <summary>
		/// Returns the searcher's ManagementObjectCollection boxed as object, and callers cast it
		/// back before enumerating.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RunWmiQuery(object searcher) { return ((ManagementObjectSearcher)searcher).Get(); }
		/// <summary>
		/// Reads a named property through the ManagementBaseObject indexer, and the returned value
		/// can be null when the WMI property holds no value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetWmiProperty(object item, object propertyName) { return ((System.Management.ManagementBaseObject)item)[(string)propertyName]; }
		/// <summary>
		/// String != compares characters, not references, so two separate instances holding equal
		/// text count as not different.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDifferent(object left, object right) { return (string)left != (string)right; }
		/// <summary>
		/// Returns the zero-based index that ArrayList.Add assigned, for example 0 for the first
		/// item added to an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddToList(object list, object value) { return ((ArrayList)list).Add(value); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListEnumerator(object list) { return ((ArrayList)list).GetEnumerator(); }
		/// <summary>
		/// Current is only meaningful after MoveNextItem on the same enumerator has returned true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentItem(object enumerator) { return ((IEnumerator)enumerator).Current; }
		/// <summary>
		/// Convert.ToChar(int) throws OverflowException outside 0 to 65535: 65 gives 'A', but -1
		/// fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char IntToChar(int value) { return System.Convert.ToChar(value); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text) { return ((string)text).Trim(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNextItem(object enumerator) { return ((IEnumerator)enumerator).MoveNext(); }
		/// <summary>
		/// ReadDriveSerial through ReadProcessorId forward straight to hardware readers without
		/// adding caching or checks of their own, except that ReadMachineUuid goes through
		/// GetCachedUuid.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadDriveSerial() { return DeviceInterop.GetSerialNumber(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplaceText(object text, object oldValue, object newValue) { return ((string)text).Replace((string)oldValue, (string)newValue); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadMacAddress() { return AdapterInfoReader.GetMacAddress(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadBiosSerial() { return GetBiosSerial(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadMachineUuid() { return GetCachedUuid(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadBoardSerial() { return GetBoardSerial(); }
		/// <summary>
		/// string.Concat over an array treats null elements as empty, so {"ab", null, "c"} yields
		/// "abc".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object JoinStrings(object parts) { return string.Concat((string[])parts); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadAdapterAddress() { return GetNetworkAdapterAddress(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadDiskSerial() { return GetDiskSerial(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadProcessorId() { return ReadWmiValue(); }
		/// <summary>
		/// Substring throws ArgumentOutOfRangeException when startIndex plus length exceeds the
		/// text length, as with ("abc", 1, 5).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringOf(object text, int startIndex, int length) { return ((string)text).Substring(startIndex, length); }
		/// <summary>
		/// Convert.ToByte(string) parses decimal text, so "255" passes, "256" throws
		/// OverflowException, letters throw FormatException, and a null string gives 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte ParseByte(object text) { return System.Convert.ToByte((string)text); }
		/// <summary>
		/// Values outside 0 to 255 throw OverflowException, for example 300.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte IntToByte(int value) { return System.Convert.ToByte(value); }
		/// <summary>
		/// Setting Position on a stream that cannot seek throws NotSupportedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStreamPosition(object stream, long position) { ((System.IO.Stream)stream).Position = position; }
		/// <summary>
		/// The stream must be a MemoryStream, not any Stream, or the cast fails before DecryptBytes
		/// runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForwardStreamTransform(object archive, object stream, bool flag) { return ((Archive)archive).DecryptBytes((System.IO.MemoryStream)stream, flag); }
		/// <summary>
		/// A null string gives 0, and text beyond the Int32 range throws OverflowException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt(object text) { return System.Convert.ToInt32((string)text); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForwardStreamTransformAlt(object archive, object stream, bool flag) { return ((Archive)archive).EncryptStream((System.IO.MemoryStream)stream, flag); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeIdentifierTextOf(object value) { return ComputeIdentifierText(value); }
		/// <summary>
		/// The key must be a byte array, and the flag passes through unchanged to
		/// ProcessStreamWithKey.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForwardKeyedTransform(object archive, object stream, object key, bool flag) { return ((Archive)archive).ProcessStreamWithKey((System.IO.MemoryStream)stream, (byte[])key, flag); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeHashTextOf(object value) { return ComputeHashText(value); }
		/// <summary>
		/// Throws FormatException when the text has an invalid Base64 length or characters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DecodeBase64(object text) { return System.Convert.FromBase64String((string)text); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForwardKeyedTransformAlt(object archive, object stream, object key, bool flag) { return ((Archive)archive).TransformBytes((System.IO.MemoryStream)stream, (byte[])key, flag); }
		/// <summary>
		/// string.Concat(object, object) uses each argument's ToString and treats null as empty, so
		/// (null, 5) gives "5".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatObjects(object left, object right) { return string.Concat(left, right); }
		/// <summary>
		/// Every byte value from 0 to 255 maps directly to the char with the same code, so this
		/// conversion never fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char ByteToChar(byte value) { return System.Convert.ToChar(value); }

		internal partial class ColorConverter
		{
			internal static object CachedValue;
			internal static bool IsPrimaryReady;
			internal static bool IsSecondaryReady;
			internal static bool IsTertiaryReady;
			internal static bool IsQuaternaryReady;

			/// <summary>
			/// Builds a grouped identifier from CollectPrimarySource. The digest computed after
			/// PrepareDigest is written first and the one computed before it second, each byte
			/// formatted with a table format string. The text is then cut with start 0 and length
			/// 20, and sliced at 0, 4, 8, 12 and 16 with length 4. With characters c0 to c19, the
			/// result is c0-c3, sep, c4-c7, sep, c8-c11, sep, c12-c15, sep, c16-c19.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildPrimaryText(bool first, bool second, bool third, bool fourth)
			{
				string text = (string)CollectPrimarySource(first, second, third, fourth);
				byte[] firstDigest = (byte[])ComputeFirstDigest(text);
				// Only the second digest is computed after this call, and every text builder here
				// keeps this order.
				PrepareDigest();
				byte[] secondDigest = (byte[])ComputeSecondDigest(text);
				// The source text is not read again once both digests exist, so the variable is
				// reset and reused as the accumulator.
				text = "";
				for (int index = 0; index < secondDigest.Length; index++)
					text = (string)AppendText(text, secondDigest[index].ToString(StringTable.StringTable.GetString(11476)));
				for (int index = 0; index < firstDigest.Length; index++)
					text = (string)AppendText(text, firstDigest[index].ToString(StringTable.StringTable.GetString(11484)));
				// Because the second digest is appended first, its formatted bytes fill these 20
				// characters before any of the first digest's do.
				text = (string)TakeText(text, 0, 20);
				// Nine slots hold the five text groups at even indexes and the four separators at
				// odd indexes.
				string[] parts = new string[9];
				parts[0] = (string)TakeText(text, 0, 4);
				parts[1] = StringTable.StringTable.GetString(11492);
				parts[2] = (string)TakeText(text, 4, 4);
				parts[3] = StringTable.StringTable.GetString(11498);
				parts[4] = (string)TakeText(text, 8, 4);
				parts[5] = StringTable.StringTable.GetString(11504);
				parts[6] = (string)TakeText(text, 12, 4);
				parts[7] = StringTable.StringTable.GetString(11510);
				parts[8] = (string)TakeText(text, 16, 4);
				text = (string)JoinParts(parts);
				return text;
			}

			/// <summary>
			/// Runs the same pipeline as BuildPrimaryText over CollectSecondarySource, with its own
			/// format and separator entries from the string table.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildSecondaryText(bool first, bool second, bool third, bool fourth)
			{
				string text = (string)CollectSecondarySource(first, second, third, fourth);
				byte[] firstDigest = (byte[])ComputeFirstDigest(text);
				PrepareDigest();
				byte[] secondDigest = (byte[])ComputeSecondDigest(text);
				text = "";
				for (int index = 0; index < secondDigest.Length; index++)
					text = (string)AppendText(text, secondDigest[index].ToString(StringTable.StringTable.GetString(11516)));
				for (int index = 0; index < firstDigest.Length; index++)
					text = (string)AppendText(text, firstDigest[index].ToString(StringTable.StringTable.GetString(11524)));
				text = (string)TakeText(text, 0, 20);
				string[] parts = new string[9];
				parts[0] = (string)TakeText(text, 0, 4);
				parts[1] = StringTable.StringTable.GetString(11532);
				parts[2] = (string)TakeText(text, 4, 4);
				parts[3] = StringTable.StringTable.GetString(11538);
				parts[4] = (string)TakeText(text, 8, 4);
				parts[5] = StringTable.StringTable.GetString(11544);
				parts[6] = (string)TakeText(text, 12, 4);
				parts[7] = StringTable.StringTable.GetString(11550);
				parts[8] = (string)TakeText(text, 16, 4);
				text = (string)JoinParts(parts);
				return text;
			}

			/// <summary>
			/// Runs the same pipeline as BuildPrimaryText over CollectTertiarySource, with its own
			/// format and separator entries from the string table.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildTertiaryText(bool first, bool second, bool third, bool fourth)
			{
				string text = (string)CollectTertiarySource(first, second, third, fourth);
				byte[] firstDigest = (byte[])ComputeFirstDigest(text);
				PrepareDigest();
				byte[] secondDigest = (byte[])ComputeSecondDigest(text);
				text = "";
				for (int index = 0; index < secondDigest.Length; index++)
					text = (string)AppendText(text, secondDigest[index].ToString(StringTable.StringTable.GetString(11556)));
				for (int index = 0; index < firstDigest.Length; index++)
					text = (string)AppendText(text, firstDigest[index].ToString(StringTable.StringTable.GetString(11564)));
				text = (string)TakeText(text, 0, 20);
				string[] parts = new string[9];
				parts[0] = (string)TakeText(text, 0, 4);
				parts[1] = StringTable.StringTable.GetString(11572);
				parts[2] = (string)TakeText(text, 4, 4);
				parts[3] = StringTable.StringTable.GetString(11578);
				parts[4] = (string)TakeText(text, 8, 4);
				parts[5] = StringTable.StringTable.GetString(11584);
				parts[6] = (string)TakeText(text, 12, 4);
				parts[7] = StringTable.StringTable.GetString(11590);
				parts[8] = (string)TakeText(text, 16, 4);
				text = (string)JoinParts(parts);
				return text;
			}

			/// <summary>
			/// Passes the four flags unchanged to CreatePrimaryAlias, and no digest or grouping is
			/// applied here.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildPrimaryAlias(bool first, bool second, bool third, bool fourth)
			{
				return (string)CreatePrimaryAlias(first, second, third, fourth);
			}

			/// <summary>
			/// Passes the four flags unchanged to CreateSecondaryAlias, with no digest or grouping.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildSecondaryAlias(bool first, bool second, bool third, bool fourth)
			{
				return (string)CreateSecondaryAlias(first, second, third, fourth);
			}

			/// <summary>
			/// Uses the same source as BuildPrimaryText, but ComputeAlternateDigest replaces
			/// ComputeFirstDigest for the digest taken before PrepareDigest. Only that digest
			/// differs from the primary pipeline, and the 4-4-4-4-4 group layout is kept.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildQuaternaryText(bool first, bool second, bool third, bool fourth)
			{
				string text = (string)CollectPrimarySource(first, second, third, fourth);
				byte[] firstDigest = (byte[])ComputeAlternateDigest(text);
				PrepareDigest();
				byte[] secondDigest = (byte[])ComputeSecondDigest(text);
				text = "";
				for (int index = 0; index < secondDigest.Length; index++)
					text = (string)AppendText(text, secondDigest[index].ToString(StringTable.StringTable.GetString(11596)));
				for (int index = 0; index < firstDigest.Length; index++)
					text = (string)AppendText(text, firstDigest[index].ToString(StringTable.StringTable.GetString(11604)));
				text = (string)TakeText(text, 0, 20);
				string[] parts = new string[9];
				parts[0] = (string)TakeText(text, 0, 4);
				parts[1] = StringTable.StringTable.GetString(11612);
				parts[2] = (string)TakeText(text, 4, 4);
				parts[3] = StringTable.StringTable.GetString(11618);
				parts[4] = (string)TakeText(text, 8, 4);
				parts[5] = StringTable.StringTable.GetString(11624);
				parts[6] = (string)TakeText(text, 12, 4);
				parts[7] = StringTable.StringTable.GetString(11630);
				parts[8] = (string)TakeText(text, 16, 4);
				text = (string)JoinParts(parts);
				return text;
			}
		}
	}
}
