/*
 * Shows a skinned date picker: a borderless TextBox sits inside a user control whose background is
 * drawn from a skin bitmap. A mouse press toggles a drop-down that hosts a month calendar, which
 * is given a reference to this control. The MouseState field selects which look OnPaint draws. The
 * IsThisDrop flag is shared by the mouse, focus and drop-down handlers. When the drop-down closes,
 * the picker resets its look and raises SelectedValueChange with the text box's current text.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing.Design; 
using System.Drawing; 
using System.ComponentModel; 
using CCWin;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 下拉列表控件
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    [DefaultEvent("SelectedValueChange")]
    public partial class SkinDateTimePicker : UserControl
    {
        private Bitmap skinImage = CCWin.Properties.Resources.AlDateTimePicker;
        /// <summary>
        /// Cast to int in OnPaint, so each PickerState value selects a different look from the skin
        /// image.
        /// </summary>
        private PickerState MouseState = PickerState.Leave;
        private SkinDropDown _myDropDown;
        private SkinMonthCalendar _myCalendar;
        private ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;
        private string[] items;
        /// <summary>
        /// True while the drop-down is open; MouseLeave and Leave check it so the pressed look is
        /// kept until the drop-down closes.
        /// </summary>
        private bool IsThisDrop;
        private Font _font = new Font("微软雅黑", 9F);
        private bool IsLock;
        private int dropDownHeight = 180;
        private int dropDownWidth = 120;
        private IContainer components;
        private TextBox textBox;

        //选择文本内容值改变时
        public event SelectedValueChangeEventHandler SelectedValueChange;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SkinDateTimePicker() : base()
        {
            // Must run before anything else here, because it creates textBox, which the font
            // assignment below dereferences.
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SetStyle(ControlStyles.Selectable, true);
            this.BackColor = Color.Transparent;
            // Copies the control's inherited Font, not PickerFont, into the text box.
            this.textBox.Font = this.Font;
            this.MouseLeave += new EventHandler(this.Picker_MouseLeave);
            this.Leave += new EventHandler(Picker_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Picker_MouseDown);
            this.MouseEnter += new EventHandler(this.Picker_MouseEnter);
        }
        /// <summary>
        /// 文本集合
        /// </summary>
        [Category("Skin")]
        [Description("文本集合")]
        public string[] Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        [Category("Skin")]
        [Description("文本内容")]
        public string InnerText
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                this.textBox.Text = value;
            }
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        [Category("Skin")]
        [Description("文本内容")]
        public override string Text
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                this.textBox.Text = value;
            }
        }

        /// <summary>
        /// 控制组合框外观和功能
        /// </summary>
        [Category("Skin")]
        [Description("控制组合框外观和功能")]
        public ComboBoxStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                // DropDown shows the editable text box; DropDownList hides it and freezes its
                // length. Simple matches neither branch, so only the field changes.
                if (dropDownStyle == ComboBoxStyle.DropDown)
                {
                    IsLock = true;
                    this.textBox.Visible = true;
                }
                else if (dropDownStyle == ComboBoxStyle.DropDownList)
                {
                    IsLock = false;
                    this.textBox.Cursor = Cursors.Arrow;
                    this.textBox.Visible = false;
                    // For example, a text box holding ten characters gets MaxLength 10, so no
                    // longer text can be typed into it.
                    this.textBox.MaxLength = this.textBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// 设置控件中文本字体
        /// </summary>
        [Category("Skin")]
        [Description("设置控件中文本字体")]
        public Font PickerFont
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                this.textBox.Font = value;
                // Repaints so the skin is redrawn after the text box font changes.
                base.Invalidate();
            }
        }

        /// <summary>
        /// 组合框宽
        /// </summary>
        [Category("Skin")]
        [Description("组合框宽")]
        public int DropDownWidth
        {
            get { return dropDownWidth; }
            set { dropDownWidth = value; }
        }

        /// <summary>
        /// 组合框高
        /// </summary>
        [Category("Skin")]
        [Description("组合框高")]
        public int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            Graphics gh = e.Graphics;
            // Stretches the skin image over the whole client area, passing the current MouseState
            // as the frame index out of a count of 3.
            ImageDrawRect.DrawRect(gh, skinImage, rect, Rectangle.FromLTRB(10, 10, 30, 10), (int)MouseState, 3);

            // Called after the skin is drawn, so Paint handlers draw on top of it.
            base.OnPaint(e);
        }

        private void Picker_MouseEnter(object sender, EventArgs e)
        {
            MouseState = PickerState.Enter;
            base.Invalidate();
        }

        /// <summary>
        /// Each press toggles the drop-down. The first press opens it, and the next press closes
        /// it.
        /// </summary>
        private void Picker_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.IsThisDrop)
            {
                this.IsThisDrop = true;
                // A new calendar and drop-down are built on every opening; the calendar receives
                // this control.
                this._myCalendar = new SkinMonthCalendar(this);
                this._myDropDown = new SkinDropDown(this._myCalendar);
                // Offset 22 is the control's default height, so the drop-down appears just below
                // the picker.
                this._myDropDown.Show(this, new System.Drawing.Point(0, 22));
                // The Closed handler is what clears IsThisDrop when the drop-down closes for any
                // reason, not only on a second press.
                this._myDropDown.Closed += new ToolStripDropDownClosedEventHandler(this.DropDown_Closed);
                this.MouseState = PickerState.Down;
            }
            else
            {
                this.IsThisDrop = false;
                this.SkinDropDownClose();
                // SkinDropDownClose sets Leave, so this overrides it with Enter because the
                // pointer is still over the control.
                this.MouseState = PickerState.Enter;
            }
            base.Invalidate();
        }

        private void Picker_MouseLeave(object sender, EventArgs e)
        {
            if (this.IsThisDrop)
            {
                return;
            }
            this.MouseState = PickerState.Leave;
            base.Invalidate();
        }

        private void Picker_Leave(object sender, EventArgs e)
        {
            if (this.IsThisDrop)
            {
                return;
            }
            this.MouseState = PickerState.Leave;
            base.Invalidate();
        }

        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Clearing the flag lets the next mouse press open a fresh drop-down.
            this.IsThisDrop = false;
            this.MouseState = PickerState.Leave;
            this.Invalidate();
            // Raised on every close, with the text box's text, whether or not the text changed.
            if (this.SelectedValueChange != null)
            {
                this.SelectedValueChange(this, this.textBox.Text);
            }
        }

        /// <summary>
        /// Public, so it can be called from outside this class. The null and IsDisposed check makes
        /// it do nothing to the drop-down if none was opened or it is already disposed.
        /// </summary>
        public void SkinDropDownClose()
        {
            if ((this._myDropDown != null) && !this._myDropDown.IsDisposed)
            {
                this._myDropDown.Close();
            }
            this.MouseState = PickerState.Leave;
            base.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
                this.skinImage.Dispose();
                this._myDropDown.Dispose();
                this._myCalendar.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the text box inset by 3 pixels and anchored on all four sides, so it stretches
        /// with the control's default 114 by 22 size.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new TextBox();
            base.SuspendLayout();
            this.textBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.textBox.BorderStyle = BorderStyle.None;
            this.textBox.Font = new Font("微软雅黑", 9F);
            this.textBox.Location = new Point(3, 3);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(88, 16);
            this.textBox.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.textBox);
            base.Name = "SkinDateTimePicker";
            base.Size = new Size(114, 22);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
