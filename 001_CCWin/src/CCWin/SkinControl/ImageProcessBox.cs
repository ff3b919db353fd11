/*
 * A Windows Forms control that shows an image dimmed, lets the user drag out a selection shown at
 * full brightness, resize it by eight handles or move it, and copy it out with GetResultBmp.
 * OnMouseDown starts a drag and confines the cursor. OnMouseMove either hit-tests a finished
 * selection through GetMousePositonType or reshapes it from an anchor point. OnMouseUp keeps the
 * result or clears one that is too small. OnPaint layers the dimmed copy, the selected pixels of
 * the original, and DrawOperationBox's outline, handles and label. Stored selection sizes are one
 * pixel smaller than the covered area, and public members convert.
 */
using CCWin.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
  public class ImageProcessBox : Control
  {
    private Image m_Image;
    /// <summary>
    /// Used for the eight handle squares; it takes effect at the next paint because the setter does
    /// not invalidate.
    /// </summary>
    private Color m_DotColor;
    private Color m_LineColor;
    /// <summary>
    /// Selection in client pixels, with Width and Height one less than the number of pixels
    /// covered, matching the outline that Graphics.DrawRectangle draws. SelectedRectangle,
    /// SetSelectRect, GetResultBmp and the size label each apply the plus or minus one.
    /// </summary>
    private Rectangle m_SelectedRectCore;
    private bool m_IsDrawOperationDot;
    private bool m_IsSetClip;
    private bool m_IsShowInfo;
    private bool m_AutoSizeFromImage;
    /// <summary>
    /// True once a selection has been released at a usable size; only then does hovering hit-test
    /// the handles and change the cursor.
    /// </summary>
    private bool m_IsDrawed;
    /// <summary>
    /// True from a left press that began a drag until the left button is released.
    /// </summary>
    private bool m_IsStartDraw;
    private bool m_IsMoving;
    private bool m_IsDownInDrawRect;
    private bool m_IsWidthOnly;
    private bool m_IsHeightOnly;
    /// <summary>
    /// Anchor of the drag: the press point for a new selection or a move, or the fixed opposite
    /// corner or edge while resizing.
    /// </summary>
    private Point m_FitstDowmPos;
    private Point m_InfoPoint;
    /// <summary>
    /// Selection location saved at each left release; a move adds the mouse offset from the press
    /// point to it.
    /// </summary>
    private Point m_FitstMovePos;
    /// <summary>
    /// Eight 5x5 handle squares: indexes 0, 1 and 2 on the top edge, 3 and 4 at the middle of the
    /// left and right edges, and 5, 6 and 7 on the bottom edge.
    /// </summary>
    private Rectangle[] m_OperationPos;
    /// <summary>
    /// Client area the drag is confined to, recomputed at each qualifying left press; it stays
    /// empty until the first one.
    /// </summary>
    private Rectangle m_ImageRect;
    /// <summary>
    /// Copy of the image darkened by a half-transparent black fill, painted under the bright
    /// selection.
    /// </summary>
    private Bitmap drawMarkBmp;
    private Pen signpen;
    private SolidBrush signSoild;
    private IContainer components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImageProcessBox()
    {
      this.InitializeComponent();
      this.InitDraw();
      this.ForeColor = Color.White;
      this.BackColor = Color.Black;
      // Double buffering and painting only in WM_PAINT keep the repaint that follows every drag
      // step from flickering.
      this.Dock = DockStyle.Fill;
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitDraw()
    {
      try
      {
        this.m_DotColor = Color.Yellow;
        this.m_LineColor = Color.Cyan;
        this.m_IsDrawOperationDot = true;
        this.m_IsSetClip = true;
        this.m_IsShowInfo = true;
        this.m_AutoSizeFromImage = true;
        this.signpen = new Pen(this.m_LineColor, 1f);
        this.signSoild = new SolidBrush(this.m_DotColor);
        this.m_SelectedRectCore = new Rectangle();
        // ClearDraw parks the selection off-screen at (-100,-100) with zero size, so nothing shows
        // until the first drag.
        this.ClearDraw();
        this.m_OperationPos = new Rectangle[8];
        for (int index = 0; index < 8; ++index)
          this.m_OperationPos[index] = new Rectangle(-10, -10, 5, 5);
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleResource()
    {
      // BaseImage is disposed along with the control's own copy, so the caller must not use that
      // image after this call.
      this.signpen.Dispose();
      this.signSoild.Dispose();
      if (this.m_Image == null)
        return;
      this.drawMarkBmp.Dispose();
      this.m_Image.Dispose();
    }

    [Description("获取或设置用于被操作的图像")]
    [Category("Custom")]
    public Image BaseImage
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_Image;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.m_Image = value;
        // Builds the dimmed copy for the new image; the control is not resized here.
        this.InitdrawMarkBmp();
      }
    }

    [Category("Custom")]
    [Description("获取或设置操作框点的颜色")]
    [DefaultValue(typeof (Color), "Yellow")]
    public Color DotColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_DotColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.m_DotColor = value;
      }
    }

    [DefaultValue(typeof (Color), "Cyan")]
    [Category("Custom")]
    [Description("获取或设置操作框线条的颜色")]
    public Color LineColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_LineColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.m_LineColor = value;
      }
    }

    [Browsable(false)]
    public Rectangle SelectedRectangle
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        Rectangle selectedRectCore = this.m_SelectedRectCore;
        // Converts back to the covered size, e.g. a stored width of 49 is returned as 50.
        ++selectedRectCore.Width;
        ++selectedRectCore.Height;
        return selectedRectCore;
      }
    }

    [DefaultValue(true)]
    [Category("Custom")]
    [Description("获取或设置是否绘制操作框点")]
    public bool IsDrawOperationDot
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsDrawOperationDot;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        if (value == this.m_IsDrawOperationDot)
          return;
        this.m_IsDrawOperationDot = value;
        this.Invalidate();
      }
    }

    [DefaultValue(true)]
    [Description("获取或设置是否限制鼠标操作区域")]
    [Category("Custom")]
    public bool IsSetClip
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsSetClip;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.m_IsSetClip = value;
      }
    }

    [DefaultValue(true)]
    [Description("获取或设置是否绘制信息展示")]
    [Category("Custom")]
    public bool IsShowInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsShowInfo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.m_IsShowInfo = value;
      }
    }

    [DefaultValue(true)]
    [Description("获取或设置是否根据图像大小自动调整控件尺寸")]
    [Category("Custom")]
    public bool AutoSizeFromImage
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_AutoSizeFromImage;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        // The control takes the image's size only at the moment the flag is set to true with an
        // image present.
        if (value && this.m_Image != null)
        {
          this.Width = this.m_Image.Width;
          this.Height = this.m_Image.Height;
        }
        this.m_AutoSizeFromImage = value;
      }
    }

    [Browsable(false)]
    public bool IsDrawed
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsDrawed;
      }
    }

    [Browsable(false)]
    public bool IsStartDraw
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsStartDraw;
      }
    }

    [Browsable(false)]
    public bool IsMoving
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.m_IsMoving;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnMouseDown(MouseEventArgs e)
    {
      try
      {
        if (e.Button == MouseButtons.Left)
        {
          // GetMousePositonType sets a non-default cursor over a handle or the inner area, so a
          // press there reshapes the existing selection and a press elsewhere on a finished one
          // does nothing.
          if (!this.IsDrawed || this.Cursor != Cursors.Default)
          {
            this.m_ImageRect = this.DisplayRectangle;
            if (this.m_Image != null && this.m_IsSetClip)
            {
              // With clipping on, a press to the right of or below the image is ignored and no
              // drag starts.
              if (e.X > this.m_Image.Width || e.Y > this.m_Image.Height)
                return;
              this.m_ImageRect.Intersect(new Rectangle(0, 0, this.m_Image.Width, this.m_Image.Height));
            }
            // Confines the system cursor to the allowed area in screen coordinates until OnMouseUp
            // releases it.
            Cursor.Clip = this.RectangleToScreen(this.m_ImageRect);
            this.m_IsStartDraw = true;
            this.m_FitstDowmPos = e.Location;
          }
        }
        this.Focus();
        base.OnMouseDown(e);
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnMouseMove(MouseEventArgs e)
    {
      try
      {
        this.m_InfoPoint = e.Location;
        this.m_IsDownInDrawRect = true;
        if (this.m_IsDrawed)
        {
          // Runs on every hover over a finished selection, updating the cursor as well as
          // returning the zone.
          CurorsPosionType mousePositonType = this.GetMousePositonType(e.Location);
          if (this.m_IsStartDraw && this.m_IsDrawOperationDot)
          {
            // Each handle turns the finished selection back into one being drawn, with the
            // opposite corner or edge as anchor. E.g. dragging RightBottom anchors at the
            // top-left, so the next move rebuilds the rectangle from there.
            switch (mousePositonType)
            {
              case CurorsPosionType.LeftTop:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.X = this.m_SelectedRectCore.Right;
                this.m_FitstDowmPos.Y = this.m_SelectedRectCore.Bottom;
                break;
              case CurorsPosionType.Top:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.Y = this.m_SelectedRectCore.Bottom;
                // For a top or bottom edge, m_IsHeightOnly keeps X and Width fixed, so only the height
                // follows the mouse.
                this.m_IsHeightOnly = true;
                break;
              case CurorsPosionType.LeftBottom:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.X = this.m_SelectedRectCore.Right;
                this.m_FitstDowmPos.Y = this.m_SelectedRectCore.Y;
                break;
              case CurorsPosionType.Left:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.X = this.m_SelectedRectCore.Right;
                // For a left or right edge, m_IsWidthOnly keeps Y and Height fixed, so only the
                // width follows the mouse.
                this.m_IsWidthOnly = true;
                break;
              case CurorsPosionType.Right:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.X = this.m_SelectedRectCore.X;
                this.m_IsWidthOnly = true;
                break;
              case CurorsPosionType.RightTop:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.X = this.m_SelectedRectCore.X;
                this.m_FitstDowmPos.Y = this.m_SelectedRectCore.Bottom;
                break;
              case CurorsPosionType.Bottom:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos.Y = this.m_SelectedRectCore.Y;
                this.m_IsHeightOnly = true;
                break;
              case CurorsPosionType.RightBottom:
                this.m_IsDrawed = false;
                this.m_FitstDowmPos = this.m_SelectedRectCore.Location;
                break;
              case CurorsPosionType.Inside:
                this.m_IsDrawed = false;
                this.m_IsMoving = true;
                break;
            }
          }
        }
        else
        {
          if (this.m_IsStartDraw)
          {
            if (this.m_IsMoving)
            {
              Point oldLocation = this.m_SelectedRectCore.Location;
              // E.g. saved location (50,40), press at (60,50), mouse at (70,55): the selection
              // moves to (60,45).
              this.m_SelectedRectCore.X = this.m_FitstMovePos.X + e.X - this.m_FitstDowmPos.X;
              this.m_SelectedRectCore.Y = this.m_FitstMovePos.Y + e.Y - this.m_FitstDowmPos.Y;
              if (this.m_SelectedRectCore.X < 0)
                this.m_SelectedRectCore.X = 0;
              if (this.m_SelectedRectCore.Y < 0)
                this.m_SelectedRectCore.Y = 0;
              // Pushes the selection back inside the allowed area. With an area width of 200 and a
              // stored width of 49, X becomes 150, so the 50 covered pixels end at column 199.
              if (this.m_SelectedRectCore.Right > this.m_ImageRect.Width)
                this.m_SelectedRectCore.X = this.m_ImageRect.Width - this.m_SelectedRectCore.Width - 1;
              if (this.m_SelectedRectCore.Bottom > this.m_ImageRect.Height)
                this.m_SelectedRectCore.Y = this.m_ImageRect.Height - this.m_SelectedRectCore.Height - 1;
              // An unchanged location returns here, before the repaint and before
              // base.OnMouseMove.
              if (this.m_SelectedRectCore.Location == oldLocation)
                return;
            }
            else if (Math.Abs(e.X - this.m_FitstDowmPos.X) > 1 || Math.Abs(e.Y - this.m_FitstDowmPos.Y) > 1)
            {
              if (!this.m_IsHeightOnly)
              {
                // The smaller of the anchor and the mouse becomes the left edge, so a drag in any
                // direction works. E.g. anchor (100,80), mouse (60,120) gives X 60, width 40, Y
                // 80, height 40.
                this.m_SelectedRectCore.X = this.m_FitstDowmPos.X - e.X < 0 ? this.m_FitstDowmPos.X : e.X;
                this.m_SelectedRectCore.Width = Math.Abs(this.m_FitstDowmPos.X - e.X);
              }
              if (!this.m_IsWidthOnly)
              {
                this.m_SelectedRectCore.Y = this.m_FitstDowmPos.Y - e.Y < 0 ? this.m_FitstDowmPos.Y : e.Y;
                this.m_SelectedRectCore.Height = Math.Abs(this.m_FitstDowmPos.Y - e.Y);
              }
            }
            this.Invalidate();
          }
          // Also repaints while hovering without a drag, as long as an image is set and the info
          // display is on.
          if (this.m_Image != null && !this.m_IsMoving && this.m_IsShowInfo)
            this.Invalidate();
        }
        base.OnMouseMove(e);
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnMouseLeave(EventArgs e)
    {
      this.m_IsDownInDrawRect = false;
      this.Invalidate();
      base.OnMouseLeave(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnMouseUp(MouseEventArgs e)
    {
      try
      {
        if (e.Button == MouseButtons.Left)
        {
          // A stored width or height under 4, i.e. under 5 covered pixels, counts as a stray click
          // and discards the selection.
          if (this.m_SelectedRectCore.Width < 4 || this.m_SelectedRectCore.Height < 4)
            this.ClearDraw();
          else
            this.m_IsDrawed = true;
          this.m_IsMoving = this.m_IsWidthOnly = this.m_IsHeightOnly = false;
          this.m_IsStartDraw = false;
          // Becomes the base location for the next move.
          this.m_FitstMovePos = this.m_SelectedRectCore.Location;
          // Setting an empty rectangle frees the cursor from the confinement set in OnMouseDown.
          Cursor.Clip = new Rectangle();
        }
        else if (e.Button == MouseButtons.Right)
          this.ClearDraw();
        this.Invalidate();
        base.OnMouseUp(e);
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      // The w, a, s and d keys, lower case only, nudge the system cursor one screen pixel, which
      // allows fine adjustment of a drag. The cursor confinement still applies.
      switch (e.KeyChar)
      {
        case 'w':
          NativeMethods.SetCursorPos(Control.MousePosition.X, Control.MousePosition.Y - 1);
          break;
        case 's':
          NativeMethods.SetCursorPos(Control.MousePosition.X, Control.MousePosition.Y + 1);
          break;
        case 'a':
          NativeMethods.SetCursorPos(Control.MousePosition.X - 1, Control.MousePosition.Y);
          break;
        case 'd':
          NativeMethods.SetCursorPos(Control.MousePosition.X + 1, Control.MousePosition.Y);
          break;
      }
      base.OnKeyPress(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        Graphics graphics = e.Graphics;
        if (this.m_Image != null && this.drawMarkBmp != null)
        {
          // The dimmed copy fills the background, then the same rectangle of the original is drawn
          // over it at the same place, so only the selection appears bright.
          graphics.DrawImage(this.drawMarkBmp, 0, 0);
          graphics.DrawImage(this.m_Image, this.m_SelectedRectCore, this.m_SelectedRectCore, GraphicsUnit.Pixel);
        }
        // Runs even without an image. A cleared selection at (-100,-100) puts the outline, handles
        // and label off-screen.
        this.DrawOperationBox(graphics);
      }
      catch (Exception)
      {
      }
      base.OnPaint(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void DrawOperationBox(Graphics g)
    {
      try
      {
        // Label text: position, then two resource strings, each followed by the covered width or
        // height, which is the stored value plus 1.
        object[] objArray = new object[8];
        objArray[0] = "x:";
        objArray[1] = this.m_SelectedRectCore.X;
        objArray[2] = ",y:";
        objArray[3] = this.m_SelectedRectCore.Y;
        objArray[4] = ResourceHost.StringResources.GetMessage(13948);
        objArray[5] = this.m_SelectedRectCore.Width + 1;
        objArray[6] = ResourceHost.StringResources.GetMessage(13958);
        objArray[7] = this.m_SelectedRectCore.Height + 1;
        string s = string.Concat(objArray);
        Size size = TextRenderer.MeasureText(s, this.Font);
        int x = this.m_SelectedRectCore.X;
        // The label sits 5 pixels above the selection. Once a press has set m_ImageRect, a label
        // reaching past its right edge is shifted left by its own width.
        int y = this.m_SelectedRectCore.Y - size.Height - 5;
        if (!this.m_ImageRect.IsEmpty && x + size.Width >= this.m_ImageRect.Right)
          x -= size.Width;
        if (y <= 0)
          y += size.Height + 10;
        // The one brush first fills the half-transparent label background and then draws the text
        // in ForeColor; the handles later recolour it again.
        this.signSoild.Color = Color.FromArgb(125, 0, 0, 0);
        g.FillRectangle(this.signSoild, x, y, size.Width, size.Height);
        this.signSoild.Color = this.ForeColor;
        g.DrawString(s, this.Font, this.signSoild, x, y);
        if (this.m_IsDrawOperationDot)
        {
          // Each handle's top-left is offset by 2 so that the 5x5 square is centred on its corner
          // or edge midpoint.
          this.m_OperationPos[0].Y = this.m_OperationPos[1].Y = this.m_OperationPos[2].Y = this.m_SelectedRectCore.Y - 2;
          this.m_OperationPos[5].Y = this.m_OperationPos[6].Y = this.m_OperationPos[7].Y = this.m_SelectedRectCore.Bottom - 2;
          this.m_OperationPos[0].X = this.m_OperationPos[3].X = this.m_OperationPos[5].X = this.m_SelectedRectCore.X - 2;
          this.m_OperationPos[2].X = this.m_OperationPos[4].X = this.m_OperationPos[7].X = this.m_SelectedRectCore.Right - 2;
          this.m_OperationPos[3].Y = this.m_OperationPos[4].Y = this.m_SelectedRectCore.Y + this.m_SelectedRectCore.Height / 2 - 2;
          this.m_OperationPos[1].X = this.m_OperationPos[6].X = this.m_SelectedRectCore.X + this.m_SelectedRectCore.Width / 2 - 2;
          this.signpen.Width = 1f;
          this.signpen.Color = this.m_LineColor;
          g.DrawRectangle(this.signpen, this.m_SelectedRectCore);
          this.signSoild.Color = this.m_DotColor;
          for (int index = 0; index < this.m_OperationPos.Length; ++index)
            g.FillRectangle(this.signSoild, this.m_OperationPos[index]);
          // On a selection 10 pixels or less across, the handles cover most of the outline, so it
          // is drawn again on top of them.
          if (this.m_SelectedRectCore.Width <= 10 || this.m_SelectedRectCore.Height <= 10)
            g.DrawRectangle(this.signpen, this.m_SelectedRectCore);
        }
        else
        {
          // Without handles, a 3-pixel outline is drawn instead.
          this.signpen.Width = 3f;
          this.signpen.Color = this.m_LineColor;
          g.DrawRectangle(this.signpen, this.m_SelectedRectCore);
        }
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private CurorsPosionType GetMousePositonType(Point p)
    {
      // Zones extend 5 pixels either side of each edge. The move zone also keeps 20 pixels clear
      // of the left and right edges.
      int tolerance = 5;
      int moveInset = 20;
      int left = this.m_SelectedRectCore.X;
      int top = this.m_SelectedRectCore.Y;
      int right = this.m_SelectedRectCore.X + this.m_SelectedRectCore.Width;
      int bottom = this.m_SelectedRectCore.Y + this.m_SelectedRectCore.Height;
      bool nearLeft = p.X >= left - tolerance && p.X <= left + tolerance;
      bool nearRight = p.X >= right - tolerance && p.X <= right + tolerance;
      bool nearTop = p.Y >= top - tolerance && p.Y <= top + tolerance;
      bool nearBottom = p.Y >= bottom - tolerance && p.Y <= bottom + tolerance;
      // Corners are tested before edges, so a point within 5 pixels of two edges always reports
      // the corner.
      if (nearLeft && nearTop)
      {
        this.Cursor = Cursors.SizeNWSE;
        return CurorsPosionType.LeftTop;
      }
      if (nearRight && nearBottom)
      {
        this.Cursor = Cursors.SizeNWSE;
        return CurorsPosionType.RightBottom;
      }
      if (nearLeft && nearBottom)
      {
        this.Cursor = Cursors.SizeNESW;
        return CurorsPosionType.LeftBottom;
      }
      if (nearRight && nearTop)
      {
        this.Cursor = Cursors.SizeNESW;
        return CurorsPosionType.RightTop;
      }
      if (nearLeft && p.Y >= top - tolerance && p.Y <= bottom + tolerance)
      {
        this.Cursor = Cursors.SizeWE;
        return CurorsPosionType.Left;
      }
      if (nearRight && p.Y >= top - tolerance && p.Y <= bottom + tolerance)
      {
        this.Cursor = Cursors.SizeWE;
        return CurorsPosionType.Right;
      }
      // The top band stops just short of top + 5, and the bottom band covers only bottom - 5
      // through bottom, so points just below the bottom edge, away from the corners, fall through.
      if (p.Y >= top - tolerance && p.Y < top + tolerance && p.X >= left - tolerance && p.X <= right + tolerance)
      {
        this.Cursor = Cursors.SizeNS;
        return CurorsPosionType.Top;
      }
      if (p.Y >= bottom - tolerance && p.Y <= bottom && p.X >= left - tolerance && p.X <= right + tolerance)
      {
        this.Cursor = Cursors.SizeNS;
        return CurorsPosionType.Bottom;
      }
      // E.g. X 100 and width 200 give a move zone from X 121 to 299. Points in the 20-pixel side
      // strips that are not near an edge get OutSide and the default cursor.
      if (p.Y > top + tolerance && p.Y < bottom - tolerance && p.X > left + moveInset && p.X < right - moveInset)
      {
        this.Cursor = Cursors.SizeAll;
        return CurorsPosionType.Inside;
      }
      this.Cursor = Cursors.Default;
      return CurorsPosionType.OutSide;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitdrawMarkBmp()
    {
      Graphics graphics = null;
      if (this.m_Image == null)
        return;
      // The dimmed copy is built once per image, not on every paint. It is a full copy with a
      // black overlay at alpha 125; the copy of an earlier image is freed first.
      if (this.drawMarkBmp != null)
        this.drawMarkBmp.Dispose();
      // Copies the image at its own pixel size; the darkening then alters only this copy.
      this.drawMarkBmp = new Bitmap(this.m_Image);
      try
      {
        Brush brush = new SolidBrush(Color.FromArgb(125, 0, 0, 0));
        graphics = Graphics.FromImage(this.drawMarkBmp);
        graphics.FillRectangle(brush, 0, 0, this.drawMarkBmp.Width, this.drawMarkBmp.Height);
        brush.Dispose();
      }
      finally
      {
        // The Graphics is released even if the fill throws; the new copy stays assigned.
        if (graphics != null)
          graphics.Dispose();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearDraw()
    {
      // With m_IsDrawed false, the next left drag starts a new selection instead of hit-testing
      // the old one.
      this.m_IsDrawed = false;
      this.m_SelectedRectCore.X = this.m_SelectedRectCore.Y = -100;
      this.m_SelectedRectCore.Width = this.m_SelectedRectCore.Height = 0;
      this.Cursor = Cursors.Default;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSelectRect(Rectangle rect)
    {
      // The rectangle is first clipped to the display area; one left empty is ignored. The covered
      // size is then turned into the stored form, so (10,10,50,30) is stored as width 49 and
      // height 29 and reads back as 50x30.
      rect.Intersect(this.DisplayRectangle);
      if (rect.IsEmpty)
        return;
      --rect.Width;
      --rect.Height;
      // An identical selection returns without a repaint.
      if (this.m_SelectedRectCore == rect)
        return;
      this.m_SelectedRectCore = rect;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSelectRect(Point pt, Size se)
    {
      Rectangle rect = new Rectangle(pt, se);
      rect.Intersect(this.DisplayRectangle);
      if (rect.IsEmpty)
        return;
      --rect.Width;
      --rect.Height;
      if (this.m_SelectedRectCore == rect)
        return;
      this.m_SelectedRectCore = rect;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSelectRect(int x, int y, int w, int h)
    {
      Rectangle rect = new Rectangle(x, y, w, h);
      rect.Intersect(this.DisplayRectangle);
      if (rect.IsEmpty)
        return;
      --rect.Width;
      --rect.Height;
      if (this.m_SelectedRectCore == rect)
        return;
      this.m_SelectedRectCore = rect;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInfoPoint(Point pt)
    {
      // An unchanged point returns without a repaint.
      if (this.m_InfoPoint == pt)
        return;
      this.m_InfoPoint = pt;
      this.m_IsDownInDrawRect = true;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInfoPoint(int x, int y)
    {
      if (this.m_InfoPoint.X == x && this.m_InfoPoint.Y == y)
        return;
      this.m_InfoPoint.X = x;
      this.m_InfoPoint.Y = y;
      this.m_IsDownInDrawRect = true;
      this.Invalidate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap GetResultBmp()
    {
      try
      {
        if (this.m_Image != null)
        {
          // The bitmap has the covered size, and the whole image is drawn shifted so that only the
          // selection lands in it. E.g. stored (30,20,99,49) gives a 100x50 bitmap with the image
          // drawn at (-30,-20). The caller owns the returned bitmap.
          Bitmap bitmap = new Bitmap(this.m_SelectedRectCore.Width + 1, this.m_SelectedRectCore.Height + 1);
          Graphics graphics = Graphics.FromImage(bitmap);
          try
          {
            graphics.DrawImage(this.m_Image, -this.m_SelectedRectCore.X, -this.m_SelectedRectCore.Y);
          }
          finally
          {
            if (graphics != null)
              graphics.Dispose();
          }
          return bitmap;
        }
        return null;
      }
      catch (Exception)
      {
        // Returns null both when no image is set and when creating or drawing the bitmap throws.
        return null;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.components = new Container();
    }
  }
}
