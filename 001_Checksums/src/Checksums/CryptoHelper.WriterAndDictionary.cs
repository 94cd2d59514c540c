/*
 * Holds two nested parts of CryptoHelper: a writer that checks its State before finishing and
 * joins text before sending it to an output TextWriter, and an ordered dictionary. The dictionary
 * keeps a Hashtable for key lookup and an ArrayList of DictionaryEntry for order. Every method
 * that changes the dictionary updates both stores together, so reads by key go through the
 * Hashtable while reads by index and enumeration go through the list. Many members are thin static
 * wrappers that cast an object argument to StringBuilder, TextWriter, Stream, string, ArrayList or
 * Hashtable and call one library method; a wrong argument type throws InvalidCastException.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Checksums {
	internal sealed partial class CryptoHelper {
		internal partial class BufferedTextWriter : IDisposable {
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void FinishWriting() {
				// The disposed check runs first; of the listed states, only RecordClosed returns
				// normally, and Initial or RecordOpen throw InvalidOperationException.
				EnsureNotDisposed();
				switch (State) {
				case CryptoHelper.CsvWriterState.Initial:
				case CryptoHelper.CsvWriterState.RecordOpen:
					throw new InvalidOperationException(StringTable.StringLookup.GetString(9390));
				case CryptoHelper.CsvWriterState.Disposed:
					throw new InvalidOperationException(StringTable.StringLookup.GetString(9452));
				case CryptoHelper.CsvWriterState.RecordClosed:
					break;
				}
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void EnsureNotDisposed() {
				// Every state other than Disposed passes this check.
				if (State == CryptoHelper.CsvWriterState.Disposed)
					throw new InvalidOperationException(StringTable.StringLookup.GetString(9496));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string FormatLine(string text) {
				// Null text gives an empty string, so no prefix or delimiter is emitted; other
				// text is preceded by two looked-up strings with delimiter between them.
				if (text == null)
					return "";
				
				return (string)ConcatAll(new object[] {
					StringTable.StringLookup.GetString(9540),
					delimiter,
					StringTable.StringLookup.GetString(9546),
					text});
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void WriteBuffered(string text) {
				// The output receives the current buffer contents followed by text; the buffer
				// itself is left unchanged here.
				WriteText(output, (string)ConcatStrings(buffer.ToString(), text));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void WriteWithSuffix(string text) {
				// pendingValue goes after text, then the buffer is prepended: with buffer "a",
				// text "b" and pendingValue "c", the output receives "abc".
				WriteBuffered((string)ConcatStrings(text, pendingValue));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string StripMarkers(string text) {
				// Every occurrence of the looked-up marker is removed, because it is replaced with
				// an empty string.
				return
					(string)ReplaceText(text, StringTable.StringLookup.GetString(9552), "");
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetBuilderLength(object builder) {
				return ((StringBuilder)builder).Length;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object RemoveFromBuilder(object builder, int startIndex, int length) {
				// StringBuilder.Remove returns the same builder, so the result can be chained.
				return ((StringBuilder)builder).Remove(startIndex, length);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object AppendChar(object builder, char character) {
				return ((StringBuilder)builder).Append(character);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysTrue() {
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse() {
				return false;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RunBootstrapper() {
				App.Startup.Bootstrapper.Initialize();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetBaseStream(object writer) {
				return ((StreamWriter)writer).BaseStream;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseWriter(object writer) {
				((TextWriter)writer).Close();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void FlushWriter(object writer) {
				((TextWriter)writer).Flush();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatThree(object first, object second, object third) {
				// string.Concat treats null arguments as empty strings.
				return string.Concat((string)first, (string)second, (string)third);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatFour(object first, object second, object third, object fourth) {
				return string.Concat((string)first, (string)second, (string)third, (string)fourth);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatAll(object values) {
				// values must be an object[]; each element is turned into text with ToString, and
				// null elements count as empty.
				return string.Concat((object[])values);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatObjects(object first, object second, object third) {
				// This uses the object overload, so non-string arguments are turned into text with
				// ToString instead of being cast.
				return string.Concat(first, second, third);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void DisposeInstance(object instance, bool disposing) {
				((CryptoHelper.BufferedTextWriter)instance).Dispose(disposing);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseStream(object stream) {
				((Stream)stream).Close();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SuppressFinalization(object instance) {
				System.GC.SuppressFinalize(instance);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RunFinalizer(object instance) {
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatStrings(object first, object second) {
				return string.Concat((string)first, (string)second);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteText(object writer, object text) {
				((TextWriter)writer).Write((string)text);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ReplaceText(object text, object oldValue, object newValue) {
				return ((string)text).Replace((string)oldValue, (string)newValue);
			}
		}
		
		internal sealed partial class DictionaryStub : IDictionary {
			/// <summary>
			/// Hashtable from key to value; Contains and the key indexer read only from here.
			/// </summary>
			private object lookup;
			/// <summary>
			/// ArrayList of DictionaryEntry in list order; index access, Keys, Values and
			/// enumeration read only from here.
			/// </summary>
			private object entries;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public object GetValueAt(int index) {
				// An index outside the list makes ArrayList throw ArgumentOutOfRangeException.
				return ((DictionaryEntry)GetEntryAt(entries, index)).Value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetValueAt(int index, object value) {
				// Both bounds are checked before either store is touched, so a bad index leaves
				// the dictionary unchanged.
				if (index < 0)
					throw new ArgumentOutOfRangeException(StringTable.StringLookup.GetString(9558));
				if (index >= Count)
					throw new ArgumentOutOfRangeException(StringTable.StringLookup.GetString(9558));
				
				// The key is kept and a new DictionaryEntry is stored in the list, then the
				// Hashtable gets the same value, keeping both stores equal.
				DictionaryEntry de = (DictionaryEntry)GetEntryAt(entries, index);
				object key = de.Key;
				SetEntryAt(entries, index,
					new DictionaryEntry(key, value));
				SetLookupValue(lookup, key, value);
			}
			public object this[object key] {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					// A key that is not present yields null from the Hashtable rather than an
					// exception.
					return GetLookupValue(lookup, key);
				} 
				[MethodImpl(MethodImplOptions.NoInlining)]
				set {
					// An existing key is updated in both stores at its current position, found by
					// a linear scan; a new key goes through Add and is appended at the end.
					if (LookupContains(lookup, key)) {
						SetLookupValue(lookup, key, value);
						SetEntryAt(entries, IndexOfKey(key), new DictionaryEntry(key, value));
					} else
						Add(key, value);
				}
			}
			public System.Collections.ICollection Keys {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					// Builds a new list on each call, so the result is a snapshot in list order
					// and later changes do not show in it.
					ArrayList ar = new ArrayList();
					for (int i = 0; i < GetEntryCount(entries); ++i)
						ar.Add(((DictionaryEntry)GetEntryAt(entries, i)).Key);
					return ar;
				}
			}
			public System.Collections.ICollection Values {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					ArrayList ar = new ArrayList();
					for (int i = 0; i < GetEntryCount(entries); ++i)
						ar.Add(((DictionaryEntry)GetEntryAt(entries, i)).Value);
					return ar;
				}
			}
			public int Count {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					// Count comes from the list, which matches the Hashtable while both stores
					// stay in step.
					return GetEntryCount(entries);
				} 
			}
			public bool IsFixedSize {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return
						false;
				}
			}
			public bool IsReadOnly {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return
						false;
				}
			}
			public bool IsSynchronized {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					return
						false;
				}
			}
			public object SyncRoot {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get {
					// The instance itself serves as the lock object.
					return this;
				}
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Add(object key, object value) {
				// Hashtable.Add runs first, so a duplicate or null key throws before the list is
				// changed and the stores stay in step.
				AddLookup(lookup, key, value);
				AddEntry(entries, new DictionaryEntry(key, value));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Clear() {
				ClearLookup(lookup);
				ClearEntries(entries);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool Contains(object key) {
				return LookupContains(lookup, key);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(System.Array array, int index) {
				// Copies from the Hashtable, so the copied entries follow hash order, not list
				// order.
				CopyLookupTo(lookup, array, index);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(DictionaryEntry[] array, int index) {
				CopyLookupTo(lookup, array, index);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Insert(int index, object key, object value) {
				// An index equal to Count is accepted and appends at the end; the Hashtable add
				// runs first, so a duplicate key throws before the list changes.
				if (index > Count)
					throw new ArgumentOutOfRangeException(StringTable.StringLookup.GetString(9572));
				AddLookup(lookup, key, value);
				InsertEntry(entries, index, new DictionaryEntry(key, value));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Remove(object key) {
				// Removing a missing key is a no-op: Hashtable.Remove ignores it and IndexOfKey
				// returns -1, so the list is left alone.
				RemoveLookup(lookup, key);
				int index = IndexOfKey(key);
				if (index >= 0)
					RemoveEntryAt(entries, index);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RemoveAt(int index) {
				// The key is read from the entry at index before removal so that the matching
				// Hashtable entry is removed too.
				if (index >= Count)
					throw new ArgumentOutOfRangeException(StringTable.StringLookup.GetString(9586));
				RemoveLookup(lookup,
					((DictionaryEntry)GetEntryAt(entries, index)).Key);
				RemoveEntryAt(entries, index);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public System.Collections.IEnumerator GetEnumerator() {
				// Enumeration walks the entries list, so it follows list order, including
				// positions set by Insert.
				return
					new CryptoHelper.ArrayListDictionaryEnumerator((ArrayList)entries);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator() {
				return new CryptoHelper.ArrayListDictionaryEnumerator((ArrayList)entries);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return new CryptoHelper.ArrayListDictionaryEnumerator((ArrayList)entries);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private int IndexOfKey(object key) {
				// Linear scan comparing each stored key with Equals; returns the first match or
				// -1. With keys "a" and "b", IndexOfKey("b") returns 1.
				for (int i = 0; i < GetEntryCount(entries); ++i) {
					DictionaryEntry de = (DictionaryEntry)GetEntryAt(entries, i);
					
					if (de.Key.Equals(key))
						return i;
				}
				return -1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DictionaryStub() {
				// RunStartupTask runs before the stores exist; InitializeInstance runs only after
				// both are created.
				RunStartupTask();
				entries = new ArrayList();
				lookup = new System.Collections.Hashtable();
				InitializeInstance(this);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetEntryCount(object list) {
				// The list helpers below cast to ArrayList and the lookup helpers cast to
				// Hashtable, then make one call each.
				return ((ArrayList)list).Count;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysTrue() {
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse() {
				return false;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetEntryAt(object list, int index) {
				return ((ArrayList)list)[index];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetEntryAt(object list, int index, object entry) {
				((ArrayList)list)[index] = entry;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetLookupValue(object table, object key, object value) {
				((Hashtable)table)[key] = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetLookupValue(object table, object key) {
				return ((Hashtable)table)[key];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool LookupContains(object table, object key) {
				return ((Hashtable)table).Contains(key);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int AddEntry(object list, object entry) {
				// ArrayList.Add returns the index the entry was stored at.
				return ((ArrayList)list).Add(entry);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void AddLookup(object table, object key, object value) {
				((Hashtable)table).Add(key, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ClearLookup(object table) {
				((Hashtable)table).Clear();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ClearEntries(object list) {
				((ArrayList)list).Clear();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CopyLookupTo(object table, object array, int index) {
				((Hashtable)table).CopyTo((System.Array)array, index);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InsertEntry(object list, int index, object entry) {
				((ArrayList)list).Insert(index, entry);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RemoveLookup(object table, object key) {
				((Hashtable)table).Remove(key);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RemoveEntryAt(object list, int index) {
				((ArrayList)list).RemoveAt(index);
			}
		}
	}
}
