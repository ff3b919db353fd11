/*
 * SkinComboBox is a ComboBox that paints its own frame, background and drop-down arrow button by
 * intercepting WM_PAINT, and owner-draws list items with a gradient highlight for the selected
 * one. When the handle is created it asks the native combo box (GetComboBoxInfo) for the edit
 * child handle, and re-queries the button rectangle and pressed state on every paint. Mouse events
 * keep a hover or normal state for the arrow button, and SetControlState repaints only the button
 * when it changes. A nested NativeWindow subclasses the edit child to draw placeholder text after
 * the edit paints itself. A message filter registered in the constructor drops mouse-wheel
 * messages aimed at this control.
 */
#region Using Directives

using System;

using System.ComponentModel;

using System.Drawing;

using System.Drawing.Drawing2D;

using System.Drawing.Text;

using System.Runtime.InteropServices;

using System.Windows.Forms;

using CCWin.SkinClass;

using CCWin.Win32;

using CCWin.Win32.Struct;

#endregion

namespace CCWin.SkinControl
{
    /// <summary>
    /// 只实现了基本皮肤换色,滚动条样式没有换,可以自行百度修改windows forms的滚动条信息,但是比较麻烦
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class SkinComboBox : ComboBox, IMessageFilter
    {
        /// <summary>
        /// Also used by the nested WaterMarkWindow to spot paint messages of the edit child.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_MOUSEWHEEL = 0x020A;

        // Fields
        private WaterMarkWindow _waterMarkWindow;
        /// <summary>
        /// Guards against re-entry in DropDown style: while custom painting runs between BeginPaint
        /// and EndPaint, a nested WM_PAINT falls through to default handling instead of starting a
        /// second BeginPaint.
        /// </summary>
        private bool _isPainting;
        private Color _mouseColor = Color.FromArgb(0x3e, 0x97, 0xd8);
        private Color _dMouseColor = Color.FromArgb(0x33, 0x89, 0xc9);
        private Color _dropBackColor = Color.White;
        private Color _itemBorderColor = Color.CornflowerBlue;
        private Color _itemForeColor = Color.White;
        private string _waterText = string.Empty;
        private Color _waterColor = Color.FromArgb(127, 127, 127);
        private Color _baseColor = Color.FromArgb(0x33, 0xa1, 0xe0);
        private Color _borderColor = Color.FromArgb(0x33, 0xa1, 0xe0);
        private Color _arrowColor = Color.FromArgb(0x13, 0x58, 0x80);
        /// <summary>
        /// Holds only Hover or Normal from mouse events; the Pressed look is never stored here but
        /// derived in OnPaint from the native button state.
        /// </summary>
        private ControlState _dropDowmState;
        /// <summary>
        /// Edit child handle, filled from GetComboBoxInfo in both OnHandleCreated and
        /// OnCreateControl, and read by the message filter, GetTextRect and the watermark window.
        /// </summary>
        private IntPtr editHwnd;

        // Methods
        public SkinComboBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // OwnerDrawFixed makes the list raise OnDrawItem for each item at a fixed height,
            // which is where the item colors below are applied.
            DrawMode = DrawMode.OwnerDrawFixed;
            // Registers with the thread's message loop so PreFilterMessage sees posted messages
            // before they are dispatched to any window.
            Application.AddMessageFilter(this);
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {   
            base.OnDrawItem(e);
            // Index is -1 when there is no item to draw, so nothing is painted in that case.
            if (e.Index == -1)
            {
                return;
            }
            Graphics g;
            if ((e.State & DrawItemState.Selected) != 0)
            {
                LinearGradientBrush brush = new LinearGradientBrush(e.Bounds, this.MouseColor, this._dMouseColor, LinearGradientMode.Vertical);
                Pen pen = new Pen(this.ItemBorderColor);
                // The highlight is inset so the outline stays inside the item, since DrawRectangle
                // covers one pixel more than the width and height. Example: bounds Y=40, 200x18
                // gives rect (1,41,197,15), outline spanning x 1..198 and y 41..56.
                Rectangle rect = new Rectangle(1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 3);
                e.Graphics.FillRectangle(brush, rect);
                e.Graphics.DrawRectangle(pen, rect);
            }
            else
            {
                SolidBrush brush = new SolidBrush(this.DropBackColor);
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // Selected items use ItemHoverForeColor over the gradient; all others use the
            // control's ForeColor over DropBackColor.
            Color hoverForeColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? this.ItemHoverForeColor : this.ForeColor;
            string text = GetItemText(Items[e.Index]);
            var stringFormat = new StringFormat();
            // Only vertical centering is set; horizontally the text starts at the left edge of the
            // item bounds.
            stringFormat.LineAlignment = StringAlignment.Center;
            g.DrawString(text, this.Font, new SolidBrush(hoverForeColor), e.Bounds, stringFormat);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            var info = new NativeMethods.ComboBoxInfo();
            // GetComboBoxInfo requires cbSize to hold the structure size before the call.
            info.cbSize = Marshal.SizeOf(info);
            NativeMethods.GetComboBoxInfo(Handle, ref info);
            this.editHwnd = info.hwndEdit;
            // The watermark needs an edit child to subclass, so it is not created for
            // DropDownList, which has no editable text.
            if (this.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                _waterMarkWindow = new WaterMarkWindow(this);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Releases the subclassed edit handle as the native window goes away; a new one is
            // made in OnHandleCreated if the handle is recreated.
            base.OnHandleDestroyed(e);
            if (_waterMarkWindow != null)
            {
                _waterMarkWindow.Dispose();
                _waterMarkWindow = null;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Refreshes editHwnd once more after control creation, using the same native query as
            // OnHandleCreated.
            var info = GetInfo();
            this.editHwnd = info.hwndEdit;
        }
        /// <summary>
        /// Only WM_MOUSEWHEEL aimed at this control or its edit child is swallowed, so the wheel
        /// never changes the selection here; every other control of the application still scrolls.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // IsHandleCreated is checked first because reading Handle would otherwise create the
            // handle while filtering messages meant for other windows.
            if (m.Msg == WM_MOUSEWHEEL && IsHandleCreated && (m.HWnd == Handle || m.HWnd == editHwnd))
            {
                return true;
            }
            return false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point p = e.Location;
            // The button rectangle comes from the native combo info in client coordinates and is
            // queried afresh on each move.
            Rectangle rectBt = GetButtonRect();

            if (rectBt.Contains(p))
            {
                // SetControlState only repaints on a real change, so moving within the button does
                // not redraw repeatedly.
                SetControlState(ControlState.Hover);
            }

            else
            {
                SetControlState(ControlState.Normal);
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // MouseEnter carries no location, so the cursor's screen position is converted to
            // client coordinates; only Hover is set here, leaving Normal to OnMouseMove and
            // OnMouseLeave.
            Point p = this.PointToClient(Cursor.Position);
            Rectangle rectBt = GetButtonRect();

            if (rectBt.Contains(p))
            {
                SetControlState(ControlState.Hover);
            }

        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetControlState(ControlState.Normal);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // After release the state returns to Normal; the pressed look while the list is open
            // comes from IsButtonPressed instead.
            SetControlState(ControlState.Normal); 
        }
        protected override void WndProc(ref Message m)
        {
            // Only WM_PAINT is rerouted; all other messages get default handling.
            if (m.Msg != WM_PAINT)
            {
                base.WndProc(ref m);
                return;
            }
            this.WmPaint(ref m);
        }

        private void WmPaint(ref Message m)
        {
            // Simple style keeps fully native painting.
            if (this.DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }
            // For DropDown the native paint is skipped: BeginPaint and EndPaint validate the
            // update region so the paint message is not resent, and the skin draws background,
            // button and border itself while the edit child paints its own text.
            if (this.DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (this._isPainting)
                {
                    base.WndProc(ref m);
                    return;
                }
                PAINTSTRUCT ps = new PAINTSTRUCT();
                this._isPainting = true;
                NativeMethods.BeginPaint(m.HWnd, ref ps);
                this.OnPaint(ref m);
                NativeMethods.EndPaint(m.HWnd, ref ps);
                this._isPainting = false;
                m.Result = Result.TRUE;
                return;
            }
            // For DropDownList the native paint runs first, including the owner-drawn text, and
            // the skin then draws over everything except the text rectangle.
            base.WndProc(ref m);
            this.OnPaint(ref m);
        }

        private void OnPaint(ref Message m)
        {
            var rect = new Rectangle(Point.Empty, this.Size);
            var buttonRect = this.GetButtonRect();
            // Pressed takes precedence over the stored hover or normal state and is read live from
            // the native combo each paint.
            var state = this.IsButtonPressed() ? ControlState.Pressed : this.GetControlState();
            using (var graphics = Graphics.FromHwnd(m.HWnd))
            {
                // Order matters: background first, then the button over it, and the border last so
                // the one-pixel frame stays on top of the button edge.
                this.RenderBackground(graphics, rect, buttonRect);
                this.RenderArrowButton(graphics, this.GetButtonRect(), state);
                this.RenderBorder(graphics, rect);
            }
        }
        private void RenderBorder(Graphics g, Rectangle rect)
        {
            Color borderColor = this.Enabled ? _borderColor : SystemColors.ControlDarkDark;
            using (Pen pen = new Pen(borderColor))
            {
                // Shrinking by one keeps the right and bottom edges of the outline inside the
                // control. Example: a 120x22 control gives an outline spanning x 0..119 and y
                // 0..21.
                rect.Width -= 1;
                rect.Height -= 1;
                g.DrawRectangle(pen, rect);
            }
        }
        private void RenderBackground(Graphics g, Rectangle clientRect, Rectangle buttonRect)
        {
            Color backColor = this.Enabled ? this.BackColor : SystemColors.Control;
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                // Both rectangles shrink by one pixel to leave the frame pixel for RenderBorder;
                // the region then excludes the button and text areas so the fill does not cover
                // the arrow or the text. Example: 120x22 gives a fill area of (1,1,118,20).
                buttonRect.Inflate(-1, -1);
                clientRect.Inflate(-1, -1);
                using (Region region = new Region(clientRect))
                {
                    region.Exclude(buttonRect);
                    region.Exclude(this.GetTextRect());
                    g.FillRegion(brush, region);
                }
            }
        }
        private void RenderArrowButton(Graphics g, Rectangle iconRect, ControlState state)
        {
            Color baseColor;
            // Semi-transparent near-white inner border, alpha 160.
            Color innerBorderColor = Color.FromArgb(160, 250, 250, 250);
            Color borderColor = this.Enabled ? _borderColor : SystemColors.ControlDarkDark;
            Color arrowColor = this.Enabled ? _arrowColor : SystemColors.ControlDarkDark;
            Rectangle btnRect = iconRect;

            // When disabled the hover and pressed states are ignored and system gray colors are
            // used.
            if (this.Enabled)
            {
                switch (state)
                {
                    case ControlState.Hover:
                        baseColor = RenderHelper.GetColor(_baseColor, 0, -33, -22, -13);
                        break;
                    case ControlState.Pressed:
                        baseColor = RenderHelper.GetColor(_baseColor, 0, -65, -47, -25);
                        break;
                    default:
                        baseColor = _baseColor;
                        break;
                }
            }
            else
            {
                baseColor = SystemColors.ControlDark;
            }
            // The button is drawn one pixel inside the native button rectangle, matching the
            // background inset.
            btnRect.Inflate(-1, -1);
            DrawArrowButton(g, btnRect, baseColor, borderColor, innerBorderColor, arrowColor, RoundStyle.None, true, false, ArrowDirection.Down, LinearGradientMode.Vertical);
        }
        internal void DrawArrowButton(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, Color arrowColor, RoundStyle roundStyle, bool drawBorder, bool drawGlass, ArrowDirection arrowDirection, LinearGradientMode mode)
        {
            RenderHelper.RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, roundStyle, 0, 0.45f, drawBorder, drawGlass, mode);
            using (SolidBrush brush = new SolidBrush(arrowColor))
            {
                DrawArrow(g, rect, arrowDirection, brush);
            }
        }
        internal void DrawArrow(Graphics g, Rectangle rect, ArrowDirection direction, Brush brush)
        {
            // The center uses integer division. Example: rect (100,2,17,18) gives center (108,11).
            Point point = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            Point[] points;
            switch (direction)
            {
                case ArrowDirection.Up:
                    points = new Point[]
                    {
                        new Point(point.X - 3, point.Y + 2),
                        new Point(point.X + 3, point.Y + 2),
                        new Point(point.X, point.Y - 2)
                    };
                    break;
                case ArrowDirection.Left:
                    points = new Point[]
                    {
                        new Point(point.X + 2, point.Y - 3),
                        new Point(point.X + 2, point.Y + 3),
                        new Point(point.X - 1, point.Y)
                    };
                    break;
                case ArrowDirection.Right:
                    points = new Point[]
                    {
                        new Point(point.X - 2, point.Y - 3),
                        new Point(point.X - 2, point.Y + 3),
                        new Point(point.X + 1, point.Y)
                    };
                    break;
                // Down is the default. For center (108,11) the triangle is (106,10), (111,10),
                // (108,13): five pixels wide on top with the tip three pixels below.
                default:
                    points = new Point[]
                    {
                        new Point(point.X - 2, point.Y - 1),
                        new Point(point.X + 3, point.Y - 1),
                        new Point(point.X, point.Y + 2)
                    };
                    break;
            }
            g.FillPolygon(brush, points);
        }
        /// <summary>
        /// Each call takes a fresh snapshot, so IsDropDown and RectBt reflect the current native
        /// state; reading Handle creates the handle if it does not exist yet.
        /// </summary>
        private NativeMethods.ComboBoxInfo GetInfo()
        {
            var info = new NativeMethods.ComboBoxInfo();
            info.cbSize = Marshal.SizeOf(info);
            NativeMethods.GetComboBoxInfo(this.Handle, ref info);
            return info;
        }
        private bool IsDropDown
        {
            // True while the native combo reports its button as pressed.
            get { return GetInfo().stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED; }
        }
        private Rectangle RectBt
        {
            get { return GetInfo().rcButton.Rect; }
        }

        internal ControlState GetControlState()
        {
            return _dropDowmState;
        }

        internal void SetControlState(ControlState value)
        {
            if (_dropDowmState != value)
            {
                _dropDowmState = value;
                // Invalidates just the button area; the resulting WM_PAINT redraws the button in
                // the new state.
                this.Invalidate(GetButtonRect());
            }
        }

        internal Rectangle GetButtonRect()
        {
            return RectBt;
        }

        internal bool IsButtonPressed()
        {
            // IsHandleCreated comes first so no handle is created merely to check the state.
            return IsHandleCreated && IsDropDown;
        }

        internal IntPtr GetEditHandle()
        {
            return editHwnd;
        }

        internal Rectangle GetTextRect()
        {
            // DropDownList has no edit child, so the text area comes from the control size: three
            // pixels inset on each side, minus the button width. Example: 120x22 with an 18-wide
            // button gives (3,3,96,16); with right-to-left layout X is shifted past the button's
            // right edge.
            if (this.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                Rectangle rect = new Rectangle(3, 3, this.Width - GetButtonRect().Width - 6, this.Height - 6);
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    rect.X += GetButtonRect().Right;
                }
                return rect;
            }
            // Otherwise the edit child's screen rectangle is mapped into client coordinates; with
            // no handle or edit child the result is empty, and RenderBackground then excludes no
            // text area.
            if (IsHandleCreated && GetEditHandle() != IntPtr.Zero)
            {
                RECT rcEdit = new RECT();
                NativeMethods.GetWindowRect(GetEditHandle(), ref rcEdit);
                return RectangleToClient(rcEdit.Rect);
            }
            return Rectangle.Empty;
        }

        [DefaultValue(typeof(Color), "62, 151, 216")]
        [Browsable(true)]
        [Category("DropDown")]
        [Description("项被选中后的高亮度颜色")]
        public Color MouseColor
        {
            get { return _mouseColor; }
            // This and the other list colors take effect the next time items are drawn through
            // OnDrawItem.
            set { _mouseColor = value; Invalidate(); }
        }
        [Browsable(true)]
        [Category("DropDown")]
        [Description("项被选中后的渐变颜色")]
        [DefaultValue(typeof(Color), "51, 137, 201")]
        public Color MouseGradientColor
        {
            get { return _dMouseColor; }
            set { _dMouseColor = value; Invalidate(); }
        }
        [Browsable(true)]
        [Category("DropDown")]
        [Description("下拉框背景色")]
        [DefaultValue(typeof(Color), "White")]
        public Color DropBackColor
        {
            get { return _dropBackColor; }
            set { _dropBackColor = value; Invalidate(); }
        }
        [Browsable(true)]
        [Category("DropDown")]
        [Description("项被选中时的边框颜色")]
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        public Color ItemBorderColor
        {
            get { return _itemBorderColor; }
            set { _itemBorderColor = value; Invalidate(); }
        }
        [Browsable(true)]
        [Category("DropDown")]
        [Description("项被选中时的字体颜色")]
        [DefaultValue(typeof(Color), "White")]
        public Color ItemHoverForeColor
        {
            get { return _itemForeColor; }
            set { _itemForeColor = value; Invalidate(); }
        }
        [Category("Skin")]
        [Description("水印文字")]
        public string WaterText
        {
            get
            {
                return _waterText;
            }
            set
            {
                // The setter invalidates the control; the watermark itself is drawn by
                // WaterMarkWindow when the edit child handles WM_PAINT.
                _waterText = value;
                Invalidate();
            }
        }
        [Category("Skin")]
        [Description("水印的颜色")]
        [DefaultValue(typeof(Color), "127, 127, 127")]
        public Color WaterColor
        {
            get
            {
                return _waterColor;
            }
            set
            {
                _waterColor = value;
                Invalidate();
            }
        }
        [Category("Base")]
        [Description("下拉按钮背景色")]
        [DefaultValue(typeof(Color), "51, 161, 224")]
        public Color BaseColor
        {
            get
            {
                return _baseColor;
            }
            set
            {
                // This setter and the next two only repaint when the color actually changes.
                if (_baseColor != value)
                {
                    _baseColor = value;
                    Invalidate();
                }
            }
        }
        [DefaultValue(typeof(Color), "51, 161, 224")]
        [Category("Base")]
        [Description("边框颜色")]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }
        
        [DefaultValue(typeof(Color), "19, 88, 128")]
        [Category("Base")]
        [Description("箭头颜色")]
        public Color ArrowColor
        {
            get
            {
                return _arrowColor;
            }
            set
            {
                if (_arrowColor != value)
                {
                    _arrowColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Subclasses the edit child through NativeWindow.AssignHandle, lets the edit paint itself,
        /// then draws the watermark on top.
        /// </summary>
        private class WaterMarkWindow : NativeWindow, IDisposable
        {
            SkinComboBox _parnet;

            public WaterMarkWindow(SkinComboBox s)
            {
                _parnet = s;
                AssignHandle(_parnet.GetEditHandle());
            }
            protected override void WndProc(ref Message m)
            {
                // Base runs first so the edit's own painting is finished before the watermark is
                // drawn over it.
                base.WndProc(ref m);
                if (m.Msg != WM_PAINT)
                {
                    return;
                }
                IntPtr hWnd = m.HWnd;
                // A DC is fetched with GetDC because base handling has already processed the paint
                // message; the finally block releases it even if drawing throws.
                IntPtr dc = NativeMethods.GetDC(hWnd);
                if (dc == IntPtr.Zero)
                {
                    return;
                }
                try
                {
                    using (Graphics g = Graphics.FromHdc(dc))
                    {
                        // The watermark shows only when the text is empty, the control is not
                        // focused and WaterText is non-empty, so it disappears as soon as the box
                        // gets focus.
                        if (_parnet.Text.Length == 0 && !_parnet.Focused && string.IsNullOrEmpty(_parnet.WaterText) == false)
                        {
                            // Long watermarks are cut with an ellipsis; right-to-left layout also
                            // right-aligns them.
                            var tf = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
                            if (_parnet.RightToLeft == RightToLeft.Yes)
                            {
                                tf |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
                            }
                            // The rectangle starts at 0,0 because drawing happens in the edit
                            // child's own coordinates; its size comes from GetTextRect, which for
                            // edit styles is the edit window's size.
                            TextRenderer.DrawText(g, _parnet.WaterText, new Font("微软雅黑", 8.5f), new Rectangle(0, 0, _parnet.GetTextRect().Width, _parnet.GetTextRect().Height), _parnet.WaterColor, tf);
                        }
                    }
                }
                finally
                {
                    NativeMethods.ReleaseDC(hWnd, dc);
                }
            }

            public void Dispose()
            {
                // ReleaseHandle detaches the subclass so the edit's messages no longer pass
                // through here, and the reference to the owner is dropped.
                this.ReleaseHandle();
                _parnet = null;
            }
        }
    }
}
