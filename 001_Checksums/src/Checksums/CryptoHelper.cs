using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Checksums
{
	internal sealed partial class CryptoHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void InitializeKeys()
		{
			string text = StringTable.StringLookup.GetString(2198);
			if (GetStringLength(text) == 12)
			{
				text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(2250));
			}
		}

		private object primaryKey;

		private object secondaryKey;

		private object primaryIv;

		private object secondaryIv;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CryptoHelper()
		{
			RunStartupTask();
			primaryKey = StringTable.StringLookup.GetString(2256);
			primaryIv = StringTable.StringLookup.GetString(2324);
			secondaryKey = StringTable.StringLookup.GetString(2360);
			secondaryIv = StringTable.StringLookup.GetString(2428);
		}

		private static object cachedString1;

		private static bool cachedString1Loaded;

		private static object cachedString2;

		private static bool cachedString2Loaded;

		private static object cachedString3;

		private static bool cachedString3Loaded;

		private static object cachedString4;

		private static bool cachedString4Loaded;

		private static object boardSerialCache;

		private static bool boardSerialCacheSet;

		private static object primarySerial;

		private static bool primarySerialLoaded;

		private static object secondarySerial;

		private static bool secondarySerialLoaded;

		private static object driveName;

		private static bool driveNameLoaded;

		private static object compositeKey;

		private static bool compositeKeyLoaded;

		private static object buildKey;

		private static bool buildKeyLoaded;

		private static object cachedValue;

		private static bool cachedValueLoaded;

		private static object cachedLabel;

		private static bool cachedLabelLoaded;

		private static object cachedHash;

		private static bool cachedHashLoaded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptFile(string path, bool useSecondaryKey)
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] buffer = new byte[GetStreamLength(file)];
			ReadStream(file, buffer, 0, buffer.Length);
			MemoryStream content = new MemoryStream();
			WriteStream(content, buffer, 0, buffer.Length);
			CloseStream(file);
			return EncryptStream(content, useSecondaryKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EncryptToFile(string text, string path)
		{
			byte[] textBytes = (byte[])GetEncodingBytes(GetUnicodeEncoding(), text);
			MemoryStream content = new MemoryStream();
			WriteStream(content, textBytes, 0, textBytes.Length);
			byte[] encrypted = EncryptStream(content, true);
			CreateDirectory(GetDirectoryPath(path));
			FileStream file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
			WriteStream(file, encrypted, 0, encrypted.Length);
			CloseStream(file);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DecryptFileToText(string path)
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
			byte[] buffer = new byte[GetStreamLength(file)];
			ReadStream(file, buffer, 0, buffer.Length);
			CloseStream(file);
			MemoryStream content = new MemoryStream();
			WriteStream(content, buffer, 0, buffer.Length);
			byte[] decrypted = CipherStreamToBytes(content, true);
			return (string)DecodeBytes(GetUnicodeEncoding(), decrypted, 0, decrypted.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptFileWithKey(string path, byte[] key)
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] buffer = new byte[GetStreamLength(file)];
			ReadStream(file, buffer, 0, buffer.Length);
			CloseStream(file);
			return EncryptBytes(buffer, key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStream(MemoryStream input, bool useSecondaryKey)
		{
			int stage = 0;
			try
			{
				string key = (string)primaryKey;
				string iv = (string)primaryIv;
				if (useSecondaryKey)
				{
					key = (string)secondaryKey;
					iv = (string)secondaryIv;
				}
				byte[] keyBytes = new byte[GetStringLength(key)];
				for (int i = 0; i < GetStringLength(key); i++)
				{
					keyBytes[i] = ToByteFromChar(GetCharAt(key, i));
				}
				byte[] ivBytes = new byte[GetStringLength(iv)];
				for (int i = 0; i < GetStringLength(iv); i++)
				{
					ivBytes[i] = ToByteFromChar(GetCharAt(iv, i));
				}
				RijndaelManaged rijndael = new RijndaelManaged();
				SetCipherMode(rijndael, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, keyBytes, ivBytes);
				MemoryStream output = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
				byte[] data = (byte[])MemoryStreamToArray(input);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])MemoryStreamToArray(output);
				CloseStream(output);
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatFourStrings(StringTable.StringLookup.GetString(2464), stage.ToString(), StringTable.StringLookup.GetString(2502), ex.ToString()));
				}
				catch
				{
				}
			}
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptBytes(byte[] data, byte[] iv, byte[] key)
		{
			int stage = 0;
			try
			{
				RijndaelManaged rijndael = new RijndaelManaged();
				SetCipherMode(rijndael, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, key, iv);
				MemoryStream output = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])MemoryStreamToArray(output);
				CloseStream(output);
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatFourStrings(StringTable.StringLookup.GetString(2508), stage.ToString(), StringTable.StringLookup.GetString(2546), ex.ToString()));
				}
				catch
				{
				}
			}
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptBytesWithKeys(byte[] data, bool useSecondaryKey)
		{
			int stage = 0;
			try
			{
				string key = (string)primaryKey;
				string iv = (string)primaryIv;
				if (useSecondaryKey)
				{
					key = (string)secondaryKey;
					iv = (string)secondaryIv;
				}
				byte[] keyBytes = new byte[GetStringLength(key)];
				for (int i = 0; i < GetStringLength(key); i++)
				{
					keyBytes[i] = ToByteFromChar(GetCharAt(key, i));
				}
				byte[] ivBytes = new byte[GetStringLength(iv)];
				for (int i = 0; i < GetStringLength(iv); i++)
				{
					ivBytes[i] = ToByteFromChar(GetCharAt(iv, i));
				}
				RijndaelManaged rijndael = new RijndaelManaged();
				SetCipherMode(rijndael, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, keyBytes, ivBytes);
				MemoryStream output = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])MemoryStreamToArray(output);
				CloseStream(output);
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatFourStrings(StringTable.StringLookup.GetString(2552), stage.ToString(), StringTable.StringLookup.GetString(2590), ex.ToString()));
				}
				catch
				{
				}
			}
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStreamWithIv(MemoryStream input, byte[] key, bool useSecondaryKey)
		{
			int stage = 0;
			try
			{
				string iv = (string)primaryIv;
				if (useSecondaryKey)
				{
					iv = (string)secondaryIv;
				}
				byte[] ivBytes = new byte[GetStringLength(iv)];
				for (int i = 0; i < GetStringLength(iv); i++)
				{
					ivBytes[i] = ToByteFromChar(GetCharAt(iv, i));
				}
				RijndaelManaged rijndael = new RijndaelManaged();
				SetCipherMode(rijndael, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, key, ivBytes);
				MemoryStream output = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
				byte[] data = (byte[])MemoryStreamToArray(input);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])MemoryStreamToArray(output);
				CloseStream(output);
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatFourStrings(StringTable.StringLookup.GetString(2596), stage.ToString(), StringTable.StringLookup.GetString(2634), ex.ToString()));
				}
				catch
				{
				}
			}
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptFileWithKeys(string path, bool useSecondaryKey)
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] buffer = new byte[GetStreamLength(file)];
			ReadStream(file, buffer, 0, buffer.Length);
			MemoryStream content = new MemoryStream();
			WriteStream(content, buffer, 0, buffer.Length);
			CloseStream(file);
			return CipherStreamToBytes(content, useSecondaryKey);
		}
	}
}
