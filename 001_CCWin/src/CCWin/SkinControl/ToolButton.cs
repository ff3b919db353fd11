using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 截图工具栏按钮：图标加可选文字，带经过、按下和选中效果。
    /// IsSelectedBtn 的按钮点击后切换选中（IsSingleSelectedBtn 的按钮点击后保持选中），
    /// 并取消同一容器中其他可选按钮的选中。
    /// </summary>
    [ToolboxItem(false)]
    public class ToolButton : Control
    {
        private Image toolImage;
        private bool isSelected;
        private bool isSelectedBtn;
        private bool isSingleSelectedBtn;
        private bool isHover;
        private bool isDown;

        public ToolButton()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.Size = new Size(21, 21);
        }

        /// <summary>
        /// 按钮图标
        /// </summary>
        [DefaultValue(null)]
        public Image ToolImage
        {
            get { return this.toolImage; }
            set
            {
                this.toolImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        [DefaultValue(false)]
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (this.isSelected == value)
                {
                    return;
                }
                this.isSelected = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 是否可选中的按钮
        /// </summary>
        [DefaultValue(false)]
        public bool IsSelectedBtn
        {
            get { return this.isSelectedBtn; }
            set { this.isSelectedBtn = value; }
        }

        /// <summary>
        /// 是否单选按钮（点击后保持选中）
        /// </summary>
        [DefaultValue(false)]
        public bool IsSingleSelectedBtn
        {
            get { return this.isSingleSelectedBtn; }
            set { this.isSingleSelectedBtn = value; }
        }

        /// <summary>
        /// 选中状态在 Click 事件之前改变，Click 的处理方法读到的是新状态。
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.isSelectedBtn)
            {
                this.IsSelected = this.isSingleSelectedBtn || !this.isSelected;
                if (this.isSelected && this.Parent != null)
                {
                    foreach (Control control in this.Parent.Controls)
                    {
                        ToolButton button = control as ToolButton;
                        if (button != null && button != this && button.isSelectedBtn)
                        {
                            button.IsSelected = false;
                        }
                    }
                }
            }
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.isHover = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.isHover = this.isDown = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isDown = true;
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.isDown = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            if (this.isSelected || this.isDown || this.isHover)
            {
                Color back = this.isSelected || this.isDown ? Color.FromArgb(180, 215, 245) : Color.FromArgb(225, 240, 252);
                using (SolidBrush brush = new SolidBrush(back))
                {
                    g.FillRectangle(brush, rect);
                }
                g.DrawRectangle(Pens.SteelBlue, rect);
            }
            int x = 2;
            if (this.toolImage != null)
            {
                int left = string.IsNullOrEmpty(this.Text) ? (this.Width - this.toolImage.Width) / 2 : 2;
                g.DrawImage(this.toolImage, left, (this.Height - this.toolImage.Height) / 2, this.toolImage.Width, this.toolImage.Height);
                x = left + this.toolImage.Width + 2;
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                Rectangle textRect = new Rectangle(x, 0, this.Width - x, this.Height);
                TextRenderer.DrawText(g, this.Text, this.Font, textRect, this.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine);
            }
            base.OnPaint(e);
        }
    }
}
