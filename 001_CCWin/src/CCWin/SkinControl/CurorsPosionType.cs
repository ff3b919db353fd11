/*
 * Classifies where the cursor is relative to a selection: outside it, on one of eight handles, or
 * inside it.
 */
namespace CCWin.SkinControl
{
    /// <summary>
    /// 鼠标相对选区的位置：八个操作点、选区内部或外部
    /// </summary>
    public enum CurorsPosionType
    {
        OutSide = 0,
        LeftTop,
        Top,
        RightTop,
        Left,
        Right,
        LeftBottom,
        Bottom,
        RightBottom,
        Inside
    }
}
