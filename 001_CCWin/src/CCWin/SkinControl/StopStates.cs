namespace CCWin.SkinControl
{
    /// <summary>
    /// 停留在某个状态；前三个值与 ControlState 相同
    /// </summary>
    public enum StopStates
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
        NoStop = 3
    }
}
