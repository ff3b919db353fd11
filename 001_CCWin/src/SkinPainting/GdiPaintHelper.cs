/*
 * Paints skinned control surfaces with GDI+: layered gradient fills with an optional highlight,
 * glass effect and double border, direction arrows, dotted pixel grids and images drawn at reduced
 * opacity. The gradient entry points chain through one another, each adding a default, until all
 * of them reach PaintGradientLayers, which does the actual drawing. Most helpers take graphics,
 * brushes, pens and paths typed as object and cast them back to their GDI+ types, so passing the
 * wrong type throws InvalidCastException at the cast. Every brush, pen, path and ImageAttributes
 * created here is disposed in a finally block, so it is released even when a draw call throws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace SkinPainting
{
	internal class GdiPaintHelper
	{
		/// <summary>
		/// Same as PaintRoundedGradientFull with a corner radius of 8; the 0.45 stop is added
		/// further down the chain.
		/// </summary>
		internal static void PaintRoundedGradient(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Color baseColor, global::System.Drawing.Color borderColor, global::System.Drawing.Color innerBorderColor, global::CCWin.SkinClass.RoundStyle style, bool drawBorder, bool drawGlass, global::System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			// Path: PaintRoundedGradientFull, then PaintGradientDefaultStop (adds basePosition
			// 0.45), then PaintGradientWithStop, then PaintGradientLayers.
			GdiPaintHelper.PaintRoundedGradientFull(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Fixes the gradient break point at 0.45 of the rectangle, measured along the gradient
		/// direction.
		/// </summary>
		internal static void PaintGradientDefaultStop(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Color baseColor, global::System.Drawing.Color borderColor, global::System.Drawing.Color innerBorderColor, global::CCWin.SkinClass.RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, global::System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			GdiPaintHelper.PaintGradientWithStop(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Draws the layers in order: gradient fill, translucent white highlight over the leading
		/// basePosition fraction, glass effect, outer border, then an inner border 1 pixel further
		/// in. Rounded styles use paths built from roundWidth; RoundStyle.None uses plain
		/// rectangles and a stronger glass alpha. basePosition must lie between 0 and 0.95 so the
		/// four blend positions stay ascending and end at 1.
		/// </summary>
		internal static void PaintGradientLayers(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Color baseColor, global::System.Drawing.Color borderColor, global::System.Drawing.Color innerBorderColor, global::CCWin.SkinClass.RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, global::System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			// A 1-pixel pen outline covers Width + 1 pixels, so shrinking by one keeps the border
			// inside the caller's bounds.
			if (drawBorder)
			{
				rect.Width -= 1;
				rect.Height -= 1;
			}
			// LinearGradientBrush throws on a zero-width or zero-height rectangle, so nothing is
			// drawn for an empty area, for example a 1×1 rect with a border.
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			// The two transparent end colors are placeholders; InterpolationColors set below
			// replaces them completely.
			global::System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new global::System.Drawing.Drawing2D.LinearGradientBrush(rect, GdiPaintHelper.TransparentColor(), GdiPaintHelper.TransparentColor(), mode);
			try
			{
				// Stops run light, slightly light, base, light. For base (255,100,150,200), stops
				// 0 and 3 become (255,135,174,209) and stop 1 becomes (255,113,158,203). Alpha is
				// offset by 0, so it stays at the base value.
				global::System.Drawing.Color[] array = new global::System.Drawing.Color[4];
				array[0] = GdiPaintHelper.OffsetColor(baseColor, 0, 35, 24, 9);
				array[1] = GdiPaintHelper.OffsetColor(baseColor, 0, 13, 8, 3);
				array[2] = baseColor;
				array[3] = GdiPaintHelper.OffsetColor(baseColor, 0, 35, 24, 9);
				global::System.Drawing.Drawing2D.ColorBlend colorBlend = new global::System.Drawing.Drawing2D.ColorBlend();
				// With basePosition 0.45 the positions are 0, 0.45, 0.5 and 1. This gives a sharp
				// 5% step from the slightly lightened tone to the base color.
				GdiPaintHelper.SetBlendPositions(colorBlend, new float[]
				{
					0f,
					basePosition,
					basePosition + 0.05f,
					1f
				});
				GdiPaintHelper.SetBlendColors(colorBlend, array);
				GdiPaintHelper.SetInterpolationColors(linearGradientBrush, colorBlend);
				// Any style other than None goes through rounded paths; None falls to the
				// rectangle branch below.
				if (style != global::CCWin.SkinClass.RoundStyle.None)
				{
					global::System.Drawing.Drawing2D.GraphicsPath graphicsPath = (global::System.Drawing.Drawing2D.GraphicsPath)GdiPaintHelper.CreateRoundPath(rect, roundWidth, style, false);
					try
					{
						GdiPaintHelper.FillPathWith(graphics, linearGradientBrush, graphicsPath);
					}
					finally
					{
						if (graphicsPath != null)
						{
							GdiPaintHelper.DisposeObject(graphicsPath);
						}
					}
					// The highlight is drawn only over fairly opaque bases (alpha above 80).
					// Fainter bases get the plain gradient.
					if (baseColor.A > 80)
					{
						global::System.Drawing.Rectangle rectangle = rect;
						// Covers the leading part of the gradient. For example, a height of 30
						// with basePosition 0.45 gives (int)13.5 = 13 rows.
						if (mode == global::System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							rectangle.Height = (int)(rectangle.Height * basePosition);
						}
						else
						{
							rectangle.Width = (int)(rect.Width * basePosition);
						}
						// The highlight path always uses RoundStyle.Top, whatever style the caller
						// chose.
						global::System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = (global::System.Drawing.Drawing2D.GraphicsPath)GdiPaintHelper.CreateRoundPath(rectangle, roundWidth, global::CCWin.SkinClass.RoundStyle.Top, false);
						try
						{
							// White at alpha 128 lightens the area under it by about half toward
							// white.
							global::System.Drawing.SolidBrush solidBrush = new global::System.Drawing.SolidBrush(GdiPaintHelper.MakeArgbColor(128, 255, 255, 255));
							try
							{
								GdiPaintHelper.FillPathWith(graphics, solidBrush, graphicsPath2);
							}
							finally
							{
								if (solidBrush != null)
								{
									GdiPaintHelper.DisposeObject(solidBrush);
								}
							}
						}
						finally
						{
							if (graphicsPath2 != null)
							{
								GdiPaintHelper.DisposeObject(graphicsPath2);
							}
						}
					}
					if (drawGlass)
					{
						// The glass area starts at the break point and is twice as long as the
						// remaining part, so it runs past the shape. For Y=0, Height=30 and 0.45
						// this gives Y=13.5 and Height=(30-13.5)*2=33.
						global::System.Drawing.RectangleF rectangleF = GdiPaintHelper.ToRectangleF(rect);
						if (mode == global::System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							rectangleF.Y = rect.Y + rect.Height * basePosition;
							rectangleF.Height = (rect.Height - rect.Height * basePosition) * 2f;
						}
						else
						{
							rectangleF.X = rect.X + rect.Width * basePosition;
							rectangleF.Width = (rect.Width - rect.Width * basePosition) * 2f;
						}
						// Rounded shapes use a center alpha of 170; the rectangle branch uses 200.
						// Both pass 0 as the surround alpha.
						GdiPaintHelper.DrawGlassEffect(graphics, rectangleF, 170, 0);
					}
					// The outer border is drawn first; then rect shrinks by 1 on every side, so
					// the inner border sits directly inside it.
					if (drawBorder)
					{
						global::System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = (global::System.Drawing.Drawing2D.GraphicsPath)GdiPaintHelper.CreateRoundPath(rect, roundWidth, style, false);
						try
						{
							global::System.Drawing.Pen pen = new global::System.Drawing.Pen(borderColor);
							try
							{
								GdiPaintHelper.DrawPathWithPen(graphics, pen, graphicsPath3);
							}
							finally
							{
								if (pen != null)
								{
									GdiPaintHelper.DisposeObject(pen);
								}
							}
						}
						finally
						{
							if (graphicsPath3 != null)
							{
								GdiPaintHelper.DisposeObject(graphicsPath3);
							}
						}
						// Inflate(-1,-1) moves each edge inward by 1, so Width and Height each
						// drop by 2.
						rect.Inflate(-1, -1);
						global::System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = (global::System.Drawing.Drawing2D.GraphicsPath)GdiPaintHelper.CreateRoundPath(rect, roundWidth, style, false);
						try
						{
							global::System.Drawing.Pen pen2 = new global::System.Drawing.Pen(innerBorderColor);
							try
							{
								GdiPaintHelper.DrawPathWithPen(graphics, pen2, graphicsPath4);
							}
							finally
							{
								if (pen2 != null)
								{
									GdiPaintHelper.DisposeObject(pen2);
								}
							}
						}
						finally
						{
							if (graphicsPath4 != null)
							{
								GdiPaintHelper.DisposeObject(graphicsPath4);
							}
						}
					}
				}
				else
				{
					// Rectangle branch: the same layers as the rounded branch, drawn with
					// FillRectangle and DrawRectangle instead of paths.
					GdiPaintHelper.FillRectangleWithBrush(graphics, linearGradientBrush, rect);
					if (baseColor.A > 80)
					{
						global::System.Drawing.Rectangle rectangle2 = rect;
						if (mode == global::System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							rectangle2.Height = (int)(rectangle2.Height * basePosition);
						}
						else
						{
							rectangle2.Width = (int)(rect.Width * basePosition);
						}
						global::System.Drawing.SolidBrush solidBrush2 = new global::System.Drawing.SolidBrush(GdiPaintHelper.MakeArgbColor(128, 255, 255, 255));
						try
						{
							GdiPaintHelper.FillRectangleWithBrush(graphics, solidBrush2, rectangle2);
						}
						finally
						{
							if (solidBrush2 != null)
							{
								GdiPaintHelper.DisposeObject(solidBrush2);
							}
						}
					}
					if (drawGlass)
					{
						global::System.Drawing.RectangleF rectangleF2 = GdiPaintHelper.ToRectangleF(rect);
						if (mode == global::System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							rectangleF2.Y = rect.Y + rect.Height * basePosition;
							rectangleF2.Height = (rect.Height - rect.Height * basePosition) * 2f;
						}
						else
						{
							rectangleF2.X = rect.X + rect.Width * basePosition;
							rectangleF2.Width = (rect.Width - rect.Width * basePosition) * 2f;
						}
						GdiPaintHelper.DrawGlassEffect(graphics, rectangleF2, 200, 0);
					}
					if (drawBorder)
					{
						global::System.Drawing.Pen pen3 = new global::System.Drawing.Pen(borderColor);
						try
						{
							GdiPaintHelper.DrawRectangleWithPen(graphics, pen3, rect);
						}
						finally
						{
							if (pen3 != null)
							{
								GdiPaintHelper.DisposeObject(pen3);
							}
						}
						rect.Inflate(-1, -1);
						global::System.Drawing.Pen pen4 = new global::System.Drawing.Pen(innerBorderColor);
						try
						{
							GdiPaintHelper.DrawRectangleWithPen(graphics, pen4, rect);
						}
						finally
						{
							if (pen4 != null)
							{
								GdiPaintHelper.DisposeObject(pen4);
							}
						}
					}
				}
			}
			finally
			{
				// Disposes the gradient brush last, on every exit after it was created.
				if (linearGradientBrush != null)
				{
					GdiPaintHelper.DisposeObject(linearGradientBrush);
				}
			}
		}

		/// <summary>
		/// Native GDI call that sets one pixel on a device context. The color is a COLORREF in the
		/// Win32 integer layout.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "SetPixel")]
		private static extern uint SetPixel(global::System.IntPtr hdc, int x, int y, int color);

		/// <summary>
		/// Sets single pixels on a grid from rect.X to rect.Right and from rect.Y to rect.Bottom,
		/// both ends inclusive. For X=0, Width=10 and step.Width=5 the columns are 0, 5 and 10.
		/// Both step components must be positive, or the loops never advance.
		/// </summary>
		internal static void FillPixelGrid(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Size step, global::System.Drawing.Color color)
		{
			// ColorTranslator.ToWin32 drops the alpha, so the pixels are always drawn opaque.
			int win32Color = GdiPaintHelper.ToWin32Color(color);
			// GetHdc locks the Graphics; no GDI+ drawing may happen on it until ReleaseHdc runs
			// below.
			global::System.IntPtr hdc = GdiPaintHelper.GetDeviceContext(graphics);
			for (int x = rect.X; x <= rect.Right; x += step.Width)
			{
				for (int y = rect.Y; y <= rect.Bottom; y += step.Height)
				{
					GdiPaintHelper.SetPixel(hdc, x, y, win32Color);
				}
			}
			GdiPaintHelper.ReleaseDeviceContext(graphics, hdc);
		}

		/// <summary>
		/// Fills a small solid triangle centered in rect that points in the given direction. Each
		/// triangle is 8 pixels across its base, with the tip 3 pixels from the base.
		/// </summary>
		internal static void PaintArrow(object graphics, global::System.Drawing.Rectangle rect, global::System.Windows.Forms.ArrowDirection direction, object brush)
		{
			// Integer division rounds the center down; for a width of 9 the center is Left + 4.
			global::System.Drawing.Point center = new global::System.Drawing.Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			global::System.Drawing.Point[] points = null;
			switch (direction)
			{
			case global::System.Windows.Forms.ArrowDirection.Up:
				points = new global::System.Drawing.Point[]
				{
					new global::System.Drawing.Point(center.X - 4, center.Y + 1),
					new global::System.Drawing.Point(center.X + 4, center.Y + 1),
					new global::System.Drawing.Point(center.X, center.Y - 2)
				};
				break;
			case global::System.Windows.Forms.ArrowDirection.Left:
				points = new global::System.Drawing.Point[]
				{
					new global::System.Drawing.Point(center.X + 1, center.Y - 4),
					new global::System.Drawing.Point(center.X + 1, center.Y + 4),
					new global::System.Drawing.Point(center.X - 2, center.Y)
				};
				break;
			case global::System.Windows.Forms.ArrowDirection.Right:
				points = new global::System.Drawing.Point[]
				{
					new global::System.Drawing.Point(center.X - 2, center.Y - 4),
					new global::System.Drawing.Point(center.X - 2, center.Y + 4),
					new global::System.Drawing.Point(center.X + 1, center.Y)
				};
				break;
			// Down, and any other ArrowDirection value, gets the downward triangle.
			default:
				points = new global::System.Drawing.Point[]
				{
					new global::System.Drawing.Point(center.X - 4, center.Y - 1),
					new global::System.Drawing.Point(center.X + 4, center.Y - 1),
					new global::System.Drawing.Point(center.X, center.Y + 2)
				};
				break;
			}
			GdiPaintHelper.FillPolygonWithBrush(graphics, brush, points);
		}

		/// <summary>
		/// Draws the whole image scaled into destRect, with alpha multiplied by opacity and opaque
		/// pure green keyed out to transparent.
		/// </summary>
		internal static void DrawImageWithOpacity(object graphics, object image, global::System.Drawing.Rectangle destRect, float opacity)
		{
			global::System.Drawing.Imaging.ImageAttributes imageAttributes = new global::System.Drawing.Imaging.ImageAttributes();
			try
			{
				global::System.Drawing.Imaging.ColorMap colorMap = new global::System.Drawing.Imaging.ColorMap();
				// Opaque pure green (255,0,255,0) acts as a color key and is remapped to fully
				// transparent.
				GdiPaintHelper.SetOldColor(colorMap, GdiPaintHelper.MakeArgbColor(255, 0, 255, 0));
				GdiPaintHelper.SetNewColor(colorMap, GdiPaintHelper.MakeArgbColor(0, 0, 0, 0));
				global::System.Drawing.Imaging.ColorMap[] remapTable = new global::System.Drawing.Imaging.ColorMap[1];
				remapTable[0] = colorMap;
				GdiPaintHelper.SetRemapTable(imageAttributes, remapTable, global::System.Drawing.Imaging.ColorAdjustType.Bitmap);
				// Identity matrix except the alpha diagonal. With opacity 0.5, a pixel with alpha
				// 255 comes out with about 128.
				float[][] matrixItems = new float[5][];
				matrixItems[0] = new float[] { 1f, 0f, 0f, 0f, 0f };
				matrixItems[1] = new float[] { 0f, 1f, 0f, 0f, 0f };
				matrixItems[2] = new float[] { 0f, 0f, 1f, 0f, 0f };
				matrixItems[3] = new float[] { 0f, 0f, 0f, opacity, 0f };
				matrixItems[4] = new float[] { 0f, 0f, 0f, 0f, 1f };
				global::System.Drawing.Imaging.ColorMatrix colorMatrix = new global::System.Drawing.Imaging.ColorMatrix(matrixItems);
				GdiPaintHelper.SetColorMatrix(imageAttributes, colorMatrix, global::System.Drawing.Imaging.ColorMatrixFlag.Default, global::System.Drawing.Imaging.ColorAdjustType.Bitmap);
				// The source rectangle is the full image in pixels, so the image is stretched or
				// shrunk to fit destRect.
				GdiPaintHelper.DrawImageRegion(graphics, image, destRect, 0, 0, GdiPaintHelper.GetImageWidth(image), GdiPaintHelper.GetImageHeight(image), global::System.Drawing.GraphicsUnit.Pixel, imageAttributes);
			}
			finally
			{
				if (imageAttributes != null)
				{
					GdiPaintHelper.DisposeObject(imageAttributes);
				}
			}
		}

		/// <summary>
		/// Adds the signed offsets to each channel and clamps the result to 0–255. Example: red 240
		/// + 35 = 275 becomes 255, and green 5 - 20 = -15 becomes 0.
		/// </summary>
		internal static global::System.Drawing.Color ClampColorOffset(global::System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			int baseAlpha = color.A;
			int baseRed = color.R;
			int baseGreen = color.G;
			int baseBlue = color.B;
			// Values above 255 are capped here; MaxInt lifts negative sums to 0. Without the
			// clamp, Color.FromArgb would throw.
			if (alpha + baseAlpha > 255)
			{
				alpha = 255;
			}
			else
			{
				alpha = GdiPaintHelper.MaxInt(0, alpha + baseAlpha);
			}
			if (red + baseRed > 255)
			{
				red = 255;
			}
			else
			{
				red = GdiPaintHelper.MaxInt(0, red + baseRed);
			}
			if (green + baseGreen > 255)
			{
				green = 255;
			}
			else
			{
				green = GdiPaintHelper.MaxInt(0, green + baseGreen);
			}
			if (blue + baseBlue > 255)
			{
				blue = 255;
			}
			else
			{
				blue = GdiPaintHelper.MaxInt(0, blue + baseBlue);
			}
			return GdiPaintHelper.MakeArgbColor(alpha, red, green, blue);
		}

		/// <summary>
		/// Passes straight through to PaintGradientDefaultStop, which adds the 0.45 break point.
		/// </summary>
		internal static void PaintRoundedGradientFull(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Color baseColor, global::System.Drawing.Color borderColor, global::System.Drawing.Color innerBorderColor, global::CCWin.SkinClass.RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, global::System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			GdiPaintHelper.PaintGradientDefaultStop(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Passes straight through to PaintGradientLayers, keeping the caller's basePosition.
		/// </summary>
		internal static void PaintGradientWithStop(object graphics, global::System.Drawing.Rectangle rect, global::System.Drawing.Color baseColor, global::System.Drawing.Color borderColor, global::System.Drawing.Color innerBorderColor, global::CCWin.SkinClass.RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, global::System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			GdiPaintHelper.PaintGradientLayers(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Fully transparent color; used only as the initial gradient end colors.
		/// </summary>
		internal static global::System.Drawing.Color TransparentColor()
		{
			return global::System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Thin alias for ClampColorOffset, so its clamping applies.
		/// </summary>
		internal static global::System.Drawing.Color OffsetColor(global::System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			return GdiPaintHelper.ClampColorOffset(color, alpha, red, green, blue);
		}

		/// <summary>
		/// The positions array must match the color array in length, start at 0 and end at 1, or
		/// assigning the blend to a brush throws.
		/// </summary>
		internal static void SetBlendPositions(object blend, object positions)
		{
			((global::System.Drawing.Drawing2D.ColorBlend)blend).Positions = (float[])positions;
		}

		internal static void SetBlendColors(object blend, object colors)
		{
			((global::System.Drawing.Drawing2D.ColorBlend)blend).Colors = (global::System.Drawing.Color[])colors;
		}

		/// <summary>
		/// Replaces the brush's two-color gradient with the multi-stop blend.
		/// </summary>
		internal static void SetInterpolationColors(object brush, object blend)
		{
			((global::System.Drawing.Drawing2D.LinearGradientBrush)brush).InterpolationColors = (global::System.Drawing.Drawing2D.ColorBlend)blend;
		}

		/// <summary>
		/// Every call in this class passes false for correction. The result is a GraphicsPath that
		/// the caller casts back and must dispose.
		/// </summary>
		internal static object CreateRoundPath(global::System.Drawing.Rectangle rect, int radius, global::CCWin.SkinClass.RoundStyle style, bool correction)
		{
			return global::CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}

		internal static void FillPathWith(object graphics, object brush, object path)
		{
			((global::System.Drawing.Graphics)graphics).FillPath((global::System.Drawing.Brush)brush, (global::System.Drawing.Drawing2D.GraphicsPath)path);
		}

		/// <summary>
		/// Throws on null, which is why every caller checks for null before calling.
		/// </summary>
		internal static void DisposeObject(object disposable)
		{
			((global::System.IDisposable)disposable).Dispose();
		}

		internal static global::System.Drawing.Color MakeArgbColor(int alpha, int red, int green, int blue)
		{
			return global::System.Drawing.Color.FromArgb(alpha, red, green, blue);
		}

		/// <summary>
		/// Uses the implicit Rectangle-to-RectangleF conversion, so the glass area can be
		/// positioned in fractional pixels.
		/// </summary>
		internal static global::System.Drawing.RectangleF ToRectangleF(global::System.Drawing.Rectangle rect)
		{
			return rect;
		}

		/// <summary>
		/// Parameter order matches ControlPaintEx.DrawGlass: center alpha, then surround alpha.
		/// </summary>
		internal static void DrawGlassEffect(object graphics, global::System.Drawing.RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			global::CCWin.SkinClass.ControlPaintEx.DrawGlass((global::System.Drawing.Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}

		internal static void DrawPathWithPen(object graphics, object pen, object path)
		{
			((global::System.Drawing.Graphics)graphics).DrawPath((global::System.Drawing.Pen)pen, (global::System.Drawing.Drawing2D.GraphicsPath)path);
		}

		internal static void FillRectangleWithBrush(object graphics, object brush, global::System.Drawing.Rectangle rect)
		{
			((global::System.Drawing.Graphics)graphics).FillRectangle((global::System.Drawing.Brush)brush, rect);
		}

		internal static void DrawRectangleWithPen(object graphics, object pen, global::System.Drawing.Rectangle rect)
		{
			((global::System.Drawing.Graphics)graphics).DrawRectangle((global::System.Drawing.Pen)pen, rect);
		}

		internal static void FillPolygonWithBrush(object graphics, object brush, object points)
		{
			((global::System.Drawing.Graphics)graphics).FillPolygon((global::System.Drawing.Brush)brush, (global::System.Drawing.Point[])points);
		}

		internal static void SetOldColor(object colorMap, global::System.Drawing.Color color)
		{
			((global::System.Drawing.Imaging.ColorMap)colorMap).OldColor = color;
		}

		internal static void SetNewColor(object colorMap, global::System.Drawing.Color color)
		{
			((global::System.Drawing.Imaging.ColorMap)colorMap).NewColor = color;
		}

		internal static void SetRemapTable(object attributes, object map, global::System.Drawing.Imaging.ColorAdjustType type)
		{
			((global::System.Drawing.Imaging.ImageAttributes)attributes).SetRemapTable((global::System.Drawing.Imaging.ColorMap[])map, type);
		}

		internal static void SetColorMatrix(object attributes, object matrix, global::System.Drawing.Imaging.ColorMatrixFlag flags, global::System.Drawing.Imaging.ColorAdjustType type)
		{
			((global::System.Drawing.Imaging.ImageAttributes)attributes).SetColorMatrix((global::System.Drawing.Imaging.ColorMatrix)matrix, flags, type);
		}

		internal static int GetImageWidth(object image)
		{
			return ((global::System.Drawing.Image)image).Width;
		}

		internal static int GetImageHeight(object image)
		{
			return ((global::System.Drawing.Image)image).Height;
		}

		internal static void DrawImageRegion(object graphics, object image, global::System.Drawing.Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, global::System.Drawing.GraphicsUnit srcUnit, object attributes)
		{
			((global::System.Drawing.Graphics)graphics).DrawImage((global::System.Drawing.Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (global::System.Drawing.Imaging.ImageAttributes)attributes);
		}

		/// <summary>
		/// Produces a COLORREF for SetPixel; any alpha in the color is lost.
		/// </summary>
		internal static int ToWin32Color(global::System.Drawing.Color color)
		{
			return global::System.Drawing.ColorTranslator.ToWin32(color);
		}

		/// <summary>
		/// Must be paired with ReleaseDeviceContext on the same Graphics before it is used for
		/// drawing again.
		/// </summary>
		internal static global::System.IntPtr GetDeviceContext(object graphics)
		{
			return ((global::System.Drawing.Graphics)graphics).GetHdc();
		}

		internal static void ReleaseDeviceContext(object graphics, global::System.IntPtr hdc)
		{
			((global::System.Drawing.Graphics)graphics).ReleaseHdc(hdc);
		}

		/// <summary>
		/// Used as the lower clamp at 0 in ClampColorOffset.
		/// </summary>
		internal static int MaxInt(int first, int second)
		{
			return global::System.Math.Max(first, second);
		}
	}
}
