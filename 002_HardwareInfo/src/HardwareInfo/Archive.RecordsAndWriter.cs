/*
 * Defines three nested helpers of Archive: LicenseRecord, a keyed store of value and comment
 * entries; ChannelHost, a collection of those records keyed by each record's key; and
 * AttributeWriter, which wraps a TextWriter and emits tags, attributes and name/value pairs.
 * LicenseRecord and ChannelHost keep their data in a LookupTable and reach it only through small
 * static helpers that cast an object argument to the concrete type. AttributeWriter tracks a write
 * state and an indent buffer. Its pair writers check that state through ValidateState before
 * writing, and its tag and attribute writers first close any pending tag.
 */
namespace HardwareInfo {
    using System;
    using System.Collections;
    using System.Text;

    internal sealed partial class Archive {
        internal sealed partial class LicenseRecord {
            /// <summary>
            /// Adds a new key or updates an existing one; ShouldProceed returns true, so the branch
            /// always runs. A new key gets a Value entry with a null comment and returns early, so
            /// the label is applied only when an existing entry is updated. For an existing entry,
            /// the text is replaced by o and the comment is set from the record's label field.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void AddOrUpdate(string e, string o) { ReportEntry p = null; if (ShouldProceed()) { if (!ContainsKey(e)) { p = new ReportEntry(e, o, NodeKind.Value, null); AddEntry(store, e, p); return; } p = (ReportEntry)LookupItem(store, e); } SetNodeText(p, o); SetNodeLabel(p, label); }
            /// <summary>
            /// Builds the entry key by appending itemCount to a looked-up prefix; if itemCount is
            /// 3, the key is that prefix followed by "3". The comment text e is stored as the
            /// entry's comment, and the entry's value stays null. ShouldSkip returns false, so the
            /// entry is always added, and itemCount rises on every call so each comment gets a
            /// fresh key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void AddComment(string e) { string o; ReportEntry p; if (!ShouldSkip()) { o = (string)ConcatText(Strings.Lookup.GetString(13982), itemCount); p = new ReportEntry(o, null, NodeKind.Comment, e); AddEntry(store, o, p); } itemCount++; }
            /// <summary>
            /// Passes null to AddComment, so it stores a Comment entry with no text that still
            /// takes up one counter value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void AddBlankComment() { AddComment(null); }
            /// <summary>
            /// Checks ContainsKey first, so deleting a key that is absent does nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Delete(string e) { if (ContainsKey(e)) { RemoveEntry(store, e); } }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void Bootstrap() { global::Bootstrap.Bootstrapper.Initialize(); }
            /// <summary>
            /// Returns a constant true, which makes the guarded branch in AddOrUpdate
            /// unconditional.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool ShouldProceed() { return true; }
            /// <summary>
            /// Returns a constant false, so AddComment never skips adding its entry.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool ShouldSkip() { return false; }
            /// <summary>
            /// Each helper below casts its object argument to the concrete type, so passing the
            /// wrong type throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static int CountOf(object e) { return ((LookupTable)e).Count; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object LookupItem(object e, object o) { return ((LookupTable)e)[o]; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetNodeValue(object e) { return ((ReportEntry)e).GetText(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetItemAt(object e, int o) { return ((LookupTable)e).GetItem(o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static NodeKind GetNodeKind(object e) { return ((ReportEntry)e).GetKind(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetNodeName(object e) { return ((ReportEntry)e).GetName(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static int AddToList(object e, object o) { return ((ArrayList)e).Add(o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static int ListCount(object e) { return ((ArrayList)e).Count; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CopyListTo(object e, object o, int p) { ((ArrayList)e).CopyTo((Array)o, p); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void SetNodeText(object e, object o) { ((ReportEntry)e).SetText((string)o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void SetNodeLabel(object e, object o) { ((ReportEntry)e).SetComment((string)o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void AddEntry(object e, object o, object p) { ((LookupTable)e).Add(o, p); }
            /// <summary>
            /// Uses string.Concat on objects, so a null argument adds nothing and a number such as
            /// itemCount is appended as its decimal text.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object ConcatText(object e, object o) { return string.Concat(e, o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void RemoveEntry(object e, object o) { ((LookupTable)e).Remove(o); }
        }

        [System.Reflection.DefaultMember("Item")] internal partial class ChannelHost : ICollection, IEnumerable {
            /// <summary>
            /// Holds the LookupTable that backs the collection, typed as object and reached only
            /// through the static helpers below.
            /// </summary>
            private object items;
            /// <summary>
            /// Looks up a record by position in the table, as opposed to the string overload below,
            /// which looks it up by key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public LicenseRecord GetItem(int e) { return (LicenseRecord)GetEntryAt(items, e); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public LicenseRecord GetItem(string e) { return (LicenseRecord)GetEntryByKey(items, e); }
            public int Count { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return GetCount(items); } }
            public object SyncRoot { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return GetSyncRoot(items); } }
            public bool IsSynchronized { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return GetIsSynchronized(items); } }
            /// <summary>
            /// Keys each record by its own GetKey value and rejects a duplicate key with an
            /// ArgumentException before adding, so the table never holds two records under one key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Add(LicenseRecord e) { if (ContainsEntry(items, GetEntryKey(e))) { throw new ArgumentException(Strings.Lookup.GetString(14002)); } AddToTable(items, GetEntryKey(e), e); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Remove(string e) { RemoveFromTable(items, e); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void CopyTo(Array e, int o) { CopyToTable(items, e, o); }
            /// <summary>
            /// Sends the typed array through the ICollection CopyTo path, so the same table copy
            /// logic serves both overloads.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void CopyTo(LicenseRecord[] e, int o) { CopyToCollection(items, e, o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public IEnumerator GetEnumerator() { return (IEnumerator)GetEnumeratorOf(items); }
            /// <summary>
            /// ShouldInitialize returns true, so the bootstrapper runs and the table is created
            /// before InitializeBase receives the instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public ChannelHost() { if (ShouldInitialize()) { Initialize(); items = new LookupTable(); } InitializeBase(this); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetEntryAt(object e, int o) { return ((LookupTable)e).GetItem(o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool ShouldInitialize() { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool IsDisabled() { return false; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetEntryByKey(object e, object o) { return ((LookupTable)e)[o]; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static int GetCount(object e) { return ((LookupTable)e).Count; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetSyncRoot(object e) { return ((LookupTable)e).SyncRoot; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool GetIsSynchronized(object e) { return ((LookupTable)e).IsSynchronized; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static bool ContainsEntry(object e, object o) { return ((LookupTable)e).Contains(o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetEntryKey(object e) { return ((LicenseRecord)e).GetKey(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void AddToTable(object e, object o, object p) { ((LookupTable)e).Add(o, p); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void RemoveFromTable(object e, object o) { ((LookupTable)e).Remove(o); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CopyToTable(object e, object o, int p) { ((LookupTable)e).CopyTo((Array)o, p); }
            /// <summary>
            /// Casts to the ICollection interface rather than to LookupTable, so any collection
            /// passed in works here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void CopyToCollection(object e, object o, int p) { ((ICollection)e).CopyTo((Array)o, p); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static object GetEnumeratorOf(object e) { return ((LookupTable)e).GetEnumerator(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal static void Initialize() { global::Bootstrap.Bootstrapper.Initialize(); }
        }

        internal partial class AttributeWriter : IDisposable {
            /// <summary>
            /// Current indent width in spaces, kept in step with the spaces held in buffer by
            /// SetIndent.
            /// </summary>
            private int depth;
            private bool enabled;
            /// <summary>
            /// Tracks whether the writer is in an element or closed; the write methods set it, and
            /// Close sets it to Closed.
            /// </summary>
            private WriteState state;
            /// <summary>
            /// Defaults to ';' in the constructor; read by code that joins attributes.
            /// </summary>
            private char attributeSeparator;
            /// <summary>
            /// Defaults to '=' and is inserted between the name and the value by both pair writers.
            /// </summary>
            private char nameValueSeparator;
            /// <summary>
            /// The TextWriter passed to the constructor; Close, Flush and ToString all delegate to
            /// it.
            /// </summary>
            private object innerWriter;
            private object headerText;
            /// <summary>
            /// StringBuilder holding the indent spaces, rebuilt by SetIndent.
            /// </summary>
            private object buffer;
            /// <summary>
            /// Set only when the wrapped writer is a StreamWriter; otherwise it stays null.
            /// </summary>
            private object baseStream;
            private bool disposed;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public int GetIndent() { return depth; }
            /// <summary>
            /// A negative width leads to the ArgumentException path. Otherwise it stores the width,
            /// clears the buffer when AlwaysFalse returns false, and appends one space per level,
            /// so SetIndent(4) leaves four spaces in the buffer.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public void SetIndent(int e) { int o; if (e < 0) { if (AlwaysTrue()) { throw new ArgumentException(Strings.Lookup.GetString(14056)); } return; } depth = e; o = 0; if (AlwaysFalse()) { o = 1; } else { RemoveFromBuilder(buffer, 0, GetBuilderLength(buffer)); } for (; o < e; o++) { AppendChar(buffer, ' '); } }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public bool GetEnabled() { return enabled; }
            /// <summary>
            /// A plain flag setter; nothing in this class reads the flag apart from GetEnabled.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public void SetEnabled(bool e) { enabled = e; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public WriteState GetState() { return state; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public char GetAttributeSeparator() { return attributeSeparator; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public void SetAttributeSeparator(char e) { attributeSeparator = e; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public char GetNameValueSeparator() { return nameValueSeparator; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public void SetNameValueSeparator(char e) { nameValueSeparator = e; }
            /// <summary>
            /// Returns null when the wrapped writer is not a StreamWriter, because the constructor
            /// sets the field only in that case.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName] public System.IO.Stream BaseStream() { return (System.IO.Stream)baseStream; }
            /// <summary>
            /// Sets the default separators and header text, creates the indent buffer, and keeps
            /// the writer. The base stream is taken only when the "as StreamWriter" cast succeeds,
            /// so a StringWriter, for example, leaves baseStream null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public AttributeWriter(System.IO.TextWriter e) { System.IO.StreamWriter o; Initialize(); attributeSeparator = ';'; nameValueSeparator = '='; headerText = Strings.Lookup.GetString(14114); bool p = AlwaysTrue(); if (!AlwaysFalse()) { buffer = new System.Text.StringBuilder(); InitializeBase(this); } innerWriter = e; o = e as System.IO.StreamWriter; if (o != null) { baseStream = GetBaseStream(o); } }
            /// <summary>
            /// Closes the wrapped writer before marking the state Closed, so the state shows Closed
            /// only after the inner close succeeds.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Close() { CloseWriter(innerWriter); state = WriteState.Closed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Flush() { FlushWriter(innerWriter); }
            /// <summary>
            /// Delegates to the wrapped writer, so a StringWriter returns everything written so
            /// far, while most other writers return only their type name.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override string ToString() { return innerWriter.ToString(); }
            /// <summary>
            /// Closes any pending tag first so the new tag does not land inside the previous one,
            /// then sets the state to Element and writes the name between two looked-up strings.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void WriteStartTag(string e) { bool p = AlwaysTrue(); if (!AlwaysFalse()) { ClosePendingTag(); } state = WriteState.Element; WritePrefixed((string)ConcatThreeStrings(Strings.Lookup.GetString(14122), e, Strings.Lookup.GetString(14128))); }
            /// <summary>
            /// Always closes a pending tag and sets the state to Element. It then writes a
            /// looked-up prefix, the name, a looked-up joiner and the value passed through
            /// FormatLine.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void WriteAttribute(string e, string o) { ClosePendingTag(); bool p = AlwaysFalse(); if (AlwaysTrue()) { if (AlwaysTrue()) { state = WriteState.Element; } } WritePrefixed((string)ConcatFourStrings(Strings.Lookup.GetString(14134), e, Strings.Lookup.GetString(14140), FormatLine(o))); }
            /// <summary>
            /// Validates the state first. It then writes the name, a looked-up string, the
            /// name/value separator, another looked-up string and the value passed through
            /// FormatValue, so with the default separator an '=' sits between the name and the
            /// value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void WriteSeparatedPair(string e, string o) { ValidateState(); WritePrefixed((string)ConcatStringArray(new object[] { e, Strings.Lookup.GetString(14146), nameValueSeparator, Strings.Lookup.GetString(14152), FormatValue(o) })); }
            /// <summary>
            /// Writes the same name, separator and value sequence as WriteSeparatedPair, then
            /// appends the third argument passed through FormatLine.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void WriteCompoundPair(string e, string o, string p) { ValidateState(); WritePrefixed((string)ConcatStringArray(new object[] { e, Strings.Lookup.GetString(14158), nameValueSeparator, Strings.Lookup.GetString(14164), FormatValue(o), FormatLine(p) })); }
        }
    }
}
