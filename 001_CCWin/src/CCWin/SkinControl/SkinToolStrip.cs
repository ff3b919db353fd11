using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤工具栏：底色 Base，自身的项用 Base* 设置绘制，下拉菜单用 Back 与 Item* 设置（见 SkinToolStripRenderer）
    /// </summary>
    public class SkinToolStrip : ToolStrip, ISkinStripColors
    {
        public SkinToolStrip()
        {
            Renderer = new SkinToolStripRenderer(this);
        }

        // 工具栏与下拉菜单
        public Color Arrow { get; set; } = Color.Black;
        public Color Back { get; set; } = Color.White;
        public int BackRadius { get; set; } = 4;
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);
        public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        public Color Base { get; set; } = Color.FromArgb(105, 200, 254);
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public Color DropDownImageSeparator { get; set; } = Color.FromArgb(197, 197, 197);
        public bool SkinAllColor { get; set; } = true;
        public TabControl BindTabControl { get; set; }

        // 下拉菜单的项
        public Color ItemHover { get; set; } = Color.FromArgb(88, 146, 196);
        public Color ItemPressed { get; set; } = Color.FromArgb(88, 146, 196);
        public Color ItemBorder { get; set; } = Color.FromArgb(60, 148, 212);
        public bool ItemBorderShow { get; set; } = true;
        public int ItemRadius { get; set; } = 4;
        public RoundStyle ItemRadiusStyle { get; set; } = RoundStyle.All;
        public bool ItemAnamorphosis { get; set; } = true;

        // 工具栏自身的项
        public Color BaseFore { get; set; } = Color.Black;
        public Color BaseHoverFore { get; set; } = Color.White;
        public Color BaseItemHover { get; set; } = Color.FromArgb(88, 146, 196);
        public Color BaseItemPressed { get; set; } = Color.FromArgb(88, 146, 196);
        public Color BaseItemBorder { get; set; } = Color.FromArgb(60, 148, 212);
        public bool BaseItemBorderShow { get; set; } = true;
        public Color BaseItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);
        public int BaseItemRadius { get; set; } = 4;
        public RoundStyle BaseItemRadiusStyle { get; set; } = RoundStyle.All;
        public bool BaseItemAnamorphosis { get; set; } = true;
        public Image BaseItemNorml { get; set; }
        public Image BaseItemMouse { get; set; }
        public Image BaseItemDown { get; set; }

        // 文字描边（变形）效果
        public bool BaseForeAnamorphosis { get; set; }
        public int BaseForeAnamorphosisBorder { get; set; } = 4;
        public Color BaseForeAnamorphosisColor { get; set; } = Color.White;
        public Point BaseForeOffset { get; set; }

        // 下拉菜单标题
        public Color TitleColor { get; set; } = Color.FromArgb(209, 228, 236);
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
        public bool TitleAnamorphosis { get; set; } = true;
    }
}
