/*
 * Builds a hardware-style inventory report and offers helpers for hashing text and joining option
 * strings. CollectSystemReport queries three management classes in turn, takes only the first
 * instance of each, and fills one ReportSection per class that is then added to a shared
 * ReportDocument and serialized to bytes. The hash helpers all encode the argument with the
 * encoding from GetUnicodeEncoding, hash it with the algorithm from CreateSha256, and differ only
 * in byte order and output form. The two option builders join up to four provider strings with
 * table-supplied separators.
 */
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Checksums
{
	internal sealed partial class CryptoHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] CollectSystemReport()
		{
			// Every section found below is added to this single document, so the serialized bytes
			// hold zero to three sections in query order.
			ReportDocument reportDocument = new ReportDocument();
			ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(2640));
			ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
			// Only the first instance is read. When a class has no instances, MoveNext is false
			// and no section is added, so the report simply lacks that section.
			using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectCollection.GetEnumerator())
			{
				if (enumerator.MoveNext())
				{
					ManagementObject managementObject = (ManagementObject)enumerator.Current;
					ReportSection reportSection = new ReportSection(StringTable.StringLookup.GetString(2664));
					// When this property is present, its value's ToString text is stored.
					// Otherwise an entry with an empty value is stored, so the section still gets
					// an entry for each of its three checks.
					if (managementObject[StringTable.StringLookup.GetString(2676)] != null)
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2704), managementObject[StringTable.StringLookup.GetString(2732)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2760), "", "");
					}
					if (managementObject[StringTable.StringLookup.GetString(2788)] != null)
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2806), managementObject[StringTable.StringLookup.GetString(2824)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2842), "", "");
					}
					if (managementObject[StringTable.StringLookup.GetString(2860)] != null)
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2898), managementObject[StringTable.StringLookup.GetString(2936)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection, StringTable.StringLookup.GetString(2974), "", "");
					}
					// GetSections returns the document's section collection, and the filled
					// section is appended to it only after all three values are set.
					AddSection(GetSections(reportDocument), reportSection);
				}
			}
			ManagementClass managementClass2 = new ManagementClass(StringTable.StringLookup.GetString(3012));
			ManagementObjectCollection managementObjectCollection2 = managementClass2.GetInstances();
			using (ManagementObjectCollection.ManagementObjectEnumerator enumerator2 = managementObjectCollection2.GetEnumerator())
			{
				if (enumerator2.MoveNext())
				{
					ManagementObject managementObject2 = (ManagementObject)enumerator2.Current;
					// This section takes a single value, with the same present-or-empty rule as
					// the first section.
					ReportSection reportSection2 = new ReportSection(StringTable.StringLookup.GetString(3046));
					if (managementObject2[StringTable.StringLookup.GetString(3060)] != null)
					{
						SetSectionValue(reportSection2, StringTable.StringLookup.GetString(3088), managementObject2[StringTable.StringLookup.GetString(3116)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection2, StringTable.StringLookup.GetString(3144), "", "");
					}
					AddSection(GetSections(reportDocument), reportSection2);
				}
			}
			ManagementClass managementClass3 = new ManagementClass(StringTable.StringLookup.GetString(3172));
			ManagementObjectCollection managementObjectCollection3 = managementClass3.GetInstances();
			using (ManagementObjectCollection.ManagementObjectEnumerator enumerator3 = managementObjectCollection3.GetEnumerator())
			{
				if (enumerator3.MoveNext())
				{
					ManagementObject managementObject3 = (ManagementObject)enumerator3.Current;
					// The third section repeats the three-value pattern of the first, with its own
					// property and key strings.
					ReportSection reportSection3 = new ReportSection(StringTable.StringLookup.GetString(3206));
					if (managementObject3[StringTable.StringLookup.GetString(3228)] != null)
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3256), managementObject3[StringTable.StringLookup.GetString(3284)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3312), "", "");
					}
					if (managementObject3[StringTable.StringLookup.GetString(3340)] != null)
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3352), managementObject3[StringTable.StringLookup.GetString(3364)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3376), "", "");
					}
					if (managementObject3[StringTable.StringLookup.GetString(3388)] != null)
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3414), managementObject3[StringTable.StringLookup.GetString(3440)].ToString(), "");
					}
					else
					{
						SetSectionValue(reportSection3, StringTable.StringLookup.GetString(3466), "", "");
					}
					AddSection(GetSections(reportDocument), reportSection3);
				}
			}
			// SaveDocument writes through the StreamWriter into this buffer. ToArray copies
			// whatever bytes reached the MemoryStream, so anything still buffered in the writer is
			// left out of the result.
			MemoryStream memoryStream = new MemoryStream();
			StreamWriter streamWriter = new StreamWriter(memoryStream);
			SaveDocument(reportDocument, streamWriter);
			return memoryStream.ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ComputeObjectHashText(object text)
		{
			// A non-string argument is passed through as an object. The resulting bytes depend on
			// the encoding that GetUnicodeEncoding returns.
			byte[] bytes = (byte[])GetEncodingBytes(GetUnicodeEncoding(), text);
			HashAlgorithm sha256 = (HashAlgorithm)CreateSha256();
			byte[] hash = sha256.ComputeHash(bytes);
			// The raw 32-byte hash is turned into text by ConvertBytesToText. The Base64 variant
			// further down hashes the same bytes but uses a different text form.
			return (string)ConvertBytesToText(hash);
		}

		/// <summary>
		/// Returns the same hash bytes that ComputeObjectHashText renders as text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ComputeObjectHash(object text)
		{
			byte[] bytes = (byte[])GetEncodingBytes(GetUnicodeEncoding(), text);
			HashAlgorithm sha256 = (HashAlgorithm)CreateSha256();
			return sha256.ComputeHash(bytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ComputeObjectDigest(object text)
		{
			byte[] bytes = (byte[])GetEncodingBytes(GetUnicodeEncoding(), text);
			// ReverseArray must reorder the array in place, because the same array is hashed next.
			// The digest therefore differs from ComputeObjectHash for any input whose encoded
			// bytes are not a palindrome.
			ReverseArray(bytes);
			HashAlgorithm sha256 = (HashAlgorithm)CreateSha256();
			return sha256.ComputeHash(bytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ComputeObjectHashBase64(object text)
		{
			byte[] bytes = (byte[])GetEncodingBytes(GetUnicodeEncoding(), text);
			HashAlgorithm sha256 = (HashAlgorithm)CreateSha256();
			byte[] hash = sha256.ComputeHash(bytes);
			// For a 32-byte hash, Base64 gives 44 characters, one of them '=' padding.
			return (string)ToBase64Text(hash);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveReportToFile(object path)
		{
			// The path argument is cast to string when the stream is opened, so passing any other
			// type throws InvalidCastException.
			ReportDocument reportDocument = (ReportDocument)GetInventoryReport();
			byte[] array = (byte[])SaveToBytes(reportDocument);
			// FileMode.Create replaces any existing file. The report bytes come from
			// GetInventoryReport and are not built here.
			using (FileStream fileStream = new FileStream((string)path, FileMode.Create, FileAccess.ReadWrite))
			{
				fileStream.Write(array, 0, array.Length);
			}
		}

		/// <summary>
		/// A separator is added only when text is already non-empty, so the result never starts
		/// with one. With all flags false it returns an empty string. With only second and fourth
		/// set it returns B, a separator, then D.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildOptionsString(bool first, bool second, bool third, bool fourth)
		{
			string text = "";
			if (first)
			{
				// Plain assignment is enough here because text is still empty at this point.
				text = (string)ProvideStateA();
			}
			if (second)
			{
				if (text.Length > 0)
				{
					// Each position reads its separator from its own table entry, so the
					// separators before B, C and D need not match.
					text += StringTable.StringLookup.GetString(3492);
				}
				text += ProvideStateB();
			}
			if (third)
			{
				if (text.Length > 0)
				{
					text += StringTable.StringLookup.GetString(3498);
				}
				text += ProvideStateC();
			}
			if (fourth)
			{
				if (text.Length > 0)
				{
					text += StringTable.StringLookup.GetString(3504);
				}
				text += ProvideStateD();
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string BuildExtendedOptionsString(bool first, bool second, bool third, bool fourth)
		{
			string text = "";
			if (first)
			{
				text = (string)ProvideStateE();
			}
			if (second)
			{
				if (text.Length > 0)
				{
					text += StringTable.StringLookup.GetString(3510);
				}
				text += ProvideStateB();
			}
			if (third)
			{
				if (text.Length > 0)
				{
					text += StringTable.StringLookup.GetString(3516);
				}
				text += ProvideStateC();
			}
			if (fourth)
			{
				if (text.Length > 0)
				{
					// With only fourth set, text is empty here, so the result is just D with no
					// separator.
					text += StringTable.StringLookup.GetString(3522);
				}
				text += ProvideStateD();
			}
			return text;
		}
	}
}
