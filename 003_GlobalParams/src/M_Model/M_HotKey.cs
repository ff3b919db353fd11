using System.Windows.Forms;

namespace M_Model
{
    /// <summary>
    /// 热键：一个按键加一个辅助键
    /// </summary>
    public class M_HotKey
    {
        /// <summary>
        /// 按键
        /// </summary>
        public Keys Key { get; set; }

        /// <summary>
        /// 辅助键（Alt/Ctrl/Shift）
        /// </summary>
        public KeyModifiers KeyModifier { get; set; }

        /// <summary>
        /// 辅助键的实际按键值，如 ControlKey
        /// </summary>
        public Keys RealKeyModifier { get; set; }

        /// <summary>
        /// 热键绑定的命令
        /// </summary>
        public EnumCommand EnumCommand { get; set; }

        /// <summary>
        /// 辅助键
        /// </summary>
        public KeyModifiers AltKey { get { return KeyModifier; } }
    }

    /// <summary>
    /// 热键映射：按下 yuan 时发送 to1、to2
    /// </summary>
    public class M_HotKey_Map
    {
        public M_HotKey yuan { get; set; }
        public M_HotKey to1 { get; set; }
        public M_HotKey to2 { get; set; }
    }
}
