/*
 * Parses INI-style text line by line, from a file path or a supplied TextReader, and sorts each
 * line into a section header, a name/value entry, a comment or a blank line. ReadField reads one
 * line through ReadLine. ReadLine clears the shared name, value and comment buffers and the kind
 * field before dispatching, so afterwards they describe only the latest line. ReadRow and
 * ReadEntry call ReadField in a loop to skip ahead to the next section header or entry. Once end
 * of input is reached or CloseReader runs, the state field blocks any further reading.
 */
namespace Checksums
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal sealed partial class CryptoHelper
    {
        internal partial class ChunkReader : IDisposable
        {
            /// <summary>
            /// When true, a backslash inside a value starts a line continuation (see
            /// ReadValueText); otherwise it is kept as an ordinary character.
            /// </summary>
            public bool AllowContinuation
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.allowContinuation; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.allowContinuation = value; }
            }

            /// <summary>
            /// Defaults to true. While set, a comment marker ends an unquoted value, so text after it
            /// on the line is not part of the value.
            /// </summary>
            public bool CommentEndsValue
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.commentEndsValue; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.commentEndsValue = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChunkReader(string path)
            {
                // Line and column counts start at 1. By default ';' starts a comment and '='
                // separates a name from its value. Continuation stays off because its field is
                // never set here.
                this.line = 1;
                this.column = 1;
                this.kind = CsvFieldSet.Empty;
                this.nameBuffer = new StringBuilder();
                this.valueBuffer = new StringBuilder();
                this.commentBuffer = new StringBuilder();
                this.state = ChunkSegment.Initial;
                this.commentEndsValue = true;
                this.commentMarkers = new char[] { ';' };
                this.separators = new char[] { '=' };
                // The reader opens the file itself, and CloseReader or Dispose closes that stream.
                this.input = new StreamReader(path);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChunkReader(TextReader reader)
            {
                this.line = 1;
                this.column = 1;
                this.kind = CsvFieldSet.Empty;
                this.nameBuffer = new StringBuilder();
                this.valueBuffer = new StringBuilder();
                this.commentBuffer = new StringBuilder();
                this.state = ChunkSegment.Initial;
                this.commentEndsValue = true;
                this.commentMarkers = new char[] { ';' };
                this.separators = new char[] { '=' };
                // The supplied reader is stored as is, so CloseReader or Dispose also closes the
                // caller's reader.
                this.input = reader;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadField()
            {
                bool result = false;
                // After end of input or CloseReader sets one of these states, every later call
                // returns false without touching the input.
                if (this.state == ChunkSegment.EndOfFile || this.state == ChunkSegment.Closed)
                {
                    return result;
                }

                this.state = ChunkSegment.Reading;
                // Blank and comment lines also return true, so callers tell lines apart by the
                // kind field rather than by the result.
                result = ReadLine();
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadRow()
            {
                bool result = false;
                while (true)
                {
                    result = ReadField();
                    // Returns true only on a section header. Entries, comments and blank lines
                    // before it are read and discarded, and end of input gives false.
                    if (this.kind == CsvFieldSet.Section || !result)
                    {
                        break;
                    }
                }

                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadEntry()
            {
                bool result = false;
                while (true)
                {
                    result = ReadField();
                    // A section header stops the search with false, so entries are never read
                    // across into the next section. The header line is already consumed, and its
                    // kind stays Section for the caller to inspect.
                    if (this.kind == CsvFieldSet.Section)
                    {
                        result = false;
                        break;
                    }

                    // Only a Key line gives true; comment and blank lines are passed over.
                    if (this.kind == CsvFieldSet.Key || !result)
                    {
                        break;
                    }
                }

                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CloseReader()
            {
                ClearBuffers();
                this.state = ChunkSegment.Closed;
                if (this.input != null)
                {
                    ((TextReader)this.input).Close();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                Dispose(true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public char[] GetEmptyChars()
            {
                return new char[0];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetEmptyChars(char[] chars)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public char[] CopyFieldSeparators()
            {
                // The caller gets a copy, so changing the result does not alter the separators the
                // reader uses.
                char[] array = new char[((Array)this.separators).Length];
                Array.Copy((Array)this.separators, 0, array, 0, ((Array)this.separators).Length);
                return array;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFieldSeparators(char[] separators)
            {
                // An empty array is rejected because ReadKeyValue formats its error message with
                // the first separator. The array passed in is kept as is, not copied.
                if (separators.Length < 1)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(8944));
                }
                this.separators = separators;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected virtual void Dispose(bool disposing)
            {
                // The isClosed flag makes repeated Dispose calls close the input only once.
                if (this.isClosed)
                {
                    return;
                }

                ((TextReader)this.input).Close();
                this.isClosed = true;
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ClearBuffers()
            {
                // Runs at the start of every ReadLine and in CloseReader, so text and kind never
                // carry over from an earlier line.
                StringBuilder name = (StringBuilder)this.nameBuffer;
                name.Remove(0, name.Length);
                StringBuilder value = (StringBuilder)this.valueBuffer;
                value.Remove(0, value.Length);
                StringBuilder comment = (StringBuilder)this.commentBuffer;
                comment.Remove(0, comment.Length);
                this.kind = CsvFieldSet.Empty;
                this.hasComment = false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool ReadLine()
            {
                bool result = true;
                // The next character is only peeked, so whichever reader the dispatch picks can
                // consume it.
                int c = PeekChar();
                ClearBuffers();
                // The comment check runs before the switch, so a marker as the first non-blank
                // character makes the whole line a comment.
                if (IsCommentChar(c))
                {
                    // A comment line leaves the kind Empty. Its text, without the marker, goes
                    // into the comment buffer with hasComment set.
                    this.kind = CsvFieldSet.Empty;
                    ReadChar();
                    ReadComment();
                    return result;
                }

                switch (c)
                {
                    case -1:
                        // Reaching end of input marks the reader finished, so all later ReadField
                        // calls return false.
                        this.state = ChunkSegment.EndOfFile;
                        result = false;
                        break;
                    case '\t':
                    case '\r':
                    case ' ':
                        // Leading tabs, spaces and carriage returns are skipped and the line is
                        // dispatched again. An indented line therefore parses like an unindented
                        // one, and a line of only whitespace ends up in the newline case.
                        SkipWhitespace();
                        result = ReadLine();
                        break;
                    case '\n':
                        // A blank line consumes its newline and returns true with the kind left
                        // Empty.
                        ReadChar();
                        break;
                    case '[':
                        ReadSection();
                        break;
                    default:
                        ReadKeyValue();
                        break;
                }

                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadComment()
            {
                int c = -1;
                // Characters are read up to and including the line end, and the final trim removes
                // that newline and any trailing spaces, so "; note  " leaves "note".
                SkipWhitespace();
                this.hasComment = true;
                do
                {
                    c = ReadChar();
                    if (c != -1)
                    {
                        ((StringBuilder)this.commentBuffer).Append((char)c);
                    }
                }
                while (!IsLineEnd(c));

                TrimBuffer((StringBuilder)this.commentBuffer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void TrimBuffer(StringBuilder buffer)
            {
                string text = buffer.ToString();
                buffer.Remove(0, buffer.Length);
                buffer.Append(text.Trim());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadKeyValue()
            {
                int c = -1;
                this.kind = CsvFieldSet.Key;
                while (true)
                {
                    c = PeekChar();
                    // The name is everything before the first separator. For "Size = 10" the name
                    // buffer collects "Size ", and the trim at the end reduces it to "Size".
                    if (IsSeparatorChar(c))
                    {
                        break;
                    }

                    if (IsLineEnd(c))
                    {
                        // A line that ends before any separator appears throws an error.
                        throw new ExecutionException(this, string.Format(StringTable.StringLookup.GetString(9016), ((char[])this.separators)[0]));
                    }

                    ((StringBuilder)this.nameBuffer).Append((char)ReadChar());
                }

                // Consumes the separator itself, so value parsing starts just after it.
                ReadChar();
                ReadValueText();
                ReadTrailingComment();
                TrimBuffer((StringBuilder)this.nameBuffer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadValueText()
            {
                int c = -1;
                bool quoted = false;
                // Counts the non-whitespace characters peeked so far. A double quote is treated as
                // opening only when it is the first visible character.
                int visibleCount = 0;
                StringBuilder value = (StringBuilder)this.valueBuffer;
                SkipWhitespace();
                while (true)
                {
                    c = PeekChar();
                    if (!IsWhitespace(c))
                    {
                        visibleCount++;
                    }

                    if (c == '"')
                    {
                        ReadChar();
                        // An opening quote is consumed and skipped. Any later quote, whether it
                        // closes a quoted value or appears inside an unquoted one, is consumed and
                        // ends the value.
                        if (!quoted && visibleCount == 1)
                        {
                            quoted = true;
                            continue;
                        }

                        break;
                    }

                    if (quoted && IsLineEnd(c))
                    {
                        // A quoted value must close on the same line; reaching the line end first
                        // throws.
                        throw new ExecutionException(this, StringTable.StringLookup.GetString(9088));
                    }

                    if (this.allowContinuation && c == '\\')
                    {
                        // The backslash and the spaces or tabs after it are held aside, and
                        // carriage returns are dropped. If a newline follows, the held text and
                        // the newline are discarded and the value continues on the next line, so
                        // "a\" followed by a line "b" yields "ab". Otherwise the held text is
                        // added to the value unchanged.
                        StringBuilder pending = new StringBuilder();
                        pending.Append((char)ReadChar());
                        bool continued = false;
                        while (true)
                        {
                            if (PeekChar() == '\n')
                            {
                                ReadChar();
                                continued = true;
                                break;
                            }

                            if (!IsWhitespace(PeekChar()))
                            {
                                break;
                            }

                            if (PeekChar() == '\r')
                            {
                                ReadChar();
                            }
                            else
                            {
                                pending.Append((char)ReadChar());
                            }
                        }

                        if (continued)
                        {
                            continue;
                        }

                        value.Append(pending.ToString());
                        continue;
                    }

                    // While CommentEndsValue is set, a comment marker ends an unquoted value and
                    // is left in the input. Inside quotes it is kept as text.
                    if (this.commentEndsValue && !quoted && IsCommentChar(c))
                    {
                        break;
                    }

                    if (IsLineEnd(c))
                    {
                        break;
                    }

                    value.Append((char)ReadChar());
                }

                // Only unquoted values are trimmed, so a quoted value written as " a " keeps both
                // spaces.
                if (!quoted)
                {
                    TrimBuffer(value);
                }
            }
        }
    }
}
