using System;

namespace CCWin.Win32
{
    /// <summary>
    /// 消息处理的返回值
    /// </summary>
    public static class Result
    {
        public static readonly IntPtr TRUE = new IntPtr(1);
        public static readonly IntPtr FALSE = IntPtr.Zero;
    }
}
