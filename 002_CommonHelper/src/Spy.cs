/*
 * Captures the identity of the window under a screen point (handle, class name, text and
 * DPI-scaled bounds) into WindowInfo snapshots, and can later check a saved control and parent
 * pair against what is on screen now. The three public capture methods share the private helpers
 * for text, class name and bounds. GetText compares fresh snapshots with saved ones and returns
 * the control's current text only when every check passes. The GlobalStatic.FormReginzeMoneyExt
 * flag decides whether the raw or the regular text query is tried first.
 */
using System;
using System.Linq;
using GlobalParams;
using System.Windows.Forms;
using System.Drawing;

namespace CommonHelper
{
    public static class Spy
    {


        /// <summary>
        /// Keeps the query point with the window data so GetText can look up the window at the same
        /// point again.
        /// </summary>
        public class WindowInfo
        {
            public string Class { get; set; }
            public IntPtr Handle { get; set; }
            public string Text { get; set; }
            public Rectangle Bounds { get; set; }

            public WinAPI.POINT Point { get; set; }
            public WindowInfo() {
            }

            public WindowInfo(string className, IntPtr handle, string text, Rectangle bounds, WinAPI.POINT _Point)
            {  
                Class = className;
                Handle = handle;
                Text = text;
                Bounds = bounds;
                Point = _Point;
            }
        }

        public static WindowInfo GetCurrentWindowInfo(WinAPI.POINT _POINT)
        {
            IntPtr hwnd = WinAPI.WindowFromPoint(_POINT);// находим окно по курсору
            string text = WinAPI.GetWindowTextRaw(hwnd);

            // Falls back to the mode-dependent reader only when the raw text is empty or
            // whitespace.
            if (string.IsNullOrWhiteSpace(text))
            {
                text = ReadWindowText(hwnd);
            }

            string className = ReadClassName(hwnd);// находим имя класса окна по хэндлу
            Rectangle bounds = GetWindowBounds(hwnd);

            return new WindowInfo(className, hwnd, text, bounds, _POINT);
        }

        /// <summary>
        /// If the window has no parent, the result has a zero handle, empty class and text, and
        /// default bounds, but it still carries the point.
        /// </summary>
        public static WindowInfo GetParentWindowInfo(WinAPI.POINT _POINT)
        {
            IntPtr hwnd = WinAPI.WindowFromPoint(_POINT);// находим окно по курсору
            IntPtr hwndTmp = WinAPI.GetParent(hwnd);
            string className = string.Empty;
            IntPtr hwndParent = IntPtr.Zero;
            string text = string.Empty;
            Rectangle bounds = default(Rectangle);

            if (hwndTmp != IntPtr.Zero)
            {
                hwndParent = hwndTmp;
                text = ReadWindowText(hwndTmp);
                className = ReadClassName(hwndTmp);
                bounds = GetWindowBounds(hwndTmp);
            }

            return new WindowInfo(className, hwndParent, text, bounds, _POINT);
        }

        /// <summary>
        /// Every failed check returns an empty string, so a caller cannot tell which check failed.
        /// </summary>
        public static string GetText(WindowInfo _control, WindowInfo _controlParent)
        {
            WindowInfo currentWindow = GetCurrentWindowInfo(_control.Point);

            if (_control.Class != currentWindow.Class)
                return "";

            var boundsControl = _control.Bounds;
            var boundsCurrentWindow = currentWindow.Bounds;

            // Only the top-left corner is compared, so a window that was resized but not moved
            // still matches.
            if (boundsControl.X != boundsCurrentWindow.X || boundsControl.Y != boundsCurrentWindow.Y)
                return "";

            WindowInfo parentInfo = GetParentWindowInfo(_controlParent.Point);

            if (parentInfo.Class != _controlParent.Class)
                return "";

            var boundsParent = parentInfo.Bounds;

            if (boundsParent.X != _controlParent.Bounds.X || boundsParent.Y != _controlParent.Bounds.Y)
                return "";

            // This is a substring test, so a saved parent text that is empty always passes.
            if (!parentInfo.Text.Contains(_controlParent.Text))
                return "";

            return currentWindow.Text;
        }

        /// <summary>
        /// The stored point is the current cursor position, not a point taken from the handle. The
        /// text order here is the reverse of GetCurrentWindowInfo.
        /// </summary>
        public static WindowInfo GetWindowInfo(IntPtr _handle)
        {
            WinAPI.POINT point = default(WinAPI.POINT);
            point.X = Cursor.Position.X;
            point.Y = Cursor.Position.Y;

            string text = ReadWindowText(_handle);

            if (string.IsNullOrWhiteSpace(text))
                text = WinAPI.GetWindowTextRaw(_handle);

            string className = ReadClassName(_handle);
            Rectangle bounds = GetWindowBounds(_handle);

            return new WindowInfo(className, _handle, text, bounds, point);
        }

        private static string ReadWindowText(IntPtr hwnd)
        {
            return ReadTextForMode(hwnd, GlobalStatic.FormReginzeMoneyExt == 1);
        }

        /// <summary>
        /// The second query runs only when the first returns null or empty; a whitespace-only
        /// result is returned as it is.
        /// </summary>
        private static string ReadTextForMode(IntPtr hwnd, bool preferRaw)
        {
            string text;

            if (preferRaw)
            {
                text = WinAPI.GetWindowTextRaw(hwnd);

                if (string.IsNullOrEmpty(text))
                    text = WinAPI.GetWindowText(hwnd);
            }
            else
            {
                text = WinAPI.GetWindowText(hwnd);

                if (string.IsNullOrEmpty(text))
                    text = WinAPI.GetWindowTextRaw(hwnd);
            }

            return text;
        }

        private static string ReadClassName(IntPtr hwnd)
        {
            return WinAPI.GetClassName(hwnd);
        }

        private static Rectangle GetWindowBounds(IntPtr hwnd)
        {
            WinAPI.RECT rect;
            WinAPI.GetWindowRect(hwnd, out rect);

            // If reading the screen DPI throws, the value stays at 96 and the scale is 1, so the
            // rectangle passes through unchanged.
            float DeviceDpi = 96f;
            try
            {
                using (Graphics graph = Graphics.FromHwnd(IntPtr.Zero))
                {
                    DeviceDpi = graph.DpiX;
                }
            }
            catch
            {
            }

            // At 144 DPI the scale is 1.5, so Left 100 and Width 200 become 150 and 300.
            var Scale = DeviceDpi / 96f;// - стандарт отображающий 100 процентов масштаб отображения

            return new Rectangle(Convert.ToInt32(rect.Left * Scale),
                                Convert.ToInt32(rect.Top * Scale),
                                Convert.ToInt32(rect.Width * Scale),
                                Convert.ToInt32(rect.Height * Scale));
        }
    }
}
