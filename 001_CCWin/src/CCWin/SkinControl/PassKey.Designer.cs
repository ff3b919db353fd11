using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    partial class PassKey
    {
        /// <summary>
        /// 键宽、键高和键距（像素）
        /// </summary>
        private const int KeyStep = 33;
        private const int KeySize = 30;

        // 键的背景图：原图不在源码中，三种状态各为一张纯色的占位图
        private static readonly Image KeyNormalImage = KeyImage(Color.FromArgb(236, 236, 236));
        private static readonly Image KeyMouseImage = KeyImage(Color.FromArgb(250, 250, 250));
        private static readonly Image KeyDownImage = KeyImage(Color.FromArgb(150, 190, 230));

        /// <summary>
        /// 所有键直接放在窗体的 Controls 中（CapsLockKey_Click 和 ShiftKey_Click 遍历它们）。
        /// 字母键的 Tag 为 "CCWin.SkinControl.SkinButton"，双字符键的 Tag 为 "M"+上档字符+下档字符，
        /// 其余键的 Tag 为键名。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            const string letter = "CCWin.SkinControl.SkinButton";
            // 第一行：数字和符号、退格
            this.skinButton1 = this.AddKey("1", "M!1", 0, 0, 1, this.CharKey_Click);
            this.skinButton2 = this.AddKey("2", "M@2", 1, 0, 1, this.CharKey_Click);
            this.skinButton3 = this.AddKey("3", "M#3", 2, 0, 1, this.CharKey_Click);
            this.skinButton4 = this.AddKey("4", "M$4", 3, 0, 1, this.CharKey_Click);
            this.skinButton5 = this.AddKey("5", "M%5", 4, 0, 1, this.CharKey_Click);
            this.skinButton6 = this.AddKey("6", "M^6", 5, 0, 1, this.CharKey_Click);
            this.skinButton7 = this.AddKey("7", "M&7", 6, 0, 1, this.CharKey_Click);
            this.skinButton8 = this.AddKey("8", "M*8", 7, 0, 1, this.CharKey_Click);
            this.skinButton9 = this.AddKey("9", "M(9", 8, 0, 1, this.CharKey_Click);
            this.skinButton10 = this.AddKey("0", "M)0", 9, 0, 1, this.CharKey_Click);
            this.skinButton11 = this.AddKey("-", "M_-", 10, 0, 1, this.CharKey_Click);
            this.skinButton12 = this.AddKey("=", "M+=", 11, 0, 1, this.CharKey_Click);
            this.skinButton13 = this.AddKey("Back", "Backspace", 12, 0, 2, this.BackspaceKey_Click);
            // 第二行
            this.skinButton14 = this.AddKey("q", letter, 0, 1, 1, this.CharKey_Click);
            this.skinButton15 = this.AddKey("w", letter, 1, 1, 1, this.CharKey_Click);
            this.skinButton16 = this.AddKey("e", letter, 2, 1, 1, this.CharKey_Click);
            this.skinButton17 = this.AddKey("r", letter, 3, 1, 1, this.CharKey_Click);
            this.skinButton18 = this.AddKey("t", letter, 4, 1, 1, this.CharKey_Click);
            this.skinButton19 = this.AddKey("y", letter, 5, 1, 1, this.CharKey_Click);
            this.skinButton20 = this.AddKey("u", letter, 6, 1, 1, this.CharKey_Click);
            this.skinButton21 = this.AddKey("i", letter, 7, 1, 1, this.CharKey_Click);
            this.skinButton22 = this.AddKey("o", letter, 8, 1, 1, this.CharKey_Click);
            this.skinButton23 = this.AddKey("p", letter, 9, 1, 1, this.CharKey_Click);
            this.skinButton24 = this.AddKey("[", "M{[", 10, 1, 1, this.CharKey_Click);
            this.skinButton25 = this.AddKey("]", "M}]", 11, 1, 1, this.CharKey_Click);
            this.skinButton26 = this.AddKey("\\", "M|\\", 12, 1, 1, this.CharKey_Click);
            // 第三行：大写锁定、字母、回车
            this.btnCapsLock = this.AddKey("Caps", "CapsLock", 0, 2, 2, this.CapsLockKey_Click);
            this.skinButton27 = this.AddKey("a", letter, 2, 2, 1, this.CharKey_Click);
            this.skinButton28 = this.AddKey("s", letter, 3, 2, 1, this.CharKey_Click);
            this.skinButton29 = this.AddKey("d", letter, 4, 2, 1, this.CharKey_Click);
            this.skinButton30 = this.AddKey("f", letter, 5, 2, 1, this.CharKey_Click);
            this.skinButton31 = this.AddKey("g", letter, 6, 2, 1, this.CharKey_Click);
            this.skinButton32 = this.AddKey("h", letter, 7, 2, 1, this.CharKey_Click);
            this.skinButton33 = this.AddKey("j", letter, 8, 2, 1, this.CharKey_Click);
            this.skinButton34 = this.AddKey("k", letter, 9, 2, 1, this.CharKey_Click);
            this.skinButton35 = this.AddKey("l", letter, 10, 2, 1, this.CharKey_Click);
            this.skinButton36 = this.AddKey(";", "M:;", 11, 2, 1, this.CharKey_Click);
            this.skinButton37 = this.AddKey("'", "M\"'", 12, 2, 1, this.CharKey_Click);
            this.skinButton38 = this.AddKey("Enter", "Enter", 13, 2, 2, this.EnterKey_Click);
            // 第四行：上档键、字母、关闭
            this.btnShift = this.AddKey("Shift", "Shift", 0, 3, 2, this.ShiftKey_Click);
            this.skinButton39 = this.AddKey("z", letter, 2, 3, 1, this.CharKey_Click);
            this.skinButton40 = this.AddKey("x", letter, 3, 3, 1, this.CharKey_Click);
            this.skinButton41 = this.AddKey("c", letter, 4, 3, 1, this.CharKey_Click);
            this.skinButton42 = this.AddKey("v", letter, 5, 3, 1, this.CharKey_Click);
            this.skinButton43 = this.AddKey("b", letter, 6, 3, 1, this.CharKey_Click);
            this.skinButton44 = this.AddKey("n", letter, 7, 3, 1, this.CharKey_Click);
            this.skinButton45 = this.AddKey("m", letter, 8, 3, 1, this.CharKey_Click);
            this.skinButton46 = this.AddKey(",", "M<,", 9, 3, 1, this.CharKey_Click);
            this.skinButton47 = this.AddKey(".", "M>.", 10, 3, 1, this.CharKey_Click);
            this.skinButton48 = this.AddKey("/", "M?/", 11, 3, 1, this.CharKey_Click);
            this.skinButton49 = this.AddKey("关闭", "Close", 12, 3, 2, this.CloseKey_Click);
            this.toolTip.SetToolTip(this.btnCapsLock, "大写锁定");
            this.toolTip.SetToolTip(this.btnShift, "上档键");
            // 
            // PassKey
            // 
            this.BackColor = System.Drawing.Color.FromArgb(214, 226, 240);
            this.ClientSize = new System.Drawing.Size(15 * KeyStep + 5, 4 * KeyStep + 5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PassKey";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PassKey";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PassKey_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PassKey_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 建一个键，放在第 row 行第 column 格，宽 span 格。
        /// </summary>
        private SkinButton AddKey(string text, string tag, int column, int row, int span, EventHandler click)
        {
            SkinButton key = new SkinButton();
            key.DrawType = DrawStyle.Img;
            key.NormlBack = KeyNormalImage;
            key.MouseBack = KeyMouseImage;
            key.DownBack = KeyDownImage;
            key.Location = new Point(5 + column * KeyStep, 5 + row * KeyStep);
            key.Size = new Size(span * KeyStep - (KeyStep - KeySize), KeySize);
            key.Text = text;
            key.Tag = tag;
            key.TabStop = false;
            key.Click += click;
            this.Controls.Add(key);
            return key;
        }

        private static Image KeyImage(Color color)
        {
            Bitmap image = new Bitmap(KeySize, KeySize);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(color);
                g.DrawRectangle(Pens.Gray, 0, 0, KeySize - 1, KeySize - 1);
            }
            return image;
        }
    }
}
