using System;
using System.Runtime.InteropServices;

namespace RenteRa
{
    /// <summary>
    /// 并口 kernel32 函数
    /// </summary>
    public static class LPTWinAPI
    {
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        public static extern bool CloseHandle(int hObject);

        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        public static extern int CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", EntryPoint = "WriteFile")]
        public static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);
    }
}
