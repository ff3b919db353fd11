namespace CCWin.Win32.Const
{
    /// <summary>
    /// BitBlt 的光栅操作
    /// </summary>
    public enum TernaryRasterOperations : uint
    {
        SRCCOPY = 0x00CC0020
    }
}
