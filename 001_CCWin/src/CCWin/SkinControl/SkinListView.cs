/*
 * Skins a WinForms ListView by owner drawing its column headers, items and sub items with gradient
 * fills, alternating row colors and a custom border color. With owner draw on, Details view cells
 * are painted through OnDrawSubItem and BuildPaint, and the other views through OnDrawItem and
 * DrawItemContent. WndProc redraws the non-client frame after default handling, and a HeaderWindow
 * subclass fills the header strip to the right of the last column. Both paths share
 * FillGradientRectangle and the color fields, so a changed color property shows up on the next
 * repaint. The header subclass and the scroll bar object are created in OnHandleCreated and
 * released in OnHandleDestroyed.
 */
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Struct;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(ListView))]
    public class SkinListView : ListView
    {
        /// <summary>
        /// LVM_GETHEADER is sent to the list view and returns the handle of its header child
        /// window; the HDM messages are then sent to that header window.
        /// </summary>
        private const int LVM_GETHEADER = 0x101F;
        private const int HDM_GETITEMCOUNT = 0x1200;
        private const int HDM_GETITEM = 0x1203;
        private const int HDM_GETITEMRECT = 0x1207;

        /// <summary>
        /// Even-indexed rows use the first row color and odd-indexed rows the second, in both List
        /// view and Details view.
        /// </summary>
        private Color _rowBackColor1;
        private Color _rowBackColor2;
        /// <summary>
        /// Base color for the selection gradient and for the outline drawn around selected labels
        /// and cells.
        /// </summary>
        private Color _selectedColor;
        private Color _headColor;
        /// <summary>
        /// Subclass of the header window that paints the area past the last column; created once a
        /// header exists and released when the control handle is destroyed.
        /// </summary>
        private HeaderWindow _headerWnd;
        private Color _borderColor;
        /// <summary>
        /// Object built around this control's handle from the ScrollBarDrawImage images; created
        /// only outside design mode.
        /// </summary>
        private cTreeView myScrollBar;

        public SkinListView()
        {
            // These values match the DefaultValue attributes on the properties below, which the
            // designer compares against when deciding what to write out.
            this._borderColor = Color.FromArgb(0x37, 0x7e, 0xa8);
            this._rowBackColor1 = Color.White;
            this._rowBackColor2 = Color.FromArgb(0xfe, 0xd8, 0xf9);
            this._selectedColor = Color.FromArgb(0x4b, 0xbc, 0xfe);
            this._headColor = Color.FromArgb(0x4b, 0xbc, 0xfe);

            // OptimizedDoubleBuffer with AllPaintingInWmPaint draws through an off-screen buffer,
            // and OwnerDraw makes the framework raise the draw events handled by the overrides
            // below.
            this.SetStyle((ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer), true);
            this.OwnerDraw = true;
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.UpdateStyles();
            InitializeComponent();
        }


        /// <summary>
        /// Passing true to Invalidate marks child windows for repainting as well as the list area.
        /// </summary>
        [DefaultValue(typeof(Color), "55, 126, 168"), Description("边框颜色"),
        Category("Skin")]
        public Color BorderColor
        {
            get { return this._borderColor; }
            set
            {
                this._borderColor = value;
                Invalidate(true);
            }
        }

        /// <summary>
        /// Row colors only affect the item area, so Invalidate is called without invalidating
        /// children.
        /// </summary>
        [DefaultValue(typeof(Color), "White"), Category("Skin"),
         Description("Item渐变行颜色1")]
        public Color RowBackColor1
        {
            get { return this._rowBackColor1; }
            set
            {
                this._rowBackColor1 = value;
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "254, 216, 249"), Category("Skin"),
         Description("Item渐变行颜色2")]
        public Color RowBackColor2
        {
            get { return this._rowBackColor2; }
            set
            {
                this._rowBackColor2 = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Changing this color affects both the selection gradient and the outlines drawn around
        /// selected items.
        /// </summary>
        [Description("Item选中颜色"), Category("Skin"),
         DefaultValue(typeof(Color), "75, 188, 254")]
        public Color SelectedColor
        {
            get { return this._selectedColor; }
            set
            {
                this._selectedColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Besides the column header gradients, this color is read by HeaderWindow for the strip
        /// past the last column, so children are invalidated too.
        /// </summary>
        [Description("标题颜色"), DefaultValue(typeof(Color), "75, 188, 254"), Category("Skin")]
        public Color HeadColor
        {
            get { return this._headColor; }
            set
            {
                this._headColor = value;
                Invalidate(true);
            }
        }

        /// <summary>
        /// The handle is requested from the list view on every read instead of being cached;
        /// OnHandleCreated checks it against IntPtr.Zero before subclassing.
        /// </summary>
        private IntPtr HeaderHandle
        {
            get { return new IntPtr(CCWin.Win32.NativeMethods.SendMessage(Handle, LVM_GETHEADER, 0, 0)); }
        }

        /// <summary>
        /// The header window is asked for its item count on every read, so the value follows added
        /// and removed columns without any bookkeeping here.
        /// </summary>
        private int ColumnCount
        {
            get { return NativeMethods.SendMessage(HeaderHandle, HDM_GETITEMCOUNT, 0, 0); }
        }

        #region methods

        /// <summary>
        /// Paints one column header with the header gradient, then an optional image, then the
        /// caption.
        /// </summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);
            Graphics g = e.Graphics;

            Rectangle R = e.Bounds;

            // Every column except the first is widened one pixel to the left so its gradient also
            // covers the boundary pixel shared with the previous column. For example, a column at
            // X 100 with width 80 is filled from X 99 with width 81, and the shift is undone after
            // filling.
            if (e.ColumnIndex != 0)
            {
                R.X--;
                R.Width++;
            }
            #region 背景色
            Color SeparatorColor;
            Color SeparatorHighlightColor;
            {
                // Both gradient colors come from HeadColor; FillGradientRectangle uses the second
                // one only for the outer outline.
                SeparatorColor = _headColor;
                SeparatorHighlightColor = _headColor;
            }


            // With IsHighlighted set, an outline in HeadColor and an inner translucent white line
            // are drawn; 0.45 puts the gradient's step just below the middle.
            this.FillGradientRectangle(g, R, SeparatorColor, SeparatorHighlightColor, Color.FromArgb(150, 255, 255, 255), .45f, true, LinearGradientMode.Vertical);
            #endregion

            if (e.ColumnIndex != 0)
            {
                R.X++;
                R.Width--;
            }

            TextFormatFlags Fmt = GetFormatFlags(e.Header.TextAlign);

            // The caption area is inset 3 pixels on each side of the header bounds.
            Rectangle TextRect = new Rectangle(R.X + 3, R.Y, R.Width - 6, R.Height);

            if (e.Header.ImageList != null)
            {
                ImageList imgLst = (e.Header.ImageList);

                // An ImageIndex of -1 means no image, so no icon space is reserved and the text
                // keeps its full width.
                Image img = (e.Header.ImageIndex != -1) ? imgLst.Images[e.Header.ImageIndex] : null;

                if (img != null)
                {
                    // The icon is a square as tall as the header minus 4 pixels, placed 2 pixels
                    // from the top; a 24-pixel header gives a 20 by 20 icon at X + 3.
                    Rectangle IconRect = new Rectangle(R.X + 3, R.Y + 2, R.Height - 4, R.Height - 4);
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;


                    g.DrawImage(img, IconRect);

                    // The text then starts 3 pixels after the icon and gives up the icon's width.
                    TextRect.X = IconRect.Right + 3;
                    TextRect.Width -= IconRect.Width;
                }
            }

            TextRenderer.DrawText(g, e.Header.Text, e.Font, TextRect, e.ForeColor, Fmt);
        }
        /// <summary>
        /// DrawItemContent returns at once in Details view, where OnDrawSubItem paints every cell,
        /// so this override only paints the other views.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            this.DrawItemContent(e);
        }
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);

            // An index of -1 carries no item, so nothing is drawn for it.
            if (e.ItemIndex == -1)
                return;

            // In views other than Details this override draws nothing beyond the base call.
            if (this.View == View.Details)
                this.BuildPaint(e);
        }
        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;

            // For WM_WINDOWPOSCHANGED, default processing runs first and its result is saved,
            // because borderPaint sets m.Result to zero; the saved value is put back before
            // returning.
            if (msg == 0x47)
            {
                base.WndProc(ref m);
                IntPtr result = m.Result;
                this.borderPaint(ref m);
                m.Result = result;
                return;
            }
            // For WM_NCPAINT, borderPaint runs the default frame paint itself and then draws over
            // it, so base.WndProc is not called a second time here.
            if (msg == WM.WM_NCPAINT)
            {
                this.borderPaint(ref m);
                return;
            }

            base.WndProc(ref m);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Scroll bar drawing is set up only at run time.
            if (!DesignMode)
            {
                InitScrollBar();
            }

            // One header subclass is made per handle, and only when the list view reports a
            // header; _headerWnd is cleared on handle destruction, so a recreated handle gets a
            // new subclass.
            if (_headerWnd == null && HeaderHandle != IntPtr.Zero)
            {
                _headerWnd = new HeaderWindow(this);
            }
        }
        private void InitScrollBar()
        {
            this.myScrollBar = new cTreeView(this.Handle, ScrollBarDrawImage.ScrollHorzShaft, ScrollBarDrawImage.ScrollHorzArrow,
            ScrollBarDrawImage.ScrollHorzThumb, ScrollBarDrawImage.ScrollVertShaft, ScrollBarDrawImage.ScrollVertArrow,
            ScrollBarDrawImage.ScrollVertThumb, ScrollBarDrawImage.Fader);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Any exception thrown while releasing the two helpers is swallowed, so handle
            // destruction still completes.
            try
            {
                if (!DesignMode)
                {
                    if (this.myScrollBar != null)
                        this.myScrollBar.Dispose();
                }
                if (_headerWnd != null)
                {
                    _headerWnd.Dispose();
                    _headerWnd = null;
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Returns the area inside the frame, in window coordinates, made up of the client area
        /// plus any visible scroll bars; borderPaint excludes it so only the frame ring is filled.
        /// For example, client (2, 2, 102, 52) with a 17-pixel horizontal scroll bar grows to
        /// bottom 69.
        /// </summary>
        private Rectangle GetBorder()
        {
            var inner = GetInnerClientRect();
            // Converts the native RECT into a Rectangle with the same edges.
            var rect = Rectangle.FromLTRB(inner.Left, inner.Top, inner.Right, inner.Bottom);
            // The window's current style: the list view sets WS_HSCROLL and WS_VSCROLL itself
            // while its scroll bars show, which the creation style does not hold.
            int style = NativeMethods.GetWindowLong(Handle, -16);
            if ((style & 0x100000) != 0)
            {
                rect.Height += SystemInformation.HorizontalScrollBarHeight;
            }
            if ((style & 0x200000) != 0)
            {
                rect.Width += SystemInformation.VerticalScrollBarWidth;
            }

            return rect;
        }

        /// <summary>
        /// AdjustWindowRectEx on an empty rectangle gives negative left and top values equal to the
        /// frame thickness for the CreateParams styles. Those values shift the client rectangle,
        /// which GetClientRect returns at origin 0,0, into window coordinates: a 2-pixel frame
        /// gives Left -2 and Top -2, so a 100 by 50 client area becomes (2, 2, 102, 52).
        /// </summary>
        private RECT GetInnerClientRect()
        {
            var rect = new RECT();
            CreateParams cp = this.CreateParams;
            NativeMethods.AdjustWindowRectEx(ref rect, cp.Style, false, cp.ExStyle);
            int dx = -rect.Left, dy = -rect.Top;

            NativeMethods.GetClientRect(Handle, ref rect);

            // Only the origin moves; the width and height stay those of the client area.
            rect.Left += dx;
            rect.Right += dx;
            rect.Top += dy;
            rect.Bottom += dy;

            return rect;
        }

        /// <summary>
        /// Asks the header for the display order (HDI_ORDER mask) of each column and returns the
        /// index of the column shown at the given order. Returns 0 if no column answers with it.
        /// </summary>
        private int GetColumnOrder(int index)
        {
            NativeMethods.HDITEM hdritem = new NativeMethods.HDITEM();
            hdritem.mask = 0x0080;

            // HeaderHandle and ColumnCount are queried again on each pass, and a column whose
            // HDM_GETITEM returns zero is skipped. With no columns the loop does not run, and 0 is
            // returned, the same value as for column 0.
            for (int column = 0; column < ColumnCount; column += 1)
            {
                if (NativeMethods.SendMessage(HeaderHandle,
                                              HDM_GETITEM,
                                              column,
                                              ref hdritem) != IntPtr.Zero && hdritem.iOrder == index)
                {
                    return column;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the part of the header window to the right of the last displayed column, in
        /// header client coordinates.
        /// </summary>
        private Rectangle GetTotalHeaderRect()
        {
            var rect = new RECT();
            IntPtr headerHandle = HeaderHandle;

            // The right edge of the column at the last display position becomes the left edge of
            // the empty strip; it is saved first because the same RECT is reused. Columns ending
            // at 250 in a 400-pixel header give a strip from 250 to 400.
            NativeMethods.SendMessage(headerHandle, HDM_GETITEMRECT, GetColumnOrder(ColumnCount - 1), ref rect);
            int left = rect.Right;

            // GetWindowRect returns screen coordinates; offsetting by the rectangle's own top-left
            // moves it to 0,0, so Right becomes the header width and Bottom its height.
            NativeMethods.GetWindowRect(headerHandle, ref rect);
            NativeMethods.OffsetRect(ref rect, -rect.Left, -rect.Top);
            rect.Left = left;

            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
        /// <summary>
        /// Paints the control frame: it fills the ring between the window edge and the
        /// client-plus-scroll-bar area with BackColor, then draws a one-pixel line in BorderColor
        /// around the whole window.
        /// </summary>
        private void borderPaint(ref Message m)
        {
            // This must run before drawing on the window DC, or the default frame paint would
            // cover the custom border. WndProc has run it already for WM_WINDOWPOSCHANGED.
            if (m.Msg != 0x47)
            {
                base.WndProc(ref m);
            }
            // With no border style there is no frame to draw over, so only the default handling
            // runs.
            if (base.BorderStyle == BorderStyle.None)
            {
                return;
            }
            // The window DC covers the non-client area, unlike a client DC, and it is released in
            // the outer finally block even when drawing throws.
            var hdc = NativeMethods.GetWindowDC(m.HWnd);
            if (hdc == IntPtr.Zero)
            {
                // A zero DC raises a Win32Exception built from the last Win32 error code.
                throw new Win32Exception();
            }
            try
            {
                // A window DC has its origin at the window's top-left corner, so 0, 0, Width,
                // Height spans the whole frame.
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                Graphics g = Graphics.FromHdc(hdc);
                try
                {
                    Region rgn = new Region(rect);
                    try
                    {
                        // Excluding the inner area limits the fill to the frame ring, so the
                        // client contents and scroll bars are not painted over.
                        rgn.Exclude(GetBorder());
                        Brush backBrush = new SolidBrush(BackColor);
                        try
                        {
                            g.FillRegion(backBrush, rgn);
                        }
                        finally
                        {
                            backBrush.Dispose();
                        }
                    }
                    finally
                    {
                        rgn.Dispose();
                    }
                    // The border line is drawn after the fill, on the outermost pixels, so it sits
                    // on top of the BackColor ring.
                    ControlPaint.DrawBorder(g, rect, _borderColor, ButtonBorderStyle.Solid);
                }
                finally
                {
                    g.Dispose();
                }
            }
            finally
            {
                NativeMethods.ReleaseDC(m.HWnd, hdc);
            }
            // Zero is returned as the message result; WndProc puts back the default result for
            // WM_WINDOWPOSCHANGED.
            m.Result = IntPtr.Zero;
        }
        /// <summary>
        /// Paints one item in LargeIcon, SmallIcon, List or Tile view in a fixed order: default
        /// background, image, label background, then text.
        /// </summary>
        internal void DrawItemContent(DrawListViewItemEventArgs e)
        {
            if (this.View == View.Details)
                return;

            Graphics Graf = e.Graphics;
            ListViewItem Item = e.Item;
            ListViewItemStates state = e.State;
            ImageList imgLst = Item.ImageList;

            // DrawBackground fills the item bounds with the control's background before the custom
            // parts are drawn.
            e.DrawBackground();

            // An item counts as having an image when an image list is set and either an index or a
            // key is given; DrawItemImage still returns early if the key is not found.
            bool hasImage = imgLst != null && (Item.ImageIndex != -1 || !string.IsNullOrEmpty(Item.ImageKey));
            bool IsItemSelected = ((state & ListViewItemStates.Selected) != 0);

            #region 绘制第一个缩略图
            if (hasImage)
                DrawItemImage(Graf, Item, IsItemSelected);
            #endregion

            // Items without text stop after the image, so they get no label background either.
            if (string.IsNullOrEmpty(Item.Text))
                return;

            // The label bounds are used for both the background fill and the text, so the
            // highlight covers the text area only.
            Rectangle TextBounds = Item.GetBounds(ItemBoundsPortion.Label);

            #region 绘制背景色
            FillItemBackground(Graf, e.ItemIndex, TextBounds, IsItemSelected);
            #endregion

            DrawItemText(Graf, Item, TextBounds, IsItemSelected);
        }

        /// <summary>
        /// Draws the item's image centered in the icon bounds, reduced to the image list size when
        /// the bounds are larger.
        /// </summary>
        private void DrawItemImage(Graphics g, ListViewItem item, bool selected)
        {
            ImageList imgLst = item.ImageList;
            Size imgSize = imgLst.ImageSize;
            Rectangle iconBoundRect = item.GetBounds(ItemBoundsPortion.Icon);

            // For example, icon bounds 48 pixels wide with 32-pixel images give X + 8 and width
            // 32; bounds at or below the image size are left unchanged.
            if (iconBoundRect.Width > imgSize.Width)
            {
                iconBoundRect.X += (iconBoundRect.Width - imgSize.Width) / 2;
                iconBoundRect.Width = imgSize.Width;
            }
            if (iconBoundRect.Height > imgSize.Height)
            {
                iconBoundRect.Y += (iconBoundRect.Height - imgSize.Height) / 2;
                iconBoundRect.Height = imgSize.Height;
            }

            // ImageIndex takes precedence over ImageKey; IndexOfKey returns -1 for an unknown key,
            // which ends drawing without an image.
            int imgLstIdx = (item.ImageIndex != -1) ? item.ImageIndex : imgLst.Images.IndexOfKey(item.ImageKey);
            if (imgLstIdx == -1)
                return;

            if (selected)
            {
                // For selected items the icon is taken from the native image list with a drawing
                // flag. It is destroyed in the finally block, since each ImageList_GetIcon call
                // creates a new icon handle.
                IntPtr hIcon = NativeMethods.ImageList_GetIcon(imgLst.Handle, imgLstIdx, 4);

                try
                {
                    g.DrawIcon(Icon.FromHandle(hIcon), iconBoundRect);
                }
                finally
                {
                    NativeMethods.DestroyIcon(hIcon);
                }
                return;
            }

            // Unselected items draw the managed image stretched into the centered bounds, using
            // its full pixel size as the source.
            Image Img = imgLst.Images[imgLstIdx];

            g.DrawImage(Img, iconBoundRect, 0, 0, Img.Width,
                                 Img.Height, GraphicsUnit.Pixel);
        }

        private void FillItemBackground(Graphics g, int index, Rectangle bounds, bool selected)
        {
            View view = this.View;
            // SmallIcon and List labels are narrowed by one pixel on each side; DrawItemText
            // applies the same inset to its own copy of the bounds.
            if (view == View.SmallIcon || view == View.List)
                bounds.Inflate(-1, 0);

            // Selected labels get the highlighted SelectedColor gradient in every view this method
            // runs for.
            if (selected)
            {
                FillGradientRectangle(g, bounds, this._selectedColor, this._selectedColor, Color.FromArgb(150, 255, 255, 255), .45f, true, LinearGradientMode.Vertical);
                return;
            }

            // Unselected items get alternating colors only in List view; LargeIcon, SmallIcon and
            // Tile keep what DrawBackground painted.
            if (this.View != View.List)
                return;

            // Items 0 and 2 use RowBackColor1, and items 1 and 3 use RowBackColor2.
            Color color = ((index % 2 == 0) ? this._rowBackColor1 : this._rowBackColor2);
            Brush B = new SolidBrush(color);
            try
            {
                g.FillRectangle(B, bounds);
            }
            finally
            {
                B.Dispose();
            }
        }

        /// <summary>
        /// Picks string format settings for the current view and draws the label with GDI+.
        /// </summary>
        private void DrawItemText(Graphics g, ListViewItem item, Rectangle bounds, bool selected)
        {
            StringFormat format = StringFormat.GenericTypographic;

            switch (this.View)
            {
                case View.LargeIcon:
                    // LargeIcon text is centered and starts at the top. Clearing LineLimit lets a
                    // partly visible last line show, and a selected item also loses NoWrap, so its
                    // full label can wrap.
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.LineLimit;
                    if (selected)
                        format.FormatFlags &= ~StringFormatFlags.NoWrap;
                    break;
                case View.SmallIcon:
                case View.List:
                    // Uses the same one-pixel inset as FillItemBackground, so the text stays
                    // inside the highlight.
                    bounds.Inflate(-1, 0);
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.LineLimit;
                    break;
                case View.Tile:
                    // Tile text is inset 2 pixels per side and kept to one line per sub item.
                    bounds.Inflate(-2, 0);
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    break;
            }

            // A tile with more than one sub item stacks them downward, one line each, starting at
            // the top of the label bounds.
            if (this.View == View.Tile && item.SubItems.Count != 1)
            {
                // The starting text comes from a string resource and is replaced by each non-empty
                // sub item text; an empty sub item draws whatever text was set last.
                string text = ResourceHost.StringResources.GetMessage(5916);
                bool isLast = false;
                Rectangle rect = bounds;

                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    if (!string.IsNullOrEmpty(subItem.Text))
                    {
                        text = subItem.Text;
                    }

                    // Each line is as tall as its measured text. A line that would pass the bounds
                    // is clipped to fit, and the loop stops after drawing it. With bounds 40
                    // pixels high and 15-pixel lines, the third line starts at 30, gets height 10,
                    // and ends the loop.
                    int height = TextRenderer.MeasureText(g, subItem.Text, subItem.Font).Height;
                    rect.Height = height;
                    if (rect.Bottom > bounds.Bottom)
                    {
                        rect.Height = bounds.Bottom - rect.Y;
                        isLast = true;
                    }
                    Brush brush = new SolidBrush(subItem.ForeColor);
                    try
                    {
                        g.DrawString(text, subItem.Font, brush, rect, format);
                    }
                    finally
                    {
                        brush.Dispose();
                    }
                    rect.Y += height;
                    if (isLast)
                        break;
                }
                return;
            }

            // Other views, and tiles with a single sub item, draw the item text once in the item's
            // fore color.
            Brush B = new SolidBrush(item.ForeColor);
            try
            {
                g.DrawString(item.Text, item.Font, B, bounds, format);
            }
            finally
            {
                B.Dispose();
            }
        }

        /// <summary>
        /// Paints one Details cell: the selection or alternating row background first, then the
        /// first-column image if any, then the text.
        /// </summary>
        private void BuildPaint(DrawListViewSubItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            ListViewItemStates state = e.ItemState;
            Graphics g = e.Graphics;
            ListViewItem item = e.Item;
            bool isSelected = (state & ListViewItemStates.Selected) != 0;
            bool hasImage = false;
            bool isFirstColumn = false;
            int imageIndex = -1;

            // Only column 0 can show the item image; ImageIndex takes precedence over ImageKey,
            // and an unknown key leaves imageIndex at -1, so no image is drawn.
            if (e.ColumnIndex == 0)
            {
                isFirstColumn = true;
                if (item.ImageList != null)
                {
                    if (item.ImageIndex != -1)
                        imageIndex = item.ImageIndex;
                    else if (!string.IsNullOrEmpty(item.ImageKey))
                        imageIndex = item.ImageList.Images.IndexOfKey(item.ImageKey);

                    if (imageIndex != -1)
                        hasImage = true;
                }
            }

            Rectangle rect = bounds;
            Rectangle iconRect = Rectangle.Empty;
            if (hasImage)
            {
                // With an image, the fill uses the label bounds moved 2 pixels right, so the cell
                // background does not cover the icon area.
                iconRect = item.GetBounds(ItemBoundsPortion.Icon);
                rect = item.GetBounds(ItemBoundsPortion.Label);
                rect.X += 2;
                rect.Width -= 2;
            }

            // The selection look applies to every cell when FullRowSelect is on, and otherwise
            // only to the first column.
            if (isSelected && (FullRowSelect || isFirstColumn))
            {
                // Taking one pixel off the height keeps the bottom outline inside the cell.
                rect.Height -= 1;
                // With IsHighlighted false only the gradient is drawn; the outline comes from the
                // code below.
                FillGradientRectangle(g, rect, this._selectedColor, this._selectedColor, Color.FromArgb(150, 255, 255, 255), .45f, false, LinearGradientMode.Vertical);

                if (!FullRowSelect)
                {
                    // The width drops by one pixel while drawing, because DrawRectangle covers
                    // Width + 1 pixels; it is restored afterwards.
                    rect.Width -= 1;
                    Pen pen = new Pen(this._selectedColor);
                    try
                    {
                        g.DrawRectangle(pen, rect);
                    }
                    finally
                    {
                        pen.Dispose();
                    }
                    rect.Width += 1;
                }
                else
                {
                    // Under FullRowSelect each cell draws its own top and bottom edges, the first
                    // column adds the left edge and the last column adds a right edge pulled in
                    // one pixel, so the row reads as one outlined box.
                    Point[] points = new Point[4];
                    points[0] = new Point(rect.X, rect.Y);
                    points[1] = new Point(rect.Right, rect.Y);
                    points[2] = new Point(rect.Right, rect.Bottom);
                    points[3] = new Point(rect.X, rect.Bottom);

                    Pen pen = new Pen(this._selectedColor);
                    try
                    {
                        if (isFirstColumn)
                        {
                            g.DrawLine(pen, points[0], points[1]);
                            g.DrawLine(pen, points[0], points[3]);
                            g.DrawLine(pen, points[2], points[3]);
                        }

                        // The last column is found by index, compared with the header's item
                        // count, not by display order.
                        if (e.ColumnIndex != ColumnCount - 1)
                        {
                            g.DrawLine(pen, points[0], points[1]);
                            g.DrawLine(pen, points[2], points[3]);
                        }
                        else
                        {
                            points[1].X -= 1;
                            points[2].X -= 1;
                            g.DrawLine(pen, points[0], points[1]);
                            g.DrawLine(pen, points[1], points[2]);
                            g.DrawLine(pen, points[2], points[3]);
                        }
                    }
                    finally
                    {
                        pen.Dispose();
                    }
                }
            }
            else
            {
                // Unselected cells, and selected cells past the first column without
                // FullRowSelect, alternate RowBackColor1 for even rows and RowBackColor2 for odd
                // rows.
                Color color = (e.ItemIndex % 2 == 0) ? this._rowBackColor1 : this._rowBackColor2;
                Brush brush = new SolidBrush(color);
                try
                {
                    g.FillRectangle(brush, rect);
                }
                finally
                {
                    brush.Dispose();
                }
            }

            TextFormatFlags flags = GetFormatFlags(e.Header.TextAlign);

            if (!hasImage)
            {
                // Without an image the text moves 3 pixels right inside the cell, with the cell
                // width unchanged.
                bounds.X += 3;
                TextRenderer.DrawText(g, e.SubItem.Text, e.SubItem.Font, bounds, e.SubItem.ForeColor, flags);
                return;
            }

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Selected rows draw the icon from the native image list, destroying it after use;
            // other rows draw the managed image into the icon bounds.
            if (isSelected)
            {
                IntPtr hIcon = NativeMethods.ImageList_GetIcon(item.ImageList.Handle, imageIndex, 4);
                try
                {
                    g.DrawIcon(Icon.FromHandle(hIcon), iconRect);
                }
                finally
                {
                    NativeMethods.DestroyIcon(hIcon);
                }
            }
            else
            {
                Image image = item.ImageList.Images[imageIndex];
                g.DrawImage(image, iconRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }

            // Text in the image column starts 3 pixels after the icon and uses the item's own
            // text, font and color.
            Rectangle textRect = new Rectangle(iconRect.Right + 3, bounds.Y, bounds.Width - iconRect.Right - 3, bounds.Height);
            TextRenderer.DrawText(g, item.Text, item.Font, textRect, item.ForeColor, flags);
        }

        /// <summary>
        /// Maps a column alignment to TextRenderer flags; every result includes end ellipsis and
        /// vertical centering, and Left adds nothing more.
        /// </summary>
        protected TextFormatFlags GetFormatFlags(HorizontalAlignment align)
        {
            var textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
            switch (align)
            {
                case HorizontalAlignment.Left:
                    break;
                case HorizontalAlignment.Right:
                    textFormatFlags |= TextFormatFlags.Right;
                    break;
                case HorizontalAlignment.Center:
                    textFormatFlags |= TextFormatFlags.HorizontalCenter;
                    break;
            }
            return textFormatFlags;
        }

        /// <summary>
        /// Fills R with a four-stop gradient derived from c1, adds a translucent white gloss over
        /// the leading ratio part, and, when IsHighlighted is set, draws an outer outline in c2 and
        /// an inner one in watermarkColor.
        /// </summary>
        internal void FillGradientRectangle(Graphics g, Rectangle R,
                                 Color c1, Color c2, Color watermarkColor, float ratio,
                                 bool IsHighlighted, LinearGradientMode mode)
        {
            if (IsHighlighted)
            {
                // Shrinking by one pixel first lets the outlines, which cover Width + 1 by Height
                // + 1 pixels, end on the original last row and column.
                R.Width -= 1;
                R.Height -= 1;
            }

            // Empty or negative rectangles are skipped, because a LinearGradientBrush cannot be
            // built from a rectangle with zero width or height.
            if (R.Width <= 0 || R.Height <= 0)
                return;

            // The transparent end colors are placeholders that InterpolationColors replaces.
            LinearGradientBrush B = new LinearGradientBrush(R, Color.Transparent, Color.Transparent, mode);

            try
            {
                var p = new ColorBlend();
                // Stops at 0, ratio, ratio + 0.05 and 1 give a sharp step just after ratio; with
                // ratio 0.45 they are 0, 0.45, 0.50 and 1. The positions must rise from 0 to 1, so
                // ratio has to stay at or below 0.95.
                p.Positions = new[] { 0, ratio, ratio + .05f, 1f };
                // With c1 = 75, 188, 254 the stop colors are 110, 212, 255, then 88, 196, 255,
                // then c1 itself, then 143, 255, 255: lighter at both ends and darkest at the
                // step.
                p.Colors = new[] { SetRGB(c1, 0, 35, 24, 9), SetRGB(c1, 0, 13, 8, 3), c1, SetRGB(c1, 0, 68, 69, 54) };
                B.InterpolationColors = p;

                g.FillRectangle(B, R);
            }
            finally
            {
                B.Dispose();
            }

            // Only colors with alpha above 80 get the gloss; a 20-pixel height with ratio 0.45
            // gives a 9-pixel band.
            if (c1.A > 80)
            {
                Rectangle R2 = R;
                if (mode == LinearGradientMode.Vertical)
                    R2.Height = (int)(R2.Height * ratio);
                else
                    R2.Width = (int)(R.Width * ratio);

                Brush B2 = new SolidBrush(Color.FromArgb(0x50, 0xFF, 0xFF, 0xFF));

                try
                {
                    g.FillRectangle(B2, R2);
                }
                finally
                {
                    B2.Dispose();
                }
            }

            if (IsHighlighted)
            {
                Pen outerPen = new Pen(c2);
                try
                {
                    g.DrawRectangle(outerPen, R);
                }
                finally
                {
                    outerPen.Dispose();
                }

                // The inner outline sits one pixel inside the outer one.
                R.Inflate(-1, -1);

                Pen innerPen = new Pen(watermarkColor);
                try
                {
                    g.DrawRectangle(innerPen, R);
                }
                finally
                {
                    innerPen.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds an offset to each channel and clamps the result to 0..255, so Color.FromArgb always
        /// gets valid values; for example, 254 + 9 becomes 255.
        /// </summary>
        private Color SetRGB(Color original, int a, int r, int g, int b)
        {
            a += original.A;
            r += original.R;
            g += original.G;
            b += original.B;

            a = a > 255 ? 255 : Math.Max(a, 0);
            r = r > 255 ? 255 : Math.Max(r, 0);
            g = g > 255 ? 255 : Math.Max(g, 0);
            b = b > 255 ? 255 : Math.Max(b, 0);

            return Color.FromArgb(a, r, g, b);
        }
        #endregion

        /// <summary>
        /// Disposes the components container; the header subclass and the scroll bar object are
        /// released in OnHandleDestroyed instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Hooks the list view's header window through NativeWindow, so its messages pass through
        /// the WndProc below.
        /// </summary>
        private class HeaderWindow : NativeWindow, IDisposable
        {
            private SkinListView _owner;

            public HeaderWindow(SkinListView owner)
            {
                _owner = owner;
                // AssignHandle attaches to the existing header window; ReleaseHandle in Dispose
                // detaches again.
                AssignHandle(owner.HeaderHandle);
            }

            protected override void WndProc(ref Message m)
            {
                // Default handling and painting run first, and the strip past the last column is
                // drawn over them for WM_PAINT and WM_WINDOWPOSCHANGED.
                base.WndProc(ref m);

                if (m.Msg != WM.WM_PAINT && m.Msg != 0x47)
                    return;

                // GetDC gives the header's client DC, which matches the client coordinates
                // returned by GetTotalHeaderRect.
                IntPtr hdc = NativeMethods.GetDC(m.HWnd);
                try
                {
                    Graphics g = Graphics.FromHdc(hdc);
                    try
                    {
                        Rectangle rect = _owner.GetTotalHeaderRect();
                        Color headColor = _owner.HeadColor;
                        Color highlightColor = _owner.HeadColor;
                        Color watermarkColor = Color.FromArgb(150, 255, 255, 255);

                        // When columns exist, the fill starts one pixel further left to cover the
                        // last column's right edge, the same shift OnDrawColumnHeader makes
                        // between columns.
                        if (_owner.ColumnCount > 0)
                        {
                            rect.X -= 1;
                            rect.Width += 1;
                        }

                        _owner.FillGradientRectangle(g, rect, headColor, highlightColor, watermarkColor, 0.45f, true, LinearGradientMode.Vertical);
                    }
                    finally
                    {
                        g.Dispose();
                    }
                }
                finally
                {
                    NativeMethods.ReleaseDC(m.HWnd, hdc);
                }
            }

            /// <summary>
            /// Detaches from the header window and drops the owner reference; OnHandleDestroyed
            /// calls this and then clears its field.
            /// </summary>
            public void Dispose()
            {
                ReleaseHandle();
                _owner = null;
            }
        }

    }
}
