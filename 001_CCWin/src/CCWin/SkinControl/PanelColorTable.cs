namespace CCWin.SkinControl
{
    /// <summary>
    /// NCPanel 的配色表（NCPanel 用 BackColor 绘制，不读取其中的颜色）
    /// </summary>
    public class PanelColorTable
    {
    }
}
