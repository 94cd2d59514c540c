/*
 * Builds machine identifier strings from up to four selected sources, in two forms. The two text
 * builders join the raw values from ProvideStateA, ProvideStateF, ProvideStateG and a fourth
 * provider, with separators from the string table between them. The two digest builders hash each
 * selected value with one MD5 instance and append two formatted bytes of each hash. An unselected
 * slot instead hashes the text built so far, so the slots must run in order from first to fourth.
 * Each digest ends with two bytes taken from a hash of the whole text.
 */
namespace Checksums
{
    using global::System;
    using global::System.IO;
    using global::System.Diagnostics;

    internal sealed partial class CryptoHelper
    {
        #region Methods
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string BuildDigestTextA(bool first, bool second, bool third, bool fourth)
        {
            string text = "";
            if (first)
            {
                // This assigns instead of appending, because text is still empty at this point.
                text = (string)ProvideStateA();
            }
            if (second)
            {
                // A separator goes in only once text is non-empty, so the first selected
                // identifier has no separator before it, even when first is false.
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3528));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateF());
            }
            if (third)
            {
                if (GetStringLength(text) > 0)
                {
                    // Each position takes its separator from its own table entry. Whether the
                    // separators are equal depends only on the table.
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3534));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateG());
            }
            if (fourth)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3540));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateE());
            }
            return text;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string BuildDigestTextB(bool first, bool second, bool third, bool fourth)
        {
            string text = "";
            if (first)
            {
                text = (string)ProvideStateA();
            }
            if (second)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3546));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateF());
            }
            if (third)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3552));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateG());
            }
            if (fourth)
            {
                if (GetStringLength(text) > 0)
                {
                    text = (string)ConcatTwoStrings(text, StringTable.StringLookup.GetString(3558));
                }
                text = (string)ConcatTwoStrings(text, ProvideStateH());
            }
            return text;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string BuildMd5HexDigest(bool first, bool second, bool third, bool fourth)
        {
            string text = "";
            // This runs before the MD5 provider is created. Keep that order if the setup is moved.
            SetMachineKeyStore(true);
            // One instance serves every hash in this call. Each ComputeHash call covers only its
            // own input, and MD5 yields 16 bytes, so every index used below (0 to 15) is in range.
            global::System.Security.Cryptography.MD5 md5 = new global::System.Security.Cryptography.MD5CryptoServiceProvider();
            
            if (first)
            {
                // The identifier is turned into bytes through GetUnicodeEncoding's encoding before
                // hashing. The helpers return object, hence the casts; a result of another type
                // would throw InvalidCastException here.
                byte[] firstHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateA()));
                // Only bytes 3 and 11 of the hash reach the text. Each is formatted with its own
                // table format string.
                text = (string)ConcatTwoStrings(text, firstHash[3].ToString(StringTable.StringLookup.GetString(3564)));
                // The third argument is a table string that closes this slot's chunk after the
                // second byte.
                text = (string)ConcatThreeStrings(text, firstHash[11].ToString(StringTable.StringLookup.GetString(3572)), StringTable.StringLookup.GetString(3580));
            }
            else
            {
                // A disabled first slot starts from a fixed table value instead of hash bytes. This
                // gives the later chained hashes a known starting text.
                text = StringTable.StringLookup.GetString(3586);
            }
            
            if (second)
            {
                // An enabled slot hashes its own identifier alone, not the text so far, so its
                // chunk does not depend on earlier slots.
                byte[] secondHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateF()));
                text = (string)ConcatTwoStrings(text, secondHash[3].ToString(StringTable.StringLookup.GetString(3600)));
                text = (string)ConcatThreeStrings(text, secondHash[11].ToString(StringTable.StringLookup.GetString(3608)), StringTable.StringLookup.GetString(3616));
            }
            else
            {
                // A disabled slot still adds a chunk. Its bytes come from hashing the text built
                // so far, at other indexes (15 and 7 here). So the chunk depends on every earlier
                // slot. For example, with second false, a change in the first identifier changes
                // this chunk as well.
                byte[] secondHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, secondHash[15].ToString(StringTable.StringLookup.GetString(3622)));
                text = (string)ConcatThreeStrings(text, secondHash[7].ToString(StringTable.StringLookup.GetString(3630)), StringTable.StringLookup.GetString(3638));
            }
            
            if (third)
            {
                byte[] thirdHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateG()));
                text = (string)ConcatTwoStrings(text, thirdHash[3].ToString(StringTable.StringLookup.GetString(3644)));
                text = (string)ConcatThreeStrings(text, thirdHash[11].ToString(StringTable.StringLookup.GetString(3652)), StringTable.StringLookup.GetString(3660));
            }
            else
            {
                // This hashes the text after slots one and two and takes bytes 2 and 14. So a
                // change in the first or second slot also changes this chunk.
                byte[] thirdHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, thirdHash[2].ToString(StringTable.StringLookup.GetString(3666)));
                text = (string)ConcatThreeStrings(text, thirdHash[14].ToString(StringTable.StringLookup.GetString(3674)), StringTable.StringLookup.GetString(3682));
            }
            
            if (fourth)
            {
                // The fourth slot hashes GetSecondaryValue, not the ProvideStateE value used by the
                // text builders.
                byte[] fourthHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), GetSecondaryValue()));
                text = (string)ConcatTwoStrings(text, fourthHash[3].ToString(StringTable.StringLookup.GetString(3688)));
                text = (string)ConcatThreeStrings(text, fourthHash[11].ToString(StringTable.StringLookup.GetString(3696)), StringTable.StringLookup.GetString(3704));
            }
            else
            {
                // This hashes the text after three slots and takes bytes 1 and 9, the same indexes
                // the final step uses, but of a different input.
                byte[] fourthHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, fourthHash[1].ToString(StringTable.StringLookup.GetString(3710)));
                text = (string)ConcatThreeStrings(text, fourthHash[9].ToString(StringTable.StringLookup.GetString(3718)), StringTable.StringLookup.GetString(3726));
            }
            
            // The final hash covers the full text of all four slots, so a change in any slot
            // alters these last two bytes.
            byte[] finalHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
            text = (string)ConcatTwoStrings(text, finalHash[1].ToString(StringTable.StringLookup.GetString(3732)));
            // Unlike the slot chunks, the final step adds no closing table string after its two
            // bytes.
            text = (string)ConcatTwoStrings(text, finalHash[9].ToString(StringTable.StringLookup.GetString(3740)));
            // With all four flags false, every hash input comes from the starting table string and
            // from earlier hash bytes. No identifier is read, so the result is the same on every
            // machine.
            return text;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string BuildMd5HexDigestAlternate(bool first, bool second, bool third, bool fourth)
        {
            string text = "";
            // As in BuildMd5HexDigest, this call comes before the provider is created.
            SetMachineKeyStore(true);
            global::System.Security.Cryptography.MD5 md5 = new global::System.Security.Cryptography.MD5CryptoServiceProvider();
            
            if (first)
            {
                // The first three enabled slots read the same providers as BuildMd5HexDigest:
                // ProvideStateA, ProvideStateF and ProvideStateG.
                byte[] firstHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateA()));
                text = (string)ConcatTwoStrings(text, firstHash[3].ToString(StringTable.StringLookup.GetString(3748)));
                text = (string)ConcatThreeStrings(text, firstHash[11].ToString(StringTable.StringLookup.GetString(3756)), StringTable.StringLookup.GetString(3764));
            }
            else
            {
                // The starting text comes from entry 3770, not 3586. Any chain that starts here
                // therefore depends on this entry.
                text = StringTable.StringLookup.GetString(3770);
            }
            
            if (second)
            {
                byte[] secondHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateF()));
                text = (string)ConcatTwoStrings(text, secondHash[3].ToString(StringTable.StringLookup.GetString(3784)));
                text = (string)ConcatThreeStrings(text, secondHash[11].ToString(StringTable.StringLookup.GetString(3792)), StringTable.StringLookup.GetString(3800));
            }
            else
            {
                // This hashes the text built so far and takes bytes 15 and 7, the same indexes as
                // in BuildMd5HexDigest.
                byte[] secondHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, secondHash[15].ToString(StringTable.StringLookup.GetString(3806)));
                text = (string)ConcatThreeStrings(text, secondHash[7].ToString(StringTable.StringLookup.GetString(3814)), StringTable.StringLookup.GetString(3822));
            }
            
            if (third)
            {
                byte[] thirdHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), ProvideStateG()));
                text = (string)ConcatTwoStrings(text, thirdHash[3].ToString(StringTable.StringLookup.GetString(3828)));
                text = (string)ConcatThreeStrings(text, thirdHash[11].ToString(StringTable.StringLookup.GetString(3836)), StringTable.StringLookup.GetString(3844));
            }
            else
            {
                // This hashes the text after two slots and takes bytes 2 and 14, so a change in
                // the first or second slot changes this chunk.
                byte[] thirdHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, thirdHash[2].ToString(StringTable.StringLookup.GetString(3850)));
                text = (string)ConcatThreeStrings(text, thirdHash[14].ToString(StringTable.StringLookup.GetString(3858)), StringTable.StringLookup.GetString(3866));
            }
            
            if (fourth)
            {
                // This is the only input that differs from BuildMd5HexDigest. With fourth false,
                // both methods hash the same inputs.
                byte[] fourthHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), GetTertiaryValue()));
                text = (string)ConcatTwoStrings(text, fourthHash[3].ToString(StringTable.StringLookup.GetString(3872)));
                text = (string)ConcatThreeStrings(text, fourthHash[11].ToString(StringTable.StringLookup.GetString(3880)), StringTable.StringLookup.GetString(3888));
            }
            else
            {
                // The disabled fourth slot takes bytes 1 and 9 of the hash of the text so far, as
                // in BuildMd5HexDigest.
                byte[] fourthHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatTwoStrings(text, fourthHash[1].ToString(StringTable.StringLookup.GetString(3894)));
                text = (string)ConcatThreeStrings(text, fourthHash[9].ToString(StringTable.StringLookup.GetString(3902)), StringTable.StringLookup.GetString(3910));
            }
            
            // The final hash covers the whole text, so a change in any slot or table entry changes
            // these last two bytes.
            byte[] finalHash = (byte[])ComputeHashBytes(md5, GetEncodingBytes(GetUnicodeEncoding(), text));
            text = (string)ConcatTwoStrings(text, finalHash[1].ToString(StringTable.StringLookup.GetString(3916)));
            // Only two formatted bytes close the digest; no table string follows them.
            text = (string)ConcatTwoStrings(text, finalHash[9].ToString(StringTable.StringLookup.GetString(3924)));
            return text;
        }
        #endregion
    }
}
