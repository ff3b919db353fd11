using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// SkinToolStrip 与 SkinContextMenuStrip 共有的颜色设置
    /// </summary>
    internal interface ISkinStripColors
    {
        Color Arrow { get; }
        Color Back { get; }
        int BackRadius { get; }
        RoundStyle RadiusStyle { get; }
        Color Base { get; }
        Color Fore { get; }
        Color HoverFore { get; }
        Color ItemHover { get; }
        Color ItemPressed { get; }
        Color ItemBorder { get; }
        bool ItemBorderShow { get; }
        int ItemRadius { get; }
        RoundStyle ItemRadiusStyle { get; }
        bool ItemAnamorphosis { get; }
        Color DropDownImageSeparator { get; }
    }

    /// <summary>
    /// 按 ISkinStripColors 绘制工具栏与菜单：圆角底色、项的经过/按下底色与边框、文字与箭头颜色。
    /// SkinToolStrip 自身的项用它的 Base* 设置，下拉菜单的项用 Item* 设置。
    /// </summary>
    internal class SkinToolStripRenderer : ToolStripProfessionalRenderer
    {
        private readonly ISkinStripColors colors;

        public SkinToolStripRenderer(ISkinStripColors colors)
        {
            this.colors = colors;
            RoundedEdges = false;
        }

        private SkinToolStrip BaseStrip(ToolStripItem item)
        {
            return item.Owner is ToolStripDropDown ? null : colors as SkinToolStrip;
        }

        private static void FillRound(Graphics g, Rectangle rect, Color color, int radius, RoundStyle style)
        {
            if (color.A == 0 || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            using (new SmoothingModeGraphics(g))
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillPath(brush, path);
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Color color = e.ToolStrip is ToolStripDropDown ? colors.Back : colors.Base;
            FillRound(e.Graphics, new Rectangle(Point.Empty, e.ToolStrip.Size), color, colors.BackRadius, colors.RadiusStyle);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (!(e.ToolStrip is ToolStripDropDown))
            {
                return;
            }
            Rectangle rect = new Rectangle(Point.Empty, e.ToolStrip.Size);
            using (new SmoothingModeGraphics(e.Graphics))
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, colors.BackRadius, colors.RadiusStyle, true))
            using (Pen pen = new Pen(colors.DropDownImageSeparator))
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            RenderItemBack(e.Graphics, e.Item);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            RenderItemBack(e.Graphics, e.Item);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            RenderItemBack(e.Graphics, e.Item);
        }

        private void RenderItemBack(Graphics g, ToolStripItem item)
        {
            bool pressed = item.Pressed;
            bool hover = item.Selected;
            if (!item.Enabled)
            {
                return;
            }
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            if (item.Owner is ToolStripDropDown)
            {
                rect.Inflate(-2, 0);
            }
            SkinToolStrip strip = BaseStrip(item);
            int radius = strip != null ? strip.BaseItemRadius : colors.ItemRadius;
            RoundStyle style = strip != null ? strip.BaseItemRadiusStyle : colors.ItemRadiusStyle;
            Image image = strip == null ? null : pressed ? strip.BaseItemDown : hover ? strip.BaseItemMouse : strip.BaseItemNorml;
            if (image != null)
            {
                g.DrawImage(image, rect);
            }
            else if (pressed || hover)
            {
                Color color = strip != null
                    ? (pressed ? strip.BaseItemPressed : strip.BaseItemHover)
                    : (pressed ? colors.ItemPressed : colors.ItemHover);
                FillRound(g, rect, color, radius, style);
            }
            if (!pressed && !hover)
            {
                return;
            }
            if (strip != null ? strip.BaseItemAnamorphosis : colors.ItemAnamorphosis)
            {
                GlassPainter.RenderRectangleGlass(g, rect, radius, style);
            }
            if (strip != null ? strip.BaseItemBorderShow : colors.ItemBorderShow)
            {
                using (new SmoothingModeGraphics(g))
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, true))
                using (Pen pen = new Pen(strip != null ? strip.BaseItemBorder : colors.ItemBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            bool hot = e.Item.Selected || e.Item.Pressed;
            SkinToolStrip strip = BaseStrip(e.Item);
            if (e.Item.Enabled)
            {
                e.TextColor = strip != null ? (hot ? strip.BaseHoverFore : strip.BaseFore) : (hot ? colors.HoverFore : colors.Fore);
            }
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = colors.Arrow;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            SkinToolStrip strip = BaseStrip(e.Item);
            SkinContextMenuStrip menu = colors as SkinContextMenuStrip;
            Color color = strip != null ? strip.BaseItemSplitter : menu != null ? menu.ItemSplitter : colors.DropDownImageSeparator;
            Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
            using (Pen pen = new Pen(color))
            {
                if (e.Vertical)
                {
                    e.Graphics.DrawLine(pen, rect.Width / 2, 2, rect.Width / 2, rect.Height - 3);
                }
                else
                {
                    e.Graphics.DrawLine(pen, 2, rect.Height / 2, rect.Width - 3, rect.Height / 2);
                }
            }
        }
    }
}
