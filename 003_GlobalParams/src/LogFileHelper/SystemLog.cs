namespace LogFileHelper
{
    /// <summary>
    /// 运行日志：设置改变等运行记录，与 LoggerManagerHelp 写入同一文件
    /// </summary>
    public class SystemLog
    {
        public static readonly SystemLog Instance = new SystemLog();

        public void RunLog(string message)
        {
            LoggerManagerHelp.Write("RUN", message, null);
        }
    }
}
