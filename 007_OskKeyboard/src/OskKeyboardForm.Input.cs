using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OskHook;

namespace OskKeyboard
{
    /// <summary>
    /// The on-screen keyboard: a click on a key sends it down and up with SendInput; Shift, Ctrl
    /// and Alt latch until the next key; the global hook shows the keys pressed anywhere.
    /// </summary>
    public partial class OskKeyboardForm
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public IntPtr dwExtraInfo;
            // INPUT's union is as large as its MOUSEINPUT member: these two fill the difference.
            public uint padding1, padding2;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct INPUT
        {
            public uint type;
            public KEYBDINPUT ki;
        }

        private const uint INPUT_KEYBOARD = 1;
        private const uint KEYEVENTF_KEYUP = 2;
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(int hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(int hWnd, int nIndex, int dwNewLong);

        /// <summary>Milliseconds a sent key is held down.</summary>
        private const int KeyDownTime = 20;

        private readonly List<KeyButton> keys = new List<KeyButton>();
        private readonly UserActivityHook hook;
        private Point dragStart;

        public OskKeyboardForm()
        {
            InitializeRuntime();
            InitializeComponent();
            SetTopMost(this, true);
            // Each key's name carries its virtual-key code as the fourth character.
            object controls = GetControlsEnumerator(GetControls(this));
            try
            {
                while (MoveNext(controls))
                {
                    KeyButton key = GetCurrent(controls) as KeyButton;
                    if (key == null)
                        continue;
                    SetKeyCode(key, (short)GetCharAt(GetControlName(key), 3));
                    AddClickHandler(key, new EventHandler(Key_Click));
                    keys.Add(key);
                }
            }
            finally
            {
                if (controls is IDisposable)
                    DisposeObject(controls);
            }
            RefreshCaptions();
            hook = new UserActivityHook();
            hook.KeyDown += Hook_KeyDown;
            hook.KeyUp += Hook_KeyUp;
        }

        /// <summary>Places the keyboard at the bottom of the working area, in the middle.</summary>
        private void OskKeyboardForm_Load(object sender, EventArgs e)
        {
            Rectangle area = GetWorkingArea(this);
            SetFormLocation(this, new Point(area.Left + (area.Width - GetWidth(this)) / 2, area.Bottom - GetHeight(this)));
        }

        /// <summary>Clicks on the keyboard leave the focus where it is, with the window typed in.</summary>
        private void OskKeyboardForm_Shown(object sender, EventArgs e)
        {
            int handle = HandleToInt(GetHandle(this));
            SetWindowLong(handle, GWL_EXSTYLE, GetWindowLong(handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE);
        }

        /// <summary>
        /// A modifier latches or unlatches. Any other key is sent inside the latched modifiers,
        /// which are then released.
        /// </summary>
        private void Key_Click(object sender, EventArgs e)
        {
            KeyButton key = (KeyButton)sender;
            if (key.IsModifier)
            {
                SetKeyPressed(key, !GetKeyPressed(key));
                RefreshCaptions();
                return;
            }
            List<KeyButton> latched = new List<KeyButton>();
            for (int i = 0; i < GetKeyCount(keys); i++)
            {
                if (keys[i].IsModifier && GetKeyPressed(keys[i]))
                    latched.Add(keys[i]);
            }
            foreach (KeyButton modifier in latched)
                SendKey(GetKeyCode(modifier), false);
            SendKey(GetKeyCode(key), false);
            SleepFor(KeyDownTime);
            SendKey(GetKeyCode(key), true);
            for (int i = latched.Count - 1; i >= 0; i--)
            {
                SendKey(GetKeyCode(latched[i]), true);
                SetKeyPressed(latched[i], false);
            }
            RefreshCaptions();
        }

        private void SendKey(short keyCode, bool up)
        {
            INPUT[] input = new INPUT[1];
            input[0].type = INPUT_KEYBOARD;
            input[0].ki.wVk = (ushort)keyCode;
            input[0].ki.dwFlags = up ? KEYEVENTF_KEYUP : 0;
            if (SendInput(1, input, GetMarshalSize(input[0])) != 1)
                LogInfo(ConcatStrings("SendInput failed, error ", GetLastWin32Error().ToString()));
        }

        /// <summary>Letter captions are capitals while Shift is latched or held, small letters otherwise.</summary>
        private void RefreshCaptions()
        {
            bool shift = false;
            for (int i = 0; i < GetKeyCount(keys); i++)
            {
                if (GetKeyCode(keys[i]) == (short)Keys.ShiftKey && GetKeyPressed(keys[i]))
                    shift = true;
            }
            for (int i = 0; i < GetKeyCount(keys); i++)
            {
                string text = keys[i].Text;
                if (GetLength(text) == 1 && !IsDigit(GetCharAt(text, 0)))
                    SetText(keys[i], shift ? text.ToUpper() : ToLower(text));
            }
        }

        private void Hook_KeyDown(object sender, KeyEventArgs e)
        {
            ShowKey(GetKeyValue(e), true);
        }

        private void Hook_KeyUp(object sender, KeyEventArgs e)
        {
            ShowKey(GetKeyValue(e), false);
        }

        /// <summary>Shows a key pressed or released on the physical keyboard (or sent) on its key here.</summary>
        private void ShowKey(int keyValue, bool down)
        {
            // The low-level hook names the left or right modifier; the keys here carry the plain one.
            switch ((Keys)keyValue)
            {
                case Keys.LShiftKey: case Keys.RShiftKey: keyValue = (int)Keys.ShiftKey; break;
                case Keys.LControlKey: case Keys.RControlKey: keyValue = (int)Keys.ControlKey; break;
                case Keys.LMenu: case Keys.RMenu: keyValue = (int)Keys.Menu; break;
            }
            for (int i = 0; i < GetKeyCount(keys); i++)
            {
                if (GetKeyCode(keys[i]) == keyValue)
                    SetKeyPressed(keys[i], down);
            }
            RefreshCaptions();
        }

        /// <summary>Dragging the keyboard by its background moves the window.</summary>
        private void OskKeyboardForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (GetMouseButton(e) == MouseButtons.Left)
                dragStart = GetMouseLocation(e);
        }

        private void OskKeyboardForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (GetMouseButton(e) != MouseButtons.Left)
                return;
            Point at = GetMouseLocation(e), location = GetFormLocation(this);
            SetFormLocation(this, new Point(location.X + at.X - dragStart.X, location.Y + at.Y - dragStart.Y));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            StopHook(hook);
            base.OnClosing(e);
        }
    }
}
