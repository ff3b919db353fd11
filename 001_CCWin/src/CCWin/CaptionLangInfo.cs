namespace CCWin
{
    /// <summary>
    /// MessageBoxForm 按钮上的文字，可按语言更换
    /// </summary>
    public static class CaptionLangInfo
    {
        public static string Ok { get; set; } = "确定";
        public static string Cancel { get; set; } = "取消";
        public static string Abort { get; set; } = "中止";
        public static string Retry { get; set; } = "重试";
        public static string Ignore { get; set; } = "忽略";
        public static string Yes { get; set; } = "是";
        public static string No { get; set; } = "否";
    }
}
