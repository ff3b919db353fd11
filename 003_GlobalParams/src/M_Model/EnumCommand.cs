namespace M_Model
{
    /// <summary>
    /// 热键绑定的命令
    /// </summary>
    public enum EnumCommand
    {
        保留快捷键,
        监控下端口,
        监控上端口,
        开启物品管理,
        退款页,
        汇总页,
        关闭所有,
        现金箱,
        选择端口
    }
}
