using System.Drawing;
using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TCHITTESTINFO
    {
        public Point Point;
        public int Flags;
    }
}
