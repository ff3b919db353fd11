/*
 * Encrypts UTF-8 text with an RSA public key taken from PEM text, a PEM file or PEM bytes.
 * Encrypts and decrypts Base64 strings with Rijndael in ECB mode with PKCS7 padding, and produces
 * MD5 hex digests of strings and files. All three RSA entry points reach RSAEncry, which parses
 * the key by hand: DecodePem pulls out and Base64-decodes the body, then ParseRsaPublicKey walks
 * the DER bytes with ReadLength and ReadInteger to get the modulus and exponent for an
 * RSACryptoServiceProvider. Most framework calls go through small internal helpers that only cast
 * their object arguments and forward, and the class keeps no state between calls.
 */
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections;

namespace CommonHelper
{
    public class EncryptHelper
    {
        /// <summary>
        /// Encrypts with fOAEP false, which selects PKCS#1 v1.5 padding. The UTF-8 plaintext may
        /// therefore be at most the key size in bytes minus 11, for example 245 bytes for a
        /// 2048-bit key, or the provider throws a CryptographicException. Only Modulus and Exponent
        /// are imported, so the provider can encrypt but not decrypt. The ciphertext length equals
        /// the key size in bytes, for example 256 for a 2048-bit key.
        /// </summary>
        public static byte[] RSAEncry(string str, string _pemContent){

            byte[] enData = null;
            RSAParameters rsaKeyInfo = ReadRsaParameters(_pemContent);


            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            ImportRsaParameters(rsa, rsaKeyInfo);


            //加密
            enData = (byte[])RsaEncrypt(rsa, EncodeString(GetUtf8Encoding(), str), false);
            return enData;
        }

        /// <summary>
        /// Throws with a resource message when the file is missing. Otherwise it reads the whole
        /// file as text and follows the same parsing and encryption path as RSAEncry.
        /// </summary>
        public static byte[] RSAEntryFromPem(string str,string _fileName)
        {
            if(!File.Exists(_fileName)){
                throw new Exception((string)GetLocalizedString(70));
            }
            string pemContent = File.ReadAllText(_fileName);
            return (byte[])RsaEncryptWithPem(str, pemContent);
            
        }
        public static byte[] RSAEntryFromByte(string str,byte[]  bs)
        {
            
            // The bytes are read as UTF-8 PEM text, and that text then follows the same path as
            // RSAEntryFromPem.
            string pemContent =(string)DecodeUtf8Bytes(GetUtf8Encoding(),bs);
             return (byte[])RsaEncryptWithPem(str, pemContent);
            
        }
       
        /// <summary>
        /// Reverses AESEncrypt: it Base64-decodes the input, decrypts with the UTF-8 bytes of key,
        /// strips the PKCS7 padding and decodes the result as UTF-8. Null, empty or whitespace
        /// input returns an empty string instead of throwing. Invalid Base64 throws
        /// FormatException, and a wrong key usually shows up as a CryptographicException from bad
        /// padding.
        /// </summary>
        public static string AESDecrypt(string str, string key)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }
            byte[] keyArray = (byte[])EncodeString(GetUtf8Encoding(), key);
            byte[] toDecryptArray = null;
            // Declared outside the try so the outer finally can see it. It stays null if
            // FromBase64 throws, and the null check there then skips disposal.
            RijndaelManaged rDel =null;
            try
            {


            toDecryptArray = (byte[])FromBase64(str);
            rDel = new RijndaelManaged();
            // Once UTF-8 encoded, the key must be 16, 24 or 32 bytes, or this setter throws. For
            // example, a 16-character ASCII key gives a 128-bit key.
            rDel.Key = keyArray;
            // ECB takes no IV, so only the key is needed on both sides, and a given string and key
            // always give the same ciphertext.
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();

                try
                {
                    byte[] resultArray = (byte[])TransformFinalBlock(cTransform, toDecryptArray, 0, toDecryptArray.Length);
                    string result = (string)DecodeUtf8Bytes(GetUtf8Encoding(), resultArray);
                    // When the global raw-post logging flag is on, the decrypted plaintext is
                    // written to the info log after a resource prefix.
                    if (GlobalParams.GlobalStatic.LogHttpPostRaw)
                    {
                        LogInfo(ConcatStrings(GetLocalizedString(96), result));
                    }
                    return result;
                }
                finally
                {
                    // The inner finally releases the transform before the outer finally releases
                    // the algorithm that created it. This happens whether decryption returns or
                    // throws.
                    if (cTransform != null)
                    {
                        DisposeResource(cTransform);
                    }
                }
            }
            finally
            {
                if (rDel != null)
                {
                    DisposeResource(rDel);
                }
            }
        }
        /// <summary>
        /// Encrypts the UTF-8 bytes of str and returns Base64, using the same key-length rule, ECB
        /// mode and PKCS7 padding as AESDecrypt. Padding always adds 1 to 16 bytes: a 5-byte input
        /// becomes 16 bytes (24 Base64 characters), and a 16-byte input becomes 32 bytes (44
        /// characters). There is no blank-input shortcut, so an empty string yields one full padded
        /// block.
        /// </summary>
        public static string AESEncrypt(string str, string key)
        {
            byte[] keyArray = (byte[])EncodeString(GetUtf8Encoding(), key);
            byte[] toEncryptArray = (byte[])EncodeString(GetUtf8Encoding(), str);
            RijndaelManaged rDel = new RijndaelManaged();
            try
            {
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = (ICryptoTransform)CreateEncryptor(rDel);

                try
                {
                    byte[] resultArray = (byte[])TransformFinalBlock(cTransform, toEncryptArray, 0, toEncryptArray.Length);

                    return (string)ToBase64String(resultArray, 0, resultArray.Length);
                }
                finally
                {
                    if (cTransform != null)
                    {
                        DisposeResource(cTransform);
                    }
                }
            }
            finally
            {
                if (rDel != null)
                {
                    DisposeResource(rDel);
                }
            }
        }
        /// <summary>
        /// Expects a DER SubjectPublicKeyInfo: an outer SEQUENCE holding an algorithm identifier
        /// and a BIT STRING, which wraps a SEQUENCE of the modulus and exponent INTEGERs. Only
        /// Modulus and Exponent are filled in the result.
        /// </summary>
        private static RSAParameters ParseRsaPublicKey(object pem)
        {
            RSAParameters parameters = default(RSAParameters);
            byte[] der = (byte[])GetPemBytes(pem);
            // 48 is the DER SEQUENCE tag. Any other first byte throws, with that byte formatted
            // into the message by a resource format string.
            if (der[0] != 48)
            {
                throw new Exception((string)FormatString(GetLocalizedString(148), der[0].ToString((string)GetLocalizedString(188))));
            }
            int position = 1;
            ReadLength(der, ref position);
            // ReadLength leaves position on the last byte of a length field, so each step adds 1
            // to reach the next item. Here 1+16 passes a 15-byte algorithm identifier and the BIT
            // STRING tag, landing on the BIT STRING length. The next 1+2 passes the unused-bits
            // byte and the inner SEQUENCE tag, and the final +1 lands on the modulus INTEGER tag.
            // Because the offsets are fixed, only an algorithm identifier of exactly that size
            // lines up.
            position = position + 1 + 16;
            ReadLength(der, ref position);
            position = position + 1 + 2;
            ReadLength(der, ref position);
            position = position + 1;
            parameters.Modulus = ReadInteger(der, ref position);
            parameters.Exponent = ReadInteger(der, ref position);
            return parameters;
        }
        /// <summary>
        /// Reads a DER length at position. In short form (below 128) the byte is the length itself
        /// and position does not move. In long form the low 7 bits count the big-endian bytes that
        /// follow, and position ends on the last of them. For example, 0x82 0x01 0x0A gives a count
        /// of 2, then (0x01 &lt;&lt; 8) + 0x0A = 266. A zero length byte throws.
        /// </summary>
        private static int ReadLength(object der, ref int position)
        {
            int lengthByte = ((byte[])der)[position];
            if (lengthByte == 0)
            {
                throw new ArgumentOutOfRangeException((string)GetLocalizedString(196), (string)GetLocalizedString(212));
            }
            if (lengthByte < 128)
            {
                return lengthByte;
            }
            int count = lengthByte & 127;
            int length = 0;
            for (int shift = count - 1; shift >= 0; shift--)
            {
                position++;
                length += ((byte[])der)[position] << shift * 8;
            }
            return length;
        }
        /// <summary>
        /// Locates the Base64 body between a header and a footer, both built from resource format
        /// strings and a resource label, and decodes it; Convert.FromBase64String skips the line
        /// breaks inside. If no footer follows the header, or the range is empty, the whole text is
        /// decoded instead, so bare Base64 without markers is also accepted.
        /// </summary>
        private static byte[] DecodePem(object pem)
        {
            string label = (string)GetLocalizedString(260);
            string text = (string)pem;
            string header = (string)FormatString(GetLocalizedString(284), label);
            string footer = (string)FormatString(GetLocalizedString(330), label);
            int start = IndexOfString(text, header) + GetStringLength(header);
            int end = IndexOfFrom(text, footer, start);
            string body = text;
            if (end > 0 && start > 0 && end - start > 0)
            {
                body = (string)SubstringAt(text, start, end - start);
            }
            return (byte[])FromBase64(body);
        }
        /// <summary>
        /// Reads a DER INTEGER (tag 2) at position, returns its content bytes, and leaves position
        /// on the tag of the next item.
        /// </summary>
        private static byte[] ReadInteger(object der, ref int position)
        {
            ByteRange range = new ByteRange();
            if (((byte[])der)[position] != 2)
            {
                throw new Exception((string)GetLocalizedString(368));
            }
            position++;
            int length = ReadLength(der, ref position);
            // Start and End are inclusive indices of the content bytes. For example, exponent
            // bytes 02 03 01 00 01 with the tag at p give Start p+2 and End p+4.
            range.Start = position + 1;
            range.End = range.Start + length - 1;
            position = range.Start;
            // Leading zero bytes are skipped only to inspect the first significant byte. If its
            // high bit is set, as with the 00 sign byte in front of a typical modulus, Start moves
            // past the zeros. Otherwise Start stays put and any zeros are kept.
            while (((byte[])der)[position] == 0)
            {
                position++;
            }
            if (((byte[])der)[position] > 127)
            {
                range.Start = position;
            }
            // Copies bytes Start through End by filtering the whole array on index with
            // ByteRange.IsInRange.
            byte[] array = System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Where<byte>((IEnumerable<byte>)der, new Func<byte, int, bool>(range.IsInRange)));
            // Moves just past the content, so a second ReadInteger call starts on the exponent's
            // tag.
            position = range.End + 1;
            return array;
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of data, formats each of the 16 digest bytes with a resource
        /// format string, lowercases it and appends it, so equal input always gives the same
        /// string.
        /// </summary>
        public static string Md5Hex(string data){
            MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] array = mD5CryptoServiceProvider.ComputeHash((byte[])EncodeString(GetUtf8Encoding(), data));
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                byte b = array[i];
                AppendString(stringBuilder, ToLowerString(b.ToString((string)GetLocalizedString(188))));
            }
            return stringBuilder.ToString();

        }
        /// <summary>
        /// Formats the file's MD5 digest byte by byte with the same resource format string as
        /// Md5Hex but without lowercasing, so letter case follows that format. A missing file
        /// returns an empty string. Any exception, such as an I/O failure, is logged as a warning
        /// and also returns an empty string, so callers cannot tell these cases apart. The whole
        /// file is read into memory before hashing.
        /// </summary>
        public static string GetFileMD5(string filePath)
        {
            string result;
            try
            {
                if (!FileExists(filePath))
                {
                    result = "";
                }
                else
                {

                    MD5 md5 = (MD5)CreateMd5();

                    byte[] array = (byte[])ComputeHash(md5, ReadFileBytes(filePath));
                    string text = "";
                    for (int i = 0; i < array.Length; i++)
                    {
                        byte b = array[i];
                        text = (string)ConcatStrings(text, b.ToString((string)GetLocalizedString(188)));
                    }
                    result = text;
                }
            }
            catch (Exception ex)
            {

                LogWarning(GetLocalizedString(406), ex);
                result = "";


            }

            return result;

        }

        /// <summary>
        /// Used by RSAEncry. Errors thrown by ParseRsaPublicKey, ReadInteger and ReadLength reach
        /// the caller unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RSAParameters ReadRsaParameters(object pem)
        {
            return ParseRsaPublicKey(pem);
        }

        /// <summary>
        /// Casts to the RSA base type, so this works for any RSA implementation, not only
        /// RSACryptoServiceProvider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportRsaParameters(object rsa, RSAParameters parameters)
        {
            ((RSA)rsa).ImportParameters(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return System.Text.Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncodeString(object encoding, object text)
        {
            return ((System.Text.Encoding)encoding).GetBytes((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RsaEncrypt(object rsa, object data, bool fOAEP)
        {
            return ((RSACryptoServiceProvider)rsa).Encrypt((byte[])data, fOAEP);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// Resolves a numeric id to text through the resource lookup. Every message, format string
        /// and PEM label in this class comes from here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocalizedString(int id)
        {
            return StringResources.ResourceLookup.GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileText(object path)
        {
            return File.ReadAllText((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RsaEncryptWithPem(object text, object pem)
        {
            return RSAEncry((string)text, (string)pem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeUtf8Bytes(object encoding, object bytes)
        {
            return ((System.Text.Encoding)encoding).GetString((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object text)
        {
            return Convert.FromBase64String((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKey(object algorithm, object key)
        {
            ((SymmetricAlgorithm)algorithm).Key = (byte[])key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMode(object algorithm, CipherMode mode)
        {
            ((SymmetricAlgorithm)algorithm).Mode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPadding(object algorithm, PaddingMode padding)
        {
            ((SymmetricAlgorithm)algorithm).Padding = padding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor(object algorithm)
        {
            return ((SymmetricAlgorithm)algorithm).CreateDecryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TransformFinalBlock(object transform, object input, int offset, int count)
        {
            return ((ICryptoTransform)transform).TransformFinalBlock((byte[])input, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsHttpPostRawLogEnabled()
        {
            return GlobalParams.GlobalStatic.LogHttpPostRaw;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogInfo(object message)
        {
            LogFileHelper.LoggerManagerHelp.AddInfo((string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeResource(object resource)
        {
            ((IDisposable)resource).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor(object algorithm)
        {
            return ((SymmetricAlgorithm)algorithm).CreateEncryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64String(object bytes, int offset, int length)
        {
            return Convert.ToBase64String((byte[])bytes, offset, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPemBytes(object pem)
        {
            return DecodePem(pem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object text, object value)
        {
            return ((string)text).IndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfFrom(object text, object value, int startIndex)
        {
            return ((string)text).IndexOf((string)value, startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringAt(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeHash(object algorithm, object data)
        {
            return ((HashAlgorithm)algorithm).ComputeHash((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object text)
        {
            return ((string)text).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendString(object builder, object text)
        {
            return ((StringBuilder)builder).Append((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMd5()
        {
            return MD5.Create();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileBytes(object path)
        {
            return File.ReadAllBytes((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogWarning(object message, object exception)
        {
            LogFileHelper.LoggerManagerHelp.AddWarn((string)message, (Exception)exception);
        }

        /// <summary>
        /// Holds inclusive index bounds for ReadInteger.
        /// </summary>
        private sealed class ByteRange
        {
            public int Start;

            public int End;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsInRange(byte key, int index)
            {
                // IsInRange matches the index-taking overload of Enumerable.Where, which passes
                // each element's position, and ignores the byte itself. The non-short-circuit &
                // evaluates both comparisons, which gives the same result as && for these plain
                // bool tests.
                return index >= Start & index <= End;
            }
        }
    }
}
