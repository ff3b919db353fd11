/*
 * Sends raw bytes to a parallel-port device by opening its Win32 device path, writing the whole
 * buffer and closing the handle within each Print call. The port name comes from setting Model to
 * a string, which has to happen before printing. Text is first turned into bytes with the given
 * encoding. Open and Close do no work.
 */
using CommonHelper;
using System;
using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    public class LPTPrinterHelper : IPrinterHelper
    {
        string printerName = "";
        object model;

        public LPTPrinterHelper()
        {
        }

        public bool Print(string data, Encoding _Encode)
        {
            byte[] dataByte = PrinterContent.GetByte(data, _Encode);
            return this.Print(dataByte);
        }

        public bool Print(byte[] data)
        {
            int fileHandle = LPTPrinter.Const_InvalidHandle;
            // With printerName "LPT1" the path becomes \\.\LPT1. If Model was never set, the name
            // stays empty.
            String pos = "\\\\.\\" + printerName;
            fileHandle = LPTWinAPI.CreateFile(pos, 0x40000000u, 0u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
            uint dwWritten = 0;

            // When the device cannot be opened, nothing is written and Print returns false.
            if (fileHandle == LPTPrinter.Const_InvalidHandle)
            {
                return false;
            }
            LPTWinAPI.WriteFile(fileHandle, data, data.Length, ref dwWritten, IntPtr.Zero);
            LPTWinAPI.CloseHandle(fileHandle);
            // Success means every byte was written, so a partial write returns false.
            if (data.Length == dwWritten)
                return true;

            return false;
        }

        /// <summary>
        /// 获取打印机列表
        /// </summary>
        public List<String> GetPrinterList()
        {
            // A fixed list of port names, not queried from the system.
            return new List<string>() {
                "LPT1",
                "LPT2",
                "LPT3"
            };
        }

        public bool Open()
        {
            return true;
        }

        public bool Close()
        {
            return true;
        }

        public Object Model
        {
            get
            {
                return this.model;
            }
            set
            {
                // A non-string value throws and leaves the previous model and printerName
                // unchanged.
                if (!(value is string))
                {
                    throw new Exception("打印机类型不一致！");
                }
                this.model = value;
                this.printerName = (String)value;
            }
        }
    }
}
