/*
 * Paints gradient-filled buttons onto a System.Drawing Graphics passed around as object, with an
 * optional glass highlight and a double border; it also draws small arrow triangles and
 * alpha-faded images. DrawGradientButton enters a chain of forwarding methods that fixes the
 * corner radius at 8 and the gradient split at 0.45 before PaintGradientBody does the drawing.
 * Most GDI+ calls go through one-line helpers that cast their object arguments back to Graphics,
 * Brush, Pen, GraphicsPath, ColorMap or ImageAttributes, so an argument of the wrong type fails
 * with an InvalidCastException inside that helper. Every method is static, and no state is kept
 * between calls.
 */
using System.Runtime.CompilerServices;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CCWin.SkinControl;
using CCWin.SkinClass;

namespace ButtonRendering
{
    internal class ButtonPainter
    {
        /// <summary>
        /// Entry point for the default look: forwards through DrawGradientButtonCore with a radius
        /// of 8, and the chain then reaches PaintGradientBody with a split of 0.45.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGradientButton(object graphics, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGradientButtonCore(graphics, bounds, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Middle link of the chain; a caller that needs its own radius but the default split can
        /// enter here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGradientButtonWithGlass(object graphics, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // Passes the radius and a split position of 0.45 down the chain.
            PaintGradientButtonBody(graphics, bounds, baseColor, borderColor, innerBorderColor, style, radius, 0.45f, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Fills bounds with a four-stop gradient derived from baseColor, then optionally lays a
        /// glass highlight and an outer plus inner border over it. RoundStyle.None takes the square
        /// branch, which uses rectangles; any other style builds a rounded path of the given radius
        /// for each fill and outline. basePosition is the fraction of the button, along the
        /// gradient direction, where the lighter leading part gives way to baseColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PaintGradientBody(object graphics, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // A one-pixel pen outline covers width+1 by height+1 pixels, so the bounds shrink by
            // one first to keep the right and bottom border lines inside the original area; bounds
            // is a struct copy, so the caller's rectangle is unchanged.
            if (drawBorder)
            {
                bounds.Width -= 1;
                bounds.Height -= 1;
            }
            // A 1-pixel-wide button with a border is 0 wide at this point; LinearGradientBrush
            // rejects an empty rectangle, so the method draws nothing instead.
            if (bounds.Width == 0 || bounds.Height == 0)
            {
                return;
            }
            // The two transparent end colors are placeholders: setting InterpolationColors below
            // replaces them with the four-stop blend.
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(bounds, TransparentColor(), TransparentColor(), mode);
            try
            {
                // Stops are light, slightly light, base, light. For baseColor (255,100,150,200)
                // the first and last stops become (255,135,174,209) and the second
                // (255,113,158,203); any channel that would pass 255 stops at 255.
                Color[] array = new Color[4];
                array[0] = AdjustColor(baseColor, 0, 35, 24, 9);
                array[1] = AdjustColor(baseColor, 0, 13, 8, 3);
                array[2] = baseColor;
                array[3] = AdjustColor(baseColor, 0, 35, 24, 9);
                ColorBlend colorBlend = new ColorBlend();
                // Positions 0, p, p+0.05 and 1 give a soft fade over the leading part, an almost
                // sharp step to baseColor just after p, then a fade back to light toward the far
                // edge; with p = 0.45 the step spans 0.45 to 0.50. GDI+ expects the positions to
                // rise from 0 to 1 and to match the four colors in count, which holds while p lies
                // between 0 and 0.95.
                SetBlendPositions(colorBlend, new float[] { 0f, basePosition, basePosition + 0.05f, 1f });
                SetBlendColors(colorBlend, array);
                SetInterpolationColors(linearGradientBrush, colorBlend);
                if (style != RoundStyle.None)
                {
                    // Each path is created in a using block so it is disposed right after its
                    // single fill or outline.
                    using (GraphicsPath path = (GraphicsPath)CreateRoundPath(bounds, radius, style, false))
                    {
                        FillPath(graphics, linearGradientBrush, path);
                    }
                    if (drawGlass)
                    {
                        // The translucent white band is skipped for base colors with an alpha of
                        // 80 or less; the glass effect below is still drawn.
                        if (baseColor.A > 80)
                        {
                            Rectangle rectangle = bounds;
                            // Only Vertical shortens the height; every other LinearGradientMode,
                            // including the diagonal ones, shortens the width. Example: a height
                            // of 30 with p = 0.45 gives (int)13.5 = 13 pixels.
                            if (mode == LinearGradientMode.Vertical)
                            {
                                rectangle.Height = (int)(rectangle.Height * basePosition);
                            }
                            else
                            {
                                rectangle.Width = (int)(bounds.Width * basePosition);
                            }
                            // The highlight path always uses RoundStyle.Top, whatever style the
                            // button itself has.
                            using (GraphicsPath path = (GraphicsPath)CreateRoundPath(rectangle, radius, RoundStyle.Top, false))
                            {
                                using (SolidBrush brush = new SolidBrush(ArgbColor(128, 255, 255, 255)))
                                {
                                    FillPath(graphics, brush, path);
                                }
                            }
                        }
                        // The glass area starts at the split and is twice as long as the part that
                        // remains, so its middle falls exactly on the far edge of the button. For
                        // Y 0, height 30 and p 0.45 it starts at 13.5 with height 33, centered at
                        // 30. It is computed in floats, so fractional edges are kept.
                        RectangleF glassRect = ToRectangleF(bounds);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = bounds.Y + bounds.Height * basePosition;
                            glassRect.Height = (bounds.Height - bounds.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = bounds.X + bounds.Width * basePosition;
                            glassRect.Width = (bounds.Width - bounds.Width * basePosition) * 2f;
                        }
                        // The rounded branch passes 170 and 0 as the two alpha arguments to
                        // ControlPaintEx.DrawGlass; the square branch passes 200 and 0.
                        DrawGlassEffect(graphics, glassRect, 170, 0);
                    }
                    // The outer border goes on the full bounds, then Inflate(-1,-1) moves each
                    // edge one pixel inward for the inner border: a rectangle at 0,0 sized 29 by
                    // 29 becomes one at 1,1 sized 27 by 27.
                    if (drawBorder)
                    {
                        using (GraphicsPath path = (GraphicsPath)CreateRoundPath(bounds, radius, style, false))
                        {
                            using (Pen pen = new Pen(borderColor))
                            {
                                DrawOutlinePath(graphics, pen, path);
                            }
                        }
                        bounds.Inflate(-1, -1);
                        using (GraphicsPath path = (GraphicsPath)CreateRoundPath(bounds, radius, style, false))
                        {
                            using (Pen pen2 = new Pen(innerBorderColor))
                            {
                                DrawOutlinePath(graphics, pen2, path);
                            }
                        }
                    }
                }
                else
                {
                    // Square style: the same gradient, highlight and borders as the rounded
                    // branch, drawn with rectangles instead of paths.
                    FillRect(graphics, linearGradientBrush, bounds);
                    if (drawGlass)
                    {
                        if (baseColor.A > 80)
                        {
                            Rectangle rectangle = bounds;
                            if (mode == LinearGradientMode.Vertical)
                            {
                                rectangle.Height = (int)(rectangle.Height * basePosition);
                            }
                            else
                            {
                                rectangle.Width = (int)(bounds.Width * basePosition);
                            }
                            // No RoundStyle.Top path is used here, so the highlight band keeps
                            // square corners.
                            using (SolidBrush brush = new SolidBrush(ArgbColor(128, 255, 255, 255)))
                            {
                                FillRect(graphics, brush, rectangle);
                            }
                        }
                        RectangleF glassRect = ToRectangleF(bounds);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = bounds.Y + bounds.Height * basePosition;
                            glassRect.Height = (bounds.Height - bounds.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = bounds.X + bounds.Width * basePosition;
                            glassRect.Width = (bounds.Width - bounds.Width * basePosition) * 2f;
                        }
                        DrawGlassEffect(graphics, glassRect, 200, 0);
                    }
                    if (drawBorder)
                    {
                        using (Pen pen = new Pen(borderColor))
                        {
                            DrawOutlineRect(graphics, pen, bounds);
                        }
                        // Same one-pixel inward step as the rounded branch, so the two square
                        // outlines sit side by side.
                        bounds.Inflate(-1, -1);
                        using (Pen pen2 = new Pen(innerBorderColor))
                        {
                            DrawOutlineRect(graphics, pen2, bounds);
                        }
                    }
                }
            }
            finally
            {
                // The brush holds a GDI+ resource and is released here even if a drawing call
                // throws.
                if (linearGradientBrush != null)
                {
                    DisposeObject(linearGradientBrush);
                }
            }
        }

        /// <summary>
        /// Fills a small triangle centered on bounds that points in the given direction; Down and
        /// any value not listed fall to the default case. Integer division places the center:
        /// bounds 0,0,16,16 give (8,8), and Left yields (9,4), (9,12), (6,8), a triangle 3 pixels
        /// deep and 8 tall.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawArrow(object graphics, Rectangle bounds, ArrowDirection direction, object brush)
        {
            Point point = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
            Point[] array = null;
            switch (direction)
            {
                case ArrowDirection.Left:
                    array = new Point[3];
                    array[0] = new Point(point.X + 1, point.Y - 4);
                    array[1] = new Point(point.X + 1, point.Y + 4);
                    array[2] = new Point(point.X - 2, point.Y);
                    break;
                case ArrowDirection.Up:
                    array = new Point[3];
                    array[0] = new Point(point.X - 4, point.Y + 1);
                    array[1] = new Point(point.X + 4, point.Y + 1);
                    array[2] = new Point(point.X, point.Y - 2);
                    break;
                case ArrowDirection.Right:
                    array = new Point[3];
                    array[0] = new Point(point.X - 2, point.Y - 4);
                    array[1] = new Point(point.X - 2, point.Y + 4);
                    array[2] = new Point(point.X + 1, point.Y);
                    break;
                // Points down: the base lies at Y-1 from X-4 to X+4, and the tip at Y+2.
                default:
                    array = new Point[3];
                    array[0] = new Point(point.X - 4, point.Y - 1);
                    array[1] = new Point(point.X + 4, point.Y - 1);
                    array[2] = new Point(point.X, point.Y + 2);
                    break;
            }
            FillPolygon(graphics, brush, array);
        }

        /// <summary>
        /// Draws the whole image scaled into bounds with its alpha multiplied by alpha; 0.5 turns a
        /// pixel alpha of 200 into 100, and 1 leaves it unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawFadedImage(object graphics, object image, Rectangle bounds, float alpha)
        {
            ImageAttributes imageAttributes = new ImageAttributes();
            try
            {
                ColorMap colorMap = new ColorMap();
                // Opaque pure green pixels (255,0,255,0) are remapped to fully transparent ones
                // before drawing.
                SetOldColor(colorMap, ArgbColor(255, 0, 255, 0));
                SetNewColor(colorMap, ArgbColor(0, 0, 0, 0));
                ColorMap[] array = new ColorMap[1];
                array[0] = colorMap;
                SetRemapTable(imageAttributes, array, ColorAdjustType.Bitmap);
                float[][] array2 = new float[5][];
                array2[0] = new float[] { 1f, 0f, 0f, 0f, 0f };
                array2[1] = new float[] { 0f, 1f, 0f, 0f, 0f };
                array2[2] = new float[] { 0f, 0f, 1f, 0f, 0f };
                // The matrix is the identity except for the alpha row, which scales the alpha
                // channel by alpha and leaves red, green and blue as they are.
                array2[3] = new float[] { 0f, 0f, 0f, alpha, 0f };
                array2[4] = new float[] { 0f, 0f, 0f, 0f, 1f };
                ColorMatrix colorMatrix = new ColorMatrix(array2);
                SetColorMatrix(imageAttributes, colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                // The source rectangle is the full image in pixels, so GDI+ scales it to fit
                // bounds.
                DrawImageRegion(graphics, image, bounds, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel, imageAttributes);
            }
            finally
            {
                if (imageAttributes != null)
                {
                    DisposeObject(imageAttributes);
                }
            }
        }

        /// <summary>
        /// Adds each offset to the matching channel of color and pins the sum to 0..255 before
        /// building the result; AdjustColor forwards here. Example: a red of 240 plus 35 exceeds
        /// 255 and yields 255, while a green of 20 plus -50 is -30, which Larger(0, -30) raises to
        /// 0. The offset parameters are reused to hold the final channel values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ClampColorChannels(Color color, int alpha, int red, int green, int blue)
        {
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            if (alpha + a <= 255)
            {
                alpha = Larger(0, alpha + a);
            }
            else
            {
                alpha = 255;
            }
            if (red + r <= 255)
            {
                red = Larger(0, red + r);
            }
            else
            {
                red = 255;
            }
            if (green + g <= 255)
            {
                green = Larger(0, green + g);
            }
            else
            {
                green = 255;
            }
            if (blue + b <= 255)
            {
                blue = Larger(0, blue + b);
            }
            else
            {
                blue = 255;
            }
            return ArgbColor(alpha, red, green, blue);
        }

        /// <summary>
        /// Forwards unchanged; the radius of 8 from DrawGradientButton reaches
        /// DrawGradientButtonWithGlass through here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGradientButtonCore(object graphics, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGradientButtonWithGlass(graphics, bounds, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Last forwarding link before PaintGradientBody, carrying basePosition through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PaintGradientButtonBody(object graphics, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            PaintGradientBody(graphics, bounds, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            return ClampColorChannels(color, alpha, red, green, blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBlendPositions(object blend, object positions)
        {
            ((ColorBlend)blend).Positions = (float[])positions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBlendColors(object blend, object colors)
        {
            ((ColorBlend)blend).Colors = (Color[])colors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
        }

        /// <summary>
        /// Delegates to GraphicsPathHelper.CreatePath; the result comes back typed as object, and
        /// the callers cast it to GraphicsPath and dispose it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillPath(object graphics, object brush, object path)
        {
            ((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
        }

        /// <summary>
        /// Throws InvalidCastException for a value that does not implement IDisposable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ArgbColor(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Uses the implicit Rectangle-to-RectangleF conversion, so the glass rectangle can then
        /// take fractional coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return rect;
        }

        /// <summary>
        /// Passes the arguments straight to ControlPaintEx.DrawGlass after casting graphics to
        /// Graphics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGlassEffect(object graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            ControlPaintEx.DrawGlass((Graphics)graphics, glassRect, alphaCenter, alphaSurround);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawOutlinePath(object graphics, object pen, object path)
        {
            ((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillRect(object graphics, object brush, Rectangle rect)
        {
            ((Graphics)graphics).FillRectangle((Brush)brush, rect);
        }

        /// <summary>
        /// Graphics.DrawRectangle outlines one pixel past the width and height, which is why
        /// PaintGradientBody shrinks the bounds first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawOutlineRect(object graphics, object pen, Rectangle rect)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, rect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillPolygon(object graphics, object brush, object points)
        {
            ((Graphics)graphics).FillPolygon((Brush)brush, (Point[])points);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOldColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).OldColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNewColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).NewColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRemapTable(object attributes, object map, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetRemapTable((ColorMap[])map, type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColorMatrix(object attributes, object matrix, ColorMatrixFlag flags, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetColorMatrix((ColorMatrix)matrix, flags, type);
        }

        /// <summary>
        /// Gives the source width, in pixels, that DrawFadedImage passes to DrawImageRegion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawImageRegion(object graphics, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, object attributes)
        {
            ((Graphics)graphics).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, unit, (ImageAttributes)attributes);
        }

        /// <summary>
        /// Serves as the lower bound in ClampColorChannels, keeping negative channel sums at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Larger(int first, int second)
        {
            return Math.Max(first, second);
        }
    }
}
