using System;
using System.Collections;
using System.IO;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        /// <summary>
        /// The settings of one license, as LoadSettings reads them from its document.
        /// </summary>
        internal sealed partial class ArchiveBuilder
        {
            /// <summary>
            /// Whether the license carries an expiry date.
            /// </summary>
            internal bool IsActivated;
            internal DateTime ExpiryDate;
            /// <summary>
            /// The license's key: the verifier of its signatures.
            /// </summary>
            internal ActivationBuilder ItemList;
            internal bool PYX81Exiv6;
            internal bool IsHovered;
            internal bool IsAnimated;
            internal bool IsOffline;
            internal bool IsBordered;
            internal bool IsDemo;
            internal LicenseLevels.TrialLimits TrialLimit;
            internal int Level;
            internal bool IsSigned;
            internal bool IsInvalid;
            internal object KeyBytes;
            internal bool IsEnterprise;
            internal int MaxUsers;
            internal int GraceDays;
            /// <summary>
            /// The hardware id the license is bound to.
            /// </summary>
            internal object Data;
            internal CallBridge Archive;
            /// <summary>
            /// The license's own key/value pairs.
            /// </summary>
            internal Hashtable Lookup;

            /// <summary>
            /// Every builder starts with its own verifier holder and an empty table, so neither is
            /// null after construction.
            /// </summary>
            public ArchiveBuilder()
            {
                ItemList = new ActivationBuilder();
                Lookup = new Hashtable();
            }

            /// <summary>
            /// As in part 001's CryptoHelper.CallBridge.ProcessBytes. The bytes are decrypted and
            /// read as a document. Signed bytes hold a record with the payload and its signature: the
            /// payload is loaded only when the owner's key verifies the signature, and otherwise this
            /// license's key is dropped. Unsigned bytes are loaded as they are. Returns whether the
            /// bytes were loaded. The string-table entries follow part 001's, shifted as the rest of
            /// this part's table is.
            /// </summary>
            public bool ProcessBytes(byte[] data, bool signed, ArchiveBuilder owner)
            {
                MemoryStream input = new MemoryStream();
                // Data must not be null; its Length is read here.
                WriteStreamBytes(input, data, 0, data.Length);
                byte[] result = (byte[])TransformMemoryStream(new Archive(), input, true);
                // The decrypted bytes go into a second stream that is rewound, so the document is
                // read from the start.
                MemoryStream output = new MemoryStream(result.Length);
                WriteStreamBytes(output, result, 0, result.Length);
                SetStreamPosition(output, 0L);
                CallBridge document = new CallBridge(output);
                // The stream is closed straight after the document is built, so the document keeps
                // only what its constructor took from it.
                CloseStream(output);
                if (!signed)
                {
                    LoadSettings(document);
                    return true;
                }
                // Nothing in this method catches, so a missing record or field throws from these
                // reads.
                LicenseRecord record = (LicenseRecord)ReadChannelValue(GetStateValue(document), Strings.Lookup.Get(35632));
                byte[] payload = (byte[])FromBase64Text(ReadConfigValue(record, Strings.Lookup.Get(35680)));
                byte[] signature = (byte[])FromBase64Text(ReadConfigValue(record, Strings.Lookup.Get(35710)));
                // The signature is checked with the owner's key, not this builder's, so owner must
                // be set whenever signed is true.
                if (CheckHash(ReadEntryValue(owner.ItemList), payload, signature))
                {
                    // The verified payload is processed again as unsigned, so it is decrypted and
                    // loaded with no second signature check.
                    return ProcessBytes(payload, false, owner);
                }
                // On a mismatch this builder's key is cleared and swapped for a new holder, so
                // later calls do not reuse the cleared one.
                ClearAlgorithm(ReadEntryValue(ItemList));
                ItemList = new ActivationBuilder();
                return false;
            }
        }
    }
}
