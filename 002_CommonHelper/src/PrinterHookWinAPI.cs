/*
 * Sends raw bytes straight to a Windows print queue through the winspool spooler API. RawPrint
 * first expands any \xHH escapes through Unescape. It then opens the printer, starts a RAW
 * document and a page, writes the data, and ends and closes each step in reverse order. The list
 * overload of RawPrint takes a slice of the list and forwards it to the array overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonHelper {
    public class PrinterHookWinAPI {

        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential)]
        public class DOCINFOA {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        /// <summary>
        /// With no CharSet given, these imports use ANSI string marshalling, which matches the ANSI
        /// strings in DOCINFOA.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter")]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter")]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "FindFirstPrinterChangeNotification", SetLastError = true)]
        public static extern IntPtr FindFirstPrinterChangeNotification(IntPtr hPrinter, int fdwFlags, int fdwOptions, IntPtr pPrinterNotifyOptions);

        [DllImport("winspool.drv", EntryPoint = "FindNextPrinterChangeNotification", SetLastError = true)]
        public static extern IntPtr FindNextPrinterChangeNotification(IntPtr hChange, ref int pdwChange, IntPtr pPrinterNotifyOptions, IntPtr pPrinterNotifyInfo);

        [DllImport("winspool.drv", EntryPoint = "OpenPrinter")]
        public static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinter")]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter")]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "WritePrinter")]
        public static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        // When the function is given a printer name and an array
        // of bytes, the function sends those bytes to the print queue.
        // Returns true on success, false on failure.

        public static int dwChange = 256;
        /// <summary>
        /// Prints count bytes starting at offset. A null or empty printer name returns false before
        /// the list is touched; otherwise GetRange throws if offset and count fall outside the
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RawPrint(string printer, List<byte> buf, int offset, int count) {
            if (!string.IsNullOrEmpty(printer)) {
                var leftBuf = buf.GetRange(offset, count);
                var bufArrary = leftBuf.ToArray();
                return RawPrint(printer, bufArrary);
            } else {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RawPrint(string printer, byte[] buf) {
            if (string.IsNullOrEmpty(printer))
                return false;

            // Escapes are decoded on a copy, so the caller's array is left as it was passed.
            byte[] data = Unescape(buf);
            int dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            bool success = false;

            try {
                di.pDocName = ("RAW");
                di.pDataType = ("RAW");

                // Each step runs only if the one before it succeeded, and each opened step is
                // ended in reverse order. A failure before WritePrinter leaves success false.
                if (OpenPrinter(printer.Normalize(), out hPrinter, IntPtr.Zero))
                {
                    if (StartDocPrinter(hPrinter, 1, di))
                    {
                        if (StartPagePrinter(hPrinter))
                        {
                            // success reflects only WritePrinter's result; the results of the End
                            // and Close calls are ignored.
                            success = WritePrinter(hPrinter, data, data.Length, out dwWritten);

                            EndPagePrinter(hPrinter);
                        }
                        EndDocPrinter(hPrinter);
                    }
                    ClosePrinter(hPrinter);
                }
            } catch (System.Exception exc) {
                
                // Exceptions reach the caller unchanged.
                throw;
            }

            return success;
        }

        /// <summary>
        /// Rewrites the list in place, turning each \xHH or \XHH sequence into the single byte it
        /// names, and returns that same list. Example: 41 5C 78 34 31 42 ("A\x41B") becomes 41 41
        /// 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<byte> Unescape(List<byte> dat) {
            byte[] hex = Encoding.ASCII.GetBytes("0123456789aAbBcCdDeEfF");
            byte num = 0;
            int i;

            // The bound is read again on each pass because the list shrinks. It keeps i+3 inside
            // the list, so a full four-byte escape fits.
            for (i = 0; i < dat.Count - 3; i++) {
                if (dat[i] == 0x5C && (dat[i + 1] == 0x78 || dat[i + 1] == 0x58)) { // 5C=\, 78=x, 58=X
                    if (Array.IndexOf(hex, dat[i + 2]) >= 0 && Array.IndexOf(hex, dat[i + 3]) >= 0) {
                        string str = Encoding.ASCII.GetString(dat.ToArray(), i + 2, 2);
                        if (Byte.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out num)) {
                            // Removing three bytes moves the second hex digit to index i, and that
                            // byte is then overwritten with the decoded value. Because i then
                            // advances, a decoded byte is never read as the start of another
                            // escape.
                            dat.RemoveRange(i, 3);
                            dat[i] = num;
                        }
                    }
                }
            }

            return dat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Unescape(byte[] dat) {
            // Copying into a new list keeps the in-place edits of the list overload off the
            // caller's array.
            List<byte> lis = new List<byte>();
            lis.AddRange(dat);
            return Unescape(lis).ToArray();
        }
    }
}
