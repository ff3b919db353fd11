using System.Drawing;
using System.Windows.Forms;

namespace OskKeyboard
{
    public partial class OskKeyboardForm
    {
        /// <summary>
        /// The keyboard's rows. A one-character caption is the key of that letter or digit; the
        /// others are named in VirtualKey.
        /// </summary>
        private static readonly string[] Rows =
        {
            "Esc 1 2 3 4 5 6 7 8 9 0 Back",
            "Tab Q W E R T Y U I O P",
            "A S D F G H J K L Enter",
            "Shift Z X C V B N M",
            "Ctrl Alt Space",
        };

        /// <summary>Width of half a letter key, gap included, and height of a row.</summary>
        private const int HalfKey = 26, RowHeight = 48;

        private static int VirtualKey(string caption)
        {
            switch (caption)
            {
                case "Esc": return (int)Keys.Escape;
                case "Back": return (int)Keys.Back;
                case "Tab": return (int)Keys.Tab;
                case "Enter": return (int)Keys.Enter;
                case "Shift": return (int)Keys.ShiftKey;
                case "Ctrl": return (int)Keys.ControlKey;
                case "Alt": return (int)Keys.Menu;
                case "Space": return (int)Keys.Space;
                default: return caption[0];
            }
        }

        private void InitializeComponent()
        {
            SuspendControlLayout(this);
            int width = 0, y = 4, tabIndex = 0;
            foreach (string row in Rows)
            {
                int x = 4;
                foreach (string caption in row.Split(' '))
                {
                    int halves = caption.Length == 1 ? 2 : caption == "Space" ? 12 : 3;
                    int vk = VirtualKey(caption);
                    KeyButton key = new KeyButton();
                    SetKeyIsModifier(key, vk == (int)Keys.ShiftKey || vk == (int)Keys.ControlKey || vk == (int)Keys.Menu);
                    SetBackColor(key, ColorFromRgb(64, 64, 64));
                    SetKeyBorderColor(key, ColorFromRgb(96, 96, 96));
                    SetKeyPressedBackColor(key, ColorFromRgb(0, 120, 215));
                    SetKeyPressedForeColor(key, GetWhite());
                    SetFont(key, new Font("Microsoft Sans Serif", 12F));
                    SetControlLocation(key, new Point(x, y));
                    SetKeyMouseDownBackColor(key, ColorFromRgb(0, 84, 153));
                    SetKeyMouseDownForeColor(key, GetWhite());
                    SetKeyMouseOverBackColor(key, ColorFromRgb(88, 88, 88));
                    SetKeyMouseOverBorderColor(key, ColorFromRgb(0, 120, 215));
                    SetKeyMouseOverForeColor(key, GetWhite());
                    // The fourth character of the name is the virtual-key code; the constructor reads it back.
                    SetControlName(key, "Key" + (char)vk);
                    SetKeyHasBorder(key, true);
                    SetSize(key, new Size(halves * HalfKey - 4, RowHeight - 4));
                    SetTabIndex(key, tabIndex++);
                    SetTabStop(key, false);
                    SetText(key, caption);
                    SetUseCompatibleTextRendering(key, false);
                    SetUseMnemonic(key, false);
                    SetUseVisualStyleBackColor(key, false);
                    SetForeColor(key, GetWhite());
                    AddControl(GetControls(this), key);
                    x += halves * HalfKey;
                }
                width = System.Math.Max(width, x);
                y += RowHeight;
            }
            SetAutoScaleMode(this, AutoScaleMode.None);
            SetBackColor(this, ColorFromRgb(32, 32, 32));
            SetClientSize(this, new Size(width + 4, y + 4));
            SetDoubleBuffered(this, true);
            SetFormBorderStyle(this, FormBorderStyle.FixedToolWindow);
            SetMaximizeBox(this, false);
            SetMinimizeBox(this, false);
            SetFormName(this, "OskKeyboardForm");
            SetStartPosition(this, FormStartPosition.Manual);
            AddLoadHandler(this, new System.EventHandler(OskKeyboardForm_Load));
            AddShownHandler(this, new System.EventHandler(OskKeyboardForm_Shown));
            MouseDown += OskKeyboardForm_MouseDown;
            MouseMove += OskKeyboardForm_MouseMove;
            ResumeControlLayout(this, false);
        }
    }
}
