/*
 * Builds a closed GraphicsPath for a rectangle whose corners are rounded according to a
 * RoundStyle. Callers own the returned path and must dispose it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 建立圆角路径
    /// </summary>
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// 建立带有圆角样式的路径；只有 style 选中的角是圆角。
        /// correction 为 true 时右、下各收进 1 像素，供画笔描边使用。
        /// </summary>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            int fix = correction ? 1 : 0;
            int right = rect.Right - fix;
            int bottom = rect.Bottom - fix;
            // The diameter is capped by the shorter side: radius 10 on a 15x40 rect gives diameter
            // 15, so the arcs meet but never overlap across the short side.
            int diameter = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height) - fix);
            if (radius <= 0 || diameter <= 0 || style == RoundStyle.None)
            {
                path.AddRectangle(Rectangle.FromLTRB(rect.X, rect.Y, right, bottom));
                return path;
            }
            // Top rounds the two top corners, Left the two left ones, and so on; All rounds all
            // four.
            bool topLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool topRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool bottomRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom;
            bool bottomLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom;
            // A corner that is not rounded gets a zero-length line at its exact point, so the
            // clockwise figure still passes through the square corner.
            if (topLeft) path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight) path.AddArc(right - diameter, rect.Y, diameter, diameter, 270, 90);
            else path.AddLine(right, rect.Y, right, rect.Y);
            if (bottomRight) path.AddArc(right - diameter, bottom - diameter, diameter, diameter, 0, 90);
            else path.AddLine(right, bottom, right, bottom);
            if (bottomLeft) path.AddArc(rect.X, bottom - diameter, diameter, diameter, 90, 90);
            else path.AddLine(rect.X, bottom, rect.X, bottom);
            path.CloseFigure();
            return path;
        }
    }
}
