using System;
using System.Collections;
using System.IO;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal sealed partial class AlgorithmHolder
        {
            private object verifierInstance;
        }

        internal sealed partial class CallBridge
        {
            /// <summary>
            /// Paths a loaded document is resolved against. The runtime holds no keys for them, so
            /// nothing reads them from a document and they stay empty unless set.
            /// </summary>
            internal object ConfigPath = string.Empty;

            /// <summary>
            /// Like ConfigPath, this is rewritten by LoadFile and SetSegmentsFromPath only when it
            /// is non-empty.
            /// </summary>
            internal object SecondarySegment = string.Empty;

            internal object TertiarySegment = string.Empty;

            internal object BackupPath = string.Empty;

            internal object LogPath = string.Empty;

            internal object ProfilePath = string.Empty;

            /// <summary>
            /// Holds the verifier for signed documents. Every failed check replaces it with a new,
            /// empty holder.
            /// </summary>
            internal AlgorithmHolder EncryptionKey;

            /// <summary>
            /// ProcessBytes sets this to the flag of its latest call, whether or not the check
            /// passed.
            /// </summary>
            internal bool IsCompressed;

            /// <summary>
            /// The key/value entries of the documents handed over, by key.
            /// </summary>
            internal readonly SortedList LicenseValues = new SortedList();

            /// <summary>
            /// A document loaded without a signature hands over its values the same way.
            /// </summary>
            private void Validate(CryptoHelper.ReportDocument document)
            {
                ReleaseDocument(document);
            }

            /// <summary>
            /// Takes every key/value entry of the document; a key seen again keeps its last value.
            /// </summary>
            private void ReleaseDocument(CryptoHelper.ReportDocument document)
            {
                // Sections are visited in list order, so a key in a later section overrides the
                // same key in an earlier one.
                CsvRecordList sections = (CsvRecordList)ReadBody(document);
                for (int i = 0; i < sections.Count; i++)
                {
                    CryptoHelper.ReportSection section = sections[i];
                    foreach (string key in section.GetKeys())
                    {
                        // The indexer adds a missing key and overwrites one that already exists.
                        // SortedList.Add would throw on a duplicate instead.
                        LicenseValues[key] = LookupValue(section, key);
                    }
                }
            }

            internal static object Decompress(object helper, object stream, bool useSecondaryKey)
            {
                return ((CryptoHelper)helper).CipherStreamToBytes((MemoryStream)stream, useSecondaryKey);
            }

            internal static void WriteBytes(object stream, object buffer, int offset, int count)
            {
                ((Stream)stream).Write((byte[])buffer, offset, count);
            }

            internal static void SetStreamPosition(object stream, long position)
            {
                ((Stream)stream).Position = position;
            }

            internal static int ReadStream(object stream, object buffer, int offset, int count)
            {
                // Stream.Read may return fewer bytes than count before the end. The returned
                // number is the count actually read.
                return ((Stream)stream).Read((byte[])buffer, offset, count);
            }

            internal static int GetTextLength(object text)
            {
                // The empty-string defaults give 0. A field set to null throws
                // NullReferenceException here.
                return ((string)text).Length;
            }

            /// <summary>
            /// Resolves a path against the folder of the loaded file; a rooted path stays as it is.
            /// </summary>
            internal static object ResolvePath(object loadedFile, object path)
            {
                // Path.Combine returns path unchanged when it is rooted. For example, loaded file
                // C:\data\a.dat and path logs\x.txt give C:\data\logs\x.txt. The outer GetFullPath
                // also folds any ".." segments.
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath((string)loadedFile)), (string)path));
            }

            internal static object ReadBody(object document)
            {
                return ((CryptoHelper.ReportDocument)document).Sections;
            }

            internal static object ResolveName(object sections, object name)
            {
                return ((CsvRecordList)sections)[(string)name];
            }

            internal static object LookupValue(object section, object key)
            {
                return ((CryptoHelper.ReportSection)section).Lookup((string)key);
            }

            internal static object DecodeBase64(object text)
            {
                // Throws FormatException when the text is not valid Base64, and
                // ArgumentNullException when it is null.
                return Convert.FromBase64String((string)text);
            }

            /// <summary>
            /// True when the signature is the verifier's signature of the payload.
            /// </summary>
            internal static bool Merge(object verifier, object payload, object signature)
            {
                return AlgorithmHolder.VerifyHashBytes(verifier, payload, signature);
            }
        }
    }
}
