namespace CCWin.SkinControl
{
    /// <summary>
    /// 日期选择框的鼠标状态；值即皮肤图片中的帧序号（从1开始，共3帧）。
    /// </summary>
    public enum PickerState
    {
        /// <summary>
        /// 鼠标离开
        /// </summary>
        Leave = 1,
        /// <summary>
        /// 鼠标进入
        /// </summary>
        Enter = 2,
        /// <summary>
        /// 鼠标按下（下拉框打开）
        /// </summary>
        Down = 3
    }
}
