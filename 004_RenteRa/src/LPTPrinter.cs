/*
 * Writes raw bytes to a port by name through Win32 CreateFile and WriteFile. Open and Close keep
 * isOpen in step with an int handle. SendCommand and getStatus each open the port, act, and then
 * close it, so no handle stays open between these calls.
 */
using System;
using System.Runtime.CompilerServices;
using LogFileHelper;

namespace RenteRa
{
    public partial class LPTPrinter
    {
        /// <summary>
        /// Matches the Win32 INVALID_HANDLE_VALUE that CreateFile returns on failure; handle holds
        /// this value whenever the port is closed.
        /// </summary>
        public const int Const_InvalidHandle = -1;
        private int handle;
        private bool isOpen;
        private string portName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LPTPrinter(string name)
        {
            EnsureRuntimeReady();
            this.handle = Const_InvalidHandle;
            this.portName = "";
            InitializeInstance(this);
            // portName is set after InitializeInstance, so the caller's name replaces the empty
            // default.
            this.portName = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Close()
        {
            if (this.isOpen)
            {
                // isOpen is cleared before CloseHandle runs, and Close returns true whether or not
                // a handle was open.
                this.isOpen = false;
                LPTWinAPI.CloseHandle(this.handle);
                this.handle = Const_InvalidHandle;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getStatus()
        {
            // Probes the port by opening it and closing it right away, so true means CreateFile
            // succeeded.
            if (!this.Open())
            {
                return false;
            }
            this.Close();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open()
        {
            if (!this.isOpen)
            {
                // 0x40000000 requests write access, share mode 0 opens the port exclusively, and 3
                // is OPEN_EXISTING, so a missing port fails instead of being created.
                this.handle = LPTWinAPI.CreateFile(this.portName, 0x40000000, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
                this.isOpen = this.handle != Const_InvalidHandle;
            }
            return this.isOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SendCommand(byte[] cmd)
        {
            // The result of Open is ignored here; the handle check below decides, and a port that
            // is already open is reused.
            this.Open();
            if (this.handle == Const_InvalidHandle)
            {
                return false;
            }
            // Null or empty data returns false without writing, and the port opened above is
            // closed again.
            if (cmd == null || cmd.Length == 0)
            {
                this.Close();
                return false;
            }
            uint num = 0;
            bool flag = LPTWinAPI.WriteFile(this.handle, cmd, cmd.Length, ref num, IntPtr.Zero);
            // The port is closed after every write, so each call reopens it.
            this.Close();
            return flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static LPTPrinter()
        {
            InitializeStatics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureRuntimeReady()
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
