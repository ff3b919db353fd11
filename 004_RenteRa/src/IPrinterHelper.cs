using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 打印机接口：网络、并口、驱动打印机
    /// </summary>
    public interface IPrinterHelper
    {
        /// <summary>
        /// 打开端口
        /// </summary>
        bool Open();

        /// <summary>
        /// 关闭端口
        /// </summary>
        bool Close();

        /// <summary>
        /// 获得打印机列表
        /// </summary>
        List<string> GetPrinterList();

        /// <summary>
        /// 打印字符串
        /// </summary>
        bool Print(string data, Encoding _Encode);

        /// <summary>
        /// 打印字符
        /// </summary>
        bool Print(byte[] data);

        /// <summary>
        /// 打印机模型
        /// </summary>
        object Model { get; set; }
    }
}
