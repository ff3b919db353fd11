using System;

namespace GlobalParams.Controls
{
    /// <summary>
    /// 检查必须存在的设置
    /// </summary>
    public static class SystemTool
    {
        /// <summary>
        /// 设置未定义（为 null）时抛出带说明的异常
        /// </summary>
        public static void Try(object value, string message)
        {
            if (value == null)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
