using System.ComponentModel;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 选项卡控件；设计时由 SkinTabControlDesigner 增删选项卡
    /// </summary>
    [Designer(typeof(SkinTabDesigners.SkinTabControlDesigner))]
    public class SkinTabControl : TabControl
    {
    }

    /// <summary>
    /// SkinTabControl 的选项卡
    /// </summary>
    public class SkinTabPage : TabPage
    {
    }
}
