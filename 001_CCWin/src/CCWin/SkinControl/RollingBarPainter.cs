/*
 * Draws three styles of spinning busy indicators onto a caller's Graphics as static methods. Each
 * method fills the whole rectangle with a background color and then draws a shape centered in that
 * rectangle at a caller-supplied start angle, so repainting with a changing angle turns the shape.
 * The fill runs inside a high-speed NewSmoothModeGraphics scope and the shape inside an
 * anti-aliased one. No state is kept between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Security;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 转动的滚动条（类似与登录界面的连载条）
    /// 关键提示：在PictureBox的paint中使用，效果最佳
    /// </summary>
    public class RollingBarPainter
    {
        #region 一个默认的样式（扇形的形状）
        public static void RenderDefault(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius1, int radius2, int spokeNum, float penWidth, Color[] colorArray)
        {
            // Converts degrees to radians for Math.Cos and Math.Sin, so 90 becomes 90*2*π/360 =
            // π/2. Zero is skipped because it is the same in both units.
            if (startAngle != 0)
                startAngle = (float)(((startAngle * 2) * Math.PI) / 360);

            if (spokeNum < 1)
                throw new ArgumentException("kzMUvJQQmEKvhgXLLWz", "spokeNum");
            // Each spoke i reads colorArray[i], so there must be at least as many colors as
            // spokes. Otherwise the else branch throws.
            if (spokeNum >= 1 && spokeNum <= colorArray.Length)
            {
                using (SolidBrush backBrush = new SolidBrush(backColor))
                {
                    using (NewSmoothModeGraphics hsg = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed))
                    {
                        g.FillRectangle(backBrush, rect);
                    }
                }
                using (var ag = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
                {
                    // Integer division, so an odd width or height puts the center half a pixel to
                    // the left or above.
                    Point center = new Point(rect.X + (rect.Width) / 2, rect.Y + (rect.Height) / 2);

                    //定制画笔和获取半径
                    using (Pen pen = new Pen(Color.White, penWidth))
                    {
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.Round;

                        //画笔的前端点
                        PointF p1 = new PointF(0f, 0f);
                        //画笔的尾端点
                        PointF p2 = p1;

                        //画多刻度线
                        double angle = (2 * Math.PI) / spokeNum;
                        // Spokes are spaced evenly around the circle. With 8 spokes the step is
                        // π/4, and from startAngle 0 spoke 2 sits at π/2, which points down
                        // because GDI+ y grows downward.
                        for (int i = 0; i < spokeNum; ++i)
                        {
                            pen.Color = colorArray[i];

                            double eachAngle = startAngle + angle * i;
                            // radius1 and radius2 act as diameters and are halved with integer
                            // division, so 25 gives 12. Each spoke runs from radius1/2 out to
                            // radius2/2 along its angle.
                            p1.X = center.X + (float)((radius1 / 2) * Math.Cos(eachAngle));
                            p1.Y = center.Y + (float)((radius1 / 2) * Math.Sin(eachAngle));

                            p2.X = center.X + (float)((radius2 / 2) * Math.Cos(eachAngle));
                            p2.Y = center.Y + (float)((radius2 / 2) * Math.Sin(eachAngle));

                            g.DrawLine(pen, p1, p2);
                        }
                    }
                }
            }
            else
                throw new ArgumentException("lMsSFAc00C7szLYRdqa", "spokeNum");
        }
        #endregion

        #region 一个默认的样式（扇形的形状）
        /// <summary>
        /// Unlike the other two methods, startAngle stays in degrees, because DrawArc takes degrees
        /// measured clockwise from the x-axis.
        /// </summary>
        public static void RenderChromeOneQuarter(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor)
        {
            using (var backBrush = new SolidBrush(backColor))
            {
                using (NewSmoothModeGraphics hsg = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    g.FillRectangle(backBrush, rect);
                }
            }
            // The arc's bounding square has side radius and is centered in rect, so radius is the
            // arc's diameter.
            Rectangle fRect = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);

            using (Pen pen = new Pen(baseColor, 3f))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                using (var ag = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
                {
                    // The sweep is fixed at 120 degrees, one third of a circle.
                    g.DrawArc(pen, fRect, startAngle, 120f);
                }
            }
        }
        #endregion

        #region 菱形铆钉圆环
        public static void RenderDiamondRing(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor, Color diamondColor)
        {
            if (startAngle != 0)
                startAngle = (float)(((startAngle * 2) * Math.PI) / 360);

            using (var backBrush = new SolidBrush(backColor))
            {
                using (NewSmoothModeGraphics hsg = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    g.FillRectangle(backBrush, rect);
                }
            }

            using (var ag = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
            {
                PointF p = PointF.Empty;
                Point center = new Point(rect.X + (rect.Width) / 2, rect.Y + (rect.Height) / 2);
                // The dot sits on the ring at startAngle. Here the halving is done on doubles, so
                // it does not truncate.
                p.X = center.X + (float)((Math.Cos(startAngle) * radius) / 2);
                p.Y = center.Y + (float)((Math.Sin(startAngle) * radius) / 2);
                // This is the same centered square as the dot's circle, so the dot lands on the
                // ring's outline.
                Rectangle cr = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
                using (Pen pen = new Pen(baseColor))
                {
                    g.DrawEllipse(pen, cr);
                }
                float width = 4f;
                // A 4-pixel circle centered on p, which is drawn over the ring.
                RectangleF rRect = new RectangleF(p.X - width / 2, p.Y - width / 2, width, width);
                using (SolidBrush brush = new SolidBrush(diamondColor))
                {
                    g.FillEllipse(brush, rRect);
                }
            }
        }
        #endregion
    }
}
