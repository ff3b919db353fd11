namespace M_Model
{
    /// <summary>
    /// 当前用户
    /// </summary>
    public class M_People
    {
        public string EffectiveUser { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// 商品
    /// </summary>
    public class M_Goods
    {
    }

    /// <summary>
    /// 条码验证通过的商品
    /// </summary>
    public class M_GoodManage
    {
    }

    /// <summary>
    /// 皮肤开关
    /// </summary>
    public static class M_BaseFun
    {
        public static bool NewVersion;
    }
}
