using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        /// <summary>
        /// Kind of the line a ChunkReader has just read: a [section] header, a key=value entry, or
        /// an empty or comment-only line.
        /// </summary>
        internal enum CsvFieldSet
        {
            Section,
            Key,
            Empty
        }

        /// <summary>
        /// States of a ChunkReader.
        /// </summary>
        internal enum ChunkSegment
        {
            Initial,
            Reading,
            EndOfFile,
            Closed
        }

        /// <summary>
        /// BufferedTextWriter's states; CryptoHelper.SectionsAndWriter.cs and
        /// CryptoHelper.WriterAndDictionary.cs name them differently: before anything is written,
        /// after a first empty or comment line, after a section header, closed.
        /// </summary>
        internal enum CsvWriterState
        {
            /// <summary>
            /// Several names share one value, so a switch over this enum cannot have separate cases
            /// for RecordOpen and Writing, for example.
            /// </summary>
            Initial = 0,
            Writing = 1,
            RecordOpen = Writing,
            Header = 2,
            RecordClosed = Header,
            Closed = 3,
            Disposed = Closed
        }

        /// <summary>
        /// A document of [section] headers and key=value entries, read with ChunkReader and written
        /// with BufferedTextWriter. Comment and empty lines are not kept.
        /// </summary>
        internal sealed class ReportDocument
        {
            private readonly CsvRecordList sections = new CsvRecordList();

            internal ReportDocument()
            {
            }

            /// <summary>
            /// Reads the stream from its current position; the stream is left open.
            /// </summary>
            internal ReportDocument(Stream stream)
            {
                Load(new ChunkReader(new StreamReader(stream)));
            }

            internal ReportDocument(string path)
            {
                // The reader is closed even when Load throws on a malformed line.
                ChunkReader reader = new ChunkReader(path);
                try
                {
                    Load(reader);
                }
                finally
                {
                    reader.CloseReader();
                }
            }

            internal CsvRecordList Sections
            {
                get { return sections; }
            }

            /// <summary>
            /// Entries before the first section header are skipped. A repeated header continues
            /// the section of that name.
            /// </summary>
            private void Load(ChunkReader reader)
            {
                ReportSection section = null;
                while (reader.ReadField())
                {
                    if (reader.Kind == CsvFieldSet.Section)
                    {
                        // For an unknown name this lookup must return null, because a new section
                        // is created only in that case.
                        section = sections[reader.Name];
                        if (section == null)
                        {
                            section = new ReportSection(reader.Name);
                            sections.Add(section);
                        }
                    }
                    else if (reader.Kind == CsvFieldSet.Key && section != null)
                    {
                        section.SetValue(reader.Name, reader.Value, reader.Comment);
                    }
                }
            }

            internal void Save(TextWriter writer)
            {
                BufferedTextWriter output = new BufferedTextWriter(writer);
                for (int i = 0; i < sections.Count; i++)
                {
                    ReportSection section = sections[i];
                    // Sections are written in index order of the list, each followed by its
                    // entries in key order.
                    output.WriteName(section.GetName());
                    foreach (string key in section.GetKeys())
                    {
                        string comment = section.GetComment(key);
                        // A null or empty comment writes the entry without a comment part.
                        if (string.IsNullOrEmpty(comment))
                        {
                            output.WriteAttribute(key, section.Lookup(key));
                        }
                        else
                        {
                            output.WriteAttributeWithValue(key, section.Lookup(key), comment);
                        }
                    }
                }
                // The writer is flushed but not closed, so the caller keeps ownership of it.
                output.FlushWriter();
            }
        }

        internal sealed partial class ReportSection
        {
            private readonly string name;

            private readonly object cells = new DictionaryStub();

            internal ReportSection(string name)
            {
                this.name = name;
            }

            /// <summary>
            /// The section's name, which CsvRecordList keys it by.
            /// </summary>
            internal string GetName()
            {
                return name;
            }

            /// <summary>
            /// Adds the entry, or replaces the value and comment of an existing one.
            /// </summary>
            internal void SetValue(string key, string value, string comment)
            {
                // For an unknown key the indexer must return null, because only that case takes
                // the add path.
                CsvCell cell = (CsvCell)((DictionaryStub)cells)[key];
                if (cell == null)
                {
                    // Every entry stored here has the kind Key.
                    MapAdd(cells, key, new CsvCell(value, CsvFieldSet.Key, comment));
                    return;
                }
                SetCellText(cell, value);
                SetCellTag(cell, comment);
            }

            /// <summary>
            /// The value of the key, or null when the section has no such key.
            /// </summary>
            internal string Lookup(string key)
            {
                object cell = ((DictionaryStub)cells)[key];
                return cell == null ? null : (string)GetValue(cell);
            }

            internal string GetComment(string key)
            {
                // For an unknown key the cast of null succeeds and GetTag throws
                // NullReferenceException. Callers use only keys from GetKeys.
                return ((CsvCell)((DictionaryStub)cells)[key]).GetTag();
            }

            /// <summary>
            /// The keys in the order they were added.
            /// </summary>
            internal string[] GetKeys()
            {
                ICollection keys = ((DictionaryStub)cells).Keys;
                string[] result = new string[keys.Count];
                // The keys are copied into a new array, so changing the section while looping over
                // the result does not affect the loop.
                ListCopyTo(keys, result, 0);
                return result;
            }
        }

        /// <summary>
        /// One entry of a section. SetText and SetTag replace its value and comment (ReportSection's
        /// SetCellText and SetCellTag), GetText reads its value.
        /// </summary>
        internal sealed class CsvCell
        {
            private string text;

            private string tag;

            private readonly CsvFieldSet kind;

            internal CsvCell(string text, CsvFieldSet kind, string tag)
            {
                this.text = text;
                this.kind = kind;
                this.tag = tag;
            }

            internal CsvFieldSet GetKind()
            {
                return kind;
            }

            internal string GetText()
            {
                return text;
            }

            internal void SetText(string value)
            {
                text = value;
            }

            internal string GetTag()
            {
                return tag;
            }

            internal void SetTag(string value)
            {
                tag = value;
            }
        }

        /// <summary>
        /// Enumerates DictionaryStub's entry list in order; Current is the DictionaryEntry.
        /// </summary>
        internal sealed class ArrayListDictionaryEnumerator : IDictionaryEnumerator
        {
            private readonly ArrayList entries;

            /// <summary>
            /// -1 is before the first entry. Entry throws until MoveNext has returned true.
            /// </summary>
            private int index = -1;

            internal ArrayListDictionaryEnumerator(ArrayList entries)
            {
                this.entries = entries;
            }

            public DictionaryEntry Entry
            {
                get { return (DictionaryEntry)entries[index]; }
            }

            public object Key
            {
                get { return Entry.Key; }
            }

            public object Value
            {
                get { return Entry.Value; }
            }

            public object Current
            {
                get { return Entry; }
            }

            public bool MoveNext()
            {
                // The index stops at Count, so calling MoveNext again after the end keeps
                // returning false.
                if (index < entries.Count)
                {
                    index++;
                }
                return index < entries.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }

        /// <summary>
        /// A malformed line, with the line number and position where reading stopped.
        /// </summary>
        internal sealed class ExecutionException : Exception
        {
            internal ExecutionException(ChunkReader reader, string message)
                : base(string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2})", message, reader.line, reader.column))
            {
            }
        }

        internal partial class ChunkReader
        {
            /// <summary>
            /// Line number and position in the line of the next character, both from 1.
            /// </summary>
            internal int line;

            internal int column;

            private CsvFieldSet kind;

            /// <summary>
            /// Name (section or key), value and comment of the line just read.
            /// </summary>
            private object nameBuffer;

            private object valueBuffer;

            private object commentBuffer;

            private ChunkSegment state;

            private bool commentEndsValue;

            private bool allowContinuation;

            private bool isClosed;

            /// <summary>
            /// Set when the line just read carried a comment.
            /// </summary>
            private bool hasComment;

            /// <summary>
            /// Comment markers and key/value separators.
            /// </summary>
            private object commentMarkers;

            private object separators;

            private object input;

            internal CsvFieldSet Kind
            {
                get { return kind; }
            }

            internal string Name
            {
                get { return nameBuffer.ToString(); }
            }

            internal string Value
            {
                get { return valueBuffer.ToString(); }
            }

            internal string Comment
            {
                get { return hasComment ? commentBuffer.ToString() : null; }
            }

            private int PeekChar()
            {
                return ((TextReader)input).Peek();
            }

            /// <summary>
            /// A read at the end of input returns -1 and still advances column.
            /// </summary>
            private int ReadChar()
            {
                int c = ((TextReader)input).Read();
                // Only '\n' starts a new line. '\r' counts as an ordinary column.
                if (c == '\n')
                {
                    line++;
                    column = 1;
                }
                else
                {
                    column++;
                }
                return c;
            }

            private bool IsCommentChar(int c)
            {
                return c >= 0 && Array.IndexOf((char[])commentMarkers, (char)c) >= 0;
            }

            private bool IsSeparatorChar(int c)
            {
                return c >= 0 && Array.IndexOf((char[])separators, (char)c) >= 0;
            }

            /// <summary>
            /// The end of the input ends a line as well.
            /// </summary>
            private static bool IsLineEnd(int c)
            {
                return c == '\n' || c == -1;
            }

            private static bool IsWhitespace(int c)
            {
                // '\r' counts as whitespace, so the '\r' of a "\r\n" ending is skipped before '\n'
                // ends the line.
                return c == ' ' || c == '\t' || c == '\r';
            }

            private void SkipWhitespace()
            {
                while (IsWhitespace(PeekChar()))
                {
                    ReadChar();
                }
            }

            private void ReadSection()
            {
                // Consumes the character that opened the header. It is not part of the name.
                ReadChar();
                kind = CsvFieldSet.Section;
                while (true)
                {
                    int c = ReadChar();
                    if (c == ']')
                    {
                        break;
                    }
                    if (IsLineEnd(c))
                    {
                        // A header without ']' before the line end or the end of input throws. The
                        // reported position is after that line end.
                        throw new ExecutionException(this, "Section header not closed");
                    }
                    ((StringBuilder)nameBuffer).Append((char)c);
                }
                TrimBuffer((StringBuilder)nameBuffer);
                // Text after ']' that is not a comment is dropped.
                ReadTrailingComment();
            }

            /// <summary>
            /// A comment after the entry is kept; anything else up to the end of the line is
            /// dropped, and the line end is consumed.
            /// </summary>
            private void ReadTrailingComment()
            {
                SkipWhitespace();
                if (IsCommentChar(PeekChar()))
                {
                    ReadChar();
                    ReadComment();
                    return;
                }
                // Consumes up to and including '\n', or stops at the end of input.
                while (!IsLineEnd(ReadChar()))
                {
                }
            }
        }
    }
}
