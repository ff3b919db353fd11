namespace CCWin.SkinControl
{
    /// <summary>
    /// 选择文本内容值改变时的事件处理程序
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="value">当前文本内容</param>
    public delegate void SelectedValueChangeEventHandler(object sender, string value);
}
