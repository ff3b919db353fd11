/*
 * Paints a skinned gradient background onto a Graphics that is passed in as object, with an
 * optional white highlight band, a glass overlay and a double border. Callers enter through a
 * chain of wrappers that fill in defaults (corner radius 8, colour break 0.45) before reaching
 * PaintSkinBorder, which does all the drawing. The gradient's colour stops come from
 * OffsetColorChannels, which lightens the base colour by clamped per-channel offsets. Every
 * drawing step works from the same rect, which is shrunk when a border is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime;
using System.Runtime.CompilerServices;
using CCWin.SkinControl;
using CCWin.SkinClass;

namespace GradientPaint
{
    /// <summary>
    /// Holds only static helpers and keeps no state between calls.
    /// </summary>
    internal class GradientPainter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGradientBorder(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // Fixes the corner radius at 8 and forwards every other argument unchanged.
            DrawFullGlassBorder(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawFullGlassBorder(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // Forwards all arguments unchanged.
            DrawGlassBorder(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGlassBorder(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // The radius is passed on with a colour break at 0.45.
            DrawGradientBorderCustomRatio(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, 0.45f, drawBorder, drawGlass, mode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGradientBorderCustomRatio(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // Forwards all arguments unchanged; PaintSkinBorder does the actual painting.
            PaintSkinBorder(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PaintSkinBorder(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            LinearGradientBrush brush = null;
            // A one-pixel pen draws a rectangle's right and bottom edges one pixel past its Width
            // and Height, so shrinking by one keeps the border inside the original bounds.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            // The two Transparent end colours are placeholders that InterpolationColors replaces
            // below. A rect with zero width or height makes this constructor throw, so it must
            // still be at least one pixel in each direction after the shrink.
            brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode);
            try
            {
                // Alpha is never offset. For base (100,150,200), the ends become (135,174,209) and
                // the second stop becomes (113,158,203).
                Color[] array = new Color[]
                {
                        OffsetColorChannels(baseColor, 0, 35, 24, 9),
                        OffsetColorChannels(baseColor, 0, 13, 8, 3),
                        baseColor,
                        OffsetColorChannels(baseColor, 0, 35, 24, 9)
                };
                ColorBlend colorBlend = new ColorBlend();
                // With basePosition 0.45 the stops are 0, 0.45, 0.5 and 1. The colour eases from
                // the lightest tint at the edge, snaps to the base colour over the next 5 percent,
                // and then returns to the lightest tint. basePosition must stay within 0 to 0.95
                // so the positions remain ascending and end at 1.
                colorBlend.Positions = new float[]
                {
                    0f,
                    basePosition,
                    basePosition + 0.05f,
                    1f
                };
                // The colour array and the positions array must have the same length, four here.
                colorBlend.Colors = array;
                brush.InterpolationColors = colorBlend;
                // Rounded styles fill and outline GraphicsPathHelper paths with the given radius.
                // RoundStyle.None uses plain rectangles instead.
                if (style != RoundStyle.None)
                {
                    using (GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                    {
                        ((Graphics)graphics).FillPath(brush, graphicsPath);
                    }
                    // The highlight is skipped for mostly transparent base colours (alpha 80 or
                    // less).
                    if (baseColor.A > 80)
                    {
                        Rectangle highlightRect = rect;
                        // Only Vertical splits along the height. Every other mode, including the
                        // diagonal ones, splits along the width.
                        if (mode == LinearGradientMode.Vertical)
                        {
                            // Height 30 with basePosition 0.45 gives 13, because the cast
                            // truncates 13.5.
                            highlightRect.Height = (int)(highlightRect.Height * basePosition);
                        }
                        else
                        {
                            highlightRect.Width = (int)(rect.Width * basePosition);
                        }
                        // This path always uses RoundStyle.Top, whatever style was passed in.
                        using (GraphicsPath graphicsPath2 = GraphicsPathHelper.CreatePath(highlightRect, radius, RoundStyle.Top, false))
                        {
                            // Half-transparent white, alpha 128.
                            using (Brush highlightBrush = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                            {
                                ((Graphics)graphics).FillPath(highlightBrush, graphicsPath2);
                            }
                        }
                    }
                    if (drawGlass)
                    {
                        // The glass rect starts at the colour break and is twice the remaining
                        // length, so it reaches past rect. For Y 0, Height 30 and basePosition
                        // 0.45 it gets Y 13.5 and Height 33.
                        RectangleF glassRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        // This branch passes 170 to DrawGlass, while the rectangular branch passes
                        // 200.
                        ControlPaintEx.DrawGlass((Graphics)graphics, glassRect, 170, 0);
                    }
                    // Draws the outer border first, then the inner border one pixel inside it,
                    // both with the same radius and style.
                    if (drawBorder)
                    {
                        using (GraphicsPath graphicsPath3 = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        {
                            using (Pen pen = new Pen(borderColor))
                            {
                                ((Graphics)graphics).DrawPath(pen, graphicsPath3);
                            }
                        }
                        // Moves every edge one pixel inward so the inner border sits just inside
                        // the outer one.
                        rect.Inflate(-1, -1);
                        using (GraphicsPath graphicsPath4 = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        {
                            using (Pen pen2 = new Pen(innerBorderColor))
                            {
                                ((Graphics)graphics).DrawPath(pen2, graphicsPath4);
                            }
                        }
                    }
                }
                else
                {
                    ((Graphics)graphics).FillRectangle(brush, rect);
                    // Follows the same alpha and orientation rules as the rounded branch but fills
                    // a plain rectangle.
                    if (baseColor.A > 80)
                    {
                        Rectangle highlightRect2 = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            highlightRect2.Height = (int)(highlightRect2.Height * basePosition);
                        }
                        else
                        {
                            highlightRect2.Width = (int)(rect.Width * basePosition);
                        }
                        using (Brush brush2 = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                        {
                            ((Graphics)graphics).FillRectangle(brush2, highlightRect2);
                        }
                    }
                    if (drawGlass)
                    {
                        // Same geometry as the rounded branch: it starts at the break and doubles
                        // the remaining length.
                        RectangleF glassRect2 = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect2.Y = rect.Y + rect.Height * basePosition;
                            glassRect2.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect2.X = rect.X + rect.Width * basePosition;
                            glassRect2.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        ControlPaintEx.DrawGlass((Graphics)graphics, glassRect2, 200, 0);
                    }
                    // Square counterpart of the double border, using DrawRectangle instead of
                    // paths.
                    if (drawBorder)
                    {
                        using (Pen pen3 = new Pen(borderColor))
                        {
                            ((Graphics)graphics).DrawRectangle(pen3, rect);
                        }
                        rect.Inflate(-1, -1);
                        using (Pen pen4 = new Pen(innerBorderColor))
                        {
                            ((Graphics)graphics).DrawRectangle(pen4, rect);
                        }
                    }
                }
            }
            finally
            {
                // The brush is created before the try block, so a constructor failure never
                // reaches this point. Any exception thrown while drawing still releases the brush.
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
        }
        /// <summary>
        /// Adds each offset to its channel and clamps the result to 0..255. For example, red 240
        /// plus 35 gives 275, which becomes 255, and an offset of -50 on 30 becomes 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color OffsetColorChannels(Color color, int alpha, int red, int green, int blue)
        {
            int baseAlpha = color.A;
            int baseRed = color.R;
            int baseGreen = color.G;
            int baseBlue = color.B;
            if (alpha + baseAlpha > 255)
            {
                alpha = 255;
            }
            else
            {
                alpha = Math.Max(0, alpha + baseAlpha);
            }
            if (red + baseRed > 255)
            {
                red = 255;
            }
            else
            {
                red = Math.Max(0, red + baseRed);
            }
            if (green + baseGreen > 255)
            {
                green = 255;
            }
            else
            {
                green = Math.Max(0, green + baseGreen);
            }
            if (blue + baseBlue > 255)
            {
                blue = 255;
            }
            else
            {
                blue = Math.Max(0, blue + baseBlue);
            }
            // Because of the clamping, FromArgb always gets values in 0..255 and never throws on
            // these inputs.
            return Color.FromArgb(alpha, red, green, blue);
        }
    }
}
