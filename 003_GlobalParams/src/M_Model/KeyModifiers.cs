using System;

namespace M_Model
{
    /// <summary>
    /// 辅助键（RegisterHotKey 的 MOD_* 值），多辅助键写法 Alt, Ctrl
    /// </summary>
    [Flags]
    public enum KeyModifiers : int
    {
        None = 0,
        Alt = 1,
        Ctrl = 2,
        Shift = 4
    }
}
