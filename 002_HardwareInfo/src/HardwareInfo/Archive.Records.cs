namespace HardwareInfo {
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.IO;
    using System.Text;

    internal sealed partial class Archive {
        /// <summary>
        /// Value entries are written by LicenseRecord.WriteTo. Comment entries stay in the table
        /// but are skipped on output.
        /// </summary>
        internal enum NodeKind {
            Value,
            Comment
        }

        /// <summary>
        /// Start is the default value, so a new AttributeWriter rejects pair writes until
        /// WriteStartTag moves it to Element. Only Close sets Closed.
        /// </summary>
        internal enum WriteState {
            Start,
            Element,
            Closed
        }

        /// <summary>
        /// One entry of a record: a name with its text, or a comment, and an optional comment text.
        /// </summary>
        internal sealed class ReportEntry {
            private string name;
            private string text;
            private NodeKind kind;
            private string comment;

            /// <summary>
            /// The name has no setter, so it stays equal to the key the entry is stored under in
            /// its record's table.
            /// </summary>
            public ReportEntry(string e, string o, NodeKind p, string q) {
                name = e;
                text = o;
                kind = p;
                comment = q;
            }

            public string GetName() { return name; }
            public string GetText() { return text; }
            public void SetText(string e) { text = e; }
            public NodeKind GetKind() { return kind; }
            public string GetComment() { return comment; }
            public void SetComment(string e) { comment = e; }
        }

        /// <summary>
        /// A table that keeps its entries in the order they were added and reaches them by key or
        /// by position.
        /// </summary>
        internal sealed class LookupTable : OrderedDictionary {
            public object SyncRoot { get { return ((ICollection)this).SyncRoot; } }
            public bool IsSynchronized { get { return ((ICollection)this).IsSynchronized; } }
            /// <summary>
            /// An int argument picks the positional indexer of OrderedDictionary, not the key
            /// indexer. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
            /// </summary>
            public object GetItem(int e) { return this[e]; }
        }

        /// <summary>
        /// A named record of a document: its entries in the order they were added.
        /// </summary>
        internal sealed partial class LicenseRecord {
            private string name;
            private object store;
            private string label;
            private int itemCount;

            public LicenseRecord(string e) {
                Bootstrap();
                name = e;
                store = new LookupTable();
            }

            public string GetKey() { return name; }

            public bool ContainsKey(string e) { return ((LookupTable)store).Contains(e); }

            /// <summary>
            /// Sets the text and the comment of a value entry, adding the entry when the name is new.
            /// </summary>
            public void SetValue(string e, string o, string p) {
                // A new entry takes comment p through the constructor. An existing entry keeps its
                // position and has both text and comment replaced, even when p is null.
                if (!ContainsKey(e)) {
                    AddEntry(store, e, new ReportEntry(e, o, NodeKind.Value, p));
                    return;
                }
                object q = LookupItem(store, e);
                SetNodeText(q, o);
                SetNodeLabel(q, p);
            }

            /// <summary>
            /// The text of the named entry, or null when the record has no such entry.
            /// </summary>
            public string GetValue(string e) {
                // A comment entry looked up by its key also gives null here, since it is created
                // with no text.
                if (!ContainsKey(e)) {
                    return null;
                }
                return (string)GetNodeValue(LookupItem(store, e));
            }

            /// <summary>
            /// Writes the value entries in order; comment entries are not written.
            /// </summary>
            public void WriteTo(AttributeWriter e) {
                // The loop walks by position, so output follows insertion order. The table must
                // not change while the loop runs.
                for (int o = 0; o < CountOf(store); o++) {
                    object p = GetItemAt(store, o);
                    if (GetNodeKind(p) == NodeKind.Value) {
                        e.WriteCompoundPair((string)GetNodeName(p), (string)GetNodeValue(p), ((ReportEntry)p).GetComment());
                    }
                }
            }
        }

        /// <summary>
        /// A document of named records, read from and written as text: "[name]" opens a record,
        /// "name = value" adds to it, and ';' starts a comment. A quoted value keeps what stands
        /// between its quotes.
        /// </summary>
        internal sealed partial class CallBridge {
            private ChannelHost sections;

            public CallBridge() {
                sections = new ChannelHost();
            }

            /// <summary>
            /// Lines that are not a record header and not a "name = value" within a record are
            /// skipped.
            /// </summary>
            public CallBridge(Stream e) : this() {
                StreamReader reader = new StreamReader(e);
                LicenseRecord record = null;
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) {
                    // Trimming first lets indented headers, comments and pairs still be
                    // recognized.
                    line = line.Trim();
                    // This check runs before the '=' split, so a header line is never read as a
                    // value even when it holds '='. The name is the trimmed text between '[' and
                    // the first ']', and anything after that ']' is ignored. A repeated header
                    // name makes sections.Add throw, which ends the constructor.
                    if (line.StartsWith("[") && line.IndexOf(']') > 0) {
                        record = new LicenseRecord(line.Substring(1, line.IndexOf(']') - 1).Trim());
                        sections.Add(record);
                        continue;
                    }
                    int split = line.IndexOf('=');
                    // This drops lines before the first header, lines without '=', lines that
                    // start with '=' (which would give an empty name), and lines that start with
                    // ';'.
                    if (record == null || split <= 0 || line.StartsWith(";")) {
                        continue;
                    }
                    string value = line.Substring(split + 1).Trim();
                    // A quoted value keeps only the text up to the next quote, so "a;b" ; x gives
                    // a;b. An unquoted value, or one whose quote never closes, is cut at the first
                    // ';' and trimmed, so 5 ; note gives 5.
                    if (value.StartsWith("\"") && value.IndexOf('"', 1) > 0) {
                        value = value.Substring(1, value.IndexOf('"', 1) - 1);
                    } else if (value.IndexOf(';') >= 0) {
                        value = value.Substring(0, value.IndexOf(';')).Trim();
                    }
                    // The text after ';' is not kept as the entry comment. A name repeated within
                    // a record overwrites the earlier text and keeps the first position.
                    record.AddOrUpdate(line.Substring(0, split).Trim(), value);
                }
            }

            public ChannelHost GetSections() { return sections; }

            /// <summary>
            /// This only flushes. The caller keeps ownership of e and must close it.
            /// </summary>
            public void WriteTo(TextWriter e) {
                AttributeWriter writer = new AttributeWriter(e);
                for (int o = 0; o < sections.Count; o++) {
                    LicenseRecord record = sections.GetItem(o);
                    writer.WriteStartTag(record.GetKey());
                    // WriteStartTag has just set state to Element, which WriteCompoundPair
                    // requires.
                    record.WriteTo(writer);
                }
                writer.Flush();
            }

            /// <summary>
            /// Saves the document to the file at path e.
            /// </summary>
            public void Save(string e) {
                // A StreamWriter opened on a path creates or overwrites the file. The finally
                // closes it even when WriteTo throws, which can leave the file partly written.
                StreamWriter writer = new StreamWriter(e);
                try {
                    WriteTo(writer);
                } finally {
                    writer.Close();
                }
            }
        }

        internal partial class AttributeWriter {
            /// <summary>
            /// Closes the inner writer once; later calls do nothing.
            /// </summary>
            public void Dispose() {
                // disposed is set only after CloseWriter returns, so a close that throws is tried
                // again on the next Dispose.
                if (disposed) {
                    return;
                }
                CloseWriter(innerWriter);
                disposed = true;
            }

            /// <summary>
            /// Refuses any writing once the writer is closed.
            /// </summary>
            private void ClosePendingTag() {
                if (state == WriteState.Closed) {
                    throw new InvalidOperationException(Strings.Lookup.GetString(14282));
                }
            }

            /// <summary>
            /// A value can only be written within a record, after a start tag.
            /// </summary>
            private void ValidateState() {
                // The closed check runs first, so a closed writer reports that error rather than
                // the one for a missing start tag.
                ClosePendingTag();
                if (state != WriteState.Element) {
                    throw new InvalidOperationException(Strings.Lookup.GetString(14176));
                }
            }

            /// <summary>
            /// Writes the indent, the text and the line end.
            /// </summary>
            private void WritePrefixed(string e) {
                ((TextWriter)innerWriter).Write(string.Concat(buffer.ToString(), e, (string)headerText));
            }

            /// <summary>
            /// A trailing comment after the attribute separator; nothing for a null comment.
            /// </summary>
            private string FormatLine(string e) {
                // Returning an empty string keeps a null comment from adding a separator to the
                // line.
                if (e == null) {
                    return "";
                }
                return (string)ConcatStringArray(new object[] { Strings.Lookup.GetString(14326), attributeSeparator, Strings.Lookup.GetString(14332), e });
            }

            /// <summary>
            /// Quotes the value while enabled, then drops every looked-up marker from it.
            /// </summary>
            private string FormatValue(string e) {
                // With quoting enabled, a null value becomes an empty pair of quotes. With quoting
                // disabled, a null value throws NullReferenceException at Replace.
                if (enabled) {
                    e = string.Concat("\"", e, "\"");
                }
                return e.Replace(Strings.Lookup.GetString(14338), "");
            }

            internal static void Initialize() { global::Bootstrap.Bootstrapper.Initialize(); }
            internal static bool AlwaysTrue() { return true; }
            internal static bool AlwaysFalse() { return false; }
            /// <summary>
            /// These helpers cast their object argument, so an argument of another type throws
            /// InvalidCastException.
            /// </summary>
            internal static int GetBuilderLength(object e) { return ((StringBuilder)e).Length; }
            internal static object RemoveFromBuilder(object e, int o, int p) { return ((StringBuilder)e).Remove(o, p); }
            internal static object AppendChar(object e, char o) { return ((StringBuilder)e).Append(o); }
            internal static object GetBaseStream(object e) { return ((StreamWriter)e).BaseStream; }
            internal static void CloseWriter(object e) { ((TextWriter)e).Close(); }
            internal static void FlushWriter(object e) { ((TextWriter)e).Flush(); }
            internal static object ConcatThreeStrings(object e, object o, object p) { return string.Concat((string)e, (string)o, (string)p); }
            internal static object ConcatFourStrings(object e, object o, object p, object q) { return string.Concat((string)e, (string)o, (string)p, (string)q); }
            /// <summary>
            /// string.Concat over an object array turns each element into its string and treats
            /// null as empty. This is how a char separator becomes a one-character string.
            /// </summary>
            internal static object ConcatStringArray(object e) { return string.Concat((object[])e); }
        }
    }
}
