/*
 * Paints translucent "glass" highlights onto a Graphics surface, as either a gradient band along
 * one edge of a rectangle or a radial-gradient ellipse. The rectangle path finds the band's
 * bounds, keeps only the owner's corner rounding that touches that band, and passes both to
 * BasicBlockPainter for a linear gradient fill. The ellipse path fills the rectangle's inscribed
 * ellipse, with its brightest point moved toward the chosen edge. The shorter public overloads
 * each fill in default values and call the full-parameter overload.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
namespace CCWin.Imaging
{

    public class GlassPainter
    {

	/// <summary>
	/// Cuts a band of the owner's height or width, scaled by the factor and truncated, from the
	/// chosen edge; for example, a height of 100, a factor of 0.5 and Bottom give a height of 50
	/// with the origin moved down by 50, while Fill and unknown positions return the whole
	/// rectangle.
	/// </summary>
	private static Rectangle EstimateGlassRect(Rectangle ownerRect, GlassPosition position, float glassLengthFactor)
	{
		Point location = ownerRect.Location;
		int width;
		int height;
		switch (position)
		{
		case GlassPosition.Top:
			width = ownerRect.Width;
			height = (int)(ownerRect.Height * glassLengthFactor);
			break;
		case GlassPosition.Bottom:
			height = (int)(ownerRect.Height * glassLengthFactor);
			width = ownerRect.Width;
			location.Offset(0, ownerRect.Height - height);
			break;
		case GlassPosition.Left:
			width = (int)(ownerRect.Width * glassLengthFactor);
			height = ownerRect.Height;
			break;
		case GlassPosition.Right:
			width = (int)(ownerRect.Width * glassLengthFactor);
			height = ownerRect.Height;
			location.Offset(ownerRect.Width - width, 0);
			break;
		case GlassPosition.Fill:
			width = ownerRect.Width;
			height = ownerRect.Height;
			break;
		default:
			width = ownerRect.Width;
			height = ownerRect.Height;
			break;
		}
		return new Rectangle(location, new Size(width, height));
	}

	/// <summary>
	/// Rounding is kept only on the side the band lies along, and only if the owner rounds that
	/// side or all sides; a radius below 2 or an owner style of None always gives None, and Fill
	/// takes the owner's style unchanged.
	/// </summary>
	private static RoundStyle AdjustRoundTypeBasePosition(GlassPosition position, int ownerRadius, RoundStyle ownerRoundTye)
	{
		if (ownerRadius < 2)
		{
			return RoundStyle.None;
		}
		if (ownerRoundTye == RoundStyle.None)
		{
			return RoundStyle.None;
		}
		switch (position)
		{
		case GlassPosition.Right:
			if (ownerRoundTye != RoundStyle.All && ownerRoundTye != RoundStyle.Right)
			{
				return RoundStyle.None;
			}
			return RoundStyle.Right;
		case GlassPosition.Left:
			if (ownerRoundTye != RoundStyle.All && ownerRoundTye != RoundStyle.Left)
			{
				return RoundStyle.None;
			}
			return RoundStyle.Left;
		case GlassPosition.Bottom:
			if (ownerRoundTye != RoundStyle.All && ownerRoundTye != RoundStyle.Bottom)
			{
				return RoundStyle.None;
			}
			return RoundStyle.Bottom;
		case GlassPosition.Top:
			if (ownerRoundTye != RoundStyle.All && ownerRoundTye != RoundStyle.Top)
			{
				return RoundStyle.None;
			}
			return RoundStyle.Top;
		case GlassPosition.Fill:
			return ownerRoundTye;
		default:
			return RoundStyle.None;
		}
	}

	public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye)
	{
		// The defaults are a top band at a 90 degree gradient angle, then half the height, white,
		// and alpha 220 fading to 60.
		RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, GlassPosition.Top, 90f);
	}

	public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
	{
		RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, 0.5f);
	}

	public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor)
	{
		RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor, Color.White, 220, 60);
	}

	public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
	{
		// The factor must lie strictly between 0 and 1, so a band never covers the whole owner.
		if (glassLengthFactor <= 0f || glassLengthFactor >= 1f)
		{
			throw new ArgumentException("<GlassLengthFactor> must be grater than 0");
		}
		Rectangle rect = EstimateGlassRect(ownerRect, position, glassLengthFactor);
		// A truncated band can have zero size, for example a height of 1 with a factor of 0.5, and
		// then nothing is drawn.
		if (rect.Width >= 1)
		{
			RoundStyle roundType = AdjustRoundTypeBasePosition(position, ownerRadius, ownerRoundTye);
			if (rect.Height >= 1)
			{
				// Both gradient ends use the same color and differ only in alpha.
				BasicBlockPainter.RenderLinearGradientBackground(g, rect, Color.FromArgb(alpha1, glassColor), Color.FromArgb(alpha2, glassColor), angle, ownerRadius, roundType);
			}
		}
	}

	/// <summary>
	/// The center starts at the middle and is moved along a single axis, measured from the chosen
	/// edge; Top with Y 0, a height of 40 and a factor of 0.25 gives a center Y of 10, and Fill
	/// keeps the middle.
	/// </summary>
	private static PointF EsitmateEllipseGlassCenter(Rectangle ownerRect, GlassPosition position, float positionFactor)
	{
		PointF result = new PointF(ownerRect.X + ownerRect.Width * 0.5f, ownerRect.Y + ownerRect.Height * 0.5f);
		switch (position)
		{
		case GlassPosition.Left:
			result.X = ownerRect.X + ownerRect.Width * positionFactor;
			break;
		case GlassPosition.Top:
			result.Y = ownerRect.Y + ownerRect.Height * positionFactor;
			break;
		case GlassPosition.Bottom:
			result.Y = ownerRect.Bottom - ownerRect.Height * positionFactor;
			break;
		case GlassPosition.Right:
			result.X = ownerRect.Right - ownerRect.Width * positionFactor;
			break;
		default:
			break;
		}
		return result;
	}

	public static void RenderEllipseGlass(Graphics g, Rectangle rect, GlassPosition position, float positionFactor)
	{
		RenderEllipseGlass(g, rect, position, positionFactor, Color.White, 180, 40);
	}

	public static void RenderEllipseGlass(Graphics g, Rectangle rect)
	{
		RenderEllipseGlass(g, rect, GlassPosition.Top, 0.25f);
	}

	public static void RenderEllipseGlass(Graphics g, Rectangle ownerRect, GlassPosition position, float positionFactor, Color glassColor, int alphaCenter, int alphaSurround)
	{
		if (positionFactor <= 0f || positionFactor >= 1f)
		{
			throw new ArgumentException("<PositionFactorOfGlassCenter> must be grater than 0");
		}
		// Rectangle is a value type, so this shrinking changes only the local copy, never the
		// caller's rectangle; a rectangle 1 pixel high or wide then draws nothing.
		ownerRect.Height--;
		ownerRect.Width--;
		if (ownerRect.Height < 1)
		{
			return;
		}
		if (ownerRect.Width >= 1)
		{
			using (GraphicsPath graphicsPath = new GraphicsPath())
			{
				graphicsPath.AddEllipse(ownerRect);
				using (PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath))
				{
					// The center is computed from the shrunken rectangle, so it matches the
					// ellipse in the path.
					pathGradientBrush.CenterPoint = EsitmateEllipseGlassCenter(ownerRect, position, positionFactor);
					pathGradientBrush.CenterColor = Color.FromArgb(alphaCenter, glassColor);
					// The single surround color applies to every point on the ellipse's rim.
					pathGradientBrush.SurroundColors = new Color[1]
					{
					Color.FromArgb(alphaSurround, glassColor)
					};
					// Antialiasing is set only inside this using scope, around the fill.
					using (new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
					{
						g.FillPath(pathGradientBrush, graphicsPath);
					}
				}
			}
		}
	}
    }
}
