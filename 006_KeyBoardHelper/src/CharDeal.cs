using System.Text;

namespace Factories
{
    /// <summary>
    /// 字符处理
    /// </summary>
    public static class CharDeal
    {
        /// <summary>
        /// 只留数字与小数点，如 "¥ 1,234.50元" 得 "1234.50"
        /// </summary>
        public static string OnlyNumber(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
