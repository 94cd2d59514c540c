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
            /// ReadQuotedText); otherwise it is kept as an ordinary character.
            /// </summary>
            public bool InQuotes
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.inQuotes; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.inQuotes = value; }
            }

            /// <summary>
            /// Defaults to true. While set, a comment marker ends an unquoted value, so text after it
            /// on the line is not part of the value.
            /// </summary>
            public bool Terminated
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.isPending; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.isPending = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChunkReader(string e)
            {
                this.chunkIndex = 1;
                this.chunkLength = 1;
                this.chunkKind = CsvFieldSet.Empty;
                this.chunkLabel = new StringBuilder();
                this.chunkAlias = new StringBuilder();
                this.chunkText = new StringBuilder();
                this.chunkSegment = ChunkSegment.Initial;
                this.isPending = true;
                this.chunkData = new char[] { ';' };
                this.chunkBuffer = new char[] { '=' };
                // The reader opened here belongs to this instance and is closed by CloseReader or
                // Dispose.
                this.chunkTarget = new StreamReader(e);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChunkReader(TextReader e)
            {
                this.chunkIndex = 1;
                this.chunkLength = 1;
                this.chunkKind = CsvFieldSet.Empty;
                this.chunkLabel = new StringBuilder();
                this.chunkAlias = new StringBuilder();
                this.chunkText = new StringBuilder();
                this.chunkSegment = ChunkSegment.Initial;
                this.isPending = true;
                this.chunkData = new char[] { ';' };
                this.chunkBuffer = new char[] { '=' };
                this.chunkTarget = e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadField()
            {
                bool e = false;
                // Once the end of input is reached or the reader is closed, every later call
                // returns false without reading.
                if (this.chunkSegment == ChunkSegment.EndOfFile || this.chunkSegment == ChunkSegment.Closed)
                {
                    return e;
                }

                this.chunkSegment = ChunkSegment.Reading;
                e = ReadValue();
                return e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadRow()
            {
                bool e = false;
                while (true)
                {
                    e = ReadField();
                    if (this.chunkKind == CsvFieldSet.Section || !e)
                    {
                        break;
                    }
                }

                return e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ReadEntry()
            {
                bool e = false;
                while (true)
                {
                    e = ReadField();
                    if (this.chunkKind == CsvFieldSet.Section)
                    {
                        e = false;
                        break;
                    }

                    if (this.chunkKind == CsvFieldSet.Key || !e)
                    {
                        break;
                    }
                }

                return e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CloseReader()
            {
                // Buffers are cleared first so no stale section, key or value is visible after
                // closing.
                FlushBuffers();
                this.chunkSegment = ChunkSegment.Closed;
                if (this.chunkTarget != null)
                {
                    ((TextReader)this.chunkTarget).Close();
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
            public void SetEmptyChars(char[] e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public char[] CopyFieldSeparators()
            {
                // A copy is returned, so changes to it do not alter the separators this reader
                // uses.
                char[] array = new char[((Array)this.chunkBuffer).Length];
                Array.Copy((Array)this.chunkBuffer, 0, array, 0, ((Array)this.chunkBuffer).Length);
                return array;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFieldSeparators(char[] e)
            {
                // At least one separator is needed, because the missing-separator error message
                // shows the first one. The caller's array is kept as is, not copied.
                if (e.Length < 1)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(8944));
                }
                this.chunkBuffer = e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected virtual void Dispose(bool e)
            {
                // Repeated calls do nothing once the reader has been closed here.
                if (this.isClosed)
                {
                    return;
                }

                ((TextReader)this.chunkTarget).Close();
                this.isClosed = true;
                if (e)
                {
                    GC.SuppressFinalize(this);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void FlushBuffers()
            {
                StringBuilder label = (StringBuilder)this.chunkLabel;
                label.Remove(0, label.Length);
                StringBuilder alias = (StringBuilder)this.chunkAlias;
                alias.Remove(0, alias.Length);
                StringBuilder text = (StringBuilder)this.chunkText;
                text.Remove(0, text.Length);
                this.chunkKind = CsvFieldSet.Empty;
                this.hasText = false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool ReadValue()
            {
                bool e = true;
                // The next character is only peeked, so the branch that handles it decides whether
                // to consume it.
                int m = PeekChar();
                FlushBuffers();
                if (IsCommentChar(m))
                {
                    // A comment line leaves the kind Empty. Its text, without the marker, goes
                    // into the value buffer with hasText set.
                    this.chunkKind = CsvFieldSet.Empty;
                    ReadChar();
                    ReadQuotedValue();
                    return e;
                }

                switch (m)
                {
                    case -1:
                        this.chunkSegment = ChunkSegment.EndOfFile;
                        e = false;
                        break;
                    case '\t':
                    case '\r':
                    case ' ':
                        // Leading blanks are skipped and the line is then dispatched again on its
                        // first visible character.
                        SkipWhitespace();
                        e = ReadValue();
                        break;
                    case '\n':
                        // An empty line consumes its newline and yields an Empty field while
                        // reading continues.
                        ReadChar();
                        break;
                    case '[':
                        ReadSection();
                        break;
                    default:
                        ParseValue();
                        break;
                }

                return e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadQuotedValue()
            {
                int e = -1;
                SkipWhitespace();
                this.hasText = true;
                do
                {
                    e = ReadChar();
                    if (e != -1)
                    {
                        ((StringBuilder)this.chunkText).Append((char)e);
                    }
                }
                while (!IsLineEnd(e));

                StoreField((StringBuilder)this.chunkText);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void StoreField(StringBuilder e)
            {
                string m = e.ToString();
                e.Remove(0, e.Length);
                // The buffer is trimmed in place, e.g. "  key  " becomes "key".
                e.Append(m.Trim());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ParseValue()
            {
                int e = -1;
                this.chunkKind = CsvFieldSet.Key;
                while (true)
                {
                    e = PeekChar();
                    if (IsSeparatorChar(e))
                    {
                        break;
                    }

                    // A line that ends before any separator is malformed.
                    if (IsLineEnd(e))
                    {
                        throw new ExecutionException(this, string.Format(StringTable.StringLookup.GetString(9016), ((char[])this.chunkBuffer)[0]));
                    }

                    ((StringBuilder)this.chunkLabel).Append((char)ReadChar());
                }

                // This consumes the separator. The value and any trailing comment follow, and only
                // then is the key trimmed.
                ReadChar();
                ReadQuotedText();
                ReadTrailingComment();
                StoreField((StringBuilder)this.chunkLabel);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadQuotedText()
            {
                int e = -1;
                bool m = false;
                int o = 0;
                StringBuilder alias = (StringBuilder)this.chunkAlias;
                SkipWhitespace();
                while (true)
                {
                    e = PeekChar();
                    // This counts the visible characters seen, so a quote opens a quoted value
                    // only when it is the first one.
                    if (!IsWhitespace(e))
                    {
                        o++;
                    }

                    if (e == '"')
                    {
                        ReadChar();
                        if (!m && o == 1)
                        {
                            m = true;
                            continue;
                        }

                        // A closing quote, or a quote inside an unquoted value, ends the value.
                        // Any rest of the line is left for the trailing-comment step.
                        break;
                    }

                    // A quoted value must close on the same line.
                    if (m && IsLineEnd(e))
                    {
                        throw new ExecutionException(this, StringTable.StringLookup.GetString(9088));
                    }

                    if (this.inQuotes && e == '\\')
                    {
                        StringBuilder p = new StringBuilder();
                        p.Append((char)ReadChar());
                        bool continued = false;
                        while (true)
                        {
                            // A backslash followed only by blanks and then a newline is dropped
                            // together with them, and the value continues on the next line. For
                            // example, "a \<LF>b" gives "a b".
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
                                p.Append((char)ReadChar());
                            }
                        }

                        if (continued)
                        {
                            continue;
                        }

                        // This is not a continuation, so the backslash and the blanks after it are
                        // kept literally.
                        alias.Append(p.ToString());
                        continue;
                    }

                    if (this.isPending && !m && IsCommentChar(e))
                    {
                        break;
                    }

                    if (IsLineEnd(e))
                    {
                        break;
                    }

                    alias.Append((char)ReadChar());
                }

                // Only unquoted values are trimmed, so `" a "` keeps its inner spaces.
                if (!m)
                {
                    StoreField(alias);
                }
            }
        }
    }
}
