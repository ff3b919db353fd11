namespace CCWin.Win32.Const
{
    /// <summary>
    /// 窗口消息
    /// </summary>
    public static class WM
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
    }
}
