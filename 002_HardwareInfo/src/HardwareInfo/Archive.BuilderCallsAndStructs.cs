using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;
using System.Management;
using System.Resources;
using System.Reflection;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        internal sealed partial class ArchiveBuilder
        {
            /// <summary>
            /// NoInlining keeps each forwarder a separate call that the JIT does not fold into its
            /// caller. Arguments are cast inside, so a wrong type throws InvalidCastException here
            /// rather than at the call site.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadEntryValue(object builder) { return ((ActivationBuilder)builder).GetVerifier(); }
            /// <summary>
            /// Clear releases the algorithm's resources, so further use of the same instance fails.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ClearAlgorithm(object algorithm) { ((AsymmetricAlgorithm)algorithm).Clear(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetRecordValue(object record, object first, object second, object third) { ((LicenseRecord)record).SetValue((string)first, (string)second, (string)third); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadKeyBytes(object builder) { return ((ActivationBuilder)builder).GetKeyBytes(); }
            /// <summary>
            /// A null operand concatenates as an empty string, so the result is never null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object left, object right) { return (string)left + (string)right; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadKeyText(object builder) { return ((ActivationBuilder)builder).ReadText(); }
            /// <summary>
            /// Hashtable enumeration order is not defined, so callers must not rely on insertion
            /// order.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetHashtableEnumerator(object table) { return ((Hashtable)table).GetEnumerator(); }
            /// <summary>
            /// This is valid only after MoveNextEnumerator returned true. Adding or clearing
            /// entries during enumeration makes the next MoveNext throw InvalidOperationException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetEnumeratorKey(object enumerator) { return ((IDictionaryEnumerator)enumerator).Key; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReplaceText(object text, object oldValue, object newValue) { return ((string)text).Replace((string)oldValue, (string)newValue); }
            /// <summary>
            /// The value pairs with the key read at the same position, so read both before the next
            /// MoveNext.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetEnumeratorValue(object enumerator) { return ((IDictionaryEnumerator)enumerator).Value; }
            /// <summary>
            /// Null elements add nothing, but a null array throws ArgumentNullException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStringArray(object values) { return string.Concat((string[])values); }
            /// <summary>
            /// This returns false once past the last entry, so an empty table gives false on the
            /// first call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MoveNextEnumerator(object enumerator) { return ((IEnumerator)enumerator).MoveNext(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetStateValue(object bridge) { return ((CallBridge)bridge).GetSections(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddSection(object host, object record) { ((ChannelHost)host).Add((LicenseRecord)record); }
            /// <summary>
            /// Null operands concatenate as empty strings, so the result is never null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatThreeStrings(object first, object second, object third) { return (string)first + (string)second + (string)third; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConvertColorToText(Color color) { return ColorConverter.ToHtml(color); }
            /// <summary>
            /// Base64 turns every 3 bytes into 4 characters and pads the last group with '='. For
            /// example, 5 bytes give 8 characters ending in one '='.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ToBase64Text(object bytes) { return Convert.ToBase64String((byte[])bytes); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteDocument(object bridge, object writer) { ((CallBridge)bridge).WriteTo((TextWriter)writer); }
            /// <summary>
            /// This copies the whole contents regardless of the current position, and it still
            /// works after the stream is closed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object MemoryStreamToArray(object stream) { return ((MemoryStream)stream).ToArray(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CloseWriter(object writer) { ((TextWriter)writer).Close(); }
            /// <summary>
            /// Closing twice is allowed, but later reads or writes throw ObjectDisposedException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CloseStream(object stream) { ((Stream)stream).Close(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object EncryptMemoryStream(object archive, object stream, bool flag) { return ((Archive)archive).EncryptStream((MemoryStream)stream, flag); }
            /// <summary>
            /// This forwards to ActivationBuilder.SignData, so a failure comes back as an empty
            /// array, not an exception.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SignData(object first, object second) { return ActivationBuilder.SignData(first, second); }
            /// <summary>
            /// A stream that cannot be written throws NotSupportedException here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteStreamBytes(object stream, object buffer, int offset, int count) { ((Stream)stream).Write((byte[])buffer, offset, count); }
            /// <summary>
            /// This returns null for a root path and an empty string for a bare file name.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetDirectoryPath(object path) { return Path.GetDirectoryName((string)path); }
            /// <summary>
            /// This uses the current culture, so results can differ between machines with different
            /// regional settings.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ToUpperText(object text) { return ((string)text).ToUpper(); }
            /// <summary>
            /// The comparison is culture-sensitive. It returns -1 when the value is absent and 0
            /// when the value is empty.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int IndexOfText(object text, object value) { return ((string)text).IndexOf((string)value); }
            /// <summary>
            /// Null text throws NullReferenceException rather than giving 0.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetTextLength(object text) { return ((string)text).Length; }
            /// <summary>
            /// A start equal to the length yields an empty string, and a larger start throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SubstringFrom(object text, int startIndex) { return ((string)text).Substring(startIndex); }
            /// <summary>
            /// A null or empty character array trims white space instead.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TrimChars(object text, object trimChars) { return ((string)text).Trim((char[])trimChars); }
            /// <summary>
            /// An index outside the text throws IndexOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static char GetCharAt(object text, int index) { return ((string)text)[index]; }
            /// <summary>
            /// An empty path gives false. A path that starts with a separator counts as rooted even
            /// without a drive.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsRootedPath(object path) { return Path.IsPathRooted((string)path); }
            /// <summary>
            /// Each argument becomes text through ToString, and null arguments add nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatThreeObjects(object first, object second, object third) { return string.Concat(first, second, third); }
            /// <summary>
            /// Only white space at the two ends is removed; inner white space stays.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TrimText(object text) { return ((string)text).Trim(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SaveDocument(object bridge, object text) { ((CallBridge)bridge).Save((string)text); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadChannelValue(object host, object key) { return ((ChannelHost)host).GetItem((string)key); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadConfigValue(object record, object key) { return ((LicenseRecord)record).GetValue((string)key); }
            /// <summary>
            /// This accepts "True" or "False" in any case, with surrounding white space. Null
            /// throws ArgumentNullException, and other text throws FormatException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ParseBool(object text) { return bool.Parse((string)text); }
            /// <summary>
            /// Null gives 0 rather than an exception. Non-numeric text throws FormatException, and
            /// values beyond the Int32 range throw OverflowException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ParseInt(object text) { return Convert.ToInt32((string)text); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetEntryText(object builder, object text) { ((ActivationBuilder)builder).ParseRecord((string)text); }
            /// <summary>
            /// Adjacent separators give empty entries, and a null or empty separator array splits
            /// on white space.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SplitText(object text, object separators) { return ((string)text).Split((char[])separators); }
            /// <summary>
            /// An existing key throws ArgumentException, and a null key throws
            /// ArgumentNullException, so entries are never overwritten.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddHashEntry(object table, object key, object value) { ((Hashtable)table).Add(key, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }
            /// <summary>
            /// Name matching is case-sensitive, and a numeric string is accepted even when no
            /// member has that value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ParseEnum(Type enumType, object text) { return Enum.Parse(enumType, (string)text); }
            /// <summary>
            /// This is an ordinal comparison: two nulls are equal, but null and empty are not.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool TextEquals(object left, object right) { return (string)left == (string)right; }
            /// <summary>
            /// The start plus the length must not exceed the text length, or this throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SubstringRange(object text, int startIndex, int length) { return ((string)text).Substring(startIndex, length); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Color ColorFromObject(object value) { return ColorConverter.FromHtml(value); }
            /// <summary>
            /// This throws FormatException when the length, ignoring white space, is not a multiple
            /// of 4, or when a character is outside the Base64 alphabet.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FromBase64Text(object text) { return Convert.FromBase64String((string)text); }
            /// <summary>
            /// Null gives 0. Text outside 0 to 255, such as "256", throws OverflowException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static byte ParseByte(object text) { return Convert.ToByte((string)text); }
            /// <summary>
            /// A negative position throws ArgumentOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetStreamPosition(object stream, long position) { ((Stream)stream).Position = position; }
            /// <summary>
            /// Clear invalidates any open enumerator over the table, so its next MoveNext throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ClearHashtable(object table) { ((Hashtable)table).Clear(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TransformMemoryStream(object archive, object stream, bool flag) { return ((Archive)archive).DecryptBytes((MemoryStream)stream, flag); }
            /// <summary>
            /// Length throws NotSupportedException on a stream that cannot seek.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static long GetStreamLength(object stream) { return ((Stream)stream).Length; }
            /// <summary>
            /// This may return fewer bytes than requested, and 0 means the end of the stream, so
            /// callers must loop.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ReadStreamBytes(object stream, object buffer, int offset, int count) { return ((Stream)stream).Read((byte[])buffer, offset, count); }
            /// <summary>
            /// This forwards to ActivationBuilder.VerifyHash, which catches everything, so a
            /// failure reads as a mismatch and never throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CheckHash(object first, object second, object third) { return ActivationBuilder.VerifyHash(first, second, third); }
        }

        /// <summary>
        /// AdapterInfoList embeds this struct by value five times, so any change to its size moves
        /// every later field there.
        /// </summary>
        internal struct SlotInfo
        {
            public IntPtr Handle;
            public NameBuffer Left;
            public NameBuffer Right;
            /// <summary>
            /// This sits after two inline NameBuffers, so its offset depends on their fixed size.
            /// </summary>
            public int Flags;
        }

        /// <summary>
        /// Field order is the native layout, so moving a field shifts every offset after it.
        /// </summary>
        private struct DescriptorHeader
        {
            public uint Attributes;
            public uint CreatedTime;
            /// <summary>
            /// Under the default Ansi character set, these char fields marshal as one byte each.
            /// </summary>
            public char ShortNameStart;
            public char AlternateStart;
            /// <summary>
            /// Major and Minor are one byte each and sit next to each other with no padding between
            /// them.
            /// </summary>
            public byte Major;
            public byte Minor;
            public uint AccessTime;
            public uint WriteTime;
            public uint SizeHigh;
            public uint SerialNumberOffset;
            public ReservedSlot Reserved;
            public uint Tag;
            /// <summary>
            /// Pointer's width follows process bitness, so this struct's native size differs
            /// between 32-bit and 64-bit runs.
            /// </summary>
            public IntPtr Pointer;
        }

        /// <summary>
        /// The fields use the default sequential layout, so their order is the native layout.
        /// Reordering or inserting a field shifts every later offset.
        /// </summary>
        internal struct AdapterInfoList
        {
            /// <summary>
            /// An IntPtr is 4 or 8 bytes depending on process bitness, so this struct's native size
            /// differs between 32-bit and 64-bit runs.
            /// </summary>
            public IntPtr Handle;
            public int Kind;
            /// <summary>
            /// The marshaller copies at most 259 characters plus a terminator into this 260-slot
            /// field; longer text is cut off rather than rejected.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string FullPath;
            /// <summary>
            /// With the default Ansi character set each slot is one byte, so this field takes 132
            /// bytes and keeps at most 131 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string AlternateName;
            public uint AddressLength;
            /// <summary>
            /// This array must hold exactly 8 bytes when the struct is marshalled to native memory,
            /// or marshalling throws.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            /// <summary>
            /// Size, Timestamp and Mode follow the fixed-size fields directly, so changing a
            /// SizeConst above moves them.
            /// </summary>
            public int Size;
            public uint Timestamp;
            public uint Mode;
            public IntPtr Owner;
            /// <summary>
            /// Each slot is stored inline, with its own handle and two 16-slot name buffers.
            /// </summary>
            public SlotInfo FirstSlot;
            public SlotInfo SecondSlot;
            public SlotInfo ThirdSlot;
            /// <summary>
            /// By default a bool field marshals as a four-byte value, so it takes four bytes in the
            /// native layout, not one.
            /// </summary>
            public bool IsActive;
            public SlotInfo FourthSlot;
            public SlotInfo FifthSlot;
            public int Width;
            public int Height;
        }

        private struct SlotPair
        {
            public PrimarySlot Primary;
            public QueryKind Secondary;
            public IntPtr Handle;
        }

        /// <summary>
        /// SlotInfo embeds this struct by value twice, so its size counts in every SlotInfo.
        /// </summary>
        internal struct NameBuffer
        {
            /// <summary>
            /// This field holds at most 15 characters plus the terminator; longer labels are
            /// truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Label;
        }
    }
}
