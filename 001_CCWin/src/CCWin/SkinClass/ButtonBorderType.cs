namespace CCWin.SkinClass
{
    /// <summary>
    /// 按钮边框的形状
    /// </summary>
    public enum ButtonBorderType
    {
        Rectangle,
        Ellipse
    }
}
