namespace CCWin.Win32.Const
{
    /// <summary>
    /// SetWindowPos 的标志
    /// </summary>
    public static class SWP
    {
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_FRAMECHANGED = 0x0020;
    }
}
