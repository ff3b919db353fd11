namespace M_Model
{
    /// <summary>
    /// 打印机类型（按数值保存）
    /// </summary>
    public enum M_PrinterType
    {
    }

    /// <summary>
    /// 金额读取方法（按数值保存）
    /// </summary>
    public enum M_RecoginzeMoneyType
    {
    }

    /// <summary>
    /// 扫码枪键盘类型（按数值保存）
    /// </summary>
    public enum M_KeyBoardType
    {
    }

    /// <summary>
    /// 图像识别金额干扰设置（按名称保存）
    /// </summary>
    public enum DisturbImage
    {
        None = 0
    }
}
