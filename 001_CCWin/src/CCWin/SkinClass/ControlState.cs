namespace CCWin.SkinClass
{
    /// <summary>
    /// 控件的鼠标状态
    /// </summary>
    public enum ControlState
    {
        /// <summary>正常</summary>
        Normal = 0,
        /// <summary>鼠标经过</summary>
        Hover = 1,
        /// <summary>鼠标按下</summary>
        Pressed = 2
    }
}
