using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Checksums
{
	internal sealed partial class CryptoHelper
	{
		/// <summary>
		/// The hardware code ToHexString prints: the report CollectSystemReport builds.
		/// </summary>
		private byte[] GetHardwareCode()
		{
			return CollectSystemReport();
		}

		// The values the ID builders join or hash. The runtime does not record which routine
		// feeds which slot: ProvideStateA to H take the eight cached routines in the order they
		// are declared, GetSecondaryValue the disk serial and GetTertiaryValue the adapter address.

		internal static object ProvideStateA()
		{
			// ProvideStateA and FetchPrimaryValue both reach QueryPrimarySerial and share its
			// cache. So the ID builders and the composite keys see the same value.
			return QueryPrimarySerial();
		}

		internal static object ProvideStateB()
		{
			return QuerySecondarySerial();
		}

		internal static object ProvideStateC()
		{
			return QueryDriveName();
		}

		internal static object ProvideStateD()
		{
			return ComposeCompositeKey();
		}

		internal static object ProvideStateE()
		{
			return BuildKey();
		}

		internal static object ProvideStateF()
		{
			return LoadCachedValue();
		}

		internal static object ProvideStateG()
		{
			return LoadCachedLabel();
		}

		internal static object ProvideStateH()
		{
			return LoadCachedHash();
		}

		internal static object GetSecondaryValue()
		{
			// There is no cache here, so each call reads the serial again.
			return NativeVolume.GetSerialNumber();
		}

		internal static object GetTertiaryValue()
		{
			// ReadAdapterAddress calls the same method. When the address is non-empty, the
			// drive-name slot and this value come from the same source.
			return ResourceStore.GetAdapterAddress();
		}

		// Primary to Tertiary feed the composite keys with the first three cached values;
		// Quaternary to Senary feed LoadCachedValue, LoadCachedLabel and LoadCachedHash with the
		// uncached query declared right after each.

		internal static object FetchPrimaryValue()
		{
			return QueryPrimarySerial();
		}

		internal static object FetchSecondaryValue()
		{
			return QuerySecondarySerial();
		}

		internal static object FetchTertiaryValue()
		{
			return QueryDriveName();
		}

		internal static object FetchQuaternaryValue()
		{
			return QueryDeviceName();
		}

		internal static object FetchQuinaryValue()
		{
			return QueryDriveModel();
		}

		internal static object FetchSenaryValue()
		{
			return GetFirstWmiValue();
		}

		internal static object ReadAdapterAddress()
		{
			return ResourceStore.GetAdapterAddress();
		}

		internal static int GetStringLength(object text)
		{
			// Throws NullReferenceException for null and InvalidCastException for a non-string.
			return ((string)text).Length;
		}

		internal static char GetCharAt(object text, int index)
		{
			return ((string)text)[index];
		}

		internal static bool AreStringsEqual(object left, object right)
		{
			// String == compares ordinally. Null equals only null, never empty text.
			return (string)left == (string)right;
		}

		internal static object StringToUpper(object text)
		{
			// ToUpper uses the current culture, so the same text can uppercase differently on a
			// machine with another culture.
			return ((string)text).ToUpper();
		}

		internal static object ConcatTwoStrings(object first, object second)
		{
			// String.Concat treats null as empty text, so a null part adds nothing and does not
			// throw.
			return string.Concat((string)first, (string)second);
		}

		internal static object ConcatThreeStrings(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		internal static object ConcatStringArray(object parts)
		{
			return string.Concat((string[])parts);
		}

		internal static object GetUnicodeEncoding()
		{
			// Two bytes per char, low byte first: "ab" becomes 4 bytes.
			return Encoding.Unicode;
		}

		internal static object GetEncodingBytes(object encoding, object text)
		{
			// GetBytes throws ArgumentNullException for null text.
			return ((Encoding)encoding).GetBytes((string)text);
		}

		internal static object DecodeBytes(object encoding, object bytes, int index, int count)
		{
			return ((Encoding)encoding).GetString((byte[])bytes, index, count);
		}

		/// <summary>
		/// Throws for a char above 255, which Convert.ToByte cannot hold.
		/// </summary>
		internal static byte ToByteFromChar(char value)
		{
			return Convert.ToByte(value);
		}

		internal static long GetStreamLength(object stream)
		{
			return ((Stream)stream).Length;
		}

		internal static int ReadStream(object stream, object buffer, int offset, int count)
		{
			// May return fewer bytes than count. A return of 0 means the end of the stream.
			return ((Stream)stream).Read((byte[])buffer, offset, count);
		}

		internal static void WriteStream(object stream, object buffer, int offset, int count)
		{
			((Stream)stream).Write((byte[])buffer, offset, count);
		}

		internal static void CloseStream(object stream)
		{
			((Stream)stream).Close();
		}

		internal static object MemoryStreamToArray(object stream)
		{
			// Copies only the written length, not the whole internal buffer.
			return ((MemoryStream)stream).ToArray();
		}

		/// <summary>
		/// Writes the final padded block. A second call throws, so call it once, after the last
		/// write.
		/// </summary>
		internal static void FlushCryptoStream(object stream)
		{
			((CryptoStream)stream).FlushFinalBlock();
		}

		internal static object GetDirectoryPath(object path)
		{
			// Returns null for a root path such as "C:\".
			return Path.GetDirectoryName((string)path);
		}

		internal static object CreateDirectory(object path)
		{
			// Does nothing and does not throw if the directory already exists.
			return Directory.CreateDirectory((string)path);
		}

		internal static void SetCipherMode(object algorithm, CipherMode mode)
		{
			((SymmetricAlgorithm)algorithm).Mode = mode;
		}

		internal static object CreateEncryptorTransform(object algorithm, object key, object iv)
		{
			return ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
		}

		internal static object CreateDecryptorTransform(object algorithm, object key, object iv)
		{
			return ((SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key, (byte[])iv);
		}

		internal static void ShowMessage(object text)
		{
			MessageBox.Show((string)text);
		}

		internal static object ComputeHashBytes(object algorithm, object data)
		{
			return ((HashAlgorithm)algorithm).ComputeHash((byte[])data);
		}

		/// <summary>
		/// Makes the crypto service providers use the machine key store.
		/// </summary>
		internal static void SetMachineKeyStore(bool value)
		{
			// This is a static setting, so once set it holds for the whole process and for every
			// RSA provider created later.
			RSACryptoServiceProvider.UseMachineKeyStore = value;
		}

		internal static object CreateSha256()
		{
			return SHA256.Create();
		}

		internal static object ToBase64Text(object bytes)
		{
			return Convert.ToBase64String((byte[])bytes);
		}

		internal static void ReverseArray(object array)
		{
			// Reverses in place, so the caller's array changes.
			Array.Reverse((Array)array);
		}

		/// <summary>
		/// Encrypts the bytes and writes them as decimal groups, the text UnpackDate reads back.
		/// </summary>
		internal static object ConvertBytesToText(object bytes)
		{
			return EncryptToText(bytes);
		}

		internal static object BytesToText(object bytes)
		{
			return BytesToString(bytes);
		}

		internal static object DecryptMemoryStream(object helper, object stream, bool useSecondaryKey)
		{
			return ((CryptoHelper)helper).CipherStreamToBytes((MemoryStream)stream, useSecondaryKey);
		}

		internal static object EncryptMemoryStream(object helper, object stream, bool useSecondaryKey)
		{
			return ((CryptoHelper)helper).EncryptStream((MemoryStream)stream, useSecondaryKey);
		}

		/// <summary>
		/// The hardware inventory SaveReportToFile writes.
		/// </summary>
		internal static object GetInventoryReport()
		{
			return BuildInventoryReport();
		}

		internal static object SaveToBytes(object document)
		{
			MemoryStream stream = new MemoryStream();
			SaveDocument(document, new StreamWriter(stream));
			return stream.ToArray();
		}

		internal static object GetSections(object document)
		{
			return ((ReportDocument)document).Sections;
		}

		internal static void AddSection(object sections, object section)
		{
			((CsvRecordList)sections).Add((ReportSection)section);
		}

		internal static void SetSectionValue(object section, object key, object value, object comment)
		{
			((ReportSection)section).SetValue((string)key, (string)value, (string)comment);
		}

		internal static void SaveDocument(object document, object writer)
		{
			((ReportDocument)document).Save((TextWriter)writer);
		}
	}
}
