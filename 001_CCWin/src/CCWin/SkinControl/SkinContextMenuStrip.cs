using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤右键菜单：底色 Back，项用 Item* 设置绘制（见 SkinToolStripRenderer）
    /// </summary>
    public class SkinContextMenuStrip : ContextMenuStrip, ISkinStripColors
    {
        public SkinContextMenuStrip()
        {
            // The renderer receives this menu through ISkinStripColors, and the defaults below are
            // what it gets unless changed. Setting a property does not repaint; an open menu shows
            // the change only when it is next drawn.
            Renderer = new SkinToolStripRenderer(this);
        }

        public Color Arrow { get; set; } = Color.Black;
        public Color Back { get; set; } = Color.White;
        public int BackRadius { get; set; } = 4;
        public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        public Color Base { get; set; } = Color.FromArgb(105, 200, 254);
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public Color DropDownImageSeparator { get; set; } = Color.FromArgb(197, 197, 197);
        public Color ItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);
        public bool SkinAllColor { get; set; } = true;
        public Color ItemHover { get; set; } = Color.FromArgb(88, 146, 196);
        public Color ItemPressed { get; set; } = Color.FromArgb(88, 146, 196);
        public Color ItemBorder { get; set; } = Color.FromArgb(60, 148, 212);
        public bool ItemBorderShow { get; set; } = true;
        public int ItemRadius { get; set; } = 4;
        public RoundStyle ItemRadiusStyle { get; set; } = RoundStyle.All;
        public bool ItemAnamorphosis { get; set; } = true;
        public Color TitleColor { get; set; } = Color.FromArgb(209, 228, 236);
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
        public bool TitleAnamorphosis { get; set; } = true;
    }
}
