using System;
using System.Windows.Forms;
using M_Model;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 热键被按下时的事件数据
    /// </summary>
    public class HotKeyEventArgs : EventArgs
    {
        private KeyModifiers _KeyModifier;
        private Keys _Key;

        /// <summary>
        /// Both values are fixed here and exposed read-only, so handlers cannot change what other
        /// handlers see.
        /// </summary>
        public HotKeyEventArgs(KeyModifiers keyModifier, Keys key)
        {
            this._KeyModifier = keyModifier;
            this._Key = key;
        }

        /// <summary>
        /// 辅助按键
        /// </summary>
        public KeyModifiers KeyModifier
        {
            get { return this._KeyModifier; }
        }

        /// <summary>
        /// 按键
        /// </summary>
        public Keys Key
        {
            get { return this._Key; }
        }
    }
}
