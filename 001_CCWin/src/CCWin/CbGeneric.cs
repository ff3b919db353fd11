namespace CCWin
{
    /// <summary>
    /// 带一个参数的通用回调
    /// </summary>
    public delegate void CbGeneric<T>(T arg);
}
