/*
 * Handles the capture window's closing, mouse-leave, color-change, cancel and panel-border paint
 * events, and adds many internal static helpers. Each helper casts an object argument to a
 * WinForms, GDI+ or capture type (Form, Control, ImageProcessBox, MouseHook, ColorBox, Timer,
 * Graphics, Pen) and reads, sets or calls one member on it. Both closing handlers unload the mouse
 * hook first and then dispose the layers. Both cancel paths set DialogResult before closing.
 * Because the helpers take object, a wrong argument type fails only at run time with
 * InvalidCastException, and a null argument fails with NullReferenceException when its member is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 这是一个截图工具界面窗体。
    /// </summary>
    public partial class FrmCapture : Form
    {
        #region  资源回收
        /// <summary>
        /// 资源回收
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosingReleaseHook(object sender, FormClosingEventArgs e)
        {
            // The hook is unloaded before the layers are disposed; OnFormClosingCleanup repeats
            // both steps in the same order, so attaching both handlers to one form runs each step
            // twice per close.
            UnloadMouseHook(mouseHook);

            DisposeLayers();
        }

        /// <summary>
        /// 资源回收
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosingCleanup(object sender, FormClosingEventArgs e)
        {
            // Same steps and order as OnFormClosingReleaseHook; a change to the release sequence
            // in one handler needs the same change in the other to keep them equivalent.
            UnloadMouseHook(mouseHook);

            DisposeLayers();
        }
        #endregion

        private void OnMouseLeaveResetCursor(object sender, EventArgs e)
        {
            // Leaving the form resets any cursor chosen while the pointer was over it, such as the
            // Cross or SizeAll cursors that helpers below return.
            this.Cursor = Cursors.Default;
        }

        private void OnMouseLeaveSetDefaultCursor(object sender, EventArgs e)
        {
            // Same body as OnMouseLeaveResetCursor; either one can serve as a MouseLeave handler.
            this.Cursor = Cursors.Default;
        }

        private void OnColorChangedUpdateText(object sender, ColorChangedEventArgs e)
        {
            // The text editor's foreground follows the newly picked color, which GetChangedColor
            // derives from the event arguments.
            textEditor.ForeColor = GetChangedColor(e);
        }

        #region picture box
        private void OnCancelAndClose(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so code that showed the form with ShowDialog reads
            // Cancel as the result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnToolbarPanelPaint(object sender, PaintEventArgs e)
        {
            // Width and Height are reduced by one because a one-pixel pen covers x through x+width
            // inclusive; for a 100-pixel-wide panel the border runs from 0 to 99, while using
            // Width would put the right edge at 100 and clip it.
            e.Graphics.DrawRectangle(GetSteelBluePen(), 0, 0, toolbarPanel.Width - 1, toolbarPanel.Height - 1);
        }

        private void OnOptionsPanelPaint(object sender, PaintEventArgs e)
        {
            // Same one-pixel inner border as the toolbar panel, sized from the options panel's own
            // dimensions.
            e.Graphics.DrawRectangle(GetSteelBluePen(), 0, 0, optionsPanel.Width - 1, optionsPanel.Height - 1);
        }
        #endregion

        private void DisableInput()
        {
            // A disabled form ignores mouse and keyboard input for itself and every child control
            // until Enabled is set back to true, for example through SetControlEnabled.
            this.Enabled = false;
        }

        private void CancelAndCloseForm()
        {
            // Same cancel-then-close sequence as OnCancelAndClose, but callable without event
            // arguments.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        internal static void SetFormBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }

        internal static void SetFormLocation(object form, Point location)
        {
            ((Form)form).Location = location;
        }

        /// <summary>
        /// The Screen is returned as object and is meant for GetScreenBounds, which casts it back
        /// to Screen.
        /// </summary>
        internal static object GetPrimaryScreen()
        {
            return Screen.PrimaryScreen;
        }

        internal static Rectangle GetScreenBounds(object screen)
        {
            // Bounds cover the whole monitor, including the taskbar area; for a 1920x1080 primary
            // monitor at the origin this is (0, 0, 1920, 1080).
            return ((Screen)screen).Bounds;
        }

        internal static void SetFormSize(object form, Size size)
        {
            ((Form)form).Size = size;
        }

        internal static void SetFormTopMost(object form, bool value)
        {
            ((Form)form).TopMost = value;
        }

        internal static void SetFormShowInTaskbar(object form, bool value)
        {
            ((Form)form).ShowInTaskbar = value;
        }

        /// <summary>
        /// The handler must already be a FormClosingEventHandler instance; a delegate of another
        /// type with the same signature, such as a plain EventHandler, fails the cast.
        /// </summary>
        internal static void AddFormClosingHandler(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }

        internal static void AddControlMouseLeaveHandler(object control, object handler)
        {
            ((Control)control).MouseLeave += (EventHandler)handler;
        }

        /// <summary>
        /// After disposal the image's GDI+ resources are released and any further use of it throws.
        /// </summary>
        internal static void DisposeImage(object image)
        {
            ((Image)image).Dispose();
        }

        /// <summary>
        /// List.Clear only removes the entries and does not dispose the bitmaps; disposing them
        /// first, for example with DisposeImage, is up to the caller.
        /// </summary>
        internal static void ClearBitmapList(object list)
        {
            ((List<Bitmap>)list).Clear();
        }

        internal static void ReleaseImageProcessBoxResources(object box)
        {
            ((ImageProcessBox)box).DeleResource();
        }

        internal static void CollectGarbage()
        {
            // Forces an immediate, blocking collection of all generations.
            GC.Collect();
        }

        internal static bool GetIsShowInfo(object box)
        {
            return ((ImageProcessBox)box).IsShowInfo;
        }

        internal static void SetIsShowInfo(object box, bool value)
        {
            ((ImageProcessBox)box).IsShowInfo = value;
        }

        internal static Color GetDotColor(object box)
        {
            return ((ImageProcessBox)box).DotColor;
        }

        internal static void SetDotColor(object box, Color value)
        {
            ((ImageProcessBox)box).DotColor = value;
        }

        internal static Color GetLineColor(object box)
        {
            return ((ImageProcessBox)box).LineColor;
        }

        internal static void SetLineColor(object box, Color value)
        {
            ((ImageProcessBox)box).LineColor = value;
        }

        internal static void SetControlVisible(object control, bool value)
        {
            ((Control)control).Visible = value;
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static int GetControlBottom(object control)
        {
            return ((Control)control).Bottom;
        }

        internal static void SetControlHeight(object control, int height)
        {
            ((Control)control).Height = height;
        }

        internal static int GetControlRight(object control)
        {
            return ((Control)control).Right;
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static void AddControlPaintHandler(object control, object handler)
        {
            ((Control)control).Paint += (PaintEventHandler)handler;
        }

        internal static void AddControlClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        internal static void SetTextBoxBorderStyle(object textBox, BorderStyle style)
        {
            ((TextBoxBase)textBox).BorderStyle = style;
        }

        internal static Color GetRedColor()
        {
            return Color.Red;
        }

        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        internal static void AddColorBoxColorChangedHandler(object colorBox, object handler)
        {
            ((ColorBox)colorBox).ColorChanged += (ColorBox.ColorChangedHandler)handler;
        }

        internal static object GetComposedImage(bool captureCursor, bool fromClipBoard)
        {
            // Passes both flags unchanged to ComposeImage and returns its image as object.
            return ComposeImage(captureCursor, fromClipBoard);
        }

        internal static void SetBaseImage(object box, object image)
        {
            ((ImageProcessBox)box).BaseImage = (Image)image;
        }

        internal static bool StartMouseHook(object hook)
        {
            // Returns SetHook's success flag unchanged.
            return ((MouseHook)hook).SetHook();
        }

        internal static void AddMouseHookEventHandler(object hook, object handler)
        {
            ((MouseHook)hook).MHookEvent += (MouseHook.MHookEventHandler)handler;
        }

        internal static void SetIsDrawOperationDot(object box, bool value)
        {
            ((ImageProcessBox)box).IsDrawOperationDot = value;
        }

        internal static object BeginInvokeDelegate(object control, object method)
        {
            // Queues the delegate to run on the control's UI thread and returns an IAsyncResult at
            // once; the control's window handle must already exist, otherwise BeginInvoke throws
            // InvalidOperationException.
            return ((Control)control).BeginInvoke((Delegate)method);
        }

        internal static void SetTimerInterval(object timer, int interval)
        {
            ((System.Windows.Forms.Timer)timer).Interval = interval;
        }

        internal static void SetTimerEnabled(object timer, bool value)
        {
            ((System.Windows.Forms.Timer)timer).Enabled = value;
        }

        internal static bool GetControlEnabled(object control)
        {
            return ((Control)control).Enabled;
        }

        internal static Point GetMousePosition()
        {
            // MousePosition is in screen coordinates, unlike GetMouseLocation, which returns
            // coordinates relative to the control that raised the mouse event.
            return Control.MousePosition;
        }

        internal static void SetBoxInfoPoint(object box, int x, int y)
        {
            ((ImageProcessBox)box).SetInfoPoint(x, y);
        }

        internal static ButtonStatus GetMouseButton(object args)
        {
            return ((MHookEventArgs)args).MButton;
        }

        internal static void SetControlEnabled(object control, bool value)
        {
            ((Control)control).Enabled = value;
        }

        internal static bool GetIsDrawed(object box)
        {
            return ((ImageProcessBox)box).IsDrawed;
        }

        internal static bool GetIsSelected(object button)
        {
            return ((ToolButton)button).IsSelected;
        }

        internal static object GetControlCursor(object control)
        {
            return ((Control)control).Cursor;
        }

        internal static object GetSizeAllCursor()
        {
            return Cursors.SizeAll;
        }

        internal static bool CursorNotEquals(object first, object second)
        {
            // Both arguments are cast to Cursor before the comparison, so a non-Cursor argument
            // throws instead of returning true; CursorEquals below is the negated counterpart.
            return (Cursor)first != (Cursor)second;
        }

        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }

        internal static MouseButtons GetMouseButtons(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        internal static Rectangle GetSelectedRectangle(object box)
        {
            return ((ImageProcessBox)box).SelectedRectangle;
        }

        internal static Point GetMouseLocation(object args)
        {
            return ((MouseEventArgs)args).Location;
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static bool FocusControl(object control)
        {
            return ((Control)control).Focus();
        }

        internal static void SetCursorClip(Rectangle rect)
        {
            // Clip is given in screen coordinates and confines the system pointer to that
            // rectangle, across the whole desktop rather than only this form.
            Cursor.Clip = rect;
        }

        internal static object GetCrossCursor()
        {
            return Cursors.Cross;
        }

        internal static void SetControlCursor(object control, object cursor)
        {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        internal static bool GetIsStartDraw(object box)
        {
            return ((ImageProcessBox)box).IsStartDraw;
        }

        internal static bool GetControlVisible(object control)
        {
            return ((Control)control).Visible;
        }

        internal static object CreateGraphicsFromImage(object image)
        {
            // The returned Graphics is owned by the caller and must be disposed, for example with
            // DisposeObject; GDI+ cannot create a Graphics on an image with an indexed pixel
            // format and throws instead.
            return Graphics.FromImage((Image)image);
        }

        internal static Color GetSelectedColor(object colorBox)
        {
            return ((ColorBox)colorBox).SelectedColor;
        }

        internal static void SetSmoothingMode(object graphics, SmoothingMode mode)
        {
            ((Graphics)graphics).SmoothingMode = mode;
        }

        internal static int GetMouseX(object args)
        {
            return ((MouseEventArgs)args).X;
        }

        internal static int GetMouseY(object args)
        {
            return ((MouseEventArgs)args).Y;
        }

        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        internal static void ClearGraphics(object graphics, Color color)
        {
            ((Graphics)graphics).Clear(color);
        }

        internal static int GetAbsoluteValue(int value)
        {
            // Turns a signed difference into a length: a drag from x = 120 to x = 95 gives 95 -
            // 120 = -25, and the result is 25. Math.Abs throws OverflowException for int.MinValue.
            return Math.Abs(value);
        }

        internal static void DrawRectangleOnGraphics(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, x, y, width, height);
        }

        internal static void InvalidateControl(object control)
        {
            ((Control)control).Invalidate();
        }

        internal static object GetRedPen()
        {
            // Pens.Red is a shared, immutable system pen, so it cannot take SetPenCustomEndCap or
            // SetPenLineJoin and must not be passed to DisposePen; those calls throw on it.
            return Pens.Red;
        }

        internal static void DrawLineOnGraphics(object graphics, object pen, int x1, int y1, int x2, int y2)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, x1, y1, x2, y2);
        }

        internal static void DrawEllipseOnGraphics(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawEllipse((Pen)pen, x, y, width, height);
        }

        internal static void SetPenCustomEndCap(object pen, object cap)
        {
            ((Pen)pen).CustomEndCap = (CustomLineCap)cap;
        }

        internal static Size PointToSize(Point point)
        {
            // The conversion maps X to Width and Y to Height, so (30, 40) becomes a size of 30 by
            // 40.
            return (Size)point;
        }

        internal static Size SubtractSizes(Size first, Size second)
        {
            // Subtraction works component by component: (50, 40) minus (10, 15) gives (40, 25),
            // which SizeToPoint turns back into the point (40, 25).
            return first - second;
        }

        internal static Point SizeToPoint(Size size)
        {
            return (Point)size;
        }

        internal static void DrawLineFromPoints(object graphics, object pen, Point start, Point end)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, start, end);
        }

        internal static void SetPenLineJoin(object pen, LineJoin lineJoin)
        {
            ((Pen)pen).LineJoin = lineJoin;
        }

        internal static void DisposePen(object pen)
        {
            ((Pen)pen).Dispose();
        }

        internal static void DisposeObject(object obj)
        {
            ((IDisposable)obj).Dispose();
        }

        internal static bool GetControlIsDisposed(object control)
        {
            // Reports true once the control has been disposed, after which property access or
            // BeginInvokeDelegate on it throws.
            return ((Control)control).IsDisposed;
        }

        internal static void ClearImageProcessBoxDraw(object box)
        {
            ((ImageProcessBox)box).ClearDraw();
        }

        internal static object GetResultBitmap(object box)
        {
            // Returns whatever GetResultBmp produces, typed as object.
            return ((ImageProcessBox)box).GetResultBmp();
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        internal static bool CursorEquals(object first, object second)
        {
            return (Cursor)first == (Cursor)second;
        }

        internal static bool PointNotEquals(Point first, Point second)
        {
            // Points compare by their X and Y values, so two separately created points (5, 7) are
            // equal.
            return first != second;
        }

        internal static bool PointEquals(Point first, Point second)
        {
            return first == second;
        }

        internal static object GetPaintGraphics(object args)
        {
            // This Graphics belongs to the paint event and is only valid while the handler runs;
            // the handler must not keep or dispose it.
            return ((PaintEventArgs)args).Graphics;
        }

        internal static int GetBitmapListCount(object list)
        {
            // Counts the entries now in the list; after ClearBitmapList it is 0.
            return ((List<Bitmap>)list).Count;
        }
    }
}
