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
        public static byte[] RSAEncry(string str, string _pemContent){

            byte[] enData = null;
            RSAParameters rsaKeyInfo = ReadRsaParameters(_pemContent);


            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            ImportRsaParameters(rsa, rsaKeyInfo);


            //加密
            enData = (byte[])RsaEncrypt(rsa, EncodeString(GetUtf8Encoding(), str), false);
            return enData;
        }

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
            
            string pemContent =(string)DecodeUtf8Bytes(GetUtf8Encoding(),bs);
             return (byte[])RsaEncryptWithPem(str, pemContent);
            
        }
       
        public static string AESDecrypt(string str, string key)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }
            byte[] keyArray = (byte[])EncodeString(GetUtf8Encoding(), key);
            byte[] toEncryptArray = null;
            RijndaelManaged rDel =null;
            try
            {


            toEncryptArray = (byte[])FromBase64(str);
                RijndaelManaged rDel1 = new RijndaelManaged();
            
            rDel =rDel1;
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();

                try
                {
                    byte[] resultArray = (byte[])TransformFinalBlock2(cTransform, toEncryptArray, 0, toEncryptArray.Length);
                    string result = (string)DecodeUtf8Bytes(GetUtf8Encoding(), resultArray);
                    if (GlobalParams.GlobalStatic.LogHttpPostRaw)
                    {
                        LogInfo(ConcatStrings(GetLocalizedString(96), result));
                    }
                    return result;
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
        public static string AESEncrypt(string str, string key)
        {
            byte[] keyArray = (byte[])EncodeString(GetUtf8Encoding(), key);
            byte[] toEncryptArray = (byte[])EncodeString(GetUtf8Encoding(), str);
            RijndaelManaged rDel = new RijndaelManaged();
            try
            {
                RijndaelManaged rDel1 = rDel;
                rDel1.Key = keyArray;
                rDel1.Mode = CipherMode.ECB;
                rDel1.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = (ICryptoTransform)CreateEncryptor2(rDel1);

                try
                {
                    byte[] resultArray = (byte[])TransformFinalBlock2(cTransform, toEncryptArray, 0, toEncryptArray.Length);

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
        private static RSAParameters ParseRsaPublicKey(object e)
        {
            RSAParameters P = default(RSAParameters);
            byte[] Q = (byte[])GetPemBytes(e);
            if (Q[0] != 48)
            {
                throw new Exception((string)FormatString(GetLocalizedString(148), Q[0].ToString((string)GetLocalizedString(188))));
            }
            int A = 1;
            ReadLength(Q, ref A);
            A = A + 1 + 16;
            ReadLength(Q, ref A);
            A = A + 1 + 2;
            ReadLength(Q, ref A);
            A = A + 1;
            P.Modulus = ReadInteger(Q, ref A);
            P.Exponent = ReadInteger(Q, ref A);
            return P;
        }
        private static int ReadLength(object e, ref int o)
        {
            int num = ((byte[])e)[o];
            if (num == 0)
            {
                throw new ArgumentOutOfRangeException((string)GetLocalizedString(196), (string)GetLocalizedString(212));
            }
            if (num < 128)
            {
                return num;
            }
            int count = num & 127;
            int num2 = 0;
            for (int shift = count - 1; shift >= 0; shift--)
            {
                o++;
                num2 += ((byte[])e)[o] << shift * 8;
            }
            return num2;
        }
        private static byte[] DecodePem(object e)
        {
            string label = (string)GetLocalizedString(260);
            string P = (string)e;
            string header = (string)FormatString(GetLocalizedString(284), label);
            string footer = (string)FormatString(GetLocalizedString(330), label);
            int start = IndexOfString(P, header) + GetStringLength(header);
            int end = IndexOfFrom(P, footer, start);
            string body = P;
            if (end > 0 && start > 0 && end - start > 0)
            {
                body = (string)SubstringAt(P, start, end - start);
            }
            return (byte[])FromBase64(body);
        }
        private static byte[] ReadInteger(object e, ref int o)
        {
            ByteRange range = new ByteRange();
            if (((byte[])e)[o] != 2)
            {
                throw new Exception((string)GetLocalizedString(368));
            }
            o++;
            int num = ReadLength(e, ref o);
            range.Start = o + 1;
            range.End = range.Start + num - 1;
            o = range.Start;
            while (((byte[])e)[o] == 0)
            {
                o++;
            }
            if (((byte[])e)[o] > 127)
            {
                range.Start = o;
            }
            byte[] array = System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Where<byte>((IEnumerable<byte>)e, new Func<byte, int, bool>(range.IsInRange)));
            o = range.End + 1;
            return array;
        }
        public static string Md5Hex(string data){
            MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] array = mD5CryptoServiceProvider.ComputeHash((byte[])EncodeString(GetUtf8Encoding(), data));
            byte[] array2 = array;
            StringBuilder stringBuilder = new StringBuilder();
            byte[] array3 = array2;
            for (int i = 0; i < array3.Length; i++)
            {
                byte b = array3[i];
                AppendString(stringBuilder, ToLowerString(b.ToString((string)GetLocalizedString(188))));
            }
            return stringBuilder.ToString();

        }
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

                    byte[] array = (byte[])ComputeHash2(md5, ReadFileBytes(filePath));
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RSAParameters ReadRsaParameters(object e)
        {
            return ParseRsaPublicKey(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportRsaParameters(object e, RSAParameters o)
        {
            ((RSA)e).ImportParameters(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return System.Text.Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncodeString(object e, object o)
        {
            return ((System.Text.Encoding)e).GetBytes((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RsaEncrypt(object e, object o, bool p)
        {
            return ((RSACryptoServiceProvider)e).Encrypt((byte[])o, p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object e)
        {
            return File.Exists((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocalizedString(int e)
        {
            return StringResources.ResourceLookup.GetString(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileText(object e)
        {
            return File.ReadAllText((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RsaEncryptWithPem(object e, object o)
        {
            return RSAEncry((string)e, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeUtf8Bytes(object e, object o)
        {
            return ((System.Text.Encoding)e).GetString((byte[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object e)
        {
            return string.IsNullOrWhiteSpace((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object e)
        {
            return Convert.FromBase64String((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKey(object e, object o)
        {
            ((SymmetricAlgorithm)e).Key = (byte[])o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMode(object e, CipherMode o)
        {
            ((SymmetricAlgorithm)e).Mode = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPadding(object e, PaddingMode o)
        {
            ((SymmetricAlgorithm)e).Padding = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor2(object e)
        {
            return ((SymmetricAlgorithm)e).CreateDecryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TransformFinalBlock2(object e, object o, int p, int r)
        {
            return ((ICryptoTransform)e).TransformFinalBlock((byte[])o, p, r);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsHttpPostRawLogEnabled()
        {
            return GlobalParams.GlobalStatic.LogHttpPostRaw;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object o)
        {
            return string.Concat((string)e, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogInfo(object e)
        {
            LogFileHelper.LoggerManagerHelp.AddInfo((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeResource(object e)
        {
            ((IDisposable)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor2(object e)
        {
            return ((SymmetricAlgorithm)e).CreateEncryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64String(object e, int o, int p)
        {
            return Convert.ToBase64String((byte[])e, o, p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPemBytes(object e)
        {
            return DecodePem(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object e, object o)
        {
            return string.Format((string)e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object e, object o)
        {
            return ((string)e).IndexOf((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object e)
        {
            return ((string)e).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfFrom(object e, object o, int p)
        {
            return ((string)e).IndexOf((string)o, p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringAt(object e, int o, int p)
        {
            return ((string)e).Substring(o, p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeHash2(object e, object o)
        {
            return ((HashAlgorithm)e).ComputeHash((byte[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object e)
        {
            return ((string)e).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendString(object e, object o)
        {
            return ((StringBuilder)e).Append((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMd5()
        {
            return MD5.Create();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileBytes(object e)
        {
            return File.ReadAllBytes((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogWarning(object e, object o)
        {
            LogFileHelper.LoggerManagerHelp.AddWarn((string)e, (Exception)o);
        }

        private sealed class ByteRange
        {
            public int Start;

            public int End;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsInRange(byte key, int index)
            {
                return index >= Start & index <= End;
            }
        }
    }
}
