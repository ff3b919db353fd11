/*
 * Selects whether a control paints from images, with drawn colors, or not at all.
 */
namespace CCWin.SkinControl
{
    /// <summary>
    /// 控件的绘制方式：图片或颜色
    /// </summary>
    public enum DrawStyle
    {
        None = 0,
        Img = 1,
        Draw = 2
    }
}
