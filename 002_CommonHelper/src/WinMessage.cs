namespace GlobalParams
{
    /// <summary>
    /// 窗体消息与 SetWindowLong 索引
    /// </summary>
    public static class WinMessage
    {
        public const int WM_COPYDATA = 0x004A;

        public const int GWL_WNDPROC = -4;
    }
}
