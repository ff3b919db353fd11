using System.Windows.Forms;

namespace CommonHelper
{
    /// <summary>
    /// 按键显示文本
    /// </summary>
    public static class KeysHelp
    {
        /// <summary>
        /// 按键的显示文本：数字键、小键盘、辅助键与常用符号键给出键帽上的字，其余用按键名
        /// </summary>
        public static string KeyToString(Keys _key)
        {
            if (_key >= Keys.D0 && _key <= Keys.D9)
            {
                return ((char)('0' + (_key - Keys.D0))).ToString();
            }
            if (_key >= Keys.NumPad0 && _key <= Keys.NumPad9)
            {
                return "Num " + (_key - Keys.NumPad0);
            }
            switch (_key)
            {
                case Keys.Control:
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    return "Ctrl";
                case Keys.Alt:
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                    return "Alt";
                case Keys.Shift:
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                    return "Shift";
                case Keys.Return: return "Enter";
                case Keys.Escape: return "Esc";
                case Keys.Back: return "Backspace";
                case Keys.Next: return "PageDown";
                case Keys.Prior: return "PageUp";
                case Keys.Capital: return "CapsLock";
                case Keys.Multiply: return "Num *";
                case Keys.Add: return "Num +";
                case Keys.Subtract: return "Num -";
                case Keys.Divide: return "Num /";
                case Keys.Decimal: return "Num .";
                case Keys.OemMinus: return "-";
                case Keys.Oemplus: return "=";
                case Keys.Oemcomma: return ",";
                case Keys.OemPeriod: return ".";
                case Keys.OemQuestion: return "/";
                case Keys.OemSemicolon: return ";";
                case Keys.OemQuotes: return "'";
                case Keys.OemOpenBrackets: return "[";
                case Keys.OemCloseBrackets: return "]";
                case Keys.OemPipe: return "\\";
                case Keys.Oemtilde: return "`";
                default:
                    return _key.ToString();
            }
        }
    }
}
