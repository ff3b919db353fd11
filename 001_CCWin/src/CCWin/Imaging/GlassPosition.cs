/*
 * Names where a glass highlight sits: on one edge or over the whole area.
 */
namespace CCWin.Imaging
{
    /// <summary>
    /// 玻璃高光的位置
    /// </summary>
    public enum GlassPosition
    {
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }
}
