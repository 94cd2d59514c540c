using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Checksums {
    internal sealed partial class CryptoHelper {
        internal sealed partial class CallBridge {
            [MethodImpl( MethodImplOptions.NoInlining )]
            public void WriteCompressed(byte[] data) {
                // After the write, the stream position is at the end. CipherStreamToBytes receives
                // the stream in that state.
                MemoryStream input = new MemoryStream();
                WriteBytes(input, data, 0, data.Length);
                CryptoHelper helper = new CryptoHelper();
                byte[] result = (byte[])Decompress(helper, input, true);
                // Setting the capacity to the result length means the write below does not need to
                // grow the buffer.
                MemoryStream output = new MemoryStream(result.Length);
                // A new MemoryStream already starts at position zero. The reset after writing is
                // the one that matters, because writing leaves the position at the end and the
                // document would then read nothing.
                SetStreamPosition(output, 0L);
                WriteBytes(output, result, 0, result.Length);
                SetStreamPosition(output, 0L);
                CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                // output is closed before Validate reads the sections. The document must therefore
                // not need the stream once it has been constructed.
                CloseStream(output);
                Validate(document);
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void LoadFile(string path) {
                FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
                SetStreamPosition(file, 0L);
                // The buffer covers the whole file. A single ReadStream call is relied on to fill
                // it.
                byte[] content = new byte[GetStreamLength(file)];
                ReadStream(file, content, 0, content.Length);
                CloseStream(file);
                MemoryStream input = new MemoryStream();
                WriteBytes(input, content, 0, content.Length);
                CryptoHelper helper = new CryptoHelper();
                byte[] result = (byte[])Decompress(helper, input, true);
                MemoryStream output = new MemoryStream(result.Length);
                SetStreamPosition(output, 0L);
                WriteBytes(output, result, 0, result.Length);
                SetStreamPosition(output, 0L);
                CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                CloseStream(output);
                Validate(document);

                // Only non-empty entries are rewritten, and each is resolved against the loaded
                // file's path. This runs after Validate, and the same six fields are handled in
                // the same order in SetSegmentsFromPath.
                if (GetTextLength(ConfigPath) > 0) {
                    ConfigPath = ResolvePath(path, (string)ConfigPath);
                }

                if (GetTextLength(SecondarySegment) > 0) {
                    SecondarySegment = ResolvePath(path, (string)SecondarySegment);
                }

                if (GetTextLength(TertiarySegment) > 0) {
                    TertiarySegment = ResolvePath(path, (string)TertiarySegment);
                }

                if (GetTextLength(BackupPath) > 0) {
                    BackupPath = ResolvePath(path, (string)BackupPath);
                }

                if (GetTextLength(LogPath) > 0) {
                    LogPath = ResolvePath(path, (string)LogPath);
                }

                if (GetTextLength(ProfilePath) > 0) {
                    ProfilePath = ResolvePath(path, (string)ProfilePath);
                }
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void Decompress(byte[] data) {
                MemoryStream input = new MemoryStream();
                WriteBytes(input, data, 0, data.Length);
                CryptoHelper helper = new CryptoHelper();
                byte[] result = (byte[])Decompress(helper, input, true);
                MemoryStream output = new MemoryStream(result.Length);
                SetStreamPosition(output, 0L);
                WriteBytes(output, result, 0, result.Length);
                SetStreamPosition(output, 0L);
                CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                CloseStream(output);
                Validate(document);
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void ProcessBytes(byte[] data, bool compressed, CallBridge owner) {
                // Both branches decompress the input. The flag only chooses between unwrapping a
                // signed section and passing the document straight to ReleaseDocument.
                if (compressed) {
                    MemoryStream input = new MemoryStream();
                    WriteBytes(input, data, 0, data.Length);
                    CryptoHelper helper = new CryptoHelper();
                    byte[] result = (byte[])Decompress(helper, input, true);
                    MemoryStream output = new MemoryStream(result.Length);
                    SetStreamPosition(output, 0L);
                    WriteBytes(output, result, 0, result.Length);
                    SetStreamPosition(output, 0L);
                    CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                    CloseStream(output);
                    // The section name and the two value keys come from the string table and must
                    // match the names inside the document.
                    CryptoHelper.ReportSection section = (CryptoHelper.ReportSection)ResolveName(ReadBody(document), StringTable.StringLookup.GetString(30846));
                    // From here on, a missing section or key, text that is not Base64, or a null
                    // owner.EncryptionKey throws out of ProcessBytes. Only the Safely wrappers
                    // catch it, and they reset EncryptionKey.
                    byte[] payload = (byte[])DecodeBase64(LookupValue(section, StringTable.StringLookup.GetString(30894)));
                    byte[] signature = (byte[])DecodeBase64(LookupValue(section, StringTable.StringLookup.GetString(30924)));
                    // The payload is processed again only when Merge returns true for the owner's
                    // key algorithm. Otherwise the current key is cleared and replaced with an
                    // empty holder, so a failed check leaves no earlier key in place.
                    if (Merge(GetKeyAlgorithm(owner.EncryptionKey), payload, signature)) {
                        // The verified payload goes through the unsigned branch. It is
                        // decompressed again and its entries reach LicenseValues through
                        // ReleaseDocument. The recursion stops after one level because compressed
                        // is false.
                        ProcessBytes(payload, false, owner);
                    } else {
                        // Both the holder and its algorithm are checked for null before Clear,
                        // because a fresh holder may not have an algorithm yet.
                        if (EncryptionKey != null && GetKeyAlgorithm(EncryptionKey) != null) {
                            ClearAlgorithm(GetKeyAlgorithm(EncryptionKey));
                        }

                        // This replaces this instance's key. owner.EncryptionKey, which the check
                        // used, changes here only when owner is this instance.
                        EncryptionKey = new CryptoHelper.AlgorithmHolder();
                    }
                } else {
                    MemoryStream input = new MemoryStream();
                    WriteBytes(input, data, 0, data.Length);
                    CryptoHelper helper = new CryptoHelper();
                    byte[] result = (byte[])Decompress(helper, input, true);
                    MemoryStream output = new MemoryStream(result.Length);
                    SetStreamPosition(output, 0L);
                    WriteBytes(output, result, 0, result.Length);
                    SetStreamPosition(output, 0L);
                    CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                    CloseStream(output);
                    ReleaseDocument(document);
                }

                // This runs on both the success and failure paths, so the flag is set even when
                // the check fails.
                IsCompressed = compressed;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public CryptoHelper.ReportDocument CreateReader(byte[] data) {
                // The caller owns the returned document and the open stream underneath it.
                MemoryStream input = new MemoryStream();
                WriteBytes(input, data, 0, data.Length);
                CryptoHelper helper = new CryptoHelper();
                byte[] result = (byte[])Decompress(helper, input, true);
                MemoryStream output = new MemoryStream(result.Length);
                SetStreamPosition(output, 0L);
                WriteBytes(output, result, 0, result.Length);
                SetStreamPosition(output, 0L);
                CryptoHelper.ReportDocument document = new CryptoHelper.ReportDocument(output);
                // Unlike the other loaders, the output stream is not closed here, because the
                // returned document is built over it.
                return document;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void ProcessFileSafely(string path, bool compressed, CallBridge owner) {
                byte[] content;
                try {
                    // Any failure while opening or reading the file also resets EncryptionKey, not
                    // just a failed signature check. The exception is swallowed, so the caller
                    // sees no error.
                    FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
                    SetStreamPosition(file, 0L);
                    content = new byte[GetStreamLength(file)];
                    ReadStream(file, content, 0, content.Length);
                    CloseStream(file);
                    ProcessBytes(content, compressed, owner);
                } catch {
                    // Entries that ReleaseDocument added to LicenseValues before the exception
                    // stay in place, because nothing here removes them.
                    if (EncryptionKey != null && GetKeyAlgorithm(EncryptionKey) != null) {
                        ClearAlgorithm(GetKeyAlgorithm(EncryptionKey));
                    }

                    EncryptionKey = new CryptoHelper.AlgorithmHolder();
                }
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void ProcessBytesSafely(byte[] data, bool compressed, CallBridge owner) {
                try {
                    // A null data array throws at data.Length inside ProcessBytes. The catch-all
                    // handles that too and resets the key in the same way.
                    ProcessBytes(data, compressed, owner);
                } catch {
                    if (EncryptionKey != null && GetKeyAlgorithm(EncryptionKey) != null) {
                        ClearAlgorithm(GetKeyAlgorithm(EncryptionKey));
                    }

                    EncryptionKey = new CryptoHelper.AlgorithmHolder();
                }
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public CryptoHelper.ReportDocument OpenFileReader(string path) {
                FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
                SetStreamPosition(file, 0L);
                byte[] content = new byte[GetStreamLength(file)];
                ReadStream(file, content, 0, content.Length);
                CloseStream(file);

                // The file is closed before decompression, because CreateReader only needs the
                // bytes.
                return CreateReader(content);
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            public void SetSegmentsFromPath(string path) {
                // This builds the document directly from the path, without the decompress step
                // that the byte-based loaders use.
                Validate(new CryptoHelper.ReportDocument(path));

                // Only non-empty entries are rewritten relative to path, which matches what
                // LoadFile does.
                if (GetTextLength(ConfigPath) > 0) {
                    ConfigPath = ResolvePath(path, (string)ConfigPath);
                }

                if (GetTextLength(SecondarySegment) > 0) {
                    SecondarySegment = ResolvePath(path, (string)SecondarySegment);
                }

                if (GetTextLength(TertiarySegment) > 0) {
                    TertiarySegment = ResolvePath(path, (string)TertiarySegment);
                }

                if (GetTextLength(BackupPath) > 0) {
                    BackupPath = ResolvePath(path, (string)BackupPath);
                }

                if (GetTextLength(LogPath) > 0) {
                    LogPath = ResolvePath(path, (string)LogPath);
                }

                if (GetTextLength(ProfilePath) > 0) {
                    ProfilePath = ResolvePath(path, (string)ProfilePath);
                }
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static void RunBootstrapper() {
                App.Startup.Bootstrapper.Initialize();
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static DateTime GetCurrentTime() {
                // This returns local time, not UTC.
                return DateTime.Now;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static Color GetWhiteColor() {
                return Color.White;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static Color CreateColor(int red, int green, int blue) {
                // Alpha is always 255. Each component must be between 0 and 255, or FromArgb
                // throws ArgumentException. For example, (255, 0, 0) gives opaque red.
                return Color.FromArgb(red, green, blue);
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static bool AlwaysTrue() {
                // The result is constant. NoInlining keeps each use a real call instead of folding
                // the value into the caller.
                return true;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static bool AlwaysFalse() {
                return false;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static object GetKeyAlgorithm(object holder) {
                // The argument must be an AlgorithmHolder. A null holder throws
                // NullReferenceException, and any other type throws InvalidCastException.
                return ((CryptoHelper.AlgorithmHolder)holder).GetVerifier();
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            internal static void ClearAlgorithm(object algorithm) {
                ((AsymmetricAlgorithm)algorithm).Clear();
            }
        }
    }
}
