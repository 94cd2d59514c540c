/*
 * Reads a serial string from the first physical drive that reports one, and builds, loads, parses
 * and saves a 32-byte key paired with key text. GetSerialNumber walks PhysicalDrive0 to
 * PhysicalDrive15, sends a device query for each, and reads the serial at the offset given in the
 * returned header. ActivationBuilder keeps keyBytes, keyText, verifier and isLoaded as shared
 * state. Its constructor seeds 32 random bytes, then LoadFromFile or ParseRecord replace them from
 * a raw 32-byte file, a 32- or 96-character string, or a "base64|text" line. ToString and ReadText
 * turn the state back into text. Most failures are swallowed and leave whatever state was set
 * before the throw.
 */
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace HardwareInfo
{ 
	internal sealed partial class Archive
	{
		// Type Declarations

		internal partial class DeviceInterop
		{              
			/// <summary>
			/// Returns the first non-empty serial in drive order 0 to 15. If no drive yields one,
			/// or anything throws, it returns the fixed "EXCEPTION-GETTING-VOLUM-SERIAL" text, so
			/// callers never receive null.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetSerialNumber()
			{
				
				try 
				{
					string drivePath;
					IntPtr driveHandle;
					SlotPair query;
					uint querySize;
					IntPtr outBuffer;
					IntPtr queryBuffer;
					uint bytesReturned;
					DescriptorHeader header;
					long bufferAddress;
					string serial;

					// Each pass builds the path for drive number i, for example i = 3 gives
					// "\\.\PhysicalDrive3".
					for (int i = 0; i < 16 ; ++i)
					{
						switch (i) 
						{ 
							case 0: drivePath = "\\\\.\\PhysicalDrive0"; break;
							case 1: drivePath = "\\\\.\\PhysicalDrive1"; break;
							case 2: drivePath = "\\\\.\\PhysicalDrive2"; break;
							case 3: drivePath = "\\\\.\\PhysicalDrive3"; break;
							case 4: drivePath = "\\\\.\\PhysicalDrive4"; break;
							case 5: drivePath = "\\\\.\\PhysicalDrive5"; break;
							case 6: drivePath = "\\\\.\\PhysicalDrive6"; break;
							case 7: drivePath = "\\\\.\\PhysicalDrive7"; break;
							case 8: drivePath = "\\\\.\\PhysicalDrive8"; break;
							case 9: drivePath = "\\\\.\\PhysicalDrive9"; break;
							case 10: drivePath = "\\\\.\\PhysicalDrive10"; break;
							case 11: drivePath = "\\\\.\\PhysicalDrive11"; break;
							case 12: drivePath = "\\\\.\\PhysicalDrive12"; break;
							case 13: drivePath = "\\\\.\\PhysicalDrive13"; break;
							case 14: drivePath = "\\\\.\\PhysicalDrive14"; break;
							case 15: drivePath = "\\\\.\\PhysicalDrive15"; break;
							default: drivePath = "\\\\.\\PhysicalDrive" + i.ToString(); break;
						}

						// On NT platforms the numbered drive path is opened. Other platforms open
						// SMARTVSD on every pass, so drivePath goes unused there.
						if (GetPlatform(GetOSVersion()) == PlatformID.Win32NT)
						{
							driveHandle = CreateFile(drivePath, 0, 3, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
						}
						else
						{
							driveHandle = CreateFile("\\\\.\\SMARTVSD", 0, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
						}

						// A handle equal to InvalidHandle skips to the next drive before any
						// unmanaged memory is allocated.
						if ((int)driveHandle == InvalidHandle) 
						{
							CloseHandle(driveHandle);
							continue;
						}

						// Both query fields are set to their defaults, then the struct is copied
						// into unmanaged memory sized exactly to SlotPair.
						query = new SlotPair();
						query.Primary = default(PrimarySlot);
						query.Secondary = default(QueryKind);
						querySize = (uint)Marshal.SizeOf(typeof(SlotPair));
						queryBuffer = Marshal.AllocHGlobal((int)querySize);
						Marshal.StructureToPtr(query, queryBuffer, true);

						// The 1024-byte output buffer and the query buffer are both freed below,
						// whether or not DeviceIoControl succeeds.
						outBuffer = Marshal.AllocHGlobal(1024);
						bytesReturned = 0;

						serial = null;

						// If the call fails, serial stays null, the check after cleanup rejects it
						// and the loop moves to the next drive.
						if (DeviceIoControl(driveHandle, StorageQueryControlCode, queryBuffer, querySize, outBuffer, 1024, ref bytesReturned, IntPtr.Zero))
						{
							// The header at the very start of outBuffer carries
							// SerialNumberOffset, which is added to the buffer's address.
							header = (DescriptorHeader)Marshal.PtrToStructure(outBuffer, 
								typeof(DescriptorHeader));

							bufferAddress = outBuffer.ToInt64();
							serial = string.Empty;

							// SerialNumberOffset is used as a byte offset from the start of outBuffer to a
							// null-terminated ANSI serial. Zero means the device gave no serial,
							// so it stays empty and the next drive is tried.
							if (header.SerialNumberOffset != 0)
							{
								// Copy the null-terminated string from device
								serial = Marshal.PtrToStringAnsi(
									new IntPtr(bufferAddress + header.SerialNumberOffset));
							}
						}

						Marshal.FreeHGlobal(outBuffer);
						Marshal.FreeHGlobal(queryBuffer);

						CloseHandle(driveHandle);
            
						// Only a non-empty serial ends the search. A null or empty result lets the
						// loop try the next drive.
						if ((String.IsNullOrEmpty(serial) == false) && (serial.ToString().Length > 0))
						{
							return serial;
						}

					} // for loop
				}
				catch 
				{
				}

				return "EXCEPTION-GETTING-VOLUM-SERIAL";
			}

   			/// <summary>
   			/// Runs the static Initialize before InitializeInstance, so bootstrapping happens ahead
   			/// of any per-instance setup.
   			/// </summary>
   			[MethodImpl(MethodImplOptions.NoInlining)]
            public DeviceInterop()
			{
				Initialize();
				InitializeInstance(this);
			}
	   
			// Static Methods

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatStrings ( object e, object o )
			{
			// Both arguments must be strings or the casts throw. A null argument is concatenated
			// as empty.
			return String.Concat(((String)e), ((String)o));
			}

			/// <summary>
			/// GetPlatform expects the OperatingSystem object this returns, and GetSerialNumber
			/// chains the two on every drive pass.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetOSVersion ()
			{
			return Environment.OSVersion;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static PlatformID GetPlatform ( object e )
			{
			return ((OperatingSystem)e).Platform;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int IntPtrToInt ( IntPtr e )
			{
			// An explicit IntPtr-to-int conversion throws OverflowException in a 64-bit process
			// when the value is outside the int range.
			return (int)e;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Type GetTypeFromHandle ( RuntimeTypeHandle e )
			{
			return Type.GetTypeFromHandle(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int SizeOf ( Type e )
			{
			return Marshal.SizeOf(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr AllocHGlobal ( int e )
			{
			return Marshal.AllocHGlobal(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void StructureToPtr ( object e, IntPtr o, bool p )
			{
			Marshal.StructureToPtr(e, o, p);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object PtrToStructure ( IntPtr e, Type o )
			{
			return Marshal.PtrToStructure(e, o);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr LongToIntPtr ( long e )
			{
			// In a 32-bit process a value outside the int range throws OverflowException.
			return (IntPtr)e;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object PtrToStringAnsi ( IntPtr e )
			{
			return Marshal.PtrToStringAnsi(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetStringLength ( object e )
			{
			// A null argument throws, and a non-string argument fails the cast.
			return ((String)e).Length;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void FreeHGlobal ( IntPtr e )
			{
			Marshal.FreeHGlobal(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysTrue ()
			{
			return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse ()
			{
			return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void Initialize ()
			{
			// Every constructor in this file calls this first.
			Bootstrap.Bootstrapper.Initialize();
			}
		}

		internal sealed partial class ActivationBuilder
		{
			/// <summary>
			/// verifier holds a CustomRsa, keyBytes holds a byte array and keyText holds a string.
			/// isLoaded becomes true only through a raw 32-byte file, a 96-character record or
			/// SetIsLoaded.
			/// </summary>
			private object verifier;
			private object keyBytes;
			private object keyText;
			private bool isLoaded;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ActivationBuilder()
			{
				// keyBytes and keyText get empty defaults before the try, so a failing random
				// source still leaves a usable empty array and string. On success keyBytes holds
				// 32 random bytes and isLoaded is false.
				Initialize();
				keyBytes = new byte[0];
				keyText = "";
				InitializeInstance(this);

				try
				{
					RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
					keyBytes = new byte[32];

					FillRandomBytes(random, ((byte[])keyBytes));

					verifier = new CustomRsa();
					isLoaded = false;
				} 
				catch 
				{ 
				} 
			}

			/// <summary>
			/// A file of exactly 32 bytes is taken as the raw key. Any other file is reopened as
			/// text and its first line is split on '|'. A line without '|' throws at parts[1] after
			/// keyBytes was already replaced, and the outer catch keeps that partial state.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void LoadFromFile( string fileName ) 
			{
				try
				{
					Stream stream = new FileStream(fileName, FileMode.Open,
						FileAccess.Read, FileShare.Read);
					BinaryReader reader = new BinaryReader(stream);

					bool isBinary = false; // Binary encoding?

					if (GetStreamLength(GetBaseStream(reader)) == 32)
					{
						// Read raw data in the file
						SetKeyBytes(new byte[GetStreamLength(GetBaseStream(reader))]);
						// Reads the whole stream, which is 32 bytes at this point, into keyBytes.
						SetKeyBytes((byte[])ReadBytes(reader, (int)GetStreamLength(GetBaseStream(reader))));
						isBinary = true;
						isLoaded = true;
					}

					// The binary reader and stream are closed before the same path is reopened
					// with a StreamReader.
					CloseReader(reader);
					CloseStream(stream);

					// Parse license file, encoded as text
					if (!isBinary)
					{
						isLoaded = false;
						StreamReader textReader = new StreamReader(fileName);

						try
						{
							string text = (string)ReadTextLine(textReader);
							string[] parts = (string[])SplitText(text, new char[]
							{
								'|'
							});

							keyBytes = DecodeBase64(parts[0]);
							keyText = parts[1];

							verifier = new CustomRsa();
							ImportXmlKey(GetVerifier(), keyText);

							// If keyText's length differs from the verifier's public-only export,
							// keyText is replaced with the export that includes private parts.
							if (GetTextLength(keyText) != GetTextLength(ExportXmlKey(GetVerifier(), false)))
							{
								keyText = ExportXmlKey(GetVerifier(), true);
							}
						}
						finally
						{
							if (textReader != null)
							{
								DisposeObject(textReader);
							}
						}
					}
				}
				catch
				{
				}
			}

			/// <summary>
			/// Trims the record, then picks a format by length. Empty gives a fresh random key with
			/// isLoaded false. 32 characters are copied char by char and isLoaded is left
			/// unchanged. 96 characters are read as 32 groups of three, and isLoaded is set true.
			/// Anything else is parsed as "base64|text", as in LoadFromFile.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ParseRecord(string record)
			{
				RNGCryptoServiceProvider random;
				int index;
				string[] parts;

				try
				{
					record = (string)TrimText(record);

					try
					{
						if (TextEquals(record, string.Empty) || GetTextLength(record) == 0)
						{
							random = new RNGCryptoServiceProvider();
							keyBytes = new byte[32];

							FillRandomBytes(random, ((byte[])keyBytes));

							verifier = new CustomRsa();
							isLoaded = false;
						}
						else if (GetTextLength(record) == 32)
						{
							keyBytes = new byte[32];

							for (index = 0; index < 32; ++index)
							{
								((byte[])keyBytes)[index] = (byte)((char[])GetChars(record))[index];
							}
						}
						else if (GetTextLength(record) == 96)
						{
							keyBytes = new byte[32];

							// Group index reads characters index*3 to index*3+2, for example index
							// 2 covers characters 6, 7 and 8.
							for (index = 0; index < 32; ++index)
							{
								((byte[])keyBytes)[index] = ParseByte(ExtractText(record, index * 3, 3));
							}

							isLoaded = true;
						}
						else
						{
							isLoaded = false;

							parts = (string[])SplitText(record, new char[]{'|'});

							keyBytes = DecodeBase64(parts[0]);
							keyText = parts[1];

							verifier = new CustomRsa();
							ImportXmlKey(GetVerifier(), keyText);

							if (GetTextLength(keyText) != GetTextLength(ExportXmlKey(GetVerifier(), false)))
							{
								keyText = ExportXmlKey(GetVerifier(), true);
							}
						}
					}
					catch
					{
						// Any parse failure falls back to a new random key and a verifier loaded
						// from the current keyText, which may be the previous record's text.
						// isLoaded is cleared.
						random = new RNGCryptoServiceProvider();
				
						keyBytes = new byte[32];

						FillRandomBytes(random, ((byte[])keyBytes));

						verifier = new CustomRsa();
						ImportXmlKey(GetVerifier(), keyText);

						isLoaded = false;
					}
				}
				catch
				{
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SaveToFile(string fileName)
			{
				try
				{
					StreamWriter writer = new StreamWriter(fileName);

					try
					{
						// Writes the base64 of keyBytes and keyText joined with an empty
						// separator.
						WriteText(writer, JoinText(EncodeBase64(keyBytes), "", keyText));
					}
					finally
					{
						if (writer != null)
						{
							DisposeObject(writer);
						}
					}
				}
				catch
				{
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				// Uses the stored keyText. ReadText instead uses the verifier's public-only
				// export.
				return (string)JoinText(EncodeBase64(keyBytes), "|", keyText);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ReadText()
			{
				try
				{
					return (string)JoinText(EncodeBase64(keyBytes), 
					                                  "|", ExportXmlKey(GetVerifier(), false));
				}
				catch 
				{ 
					// If the export throws, only the base64 key is returned, with no '|' part.
					return (string)EncodeBase64(keyBytes); 
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public byte[] GetKeyBytes()
			{
				// Returns the stored array itself, so a caller's changes alter this object's key.
				return (byte[])keyBytes;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetKeyBytes( byte[] e )
			{
				keyBytes = e;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool GetIsLoaded()
			{
				return  isLoaded;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetIsLoaded( bool e )
			{
				isLoaded = e;
			}

			// Other Methods

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static byte[] ReadAllBytes ( object fileName ) 
			{
				try
				{
					byte[] data = null;

					FileStream stream = (FileStream)OpenFile(fileName, FileMode.Open,
						FileAccess.Read, FileShare.Read);

					try
					{
						data = new byte[GetStreamLength(stream)];

						ReadStream(stream, data, 0, 
							data.Length);
					}
					finally
					{
						CloseStream(stream);
					}

					return data; // return the array
				}
				catch
				{
					// Return an empty array if any exception
					return new byte[0];
				}
			}
		}
	}
}
