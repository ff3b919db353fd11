using System;

namespace CCWin.Win32.Const
{
    /// <summary>
    /// RedrawWindow 的标志
    /// </summary>
    [Flags]
    public enum RedrawWindowFlags : uint
    {
        RDW_INTERNALPAINT = 0x0002,
        RDW_NOCHILDREN = 0x0040,
        RDW_UPDATENOW = 0x0100,
        RDW_FRAME = 0x0400
    }
}
