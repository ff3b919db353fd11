/*
 * Paints skinned control surfaces with GDI+: a four-stop linear gradient body with an optional
 * white highlight band, glass overlay and double border, plus small triangle arrows and images
 * drawn at reduced opacity. The gradient entry points forward through a chain of wrappers that
 * fill in defaults (radius 8, then base position 0.45) until PaintGradientBody does the work.
 * PaintGradientBody takes a square-cornered path for RoundStyle.None and a rounded GraphicsPath
 * path otherwise. Every brush, pen and path it creates is disposed before it returns. The
 * remaining small methods each wrap one Graphics, ColorBlend, ImageAttributes or Color call,
 * casting their object parameters to the GDI+ type, so a wrong argument type throws
 * InvalidCastException.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace SkinPainting
{
	/// <summary>
	/// Static helpers with no fields, so no state is shared between calls and callers supply and
	/// keep ownership of the Graphics they pass in.
	/// </summary>
	internal static class SkinPainter
	{
		/// <summary>
		/// Shortest gradient entry point: fixes the corner radius at 8 and goes DrawGradientPanel,
		/// then DrawGlassGradient, then DrawGradientBody, then PaintGradientBody.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawRoundedGradient(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainting.SkinPainter.DrawGradientPanel(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Fixes the highlight split at 0.45 of the gradient axis and forwards everything else
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawGlassGradient(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainting.SkinPainter.DrawGradientBody(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, 0.45f, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Draws the gradient body, then the highlight band, then the glass overlay, then the outer
		/// and inner borders, in that order, so each layer paints over the one before it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintGradientBody(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			// A pen of width 1 on DrawRectangle or DrawPath covers one pixel past Width and
			// Height, so shrinking by one keeps the right and bottom border lines inside the
			// caller's rectangle; everything after, including the brush, uses the shrunken size.
			if (drawBorder)
			{
				rect.Width--;
				rect.Height--;
			}
			// Both colors passed here are placeholders; InterpolationColors set below replaces
			// them, and the finally block disposes the brush on every path out, including the
			// early return.
			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, SkinPainting.SkinPainter.TransparentColor(), SkinPainting.SkinPainter.TransparentColor(), mode);
			try
			{
				// The three offset colors come from AddToColor with clamping. For base (255, 100,
				// 150, 200) the ends become (255, 135, 174, 209) and the second stop (255, 113,
				// 158, 203); alpha is never changed because its offset is 0.
				System.Drawing.Color[] colors = new System.Drawing.Color[4]
				{
					SkinPainting.SkinPainter.OffsetColor(baseColor, 0, 35, 24, 9),
					SkinPainting.SkinPainter.OffsetColor(baseColor, 0, 13, 8, 3),
					baseColor,
					SkinPainting.SkinPainter.OffsetColor(baseColor, 0, 35, 24, 9)
				};
				System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
				// Four positions pair with the four colors, starting at 0 and ending at 1 as
				// InterpolationColors requires. With basePosition 0.45 the stops are 0, 0.45, 0.5
				// and 1: the color fades from light to slightly light, drops sharply to the base
				// color over the next 0.05, then brightens again toward the far edge.
				SkinPainting.SkinPainter.SetBlendPositions(colorBlend, new float[4]
				{
					0f,
					basePosition,
					basePosition + 0.05f,
					1f
				});
				SkinPainting.SkinPainter.SetBlendColors(colorBlend, colors);
				SkinPainting.SkinPainter.SetInterpolationColors(brush, colorBlend);
				// Square-cornered style uses plain rectangle fills and outlines and returns early;
				// every other style goes through rounded GraphicsPath objects below.
				if (style == CCWin.SkinClass.RoundStyle.None)
				{
					SkinPainting.SkinPainter.FillRect(graphics, brush, rect);
					// The half-transparent white band is added only when the base color's alpha is
					// above 80, so faint or transparent bases get no highlight.
					if (baseColor.A > 80)
					{
						System.Drawing.Rectangle highlightRect = rect;
						if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							// The band covers the leading basePosition fraction of the axis,
							// truncated to an int: height 30 with 0.45 gives 13.5, then 13 pixels.
							highlightRect.Height = (int)(highlightRect.Height * basePosition);
						}
						else
						{
							highlightRect.Width = (int)(rect.Width * basePosition);
						}
						System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(SkinPainting.SkinPainter.MakeColor(128, 255, 255, 255));
						try
						{
							SkinPainting.SkinPainter.FillRect(graphics, solidBrush, highlightRect);
						}
						finally
						{
							if (solidBrush != null)
							{
								SkinPainting.SkinPainter.DisposeObject(solidBrush);
							}
						}
					}
					if (drawGlass)
					{
						System.Drawing.RectangleF glassRect = SkinPainting.SkinPainter.ToRectangleF(rect);
						if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							// The glass area starts at the split point and is twice as long as
							// what remains, so it runs past the far edge: height 30 with 0.45
							// gives Y offset 13.5 and height (30 - 13.5) * 2 = 33.
							glassRect.Y = rect.Y + rect.Height * basePosition;
							glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
						}
						else
						{
							glassRect.X = rect.X + rect.Width * basePosition;
							glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
						}
						// Passes center alpha 200 and surround alpha 0 to the glass painter; the
						// rounded branch below passes 170 instead.
						SkinPainting.SkinPainter.DrawGlassEffect(graphics, glassRect, 200, 0);
					}
					// Outer border in borderColor on the shrunken rectangle, then the rectangle is
					// inset by one pixel on each side for the inner border.
					if (drawBorder)
					{
						System.Drawing.Pen pen = new System.Drawing.Pen(borderColor);
						try
						{
							SkinPainting.SkinPainter.DrawOutlineRect(graphics, pen, rect);
						}
						finally
						{
							if (pen != null)
							{
								SkinPainting.SkinPainter.DisposeObject(pen);
							}
						}
						// Inflate(-1, -1) moves X and Y in by one and reduces Width and Height by
						// two, so the inner line sits just inside the outer one.
						rect.Inflate(-1, -1);
						System.Drawing.Pen pen2 = new System.Drawing.Pen(innerBorderColor);
						try
						{
							SkinPainting.SkinPainter.DrawOutlineRect(graphics, pen2, rect);
						}
						finally
						{
							if (pen2 != null)
							{
								SkinPainting.SkinPainter.DisposeObject(pen2);
							}
						}
					}
					// Leaves without touching the rounded code; the finally clause still disposes
					// the gradient brush.
					return;
				}
				// Each path is built from the current rect and disposed right after use;
				// correction is false for every path built here.
				using (System.Drawing.Drawing2D.GraphicsPath path = (System.Drawing.Drawing2D.GraphicsPath)SkinPainting.SkinPainter.CreateRoundPath(rect, radius, style, false))
				{
					SkinPainting.SkinPainter.FillPathWith(graphics, brush, path);
				}
				if (baseColor.A > 80)
				{
					System.Drawing.Rectangle highlightRect = rect;
					if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
					{
						highlightRect.Height = (int)(highlightRect.Height * basePosition);
					}
					else
					{
						highlightRect.Width = (int)(rect.Width * basePosition);
					}
					// The highlight path always uses RoundStyle.Top, rounding only the top corners
					// of the band whatever style the body uses, and takes the same radius as the
					// body.
					using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = (System.Drawing.Drawing2D.GraphicsPath)SkinPainting.SkinPainter.CreateRoundPath(highlightRect, radius, CCWin.SkinClass.RoundStyle.Top, false))
					{
						using (System.Drawing.SolidBrush solidBrush2 = new System.Drawing.SolidBrush(SkinPainting.SkinPainter.MakeColor(128, 255, 255, 255)))
						{
							SkinPainting.SkinPainter.FillPathWith(graphics, solidBrush2, graphicsPath);
						}
					}
				}
				// Same glass geometry as the square branch, with center alpha 170.
				if (drawGlass)
				{
					System.Drawing.RectangleF glassRect = SkinPainting.SkinPainter.ToRectangleF(rect);
					if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
					{
						glassRect.Y = rect.Y + rect.Height * basePosition;
						glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
					}
					else
					{
						glassRect.X = rect.X + rect.Width * basePosition;
						glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
					}
					SkinPainting.SkinPainter.DrawGlassEffect(graphics, glassRect, 170, 0);
				}
				// The outline path is rebuilt instead of reusing the fill path, because the fill
				// path was already disposed; after Inflate a third path is built for the smaller
				// inner border.
				if (drawBorder)
				{
					using (System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainting.SkinPainter.CreateRoundPath(rect, radius, style, false))
					{
						using (System.Drawing.Pen pen3 = new System.Drawing.Pen(borderColor))
						{
							SkinPainting.SkinPainter.DrawOutlinePath(graphics, pen3, graphicsPath2);
						}
					}
					rect.Inflate(-1, -1);
					using (System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainting.SkinPainter.CreateRoundPath(rect, radius, style, false))
					{
						using (System.Drawing.Pen pen4 = new System.Drawing.Pen(innerBorderColor))
						{
							SkinPainting.SkinPainter.DrawOutlinePath(graphics, pen4, graphicsPath3);
						}
					}
				}
			}
			finally
			{
				// Runs after both the early return and the rounded branch, and also when drawing
				// throws.
				if (brush != null)
				{
					SkinPainting.SkinPainter.DisposeObject(brush);
				}
			}
		}

		/// <summary>
		/// Fills a small fixed-size triangle centered in rect with the caller's brush; the size
		/// does not scale with rect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawArrow(object graphics, System.Drawing.Rectangle rect, System.Windows.Forms.ArrowDirection direction, object brush)
		{
			// Integer division puts the center at the lower half pixel for odd sizes: rect (0, 0,
			// 16, 16) gives (8, 8), and a Left arrow then uses points (10, 5), (10, 11) and (7,
			// 8).
			System.Drawing.Point center = new System.Drawing.Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			System.Drawing.Point[] points = null;
			switch (direction)
			{
				case System.Windows.Forms.ArrowDirection.Left:
					points = new System.Drawing.Point[3]
					{
						new System.Drawing.Point(center.X + 2, center.Y - 3),
						new System.Drawing.Point(center.X + 2, center.Y + 3),
						new System.Drawing.Point(center.X - 1, center.Y)
					};
					break;
				case System.Windows.Forms.ArrowDirection.Up:
					points = new System.Drawing.Point[3]
					{
						new System.Drawing.Point(center.X - 3, center.Y + 2),
						new System.Drawing.Point(center.X + 3, center.Y + 2),
						new System.Drawing.Point(center.X, center.Y - 2)
					};
					break;
				case System.Windows.Forms.ArrowDirection.Right:
					points = new System.Drawing.Point[3]
					{
						new System.Drawing.Point(center.X - 2, center.Y - 3),
						new System.Drawing.Point(center.X - 2, center.Y + 3),
						new System.Drawing.Point(center.X + 1, center.Y)
					};
					break;
				// Down and any other ArrowDirection value fall through to a downward-pointing
				// triangle with its base one pixel above the center and its tip two below.
				default:
					points = new System.Drawing.Point[3]
					{
						new System.Drawing.Point(center.X - 3, center.Y - 1),
						new System.Drawing.Point(center.X + 3, center.Y - 1),
						new System.Drawing.Point(center.X, center.Y + 2)
					};
					break;
			}
			SkinPainting.SkinPainter.FillArrow(graphics, brush, points);
		}

		/// <summary>
		/// Extension form of DrawImageWithOpacity, as SkinToolTip calls it.
		/// </summary>
		internal static void DrawImage(this System.Drawing.Graphics graphics, System.Drawing.Image image, System.Drawing.Rectangle rect, float opacity)
		{
			SkinPainting.SkinPainter.DrawImageWithOpacity(graphics, image, rect, opacity);
		}

		/// <summary>
		/// Draws the whole source image scaled into rect, with every pixel's alpha multiplied by
		/// opacity and one exact color made transparent.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawImageWithOpacity(object graphics, object image, System.Drawing.Rectangle rect, float opacity)
		{
			using (System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes())
			{
				System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap();
				// Remaps the single color MakeColor(255, 0, 255, 0) to MakeColor(0, 0, 0, 0),
				// which has zero alpha, so pixels of exactly that color vanish; nearby shades are
				// not affected.
				SkinPainting.SkinPainter.SetOldColor(colorMap, SkinPainting.SkinPainter.MakeColor(255, 0, 255, 0));
				SkinPainting.SkinPainter.SetNewColor(colorMap, SkinPainting.SkinPainter.MakeColor(0, 0, 0, 0));
				System.Drawing.Imaging.ColorMap[] remapTable = new System.Drawing.Imaging.ColorMap[1] { colorMap };
				SkinPainting.SkinPainter.SetRemapTable(imageAttributes, remapTable, System.Drawing.Imaging.ColorAdjustType.Bitmap);
				float[][] matrixItems = new float[5][];
				matrixItems[0] = new float[5] { 1f, 0f, 0f, 0f, 0f };
				matrixItems[1] = new float[5] { 0f, 1f, 0f, 0f, 0f };
				matrixItems[2] = new float[5] { 0f, 0f, 1f, 0f, 0f };
				// Identity matrix except the alpha scale: opacity 0.5 turns a pixel of alpha 200
				// into 100, and opacity 1 leaves the image unchanged.
				matrixItems[3] = new float[5] { 0f, 0f, 0f, opacity, 0f };
				matrixItems[4] = new float[5] { 0f, 0f, 0f, 0f, 1f };
				System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);
				SkinPainting.SkinPainter.SetColorMatrix(imageAttributes, colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
				// Source rectangle is the full image in pixels, so the image is stretched or
				// shrunk to fit rect.
				SkinPainting.SkinPainter.DrawImageRegion(graphics, image, rect, 0, 0, SkinPainting.SkinPainter.GetImageWidth(image), SkinPainting.SkinPainter.GetImageHeight(image), System.Drawing.GraphicsUnit.Pixel, imageAttributes);
			}
		}

		/// <summary>
		/// Adds signed offsets to each ARGB channel of color and clamps each sum to 0..255, so the
		/// result is always a valid argument for FromArgb.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color AddToColor(System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			int baseAlpha = color.A;
			int baseRed = color.R;
			int baseGreen = color.G;
			int baseBlue = color.B;
			// Sums above 255 become 255; otherwise Larger raises negative sums to 0. For example,
			// red 240 plus 35 gives 255, and red 10 minus 20 gives 0.
			if (alpha + baseAlpha > 255)
			{
				alpha = 255;
			}
			else
			{
				alpha = SkinPainting.SkinPainter.Larger(0, alpha + baseAlpha);
			}
			if (red + baseRed > 255)
			{
				red = 255;
			}
			else
			{
				red = SkinPainting.SkinPainter.Larger(0, red + baseRed);
			}
			if (green + baseGreen > 255)
			{
				green = 255;
			}
			else
			{
				green = SkinPainting.SkinPainter.Larger(0, green + baseGreen);
			}
			if (blue + baseBlue > 255)
			{
				blue = 255;
			}
			else
			{
				blue = SkinPainting.SkinPainter.Larger(0, blue + baseBlue);
			}
			return SkinPainting.SkinPainter.MakeColor(alpha, red, green, blue);
		}

		/// <summary>
		/// Forwards all arguments unchanged, so the radius supplied here (8 from
		/// DrawRoundedGradient) reaches the path builder.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawGradientPanel(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainting.SkinPainter.DrawGlassGradient(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Forwards all arguments unchanged to PaintGradientBody, carrying the basePosition chosen
		/// by the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawGradientBody(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainting.SkinPainter.PaintGradientBody(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Used only as the throwaway start and end colors of the gradient brush.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color TransparentColor()
		{
			return System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Same signature and result as AddToColor; the gradient stops call it with offsets 0, 35,
		/// 24, 9 and 0, 13, 8, 3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color OffsetColor(System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			return SkinPainting.SkinPainter.AddToColor(color, alpha, red, green, blue);
		}

		/// <summary>
		/// Positions must be a float[] with the same length as the colors set through
		/// SetBlendColors before the blend is given to a brush.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBlendPositions(object blend, object positions)
		{
			((System.Drawing.Drawing2D.ColorBlend)blend).Positions = (float[])positions;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBlendColors(object blend, object colors)
		{
			((System.Drawing.Drawing2D.ColorBlend)blend).Colors = (System.Drawing.Color[])colors;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetInterpolationColors(object brush, object blend)
		{
			((System.Drawing.Drawing2D.LinearGradientBrush)brush).InterpolationColors = (System.Drawing.Drawing2D.ColorBlend)blend;
		}

		/// <summary>
		/// Builds the outline through CCWin.SkinClass.GraphicsPathHelper.CreatePath; callers cast
		/// the result to GraphicsPath and own its disposal.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateRoundPath(System.Drawing.Rectangle rect, int radius, CCWin.SkinClass.RoundStyle style, bool correction)
		{
			return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillPathWith(object graphics, object brush, object path)
		{
			((System.Drawing.Graphics)graphics).FillPath((System.Drawing.Brush)brush, (System.Drawing.Drawing2D.GraphicsPath)path);
		}

		/// <summary>
		/// Calls Dispose through IDisposable; the callers guard against null before calling it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object target)
		{
			((System.IDisposable)target).Dispose();
		}

		/// <summary>
		/// Color.FromArgb takes each component in 0..255; AddToColor clamps its sums into that
		/// range before calling here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color MakeColor(int alpha, int red, int green, int blue)
		{
			return System.Drawing.Color.FromArgb(alpha, red, green, blue);
		}

		/// <summary>
		/// Relies on the implicit Rectangle-to-RectangleF conversion, so the glass math can use
		/// fractional coordinates.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.RectangleF ToRectangleF(System.Drawing.Rectangle rect)
		{
			return rect;
		}

		/// <summary>
		/// Hands the float rectangle and the two alpha values unchanged to
		/// CCWin.SkinClass.ControlPaintEx.DrawGlass.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawGlassEffect(object graphics, System.Drawing.RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			CCWin.SkinClass.ControlPaintEx.DrawGlass((System.Drawing.Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawOutlinePath(object graphics, object pen, object path)
		{
			((System.Drawing.Graphics)graphics).DrawPath((System.Drawing.Pen)pen, (System.Drawing.Drawing2D.GraphicsPath)path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillRect(object graphics, object brush, System.Drawing.Rectangle rect)
		{
			((System.Drawing.Graphics)graphics).FillRectangle((System.Drawing.Brush)brush, rect);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawOutlineRect(object graphics, object pen, System.Drawing.Rectangle rect)
		{
			((System.Drawing.Graphics)graphics).DrawRectangle((System.Drawing.Pen)pen, rect);
		}

		/// <summary>
		/// Fills the polygon through the given points, three in every DrawArrow case.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillArrow(object graphics, object brush, object points)
		{
			((System.Drawing.Graphics)graphics).FillPolygon((System.Drawing.Brush)brush, (System.Drawing.Point[])points);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetOldColor(object colorMap, System.Drawing.Color color)
		{
			((System.Drawing.Imaging.ColorMap)colorMap).OldColor = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetNewColor(object colorMap, System.Drawing.Color color)
		{
			((System.Drawing.Imaging.ColorMap)colorMap).NewColor = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetRemapTable(object attributes, object map, System.Drawing.Imaging.ColorAdjustType adjustType)
		{
			((System.Drawing.Imaging.ImageAttributes)attributes).SetRemapTable((System.Drawing.Imaging.ColorMap[])map, adjustType);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetColorMatrix(object attributes, object matrix, System.Drawing.Imaging.ColorMatrixFlag flag, System.Drawing.Imaging.ColorAdjustType adjustType)
		{
			((System.Drawing.Imaging.ImageAttributes)attributes).SetColorMatrix((System.Drawing.Imaging.ColorMatrix)matrix, flag, adjustType);
		}

		/// <summary>
		/// Width and height feed the full-image source rectangle in DrawImageWithOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetImageWidth(object image)
		{
			return ((System.Drawing.Image)image).Width;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetImageHeight(object image)
		{
			return ((System.Drawing.Image)image).Height;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawImageRegion(object graphics, object image, System.Drawing.Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, System.Drawing.GraphicsUnit unit, object attributes)
		{
			((System.Drawing.Graphics)graphics).DrawImage((System.Drawing.Image)image, destRect, srcX, srcY, srcWidth, srcHeight, unit, (System.Drawing.Imaging.ImageAttributes)attributes);
		}

		/// <summary>
		/// Used as the lower clamp in AddToColor: Larger(0, -10) is 0, Larger(0, 42) is 42.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int Larger(int first, int second)
		{
			return System.Math.Max(first, second);
		}
	}
}
