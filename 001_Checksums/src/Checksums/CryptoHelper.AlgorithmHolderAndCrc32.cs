/*
 * Wraps framework calls for signing, verifying, streams, strings and XML keys behind object-typed
 * static methods, and computes CRC-32 checksums from a lazily built 256-entry lookup table.
 * AlgorithmHolder keeps one shared verifier that GetVerifier creates on demand, and its sign and
 * verify helpers turn any exception into an empty array or false. Crc32's table stays empty until
 * one of the Use…Polynomial methods calls BuildCrcTable, which fixes the polynomial for the life
 * of the process. The ASCII and hex helpers encode text to bytes, then pass through
 * ChecksumEncodedString and CallComputeCrcBytes to ComputeCrcBytes. That method throws until the
 * table is ready.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Checksums
{
internal sealed partial class CryptoHelper
{
    /// Wraps the hashing, stream, string and key calls used by the verification code.
    internal sealed partial class AlgorithmHolder
    {
        /// Returns the shared verifier, creating it on first use.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public CipherEngine GetVerifier()
        {
            // Any exception from the constructor is swallowed, so verifierInstance stays null and
            // the method returns null.
            try {
                if (verifierInstance == null) {
                    verifierInstance = new CipherEngine();
                }
            }
            catch {
            }
            // The cast lets the shared field be stored untyped while callers receive a
            // CipherEngine.
            return (CipherEngine)verifierInstance;
        }
        /// Replaces the shared verifier.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetVerifier(CipherEngine engine) {
            // Assigning null makes the next GetVerifier call build a fresh engine.
            verifierInstance = engine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte [] SignBytes(object engine
          , object data)
        {
            try  {
                // The hash algorithm name comes from the string table, and HashAlgorithm.Create
                // builds a new instance on every call.
                return ((byte[])SignData(engine, data, CreateHashAlgorithm(StringTable.StringLookup.GetString(8460))));
            }
            catch {
                // A zero-length result means failure; callers should check the length before using
                // it as a signature.
                return new byte[0];
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyHashBytes(object engine
          , object data, object signature)
        {
            try  {
                // Uses its own string-table entry for the hash name, separate from the one
                // SignBytes reads.
                return VerifyHash(engine, data, CreateHashAlgorithm(StringTable.StringLookup.GetString(8470)), signature);
            }
            catch {
                // A bad cast, an unknown hash name or a failing engine all come back as false, the
                // same as a signature that does not match.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSetup()
        {
            // Gives callers in this class direct access to the shared startup routine.
            App.Startup.Bootstrapper.Initialize();
        }

        /// <summary>
        /// Overwrites every element of the supplied byte array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillRandomBytes(object generator
          , object buffer)
        {
            ((System.Security.Cryptography.RandomNumberGenerator)generator).GetBytes((byte[])buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBaseStream(object reader)
        {
            // Returns the stream the reader wraps, so closing it also affects the reader.
            return ((System.IO.BinaryReader)reader).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object stream)
        {
            return ((System.IO.Stream)stream).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadBytes(object reader
          , int count)
        {
            // Near the end of the stream this returns fewer than count bytes, and at the end an
            // empty array, without throwing.
            return ((System.IO.BinaryReader)reader).ReadBytes(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((System.IO.BinaryReader)reader).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((System.IO.Stream)stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object reader)
        {
            // Returns null once the reader has no more lines, which callers can use to stop a
            // loop.
            return ((System.IO.TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitString(object text
          , object separators)
        {
            // With a null or empty separator array, String.Split splits on whitespace.
            return ((string)text).Split((char[])separators);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeBase64(object text)
        {
            // Throws FormatException when the text is not valid Base64.
            return System.Convert.FromBase64String((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportXmlKey(object algorithm
          , object xml)
        {
            ((System.Security.Cryptography.AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            // Counts UTF-16 code units, so a character outside the Basic Multilingual Plane counts
            // as two.
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExportXmlKey(object algorithm
          , bool includePrivateParameters)
        {
            // Passing true adds the private key parameters to the XML, and false exports only the
            // public part.
            return ((System.Security.Cryptography.AsymmetricAlgorithm)algorithm).ToXmlString(includePrivateParameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object target)
        {
            ((System.IDisposable)target).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object left
          , object right)
        {
            // The string operator compares by value and ordinal, so two nulls are equal and a null
            // never equals an empty string.
            return (string) left == (string) right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToCharArray(object text)
        {
            return ((string)text).ToCharArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Substring(object text
          , int start, int length)
        {
            // Throws ArgumentOutOfRangeException when start plus length runs past the end of the
            // text.
            return ((string)text).Substring(start, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte ParseByte(object text)
        {
            // Parses decimal text. A null string yields 0, and a value outside 0 to 255 throws
            // OverflowException.
            return System.Convert.ToByte((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncodeBase64(object data)
        {
            return System.Convert.ToBase64String((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first
          , object second, object third)
        {
            // string.Concat treats a null argument as empty.
            return string.Concat((string)first, (string)second, (string)third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object writer
          , object text)
        {
            ((System.IO.TextWriter)writer).Write((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenFile(object path
          , System.IO.FileMode mode
          , System.IO.FileAccess access
          , System.IO.FileShare  share)
        {
            // Mode, access and share go straight to File.Open, and the caller owns the returned
            // stream and must close it.
            return System.IO.File.Open((string)path, mode, access, share);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadStream(object stream
          , object buffer, int offset, int count)
        {
            // Returns the number of bytes actually read, which can be fewer than count, and 0 at
            // the end of the stream.
            return ((System.IO.Stream)stream).Read((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateHashAlgorithm(object name)
        {
            // Returns null for a name the framework does not recognise.
            return System.Security.Cryptography.HashAlgorithm.Create((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SignData(object engine
          , object data, object algorithm)
        {
            return ((CipherEngine)engine).SignData((byte[])data, (System.Security.Cryptography.HashAlgorithm)algorithm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyHash(object engine
          , object data, object algorithm, object signature)
        {
            return ((CipherEngine)engine).VerifyHash((byte[])data, (System.Security.Cryptography.HashAlgorithm)algorithm, (byte[])signature);
        }
    } // AlgorithmHolder

    /// CRC-32 checksum with a lookup table built on first use.
    internal sealed partial class Crc32
    {
        /// <summary>
        /// One entry for every possible byte value.
        /// </summary>
        public const int TableSize = 256;

        [CLSCompliant(false)]
        public const uint Polynomial = 3988292384u;

        /// <summary>
        /// Held as object and cast to uint[] wherever it is read or written.
        /// </summary>
        private static object crcTable;

        /// <summary>
        /// Takes its value from the static constructor, then BuildCrcTable overwrites it with the
        /// polynomial the table is actually built from.
        /// </summary>
        private static uint tablePolynomial;
        /// <summary>
        /// Stays false until BuildCrcTable runs, so the table starts all zeros even though
        /// tablePolynomial already holds the default.
        /// </summary>
        private static bool tableReady;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Crc32()
        {
            // Runs the shared startup routine before any instance setup.
            TriggerInit();
            InitializeInstance(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Crc32()
        {
            // The static constructor runs before any static member is used, so crcTable is already
            // allocated when BuildCrcTable first writes to it.
            TriggerInit();
            crcTable = new uint[TableSize];
            tablePolynomial = Polynomial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static bool IsTableReady()
        {
            return tableReady;
        }
        [CLSCompliant(false)]
        public static uint TablePolynomial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tablePolynomial;
            }
        }

        /// Fills the lookup table for the given polynomial, once.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [CLSCompliant(false)]
        public static void BuildCrcTable(uint polynomial)
        {
            uint index;
            uint bit;
            uint value;
            // The table is built only once. A later call with a different polynomial is ignored
            // and leaves both the table and tablePolynomial unchanged.
            if (tableReady)
                return;
            tablePolynomial = polynomial;
            // Each entry is that byte run through eight shift steps, least significant bit first.
            for (index = 0u; index < TableSize; index++)
            {
                value = index;
                for (bit = 8u; bit > 0u; bit--)
                {
                    // When the low bit is 0 the value only shifts. Index 0 stays 0 through all
                    // eight steps, so table[0] is 0. Index 128 shifts seven times down to 1, then
                    // the eighth step gives 0 XOR polynomial, so table[128] equals the polynomial.
                    if ((value & 1u) == 0u)
                        value >>= 1;
                    else
                        value = (value >> 1) ^ tablePolynomial;
                }
                ((uint[])crcTable)[index] = value;
            }
            // Set only after all 256 entries are written, which allows ComputeCrcBytes to run.
            tableReady = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UseIntPolynomial(int value)
        {
            // BitConverter writes and reads in the same byte order, so this reinterprets the int's
            // bits as a uint. For example, -1 becomes uint.MaxValue.
            byte[] bytes = (byte[])GetIntBytes(value);
            uint polynomial = ReadUInt32(bytes, 0);
            UsePolynomial(polynomial);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UseLongPolynomial(long value)
        {
            // Keeps only the low 32 bits. For example, 0x100000001 becomes 1.
            uint polynomial = (uint)(value & 0xFFFFFFFF);
            UsePolynomial(polynomial);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UseDefaultPolynomial()
        {
            UsePolynomial(Polynomial);
        }

        /// Returns the CRC-32 of the data as four bytes.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ComputeCrcBytes(object data)
        {
            uint length;
            uint index;
            uint crc;
            // Call UseDefaultPolynomial, UseIntPolynomial or UseLongPolynomial first, or every call
            // throws.
            if (!tableReady)
                throw new System.InvalidOperationException(StringTable.StringLookup.GetString(8480));
            // The data must be a byte array. Any other array passes this cast but fails the byte[]
            // cast below, and null throws on Length.
            length = (uint)((System.Array)data).Length;
            // The register starts with every bit set and is inverted again at the end. Empty input
            // therefore gives MaxValue XOR MaxValue, which is 0, and the result is four zero
            // bytes.
            crc = uint.MaxValue;
            for (index = 0u; index < length; index++)
            {
                // The low byte of the register XOR the next data byte picks the table entry, and
                // that entry is XORed into the register shifted right by eight.
                crc = (crc >> 8) ^ ((uint[])crcTable)[((byte[])data)[index] ^ (crc & 255u)];
            }
            // BitConverter uses the machine's byte order, so on a little-endian machine the least
            // significant byte comes first.
            return (byte[])GetUIntBytes(crc ^ uint.MaxValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ComputeAsciiChecksum(object text)
        {
            // Encoding.ASCII turns every character above 127 into '?', so text that differs only
            // in those characters gives the same checksum.
            return (byte[])ChecksumWithEncoding(text, GetAsciiEncoding());
        }

        /// Returns the checksum of the ASCII text as a string of formatted bytes.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeChecksumHex(object text)
        {
            string result = "";
            byte[] checksum = (byte[])ChecksumWithEncoding(text, GetAsciiEncoding());
            for (int index = 0; index < checksum.Length; index++)
            {
                // Formats each of the four bytes with a format string from the string table and
                // appends them in byte order.
                result = (string)JoinStrings(result, checksum[index].ToString(StringTable.StringLookup.GetString(8650)));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ChecksumEncodedString(object text
          , object encoding)
        {
            byte[] bytes;
            // The text is encoded with the caller's encoding, so the same string can give
            // different checksums under different encodings.
            bytes = (byte[])GetEncodedBytes(encoding, text);
            return (byte[])CallComputeCrcBytes(bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TriggerInit()
        {
            App.Startup.Bootstrapper.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIntBytes(int value)
        {
            return BitConverter.GetBytes(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ReadUInt32(object data, int offset)
        {
            return BitConverter.ToUInt32((byte[])data, offset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UsePolynomial(uint polynomial)
        {
            // Has no effect once the table is built, whatever polynomial is passed.
            BuildCrcTable(polynomial);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUIntBytes(uint value)
        {
            return BitConverter.GetBytes(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding()
        {
            return Encoding.ASCII;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChecksumWithEncoding(object text
          , object encoding)
        {
            // Leads into ChecksumEncodedString, so the ASCII helpers share the same
            // encode-then-CRC path.
            return ChecksumEncodedString(text, encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object JoinStrings(object first, object second)
        {
            return string.Concat((string) first, (string) second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object encoding
          , object text)
        {
            return ((Encoding) encoding).GetBytes((string) text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallComputeCrcBytes(object data)
        {
            return ComputeCrcBytes(data);
        }
    } // Crc32

    internal sealed partial class ItemCollection
    {
        private object items;
    } // ItemCollection
} // CryptoHelper
} // Checksums
