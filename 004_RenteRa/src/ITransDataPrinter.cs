using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 接收数据事件：data 可修改，source 为数据所在的端口或连接，isContinue 为 false 时不转发
    /// </summary>
    public delegate void ReceiveByteHandle(IList<byte> data, object source, out bool isContinue);

    /// <summary>
    /// 传输打印机接口：监听端口收到的数据转发到打印机
    /// </summary>
    public interface ITransDataPrinter
    {
        /// <summary>
        /// 开始
        /// </summary>
        bool Start();

        /// <summary>
        /// 停止
        /// </summary>
        bool Stop();

        /// <summary>
        /// 写数据
        /// </summary>
        bool WriteByte(byte[] bs, bool isCloseStream = true);

        /// <summary>
        /// 写数据
        /// </summary>
        bool WriteByte(string content, Encoding _encode);

        /// <summary>
        /// 接收数据事件
        /// </summary>
        event ReceiveByteHandle ReceiveByteEvent;
    }
}
