/*
 * Sends raw bytes to a named Windows printer through the spooler API, and lists printers and reads
 * their status through System.Management queries. The printer is chosen by assigning a string to
 * Model, which also sets printerName; Open, Print and GetPrinterOnlineState all work on that name.
 * Print checks the name and the online state before opening a spooler handle, and it opens and
 * closes that handle within the same call, so Close has nothing to release. The static constructor
 * runs the bootstrapper, and each instance constructor readies the native runtime before any field
 * is set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Management;
using System.Text;
using System.Runtime.InteropServices;
using CommonHelper;
using LogFileHelper;

#pragma warning disable CS3003
#pragma warning disable CS3021

namespace RenteRa
{
    public partial class DriverPrinterHelper : IPrinterHelper
    {
        /// <summary>
        /// Name passed to the spooler and matched against query results; it stays empty until Model
        /// is set and is changed only through the Model setter.
        /// </summary>
        private string printerName;
        private object model;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Print(string data, Encoding _Encode)
        {
            // PrinterContent.GetByte turns the text into bytes using the caller's encoding, and
            // the byte overload then sends them, so both overloads share the same checks and
            // logging.
            byte[] data2 = PrinterContent.GetByte(data, _Encode);
            return this.Print(data2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Print(byte[] data)
        {
            string printerName = this.printerName;
            // A blank name fails before any spooler or query call and logs a fatal message; the
            // online check below is skipped in that case.
            if (string.IsNullOrWhiteSpace(printerName))
            {
                LoggerManagerHelp.AddFatal(ResourceLookup.ResourceLookup.GetString(0));
                return false;
            }
            // The online state is checked before a job is created, so a printer reported as
            // offline fails without touching the spooler.
            if (!this.GetPrinterOnlineState(printerName))
            {
                LoggerManagerHelp.AddFatal(ResourceLookup.ResourceLookup.GetString(28));
                return false;
            }
            int lpdwWritten = 0;
            IntPtr pHandle = new IntPtr(0);
            PrinterHookWinAPI.DOCINFOA pDocInfo = new PrinterHookWinAPI.DOCINFOA();
            // flag becomes true only when WritePrinter itself succeeds; a failure at any earlier
            // step leaves it false.
            bool flag = false;
            pDocInfo.pDocName = ResourceLookup.ResourceLookup.GetString(50);
            pDocInfo.pDataType = ResourceLookup.ResourceLookup.GetString(100);
            // Each nested step is undone only if it began: EndPagePrinter only after
            // StartPagePrinter succeeded, EndDocPrinter only after StartDocPrinter succeeded, and
            // ClosePrinter only after OpenPrinter succeeded.
            if (PrinterHookWinAPI.OpenPrinter(printerName.Normalize(), out pHandle, IntPtr.Zero))
            {
                if (PrinterHookWinAPI.StartDocPrinter(pHandle, 1, pDocInfo))
                {
                    if (PrinterHookWinAPI.StartPagePrinter(pHandle))
                    {
                        flag = PrinterHookWinAPI.WritePrinter(pHandle, data, data.Length, out lpdwWritten);
                        PrinterHookWinAPI.EndPagePrinter(pHandle);
                    }
                    PrinterHookWinAPI.EndDocPrinter(pHandle);
                }
                PrinterHookWinAPI.ClosePrinter(pHandle);
            }
            if (!flag)
            {
                int lastWin32Error = Marshal.GetLastWin32Error();
            }
            return flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPrinterOnlineState(string printerName)
        {
            // The flag starts as true, so a printer that is not found, or whose status text is
            // empty, counts as online; only a matching status string or an exception gives false.
            bool flag = true;
            try
            {
                string text = string.Empty;
                ManagementScope managementScope = new ManagementScope(ResourceLookup.ResourceLookup.GetString(110));
                managementScope.Connect();
                using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceLookup.ResourceLookup.GetString(136)))
                {
                    using (ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get())
                    {
                        using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectCollection.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                ManagementObject managementObject = (ManagementObject)enumerator.Current;
                                // Both names go through ToUpper and Trim, so " office " matches
                                // "OFFICE"; the first match ends the scan.
                                if (printerName.ToUpper().Trim() == managementObject[ResourceLookup.ResourceLookup.GetString(194)].ToStringNew().ToUpper().Trim())
                                {
                                    text = managementObject[ResourceLookup.ResourceLookup.GetString(206)].ToString().ToLower();
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(text))
                {
                    // The lowercased status is compared against a single resource string, and
                    // equality means offline.
                    flag = !text.Equals(ResourceLookup.ResourceLookup.GetString(232));
                }
            }
            catch (Exception ex)
            {
                // Any failure, in connecting or in the query, is logged at info level and treated
                // as offline.
                LoggerManagerHelp.AddInfo(ResourceLookup.ResourceLookup.GetString(28), ex);
                flag = false;
            }
            return flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetPrinterList()
        {
            List<string> list = new List<string>();
            // Uses the same query and name property as GetPrinterOnlineState, so the names listed
            // here are ones that method can match; unlike that method, exceptions here reach the
            // caller.
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceLookup.ResourceLookup.GetString(136));
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectSearcher.Get().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ManagementObject managementObject = (ManagementObject)enumerator.Current;
                    // Entries whose name property is null are skipped rather than added.
                    if (managementObject != null && managementObject[ResourceLookup.ResourceLookup.GetString(194)] != null)
                    {
                        list.Add(managementObject[ResourceLookup.ResourceLookup.GetString(194)].ToString());
                    }
                }
            }
            managementObjectSearcher.Dispose();
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open()
        {
            if (string.IsNullOrWhiteSpace(this.printerName))
            {
                return false;
            }
            return this.GetPrinterOnlineState(this.printerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Close()
        {
            // Returns true without any action, because Print releases its own spooler handle
            // before it returns.
            return true;
        }

        public object Model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.model;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only string values are accepted; null and other types fail the is check and
                // throw, which leaves the previous name in place.
                if (value is string)
                {
                    this.model = value;
                    this.printerName = (string)value;
                    return;
                }
                throw new Exception(ResourceLookup.ResourceLookup.GetString(244));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DriverPrinterHelper()
        {
            // The native runtime is readied first, and InitializeInstance runs only after both
            // fields hold empty strings.
            InitializeRuntime();
            this.printerName = "";
            this.model = "";
            InitializeInstance(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DriverPrinterHelper()
        {
            InitializeStatics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            NativeInteropNamespace.Instance.EnsureRuntimeReady();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStatics()
        {
            BootstrapHelpers.Bootstrapper.Run();
        }
    }


}
