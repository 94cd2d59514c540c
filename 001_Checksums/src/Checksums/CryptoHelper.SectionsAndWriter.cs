/*
 * Gives a report writer its storage and output. One group of static shims casts object arguments
 * to ArrayList, CsvCell or DictionaryStub and forwards a single call. CsvRecordList keeps report
 * sections in a DictionaryStub keyed by each section's name. BufferedTextWriter wraps a
 * TextWriter, builds each output line from string-table pieces and the current delimiter
 * characters, and tracks a writer state and an indentation buffer. Public members keep their data
 * in object-typed fields and reach it only through these cast-and-forward helpers.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal sealed partial class ReportSection
        {
            /// <summary>
            /// Each helper casts its object arguments to the expected concrete type and forwards
            /// exactly one call, so an argument of another type throws InvalidCastException at the
            /// cast.
            /// </summary>
            internal static CsvFieldSet GetCellKind(object cell) => ((CsvCell)cell).GetKind();

            internal static object GetValue(object cell) => ((CsvCell)cell).GetText();

            /// <summary>
            /// ArrayList.Add returns the index the item was stored at, for example 0 for the first
            /// item added to an empty list.
            /// </summary>
            internal static int ListAdd(object list, object item) => ((ArrayList)list).Add(item);

            internal static int ListCount(object list) => ((ArrayList)list).Count;

            internal static void ListCopyTo(object list, object array, int index) => ((ArrayList)list).CopyTo((Array)array, index);

            internal static void SetCellText(object cell, object text) => ((CsvCell)cell).SetText((string)text);

            internal static void SetCellTag(object cell, object tag) => ((CsvCell)cell).SetTag((string)tag);

            internal static void MapAdd(object map, object key, object value) => ((DictionaryStub)map).Add(key, value);

            /// <summary>
            /// string.Concat on objects treats a null argument as empty, so ConcatValues(null, "x")
            /// yields "x".
            /// </summary>
            internal static object ConcatValues(object first, object second) => string.Concat(first, second);

            internal static void MapRemove(object map, object key) => ((DictionaryStub)map).Remove(key);
        }

        /// <summary>
        /// Both indexers, Count and enumeration read the same DictionaryStub, so a section is found
        /// by position or by the name it was added under.
        /// </summary>
        internal class CsvRecordList : ICollection, IEnumerable
        {
            /// <summary>
            /// Typed as object, so every access goes through the static cast helpers below.
            /// </summary>
            private object items;

            public ReportSection this[int index] => (ReportSection)GetAt(items, index);

            public ReportSection this[string name] => (ReportSection)GetByKey(items, name);

            public int Count => GetCount(items);

            public object SyncRoot => GetSyncRoot(items);

            public bool IsSynchronized => GetIsSynchronized(items);

            public void Add(ReportSection section)
            {
                // The duplicate check passes the section object itself to ContainsItem, while the
                // entry is stored under the name that GetRecordKey returns.
                if (ContainsItem(items, section))
                    throw new ArgumentException(StringTable.StringLookup.GetString(9216));
                AddEntry(items, GetRecordKey(section), section);
            }

            public void RemoveByName(string name)
            {
                // Removes by key, which is the section name used when the section was added.
                RemoveEntry(items, name);
            }

            public void CopyTo(Array array, int index)
            {
                CopyEntries(items, array, index);
            }

            public void CopyToArray(ReportSection[] array, int index)
            {
                // Casts the map to ICollection and copies through that interface, so a map that is
                // not an ICollection throws at the cast.
                CopyCollection(items, array, index);
            }

            public IEnumerator GetEnumerator() => (IEnumerator)GetEntryEnumerator(items);

            public CsvRecordList()
            {
                // The bootstrapper runs before the map is created, so nothing is stored until
                // initialization has finished.
                RunBootstrapper();
                items = new DictionaryStub();
            }

            internal static object GetAt(object map, int index) => ((DictionaryStub)map).GetValueAt(index);

            internal static object GetByKey(object map, object key) => ((DictionaryStub)map)[key];

            internal static int GetCount(object map) => ((DictionaryStub)map).Count;

            internal static object GetSyncRoot(object map) => ((DictionaryStub)map).SyncRoot;

            internal static bool GetIsSynchronized(object map) => ((DictionaryStub)map).IsSynchronized;

            internal static bool ContainsItem(object map, object item) => ((DictionaryStub)map).Contains(item);

            internal static object GetRecordKey(object section) => ((ReportSection)section).GetName();

            internal static void AddEntry(object map, object key, object value) => ((DictionaryStub)map).Add(key, value);

            internal static void RemoveEntry(object map, object key) => ((DictionaryStub)map).Remove(key);

            internal static void CopyEntries(object map, object array, int index) => ((DictionaryStub)map).CopyTo((Array)array, index);

            internal static void CopyCollection(object collection, object array, int index) => ((ICollection)collection).CopyTo((Array)array, index);

            internal static object GetEntryEnumerator(object map) => ((DictionaryStub)map).GetEnumerator();

            internal static void RunBootstrapper() => App.Startup.Bootstrapper.Initialize();
        }

        internal partial class BufferedTextWriter : IDisposable
        {
            /// <summary>
            /// Holds the indent width; the setter keeps the buffer filled with exactly this many
            /// spaces.
            /// </summary>
            private int columnIndex;
            private bool headerWritten;
            private CsvWriterState state;
            private char delimiter;
            private char keyValueSeparator;
            /// <summary>
            /// The wrapped TextWriter, which receives every line and is closed by CloseWriter and
            /// Dispose.
            /// </summary>
            private object output;
            private object pendingValue;
            private object buffer;
            /// <summary>
            /// Stays null unless the constructor received a StreamWriter, so BaseStream can return
            /// null.
            /// </summary>
            private object baseStream;
            private bool disposed;

            public int ColumnIndex
            {
                get => columnIndex;
                set
                {
                    // Negative widths throw before any state changes. A value of 3 stores 3,
                    // clears the buffer and appends three spaces.
                    if (value < 0)
                        throw new ArgumentException(StringTable.StringLookup.GetString(9270));
                    columnIndex = value;
                    RemoveFromBuilder(buffer, 0, GetBuilderLength(buffer));
                    for (int i = 0; i < value; i++)
                        AppendChar(buffer, ' ');
                }
            }

            public bool HeaderWritten
            {
                get => headerWritten;
                set => headerWritten = value;
            }

            public CsvWriterState State => state;

            public char Delimiter
            {
                get => delimiter;
                set => delimiter = value;
            }

            public char KeyValueSeparator
            {
                get => keyValueSeparator;
                set => keyValueSeparator = value;
            }

            public Stream BaseStream => (Stream)baseStream;

            public BufferedTextWriter(TextWriter writer)
            {
                RunBootstrapper();
                // Defaults: ';' between values and '=' between key and value; both can be changed
                // through their properties.
                delimiter = ';';
                keyValueSeparator = '=';
                pendingValue = StringTable.StringLookup.GetString(9328);
                buffer = new StringBuilder();
                output = writer;
                // The as-cast yields null for any other TextWriter, and the base stream is then
                // left unset.
                StreamWriter streamWriter = writer as StreamWriter;
                if (streamWriter != null)
                    baseStream = GetBaseStream(streamWriter);
            }

            /// <summary>
            /// Marks the state Closed but does not set the disposed flag, so a later Dispose still
            /// closes output and the base stream.
            /// </summary>
            public void CloseWriter()
            {
                CloseWriter(output);
                state = CsvWriterState.Closed;
            }

            public void FlushWriter()
            {
                FlushWriter(output);
            }

            public override string ToString() => output.ToString();

            public void WriteName(string name)
            {
                EnsureNotDisposed();
                // Switches the state to Header on every call, whatever the previous state was.
                state = CsvWriterState.Header;
                WriteWithSuffix((string)ConcatThree(StringTable.StringLookup.GetString(9336), name, StringTable.StringLookup.GetString(9342)));
            }

            public void WriteKeyValue(string key, string value)
            {
                EnsureNotDisposed();
                state = CsvWriterState.Header;
                WriteWithSuffix((string)ConcatFour(StringTable.StringLookup.GetString(9348), key, StringTable.StringLookup.GetString(9354), FormatLine(value)));
            }

            public void WriteAttribute(string name, string value)
            {
                FinishWriting();
                // Joins the name, a string-table piece, the current separator character, another
                // piece and the value from QuoteField, so later changes to KeyValueSeparator
                // affect later lines.
                WriteWithSuffix((string)ConcatAll(new object[] { name, StringTable.StringLookup.GetString(9360), keyValueSeparator, StringTable.StringLookup.GetString(9366), QuoteField(value) }));
            }

            public void WriteAttributeWithValue(string name, string value, string line)
            {
                FinishWriting();
                WriteWithSuffix((string)ConcatAll(new object[] { name, StringTable.StringLookup.GetString(9372), keyValueSeparator, StringTable.StringLookup.GetString(9378), QuoteField(value), FormatLine(line) }));
            }

            public void EndLine()
            {
                EnsureNotDisposed();
                // Only the Initial state moves to Writing; Header or Closed stay as they are.
                if (state == CsvWriterState.Initial)
                    state = CsvWriterState.Writing;
                WriteWithSuffix("");
            }

            public void WriteValue(string value)
            {
                EnsureNotDisposed();
                if (state == CsvWriterState.Initial)
                    state = CsvWriterState.Writing;
                // A null value writes an empty line with no delimiter; any other value is written
                // after the delimiter and a string-table piece.
                if (value != null)
                    WriteWithSuffix((string)ConcatObjects(delimiter, StringTable.StringLookup.GetString(9384), value));
                else
                    WriteWithSuffix("");
            }

            /// <summary>
            /// The public Dispose passes true, which is the only path shown here that suppresses
            /// finalization.
            /// </summary>
            public void Dispose() => DisposeInstance(this, true);

            protected virtual void Dispose(bool disposing)
            {
                // The flag makes repeated calls do nothing after the first. Output is closed
                // before the base stream.
                if (disposed)
                    return;
                CloseWriter(output);
                CloseStream(baseStream);
                disposed = true;
                if (disposing)
                    SuppressFinalization(this);
            }

            private string QuoteField(string value)
            {
                // Wraps the value in double quotes only once HeaderWritten is true; StripMarkers
                // runs on the result either way.
                if (headerWritten)
                    return StripMarkers((string)ConcatObjects('"', value, '"'));
                return StripMarkers(value);
            }
        }
    }
}
