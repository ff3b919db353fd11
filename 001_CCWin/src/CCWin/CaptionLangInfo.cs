/*
 * Holds the fixed button captions used by MessageBoxForm. Each property is get-only with an
 * initializer, so the texts cannot be reassigned at run time.
 */
namespace CCWin
{
    /// <summary>
    /// MessageBoxForm 按钮上的文字，可按语言更换
    /// </summary>
    public static class CaptionLangInfo
    {
        public static string Ok { get; } = "确定";
        public static string Cancel { get; } = "取消";
        public static string Abort { get; } = "中止";
        public static string Retry { get; } = "重试";
        public static string Ignore { get; } = "忽略";
        public static string Yes { get; } = "是";
        public static string No { get; } = "否";
    }
}
