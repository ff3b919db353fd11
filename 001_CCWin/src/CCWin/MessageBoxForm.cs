/*
 * Shows a skinned modal message box. ShowMessageBoxDialog stores a MessageBoxArgs and picks an
 * owner window. It then builds the buttons, computes the icon and text rectangles, sizes the form
 * and places the buttons, in that order, before showing the form modally. These steps share state
 * through IconRect, MessageRect and ButtonControls, and each reads what the earlier ones produced.
 * The Paint handler draws a white gradient overlay, the icon and the word-wrapped text into the
 * rectangles computed during layout. Ctrl+C copies the caption and text to the clipboard.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin
{
    /// <summary>
    /// 公共消息窗体类
    /// </summary>
    public class MessageBoxForm : TalteNiaMain
    {
        /// <summary>
        /// 当前的值对象
        /// </summary>
        protected MessageBoxArgs Message { get; private set; }

        /// <summary>
        /// 消息文本矩形
        /// </summary>
        protected Rectangle MessageRect { get; private set; }

        /// <summary>
        /// 图标矩形
        /// </summary>
        protected Rectangle IconRect { get; private set; }

        /// <summary>
        /// 按键控件
        /// </summary>
        private Button[] ButtonControls;

        /// <summary>
        /// 皮肤按键控件
        /// </summary>
        private SkinButton[] SkinButtons;

        /// <summary>
        /// Message stays unset until ShowMessageBoxDialog(message) runs, and the paint, key and
        /// layout code all read it.
        /// </summary>
        public MessageBoxForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        { 
            base.OnShown(e);
        }

        /// <summary>
        /// 显示模式窗体
        /// <param name="message">值对象</param>
        /// </summary>
        public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
        {
            // Message must be stored before the private overload runs, because every layout step
            // reads it.
            this.Message = message;
            return ShowMessageBoxDialog();
        }

        /// <summary>
        /// 响应键盘按键 
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //Ctrl+C 复制消息内容
            if (e.KeyChar == (char)3)
            {
                // KeyPreview is set in InitializeComponent, so this runs even while a button holds
                // focus; (char)3 is the character Windows delivers for Ctrl+C.
                e.Handled = true;
                // Copies the caption, a blank line, then the text; passing true keeps the data on
                // the clipboard after the application exits.
                Clipboard.SetDataObject(Message.Caption + Environment.NewLine + Environment.NewLine + Message.Text, true);
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// 可见性更改后发生
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A shown form that lacks focus is activated so it receives keyboard input, which
            // Ctrl+C, Enter (AcceptButton) and Escape (CancelButton) depend on.
            if (this.Visible)
            {
                //确保Form键盘事件正常工作
                if (!this.ContainsFocus)
                    Activate();
            }
        }

        /// <summary>
        /// 响应绘制事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The overlay is drawn first so the icon and text paint on top of it.
            this.DrawAlphaPart(this, g);

            // The icon is drawn into IconRect, which InitIconRect sized to the icon's own width
            // and height.
            if (null != Message.Icon)
            {
                g.DrawIcon(Message.Icon, IconRect);
            }

            if (!string.IsNullOrEmpty(Message.Text))
            {
                // Same flags as the measurement in InitMessageRect, so wrapping matches;
                // EndEllipsis cuts off text when MessageRect's height was capped.
                var wspaceFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading
                    | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
                TextRenderer.DrawText(g, Message.Text, this.Font, MessageRect, this.ForeColor, wspaceFlags);
            }
        }

        /// <summary>
        /// 绘制底部渐变部分
        /// </summary>
        /// <param name="form">绘制目标窗体</param>
        /// <param name="g">绘图对象</param>
        public void DrawAlphaPart(Form form, Graphics g)
        {
            // Above a 35-pixel bottom strip, the overlay fades from fully transparent white at the
            // top to alpha 225 at 38% down and alpha 240 at the bottom. For a 158-pixel-high form
            // the gradient covers y 0–123, the divider line sits at y 123 and the strip fill
            // starts at y 124.
            Color[] colors = new Color[3];
            colors[0] = Color.FromArgb(00, Color.White);
            colors[1] = Color.FromArgb(225, Color.White);
            colors[2] = Color.FromArgb(240, Color.White);
            float[] positions = new float[3];
            positions[0] = 0f;
            positions[1] = 0.38f;
            positions[2] = 1f;
            // GDI+ requires blend positions to start at 0 and end at 1. The White/Black pair given
            // to the brush constructor is replaced by InterpolationColors.
            ColorBlend blend = new ColorBlend(3);
            blend.Colors = colors;
            blend.Positions = positions;
            int s = 35;
            RectangleF rect = new RectangleF(0, 0, form.Width, form.Height - s);
            using (LinearGradientBrush brush =
                new LinearGradientBrush(rect, Color.White, Color.Black, LinearGradientMode.Vertical))
            {
                brush.InterpolationColors = blend;
                g.FillRectangle(brush, rect);
            }

            using (Pen p = new Pen(Color.FromArgb(255, Color.White), 0.1f))
            {
                g.DrawLine(p, new Point(0, form.Height - s), new Point(form.Width, form.Height - s));
            }
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(205, Color.White)))
            {
                g.FillRectangle(sb, new Rectangle(0, form.Height - s + 1, form.Width, form.Height - s + 1));
            }
        }

        /// <summary>
        /// 以模式对话框显示
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        protected virtual DialogResult DoShowDialog(IWin32Window owner)
        {
            // Virtual so a subclass can change how the dialog is shown; the result is whatever a
            // button's click handler or closing the form left in DialogResult.
            this.ShowDialog(owner);
            return this.DialogResult;
        }

        /// <summary>
        /// 按模式显示并处理属性
        /// </summary>
        /// <returns></returns>
        private DialogResult ShowMessageBoxDialog()
        {
            // Fixed border with no minimize or maximize box keeps the computed size unchanged.
            this.Text = Message.Caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            IWin32Window owner = this.Message.Owner;
            // Without an explicit owner the active form is used, but only when it can be accessed
            // from the calling thread.
            if (null == owner)
            {
                Form activeForm = Form.ActiveForm;
                if (null != activeForm && !activeForm.InvokeRequired)
                {
                    owner = activeForm;
                }
            }

            // An owner that is hidden, minimized, or whose form lies entirely above or left of the
            // screen origin is dropped, so the dialog is not centred on something the user cannot
            // see.
            Control ownerControl = owner as Control;
            if (null != ownerControl)
            {
                if (!ownerControl.Visible)
                {
                    owner = null;
                }
                else
                {
                    Form ownerForm = ownerControl.FindForm();
                    if (null != ownerForm && (!ownerForm.Visible
                        || ownerForm.WindowState == FormWindowState.Minimized
                        || ownerForm.Right <= 0 || ownerForm.Bottom <= 0))
                    {
                        //所有者不可见时不作为父窗体
                        owner = null;
                    }
                }
            }

            // Without an owner the dialog gets a taskbar button and centres on screen; with one it
            // centres over the owner and stays off the taskbar.
            if (null == owner)
            {
                ShowInTaskbar = true;
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
            }

            // Order matters: InitMessageRect reads ButtonControls[0].Height and IconRect, and
            // InitFormControl reads all three results.
            CreateDialogButton();
            InitIconRect();
            InitMessageRect();
            InitFormControl();

            Form topForm = owner as Form;
            // A topmost owner makes the dialog topmost too, so it cannot fall behind the owner.
            if (null != topForm && topForm.TopMost)
            {
                this.TopMost = true;
            }

            return DoShowDialog(owner);
        }

        /// <summary>
        /// 创建窗体按钮
        /// </summary>
        private void CreateDialogButton()
        {
            // A null Message is treated as OK with Button1 as the default; any button value not
            // listed below also yields a single OK button.
            switch ((Message == null) ? MessageBoxButtons.OK : Message.Buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Abort, DialogResult.Abort),
                        CreateMessageBoxButton(CaptionLangInfo.Retry, DialogResult.Retry),
                        CreateMessageBoxButton(CaptionLangInfo.Ignore, DialogResult.Ignore) };
                    break;

                case MessageBoxButtons.OKCancel:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Ok, DialogResult.OK),
                        CreateMessageBoxButton(CaptionLangInfo.Cancel, DialogResult.Cancel) };
                    break;

                case MessageBoxButtons.RetryCancel:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Retry, DialogResult.Retry),
                        CreateMessageBoxButton(CaptionLangInfo.Cancel, DialogResult.Cancel) };
                    break;

                case MessageBoxButtons.YesNo:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Yes, DialogResult.Yes),
                        CreateMessageBoxButton(CaptionLangInfo.No, DialogResult.No) };
                    break;

                case MessageBoxButtons.YesNoCancel:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Yes, DialogResult.Yes),
                        CreateMessageBoxButton(CaptionLangInfo.No, DialogResult.No),
                        CreateMessageBoxButton(CaptionLangInfo.Cancel, DialogResult.Cancel) };
                    break;
                default:
                    SkinButtons = new SkinButton[] {
                        CreateMessageBoxButton(CaptionLangInfo.Ok, DialogResult.OK) };
                    break;
            }

            // The last button is the cancel button, so Escape returns Abort→Ignore,
            // OKCancel→Cancel, YesNo→No, and a lone OK→OK.
            CancelButton = SkinButtons[SkinButtons.Length - 1];
            MessageBoxDefaultButton defaultButton = (Message == null) ? MessageBoxDefaultButton.Button1 : Message.DefaultButton;
            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    AcceptButton = SkinButtons[0];
                    break;

                // A default button index past the button count leaves AcceptButton unset, for
                // example Button3 with OKCancel, so no button takes focus below.
                case MessageBoxDefaultButton.Button2:
                    if (SkinButtons.Length > 1)
                        AcceptButton = SkinButtons[1];
                    break;

                case MessageBoxDefaultButton.Button3:
                    if (SkinButtons.Length > 2)
                        AcceptButton = SkinButtons[2];
                    break;
            }
            // The default button takes the focus, since Enter clicks the focused button.
            if (AcceptButton != null)
            {
                ActiveControl = (Control)AcceptButton;
            }
            // ButtonControls refers to the same array, and the layout methods read it.
            ButtonControls = SkinButtons;
        }


        /// <summary>
        /// 背景颜色改变时发生
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // Buttons take their colour from BorderColor at alpha 200, not from BackColor. The
            // null check matters because InitializeComponent sets BackColor before any button
            // exists.
            base.OnBackColorChanged(e);

            // SkinButtons is still null during construction and until CreateDialogButton runs.
            if (null == SkinButtons)
                return;

            int i = 0;
            while (i < SkinButtons.Length)
            {
                SkinButtons[i].BaseColor = Color.FromArgb(200, this.BorderColor);
                i += 1;
            }
        }

        /// <summary>
        /// 创建弹窗按钮
        /// </summary>
        /// <param name="text"></param>
        /// <param name="dialogResults"></param>
        /// <returns></returns>
        private SkinButton CreateMessageBoxButton(string text, DialogResult dialogResults)
        {
            // The fixed 60×26 size is what InitFormControl uses to compute the button row width.
            SkinButton sm = new SkinButton() { Size = new Size(60, 26) };
            sm.UseVisualStyleBackColor = false;
            sm.RoundStyle = RoundStyle.None;
            sm.InheritColor = false;
            sm.BaseColor = Color.FromArgb(100, 192, 192, 255);
            sm.ForeColorSuit = true;
            sm.Text = text;

            sm.DialogResult = dialogResults;
            // Clicking copies the button's DialogResult to the form and closes it, and that value
            // is what DoShowDialog returns.
            sm.Click += (a, b) =>
            {
                this.DialogResult = ((Button)a).DialogResult;
                Close();
            };
            // Buttons are added to the form here; InitFormControl positions them later.
            Controls.Add(sm);
            return sm;
        }

        /// <summary>
        /// 计算图标位置
        /// </summary>
        private void InitIconRect()
        {
            // The icon sits 12 pixels inside the left padding and 12 pixels below the caption bar.
            int iconX = BorderPadding.Left + 12;
            int iconY = BorderPadding.Top + CaptionHeight + 12;
            // With no icon, a zero-size rectangle at the same origin still gives InitMessageRect
            // its top y.
            if (null == Message.Icon)
            {
                IconRect = new Rectangle(iconX, iconY, 0, 0);
            }
            else
            {
                IconRect = new Rectangle(iconX, iconY, Message.Icon.Width, Message.Icon.Height);
            }
        }

        /// <summary>
        /// 计算消息文本位置
        /// </summary>
        private void InitMessageRect()
        {
            // The text top aligns with the icon; x is 12 pixels past the icon, or at the icon's
            // position when there is none.
            int y = IconRect.Y;
            int x;
            if (null == Message.Icon)
            {
                x = BorderPadding.Left + 12;
            }
            else
            {
                x = IconRect.Right + 12;
            }

            // Available text width is the maximum client width, or two-thirds of the working area
            // when that is not positive, minus padding, a 12-pixel margin and x, with a floor of
            // 10. Example: working area 1920 wide, no icon, BorderPadding Left 4 and Horizontal 8:
            // x=16, width 1280−(8+12+16)=1244.
            Rectangle safeArea = SystemInformation.WorkingArea;
            Size maxSizeC = MaximumSizeFromMaximinClientSize();
            Size textArea = maxSizeC;
            if (textArea.Width <= 0)
            {
                textArea.Width = safeArea.Width / 3 * 2;
            }
            textArea.Width -= (this.BorderPadding.Horizontal + 12 + x);
            // Unbounded height lets the measurement report the full wrapped height of the text.
            textArea.Height = int.MaxValue;
            if (textArea.Width < 10)
            {
                textArea.Width = 10;
            }

            var wspaceFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading
                | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
            // The measuring font is created only for this call and disposed right after it.
            System.Drawing.Font measureFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            SizeF textSize = TextRenderer.MeasureText(Message.Text, measureFont, textArea, wspaceFlags);
            measureFont.Dispose();

            // The rectangle uses the measured text width, not the available width, so short
            // messages give a narrow rectangle.
            var wd = (int)Math.Ceiling(textSize.Width);

            // Height cap is the maximum client height or the working-area height, minus padding,
            // caption, y, margin and one button height, with a floor of 10. Taller text is clipped
            // and ends in an ellipsis when painted.
            int maxH = maxSizeC.Height;
            if (maxH <= 0)
            {
                maxH = safeArea.Height;
            }
            maxH -= (this.BorderPadding.Horizontal + this.CaptionHeight + y + 12 + ButtonControls[0].Height);
            if (maxH < 10)
            {
                maxH = 10;
            }

            var h2 = (int)Math.Ceiling(textSize.Height);
            if (h2 > maxH)
            {
                h2 = maxH;
            }

            MessageRect = new Rectangle(x, y, wd, h2);
        }

        /// <summary>
        /// 布置按钮并调整窗体大小
        /// </summary>
        private void InitFormControl()
        {
            // Sums button widths with 12-pixel gaps between them; three 60-pixel buttons give
            // 60+12+60+12+60=204.
            int buttonsWidth = 0;
            foreach (Button btn in ButtonControls)
            {
                if (buttonsWidth != 0)
                {
                    buttonsWidth += 12;
                }
                buttonsWidth += btn.Width;
            }

            // c is the top of the button row, 12 pixels below whichever is lower, the text or the
            // icon.
            int c = MessageRect.Bottom + 12;
            if (null != Message.Icon && IconRect.Bottom + 12 > c)
            {
                c = IconRect.Bottom + 12;
            }

            // Width is the largest of: the minimum client width (or the system minimum window
            // width when that is 0), the text's right edge plus 12, the button row plus 12 on each
            // side, and the caption plus control-box width capped at two-thirds of the working
            // area.
            Size miniSizeC = MinimumSizeFromMiniminClientSize();
            int w = miniSizeC.Width;
            if (w == 0)
            {
                w = System.Windows.Forms.SystemInformation.MinimumWindowSize.Width;
            }
            if (w < MessageRect.Right + 12)
            {
                w = MessageRect.Right + 12;
            }
            if (w < buttonsWidth + 12 + 12)
            {
                w = buttonsWidth + 12 + 12;
            }

            Rectangle safeArea = SystemInformation.WorkingArea;
            int maxW = safeArea.Width / 3 * 2;
            Size captionSize = TextRenderer.MeasureText(this.Text, CaptionFont, new Size(maxW, CaptionHeight),
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            int captionWidth = Math.Min(maxW, captionSize.Width + AllButtonWidth(false));
            if (w < captionWidth)
            {
                w = captionWidth;
            }

            // Height is the button row top plus button height, bottom padding and 3. When that is
            // below the minimum height, the form grows and c moves down so the buttons stay at the
            // bottom.
            this.Width = w + BorderPadding.Right;
            this.Height = c + ButtonControls[0].Height + BorderPadding.Bottom + 3;
            if (this.Height < miniSizeC.Height)
            {
                this.Height = miniSizeC.Height;
                c = this.Height - ButtonControls[0].Height - BorderPadding.Bottom - 3;
            }

            // Buttons are centred across DisplayRectangle and placed 2 pixels below c, 12 pixels
            // apart.
            int x = BorderPadding.Left + (DisplayRectangle.Width - buttonsWidth) / 2;
            foreach (Button mb in ButtonControls)
            {
                mb.Location = new Point(x, c + 2);
                x += mb.Width + 12;
            }

            // With no icon the text is shifted right by half the spare width, for example w=300
            // and Right=200 gives an offset of (300−212)/2=44. With an icon, text shorter than the
            // icon is centred on it vertically.
            Rectangle rect = MessageRect;
            if (null == Message.Icon)
            {
                //无图标时文本居中
                rect.Offset((w - (rect.Right + 12)) / 2, 0);
            }
            else if (rect.Height < IconRect.Height)
            {
                rect.Offset(0, (IconRect.Height - rect.Height) / 2);
            }
            MessageRect = rect;
        }

        /// <summary>
        /// 初始化窗体部分
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources;
            resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));
            this.SuspendLayout();
            this.Back = ((System.Drawing.Image)(resources.GetObject("$this.Back")));
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(159)))), ((int)(((byte)(215)))));
            this.BackLayout = false;
            this.BorderPalace = ((System.Drawing.Image)(resources.GetObject("$this.BorderPalace")));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(250, 158);
            this.CloseBoxSize = new System.Drawing.Size(39, 20);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(0, -1);
            this.DropBack = false;
            this.ForeColor = System.Drawing.Color.Black;
            this.InheritBack = true;
            this.InheritTheme = true;
            this.KeyPreview = true;
            this.MaxDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxDownBack")));
            this.MaxMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxMouseBack")));
            this.MaxNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxNormlBack")));
            this.MaxSize = new System.Drawing.Size(28, 20);
            this.MiniDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniDownBack")));
            MiniMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniMouseBack")));
            MiniNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniNormlBack")));
            this.MiniSize = new System.Drawing.Size(28, 20);
            this.Name = "MessageBoxForm";
            this.RestoreDownBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreDownBack")));
            this.RestoreMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreMouseBack")));
            this.RestoreNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreNormlBack")));
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.TitleSuitColor = true;
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MessageBoxForm_Paint);
            this.ResumeLayout(false);
        }

    }
}
