namespace CommonHelper
{
    /// <summary>
    /// 配置 XML 的节点名（PublicHelper.CompareXml）
    /// </summary>
    public static class ConstDefine
    {
        /// <summary>
        /// 配置根节点的路径：合并时到这里找已有节点
        /// </summary>
        public const string CONST_NAMESPACE = "Root";

        /// <summary>
        /// 新节点加在其下的节点，即配置根节点
        /// </summary>
        public const string CONST_MSG_ATTRNAME = CONST_NAMESPACE;

        /// <summary>
        /// 值节点名：首个子节点是文本时，该节点是叶子
        /// </summary>
        public const string CONST_ATTRVALUE = "#text";
    }
}
