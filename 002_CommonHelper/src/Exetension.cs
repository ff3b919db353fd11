/*
 * Static extension helpers that turn strings and objects into numbers, dates, booleans, bytes and
 * colors, returning a fallback value instead of throwing when parsing fails. They also round-trip
 * images, GZip data and marshalled structs through byte arrays, copy DataTables, and work on
 * ConcurrentQueue contents. Many converters chain into each other: ObjectToInt goes through ToInt,
 * ObjectToLong and the date and double converters go through ToStringNew, ToBool through
 * ParseBool, and the byte-list and color parsers through ToByte and ToInt. The class holds no
 * fields, so calls share no state and may come in any order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using System.Security;
using System.Runtime.CompilerServices;
using LogFileHelper;

namespace CommonHelper
{
    public static class Exetension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReStart(this Timer timer)
        {
            // Stopping before starting makes the Windows Forms timer count a full Interval again
            // from this call, so the next Tick is pushed back even if the timer was already
            // running.
            timer.Stop();
            timer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> OrderByNew(this Dictionary<string, string> dcKey)
        {
            // Keys are copied out first because a Dictionary cannot be sorted in place; the sorted
            // list then drives a rebuild.
            List<string> list = new List<string>();
            foreach (var item in dcKey)
            {
                list.Add(item.Key);
            }

            // The comparison is ordinal on char codes, not culture-aware: "B" (66) sorts before
            // "a" (97), and when one key is a prefix of another the shorter sorts first, so "ab"
            // comes before "abc". Empty keys go to the front.
            list.Sort((x, y) =>
            {
                try
                {
                    if (string.IsNullOrEmpty(x))
                    {
                        return -1;
                    }

                    if (string.IsNullOrEmpty(y))
                    {
                        return 1;
                    }

                    int minLength = x.Length > y.Length ? y.Length : x.Length;
                    for (int i = 0; i < minLength; i++)
                    {
                        if (x[i] > y[i])
                        {
                            return 1;
                        }

                        if (x[i] < y[i])
                        {
                            return -1;
                        }
                    }

                    if (x.Length > y.Length)
                    {
                        return 1;
                    }
                    else if (x.Length == y.Length)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                catch
                {
                    // Any exception inside the comparison is treated as equality rather than
                    // aborting the sort.
                    return 0;
                }
            });


            //重置key
            {
                // Entries go into the new dictionary in the sorted key order; the lookup in dcKey
                // always succeeds because every id came from its own keys.
                var newList = new Dictionary<string, string>();
                foreach (var id in list)
                {
                    newList.Add(id, dcKey[id]);
                }

                return newList;
            }



        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToBase64String(this Image bmp)
        {
            try
            {
                // A null image and any failure while encoding both give an empty string, so
                // callers cannot tell the two apart.
                if (bmp == null)
                {
                    return "";
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    // The image is re-encoded as JPEG whatever its source format, so the Base64
                    // text is of lossy JPEG data.
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    byte[] arr = new byte[ms.Length];
                    // Saving leaves the position at the end of the stream; rewinding lets Read
                    // copy the whole encoded image into arr.
                    ms.Position = 0;
                    ms.Read(arr, 0, (int)ms.Length);
                    ms.Close();
                    return Convert.ToBase64String(arr);
                }
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        /// 将string 装换成 bool 转换失败返回false；
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParseBool(this string str)
        {
            // Boolean.TryParse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace allowed; text such as "1" or "yes" gives false, the same as blank input.
            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            bool result;
            bool isCvrt = Boolean.TryParse(str, out result);
            if (!isCvrt)
            {
                return false;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compress(this byte[] bArray)
        {
            byte[] temp;

            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true so that disposing the GZip stream, which writes its final
                // block and footer, does not close ms; ToArray must run after this inner using
                // ends, or the output would be cut short.
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    // A null array fails here with an exception, as this method has no try block.
                    gzip.Write(bArray, 0, bArray.Length);
                }

                temp = ms.ToArray();
            }

            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                List<byte> listB = new List<byte>();

                // Unlike Compress, this is a plain static method and is called as
                // Exetension.Decompress(data).
                using (MemoryStream memoryStreamOut = new MemoryStream(data))
                {
                    using (GZipStream gzip = new GZipStream(memoryStreamOut, CompressionMode.Decompress, true))
                    {
                        using (MemoryStream memoryStreamOut2 = new MemoryStream())
                        {
                            //创建一个4KB大小的缓存数组
                            byte[] block = new byte[4096];

                            int n;
                            // Data is read in blocks of up to 4096 bytes until Read returns 0;
                            // each block's first n bytes are appended to listB, which supplies the
                            // result.
                            while ((n = gzip.Read(block, 0, block.Length)) > 0)
                            {
                                for (int i = 0; i < n; i++)
                                {
                                    listB.Add(block[i]);
                                }

                                memoryStreamOut2.Write(block, 0, n);
                            }
                        }
                    }
                }

                return listB.ToArray();
            }
            catch (Exception)
            {
                // Null input, data that is not valid GZip, and any other failure all give null
                // rather than an exception.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ToInt(this string str, int _default = 0)
        {
            int result;
            // Parsing uses the current culture and the Int32 range, so null, "abc" or "3000000000"
            // all give _default.
            if (!Int32.TryParse(str, out result))
            {
                result = _default;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 ToShort(this string str, Int16 _default = 0)
        {
            Int16 result;
            // Out-of-range text such as "40000" fails Int16 parsing and gives _default.
            if (!Int16.TryParse(str, out result))
            {
                result = _default;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ObjectToInt(this object obj, int _default = 0)
        {
            if (obj == null)
            {
                return _default;
            }

            // The object is formatted to text first, so a double 3.5 becomes "3.5", which is not
            // an integer and yields _default.
            return obj.ToString().ToInt(_default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 ObjectToLong(this object obj)
        {
            Int64 result;
            // The null check short-circuits, so ToStringNew is reached only for a non-null object;
            // every failure gives 0.
            if ((obj == null) || !Int64.TryParse(obj.ToStringNew(), out result))
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// 复制表格结构
        /// </summary>
        /// <returns>返回的只是复制的结构</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable CopyDataTable(this DataTable dt)
        {
            DataTable dtCopy = new DataTable();
            //复制赋值 列 （相当于复制表格结构的信息）
            foreach (DataColumn item in dt.Columns)
            {
                // Columns are added by name only, which makes each copy column a string column;
                // source data types, keys, constraints and the table name are not carried over.
                dtCopy.Columns.Add(item.ColumnName);
            }

            return dtCopy;
        }

        /// <summary>
        /// 复制整个表的数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable CopyDataTableAll(this DataTable dt)
        {
            DataTable dtCopy = new DataTable();
            //复制赋值 列 （相当于复制表格结构的信息）
            foreach (DataColumn item in dt.Columns)
            {
                dtCopy.Columns.Add(item.ColumnName);
            }

            //复制赋值 行（相当于复制数据的信息）
            foreach (DataRow item in dt.Rows)
            {
                // Each row's values are added positionally into the string-typed columns built
                // above.
                dtCopy.Rows.Add(item.ItemArray);
            }

            return dtCopy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ToDecimal(this object obj)
        {
            if (obj == null)
            {
                return new decimal(0);
            }

            decimal result;
            // Parsing uses the current culture; null and unparseable text both give zero.
            if (!Decimal.TryParse(obj.ToString(), out result))
            {
                result = new decimal(0);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ToDecimal(this object obj, decimal _default)
        {
            if (obj == null)
            {
                return _default;
            }

            decimal result;
            // Same as the overload above, but the caller picks the fallback instead of zero.
            if ((!Decimal.TryParse(obj.ToString(), out result)))
            {
                result = _default;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this object obj)
        {
            if (obj == null)
            {
                // DateTime.MinValue serves as the failure value for null and unparseable input
                // alike.
                return DateTime.MinValue;
            }

            string str = obj.ToStringNew();
            DateTime time;

            bool isSuccess;
            isSuccess = DateTime.TryParse(str, out time);
            if (!isSuccess)
            {
                time = DateTime.MinValue;
            }

            return time;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToDouble(this object obj, double _default = double.MinValue)
        {
            if (obj == null)
            {
                return _default;
            }

            String str = obj.ToStringNew();
            double result;

            bool isSuccess;
            isSuccess = double.TryParse(str, out result);
            if (!isSuccess)
            {
                return _default;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ToBool(this String str)
        {
            return ParseBool(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint ToUint(this string str)
        {
            uint result;
            if (!UInt32.TryParse(str, out result))
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// 对象类型拷贝 错误：抛出 这个函数只针对类对象的拷贝
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CopyClone<T>(this T obj)
        {
            try
            {
                // StreamingContextStates.Clone tells ISerializable types that the
                // serialize-deserialize pass is a copy, which yields a deep copy of the whole
                // object graph; the type and everything it references must be serializable.
                BinaryFormatter formatter = new BinaryFormatter(null,
                    new StreamingContext(StreamingContextStates.Clone));
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, obj);
                    stream.Position = 0;
                    object clonedObj = formatter.Deserialize(stream);
                    stream.Close();

                    return (T)clonedObj;
                }
            }
            catch (Exception ex)
            {
                // Any serialization failure reaches the caller as an exception; unlike the
                // converters above, this method has no fallback value.
                throw ex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringNew(this object obj)
        {
            if (obj == null)
            {
                // Null maps to the empty string, which lets the converters above parse null and
                // unparseable input along the same path.
                return "";
            }

            return obj.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long ToLong(this string str, int format)
        {
            long result = 0;
            try
            {
                // format is the number base that Convert.ToInt64 accepts (2, 8, 10 or 16): ("FF",
                // 16) gives 255, while invalid digits, overflow or an unsupported base all give 0.
                result = Convert.ToInt64(str, format);
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this string str)
        {
            DateTime result;
            if (!DateTime.TryParse(str, out result))
            {
                result = DateTime.MinValue;
            }

            return result;
        }

        /// <summary>
        /// image 对象转 byte[]
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ImageToBytes(this Image image)
        {
            MemoryStream ms = new MemoryStream();

            try
            {
                //设置image.Save()参数ImageFormat
                image.Save(ms, ImageFormat.Bmp);
                //必须将ms的指针归0,否则保存后图片大小为0kb.
                ms.Position = 0;
                byte[] buffer = new byte[ms.Length];
                ms.Read(buffer, 0, Convert.ToInt32(ms.Length));
                ms.Flush();
                return buffer;
            }
            finally
            {
                ms.Close();
            }
        }

        /// <summary>
        /// byte[] 转 image 对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image BytesToImage(this byte[] buffer)
        {
            // Null input and arrays of three bytes or fewer return null before any decoding is
            // tried.
            if ((buffer == null) || (buffer.Length <= 3))
            {
                return null;
            }

            MemoryStream ms = new MemoryStream(buffer, true);

            try
            {
                // The stream wraps this same array, so Write copies the bytes onto themselves; the
                // content is unchanged.
                ms.Write(buffer, 0, buffer.Length);

                Bitmap resultBitmap = new Bitmap(ms);
                int w = resultBitmap.Width;
                int h = resultBitmap.Height;

                // The decoded image is redrawn into a new bitmap so the result no longer depends
                // on the stream that is closed in finally, which a Bitmap built from a stream
                // needs kept open. The copy is 16-bit RGB555: five bits per channel and no alpha,
                // so colors lose precision and transparency.
                Bitmap bmp = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format16bppRgb555);

                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(resultBitmap, 0, 0);
                g.Dispose();
                resultBitmap.Dispose();

                return bmp;
            }
            finally
            {
                ms.Close();
            }
        }

        /// <summary>
        /// //年月日
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToDateFormat(this DateTime dt)
        {
            // Month is "MM" and day "dd", padded to two digits.
            return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 日期时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToDateTimeFormat(this DateTime dt)
        {
            // "HH" is the 24-hour clock, so afternoon times show 13 to 23.
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 当天开始毫秒时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetStartTime(this DateTime dt)
        {
            // The result keeps only the date part and has DateTimeKind.Unspecified, whatever the
            // kind of dt.
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        }

        /// <summary>
        /// 当前结束毫秒时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetEndTime(this DateTime dt)
        {
            // Milliseconds are zero, so a time within the last second of the day, such as
            // 23:59:59.500, falls after this end time.
            return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
        }

        /// <param name="format">"整年"YYYY，"年月"YYYYMM，"年月日" YYYYMMdd</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this string str, string format = null)
        {
            DateTime dtValue;
            bool isSuccess;
            // Without a format, any text that DateTime.TryParse understands in the current culture
            // is accepted.
            if (string.IsNullOrWhiteSpace(format))
            {
                dtValue = DateTime.MinValue;

                isSuccess = DateTime.TryParse(str, out dtValue);
            }
            else
            {
                CultureInfo cultureInfo = new CultureInfo("zh-cn");
                dtValue = DateTime.MinValue;


                // With a format the text must match it exactly, using zh-cn culture; on failure
                // TryParseExact leaves dtValue at its default, which equals DateTime.MinValue, and
                // that is returned.
                isSuccess = DateTime.TryParseExact(str, format, cultureInfo, DateTimeStyles.None, out dtValue);
            }


            return dtValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIPValidate(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            // Empty parts are kept, so "1..2.3.4" has five parts and fails the count check.
            string[] strValues = str.Split(new string[] { "." }, StringSplitOptions.None);
            if (strValues.Length != 4)
            {
                return false;
            }

            // ToInt returns 0 for text that is not a number, so a non-numeric first octet fails
            // here; the later octets read such text as -1 and fail below.
            if (strValues[0].ToInt() <= 0)
            {
                return false;
            }

            // The first part must be 1 to 255 and each later part 0 to 255; int parsing allows
            // surrounding whitespace and a leading sign, so parts such as " 7" or "+7" still pass.
            if (strValues[0].ToInt() <= 255)
            {
                if (strValues[1].ToInt(-1) < 0)
                {
                    return false;
                }
                else
                {
                    if (strValues[1].ToInt() <= 255)
                    {
                        if (strValues[2].ToInt(-1) < 0)
                        {
                            return false;
                        }
                        else
                        {
                            if (strValues[2].ToInt() <= 255)
                            {
                                if (strValues[3].ToInt(-1) < 0)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (strValues[3].ToInt() <= 255)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ToDataTable(this DataRow[] rows)
        {
            // Null and empty arrays both give null rather than an empty table, so callers must
            // check for null.
            if (rows == null)
            {
                return null;
            }

            if (rows.Length == 0)
            {
                return null;
            }

            // Clone copies the schema of the first row's table, with column types and constraints,
            // but no rows; ImportRow then copies each row's values and row state into it.
            DataTable tmp = rows[0].Table.Clone();

            foreach (var item in rows)
            {
                tmp.ImportRow(item);
            }

            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetDateSpanMillSec(this DateTime _dateTime)
        {
            //当地时区
            TimeZone localZone = TimeZone.CurrentTimeZone;
            //时间戳开始时间
            DateTime dt = localZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The epoch is turned into local time by the current zone, so subtracting it from a
            // local time gives Unix milliseconds; in a zone eight hours ahead of UTC the epoch is
            // 08:00 local, and 09:00 local on that day gives 3,600,000.
            return (long)((_dateTime - dt).TotalMilliseconds); //相差毫秒数  
        }

        /// <param name="_Milliseconds">毫秒值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetDateTimeFromMill(this long _Milliseconds)
        {
            //当地时区
            TimeZone localZone = TimeZone.CurrentTimeZone;
            //时间戳开始时间
            DateTime dt = localZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The inverse of GetDateSpanMillSec: milliseconds are added to the epoch in local
            // time, so the result is a local time.
            return dt.AddMilliseconds(_Milliseconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon BitMapToIcon(this Bitmap _map)
        {
            if (_map == null)
            {
                return null;
            }

            // GetHicon creates a native icon handle; Icon.FromHandle does not take ownership of
            // it, so disposing the returned Icon does not release that handle.
            IntPtr _icon = _map.GetHicon();
            return Icon.FromHandle(_icon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string KeyToString(this Keys _key)
        {
            // The conversion is left entirely to KeysHelp.KeyToString.
            return KeysHelp.KeyToString(_key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearConcurrentQueue<T>(this ConcurrentQueue<T> list)
        {
            // Items are dequeued until the queue is seen empty; items that other threads add
            // meanwhile are removed too, and the loop can keep running while producers keep
            // adding.
            while (!list.IsEmpty)
            {
                T obj;
                list.TryDequeue(out obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetConcurrentIndex<T>(this ConcurrentQueue<T> list, int index)
        {
            // Index 0 is the head, the next item to dequeue. An index at or beyond Count gives
            // default(T); a negative index never matches in the loop and also gives default(T).
            if (index >= list.Count)
            {
                return default(T);
            }
            else
            {
                int n = 0;
                // The queue's enumerator walks a snapshot of its contents, so items added or
                // removed by other threads during the loop do not shift the positions counted
                // here.
                foreach (var item in list)
                {
                    if (n == index)
                    {
                        return item;
                    }

                    n++;
                }

                return default(T);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TryDequeueNew<T>(this ConcurrentQueue<T> list, out T _item)
        {
            // This removes whatever is at the head of the queue into _item and spins, sleeping
            // 1 ms per try, until an item is available.
            while (true)
            {
                var success = list.TryDequeue(out _item);
                if (success)
                {
                    break;
                }
                else
                {
                    // On a queue that never receives an item this never returns, and it blocks the
                    // calling thread.
                    System.Threading.Thread.Sleep(1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TryDequeueNew<T>(this ConcurrentQueue<T> list, int _index)
        {
            // The queue is turned round once: every item but the one at _index goes back in, so
            // the others keep their order. An index out of range removes nothing.
            var count = list.Count;
            for (int i = 0; i < count; i++)
            {
                T item;
                // Example: with a queue of a, b, c and _index 1, a goes back in, b is dropped, c
                // goes back in, leaving a, c. The removed item is not returned, and other threads
                // may see items move while this runs.
                if (list.TryDequeue(out item) && i != _index)
                {
                    list.Enqueue(item);
                }
            }
        }

        /// <param name="isHexNumber">是否十六进制数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte ToByte(this object obj, bool isHexNumber = true)
        {
            if (obj == null)
            {
                return 0;
            }

            string strTxt = obj.ToString();
            if (string.IsNullOrWhiteSpace(strTxt))
            {
                return 0;
            }

            byte result = 0;
            bool success = false;
            if (isHexNumber)
            {
                // AllowHexSpecifier alone accepts only hex digits, with no "0x" prefix or
                // surrounding whitespace: "FF" gives 255, while "100" (256) overflows and, like
                // any failure, gives 0.
                success = byte.TryParse(strTxt, System.Globalization.NumberStyles.AllowHexSpecifier, null, out result);
            }
            else
            {
                // Decimal mode uses the current culture; "256" or "-1" do not fit a byte and give
                // 0.
                success = byte.TryParse(strTxt, out result);
            }

            if (!success)
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// 将字符串 12,34,56 转化成字节集合
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<byte> BytesToString(this string strTxt, bool isHexNumber = true)
        {
            // Spaces and commas both separate entries and empty entries are dropped, so "12,34 56"
            // in hex mode gives 0x12, 0x34, 0x56 (18, 52, 86). An entry that fails to parse
            // becomes 0 rather than being skipped, and a null strTxt throws.
            string[] strArray = strTxt.Trim().Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            List<byte> results = new List<byte>();
            foreach (string item in strArray)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    byte b = item.ToByte(isHexNumber);
                    results.Add(b);
                }
            }

            return results;
        }

        /// <summary>
        /// 将字符串 12,34,56 转化成字节集合
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<byte> StringToBytes(this string strTxt, bool isHexNumber = true)
        {
            // Same splitting and parsing as BytesToString; in hex mode "0A,ff" gives 10 and 255.
            string[] strArray = strTxt.Trim().Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            List<byte> results = new List<byte>();
            foreach (string item in strArray)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    byte b = item.ToByte(isHexNumber);
                    results.Add(b);
                }
            }

            return results;
        }

        /// <summary>
        /// 字节集合转字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ByteToString(this byte[] bsArray)
        {
            string resultTxt = "";
            foreach (byte b in bsArray)
            {
                // Each formatted byte is two characters, so an empty resultTxt marks the first
                // byte: {1, 171} becomes "01 AB". An empty array gives "" and a null array throws.
                if (string.IsNullOrWhiteSpace(resultTxt))
                {
                    resultTxt = b.ToString("X2");
                }
                else
                {
                    resultTxt += " " + b.ToString("X2");
                }
            }

            return resultTxt;
        }

        /// <summary>
        /// 判断字节数组中指定数量的字节，是不是全是某个值   target
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCharAll(this char[] cArray, char target, int firstIndex, int count)
        {
            // A range that runs past the last element returns false.
            if ((firstIndex + count) > cArray.Length)
            {
                return false;
            }

            // A count of zero leaves nothing to check and returns true; a negative firstIndex
            // throws when it is read. Example: for 'a','a','b' with target 'a', (0, 2) gives true
            // and (1, 2) gives false.
            List<char> data = new List<char>();
            for (int i = firstIndex; i < firstIndex + count; i++)
            {
                data.Add(cArray[i]);
            }

            foreach (var item in data)
            {
                if (item != target)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 描述：借助非托管内存，将结构体转换成字节数组
        /// </summary>
        /// <param name="structObj">结构体</param>
        /// <returns>字节数组</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] StructToBytes(this Object structObj)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(structObj);
            //分配结构体大小的内存空间
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                //将结构体拷到分配好的内存空间
                Marshal.StructureToPtr(structObj, buffer, false);

                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);

                return bytes;
            }
            finally
            {
                // Freeing in finally releases the unmanaged buffer even if marshalling or copying
                // throws.
                Marshal.FreeHGlobal(buffer); //释放内存空间
            }
        }

        /// <summary>
        /// 描述：从字节数组中读取一个结构体
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <param name="strcutType">结构体参数</param>
        /// <returns>从内存流中解析出的结构体</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object BytesToStruct(this byte[] bytes, Type strcutType)
        {
            int size = Marshal.SizeOf(strcutType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Exactly SizeOf(strcutType) bytes are read from the start of the array: a shorter
                // array throws, and any extra bytes are ignored.
                Marshal.Copy(bytes, 0, buffer, size);

                // The struct is returned boxed as object, so callers cast it to strcutType.
                return Marshal.PtrToStructure(buffer, strcutType);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ColorToString(this Color? _color)
        {
            if (_color == null)
            {
                return "";
            }

            var nColor = (Color)_color;
            // Only red, green and blue are written, as decimals, so alpha is lost: pure red
            // becomes "255,0,0".
            return nColor.R + "," + nColor.G + "," + nColor.B;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color? ToColor(this String _str)
        {
            if (string.IsNullOrWhiteSpace(_str))
            {
                return null;
            }

            // Space and comma both separate parts, and exactly three non-empty parts are needed,
            // or the result is null.
            string[] ss = _str.Split(new string[] { " ", ",", "," }, StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length != 3)
            {
                return null;
            }

            int[] rgb = new int[3];

            for (int i = 0; i < ss.Length; i++)
            {
                // Each part goes through ToInt and is then cast to byte, which keeps only the low
                // eight bits: "300" becomes 44, "-1" becomes 255, and non-numeric text becomes 0.
                rgb[i] = (byte)ss[i].ToInt();
            }

            // FromArgb with three arguments sets alpha to 255, so this reverses ColorToString for
            // opaque colors.
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

    }
}
