/*
 * Registers a system-wide hotkey with RegisterHotKey against a hidden NativeWindow and raises
 * HotKeyTrigger when that window receives WM_HOTKEY carrying this component's Id. Setting Key,
 * KeyModifier or Enabled all go through HotKeyChanged. While enabled, HotKeyChanged creates the
 * window if needed, pins the component with a GCHandle and registers the current combination
 * again. Disabling or disposing unregisters the hotkey, destroys the window handle and frees the
 * GCHandle. Nothing is registered in design mode.
 */
using CCWin.Win32;
using M_Model;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 全局快捷键
    /// </summary>
    [System.ComponentModel.DefaultEvent("HotKeyTrigger"), DefaultProperty("Key")]
    public class SkinHotKey : Component
    {
        private int _Id;
        private KeyModifiers _KeyModifier;
        private Keys _Key;
        private bool _IsRegistered;
        private bool _Enabled;
        private IntPtr _Handle;
        private object _Tag;
        /// <summary>
        /// Created on the first enable and kept for the component's lifetime; its handle is
        /// destroyed and recreated across disable/enable cycles.
        /// </summary>
        private HotKeyWindow parentWindow;
        /// <summary>
        /// Allocated state doubles as the flag for whether the window handle has been created in
        /// the current enabled period.
        /// </summary>
        private GCHandle gcHotKeys;
        /// <summary>
        /// 热键被按下时发生
        /// </summary>
        [Category("Skin"), Description("热键被按下时发生")]
        public event EventHandler<HotKeyEventArgs> HotKeyTrigger;
        /// <summary>
        /// 唯一标示
        /// </summary>
        [Browsable(false), Category("Skin")]
        public int Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// 辅助按键，多辅助键写法  Alt, Ctrl
        /// </summary>
        [Category("Skin")]
        [Description("辅助按键，多辅助键写法  Alt, Ctrl")]
        public KeyModifiers KeyModifier
        {
            get
            {
                return this._KeyModifier;
            }
            set
            {
                this._KeyModifier = value;
                HotKeyChanged();
            }
        }

        /// <summary>
        /// 按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置
        /// </summary>
        [Category("Skin")]
        [Description("按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置")]
        public Keys Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                this._Key = value;
                HotKeyChanged();
            }
        }

        /// <summary>
        /// 是否已经被注册过
        /// </summary>
        [Category("Skin"), Browsable(false)]
        public bool IsRegistered
        {
            get
            {
                return this._IsRegistered;
            }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        [Category("Skin"), Description("是否启用")]
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                if (this._Enabled != value)
                {
                    this._Enabled = value;
                    this.HotKeyChanged();
                }
            }
        }

        /// <summary>
        /// 句柄
        /// </summary>
        [Browsable(false)]
        public IntPtr Handle
        {
            get
            {
                return this._Handle;
            }
        }

        /// <summary>
        /// 附加属性
        /// </summary>
        [Category("Skin")]
        public object Tag
        {
            get { return this._Tag; }
            set { this._Tag = value; }
        }

        public SkinHotKey()
        {
            //创建ID，注册热键时候要用
            Random random = new Random();
            // Random.Next excludes its upper bound, so Id falls in 1..999 and is never 0; the same
            // value is passed as the hotkey id to RegisterHotKey and UnregisterHotKey.
            this._Id = random.Next(1, 1000);
        }
        /// <summary>
        /// 注册热键
        /// </summary>
        private void RegisgerHotKey()
        {
            // IsRegistered becomes true only when the API call succeeds; if the combination cannot
            // be registered the flag stays false and no error is raised.
            if (NativeMethods.RegisterHotKey(this._Handle, _Id, _KeyModifier, _Key))
            {
                this._IsRegistered = true;
            }
        }
        /// <summary>
        /// 撤销注册热键
        /// </summary>
        private void UnRegisgerHotKey()
        {
            if (NativeMethods.UnregisterHotKey(this._Handle, _Id))
            {
                // The flag is cleared only on success, so a failed unregister leaves IsRegistered
                // true.
                this._IsRegistered = false;
            }
        }

        private void HotKeyChanged()
        {
            // With no key set nothing is registered: clearing Key while enabled releases the
            // earlier registration, and disabling still frees the window below.
            if (_Key == Keys.None && _Enabled)
            {
                if (_IsRegistered) UnRegisgerHotKey();
                return;
            }
            // Stops the designer from registering a real global hotkey when properties are edited
            // at design time.
            if (DesignMode) return;
            if (_Enabled)
            {
                if (parentWindow == null)
                {
                    parentWindow = new HotKeyWindow(this);
                }
                //如果已经注册过，先撤销它
                if (_IsRegistered)
                {
                    // Unregistering first lets a changed Key or KeyModifier replace the old
                    // combination under the same Id instead of failing.
                    UnRegisgerHotKey();
                }
                // The handle is created only when the GCHandle is not yet held, so repeated
                // property changes while enabled reuse the same window and _Handle.
                if (!gcHotKeys.IsAllocated)
                {
                    this.gcHotKeys = GCHandle.Alloc(this);
                    parentWindow.TryCreateHandle();
                    _Handle = parentWindow.Handle;
                }
                RegisgerHotKey();
            }
            else
            {
                // Runs even when nothing was registered; the window and GCHandle are released only
                // if they were set up by an enable.
                UnRegisgerHotKey();
                if (gcHotKeys.IsAllocated)
                {
                    if (parentWindow != null)
                    {
                        parentWindow.DestroyHandle();
                    }
                    gcHotKeys.Free();
                }
            }
        }

        /// <summary>
        /// 释放非托管资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Unregistering comes before the window is destroyed because the registration is tied
            // to that window handle.
            UnRegisgerHotKey();
            if (disposing)
            {
                if (parentWindow != null)
                {
                    if (parentWindow.Handle != IntPtr.Zero)
                    {
                        parentWindow.DestroyHandle();
                    }
                }
            }
            if (this.gcHotKeys.IsAllocated)
            {
                this.gcHotKeys.Free();
            }
            // Enabled is cleared directly rather than through the property so that HotKeyChanged
            // does not run during disposal.
            this._Enabled = false;
            parentWindow = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// 按键按下时跳转
        /// </summary>
        /// <param name="e"></param>
        protected void OnTriggerHotKey(HotKeyEventArgs e)
        {
            // With no subscribers the hotkey press is ignored.
            if (this.HotKeyTrigger != null)
            {
                this.HotKeyTrigger(this, e);
            }
        }

        #region 内部类
        private class HotKeyWindow : NativeWindow
        {
            /// <summary>
            /// 所有者
            /// </summary>
            private SkinHotKey hotKeyParent;
            /// <summary>
            /// -3 is the Win32 HWND_MESSAGE value; using it as the parent makes the window
            /// message-only, with no visible surface.
            /// </summary>
            private static HandleRef HWND_MESSAGE = new HandleRef(null, new IntPtr(-3));

            public HotKeyWindow(SkinHotKey hotKey)
            {
                this.hotKeyParent = hotKey;
            }

            /// <summary>
            /// 创建仅用于接收消息的窗口句柄
            /// </summary>
            /// <returns></returns>
            public bool TryCreateHandle()
            {
                // Calling this when a handle already exists does nothing and just reports success.
                if (this.Handle == IntPtr.Zero)
                {
                    CreateParams createParams = new CreateParams();
                    createParams.Caption = base.GetType().Name;
                    createParams.Style = 0;
                    createParams.ExStyle = 0;
                    // On platforms other than Win32NT the parent is left unset, so the window is
                    // created as an ordinary top-level window with style 0, which is not shown.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        createParams.Parent = HWND_MESSAGE.Handle;
                    }
                    createParams.ClassStyle = 0;
                    base.CreateHandle(createParams);
                }
                // The result tells whether a handle exists; HotKeyChanged ignores it and reads
                // Handle directly.
                return this.Handle != IntPtr.Zero;
            }

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                IntPtr id;//快捷键id
                switch (m.Msg)
                {
                    case 0x0312: //WM_HOTKEY
                        {
                            // Never true for an Id from the constructor, whose range is 1..999.
                            if (hotKeyParent.Id == 0) break;
                            id = m.WParam;
                            // Compares as strings, so a wParam of 42 matches only when Id is 42;
                            // presses of other hotkeys on this window are ignored.
                            if (!(id.ToString()).Equals((hotKeyParent.Id).ToString()))
                                break;
                            // The event args are built from the current property values, not from
                            // the message's lParam.
                            OnKeyDown(new HotKeyEventArgs(hotKeyParent.KeyModifier, hotKeyParent.Key));
                        }
                        break;
                }
                // Every message, WM_HOTKEY included, is still passed on to NativeWindow's default
                // handling.
                base.WndProc(ref m);
            }
            /// <summary>
            /// 如果当前快捷键被按下，则执行动作
            /// </summary>
            /// <param name="e"></param>
            private void OnKeyDown(HotKeyEventArgs e)
            {
                // Calling the protected OnTriggerHotKey works because this nested class is inside
                // SkinHotKey and so has access to its members.
                hotKeyParent.OnTriggerHotKey(e);
            }
        }
        #endregion
    }
}
