/*
 * Bridges two serial ports: bytes arriving on a listening port are forwarded to a printer port,
 * and the listener's CTS and DSR input lines are copied onto the printer port's RTS and DTR
 * outputs. Start opens both ports from global settings and runs TransAndListen on a background
 * task. That task polls the listener, raises ReceiveByteEvent so a subscriber can inspect the data
 * and decide whether to forward it, and writes it out through the shared lock. WriteByte can send
 * data to the printer port directly from other threads. Stop cancels the task and releases both
 * ports.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using LogFileHelper;

namespace RenteRa
{
    /// <summary>
    /// 串口数据传输
    /// </summary>
    public partial class SerialPortTransferData : ITransDataPrinter
    {
        /// <summary>
        /// Static, so writes from every instance are serialized against each other, covering both
        /// the loop's forwarding and calls through WriteByte.
        /// </summary>
        private static Object portWriteLock = new Object();
        /// <summary>
        /// In milliseconds: used both as the serial read timeout and as the pause between polling
        /// passes of the listen loop.
        /// </summary>
        private int readTime;
        /// <summary>
        /// 读取数据标记
        /// </summary>
        private bool flag;
        /// <summary>
        /// 串口
        /// </summary>
        private SerialPort portPrinter;
        /// <summary>
        ///监听端口
        /// </summary>
        private SerialPort portListenner;
        private Task task_listen;
        private CancellationTokenSource token;

        
        /// <summary>
        /// The handler gets the received bytes and the printer port, and its out value decides
        /// whether the loop forwards those bytes; with no subscriber the bytes are always
        /// forwarded.
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent;

        public SerialPortTransferData()
        {
            token = new CancellationTokenSource();
            readTime = 1000;
            this.flag = true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="port">串口</param>
        /// <returns></returns>
        private byte[] Read(SerialPort port)
        {
            // Snapshots BytesToRead once and reads until that many bytes are collected, so bytes
            // arriving during the call wait for the next pass. With nothing buffered it returns an
            // empty array. For example, with 10 bytes waiting, a read returning 6 and then one
            // returning 4 yields all 10. A timeout or any other read error ends the loop and
            // returns only the bytes gathered so far.
            List<Byte> r = new List<byte>();
            byte[] res = null;

            int all = port.BytesToRead;
            port.ReadTimeout = readTime;
            int readCount = 0;
            while (readCount < all)
            {
                try
                {
                    byte[] bufArray = new byte[all];
                    int realR = port.Read(bufArray, 0, bufArray.Length);
                    readCount += realR;
                    if (realR > 0)
                    {
                        res = new byte[realR];
                        Array.Copy(bufArray, res, realR);
                        r.AddRange(res);
                    }
                }
                catch
                {
                    break;
                }
            }
            return r.ToArray();
        }

        /// <summary>
        /// 开始
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                // Both the listener port name and the second port name must be non-blank, or Start
                // returns false without opening anything.
                string prpIPOrCOM = GlobalParams.GlobalStatic.TransPrinterIPOrCom;//通讯打印机端口
                string prpLPT = GlobalParams.GlobalStatic.LPTNumber;//并口端口
                int prpBaudrate = GlobalParams.GlobalStatic.TransBaurateOrPort;//波特率
                int prpPortPrinter = GlobalParams.GlobalStatic.PrinterPort;

                if (string.IsNullOrWhiteSpace(prpIPOrCOM))
                    return false;
                if (string.IsNullOrWhiteSpace(prpLPT))
                    return false;

                // The listener's baud rate comes from TransBaurateOrPort. The printer port takes
                // its name from LPTNumber and its baud rate from PrinterPort.
                portListenner = new SerialPort()
                {
                    BaudRate = prpBaudrate,
                    PortName = prpIPOrCOM
                };
                portListenner.Open();
                portPrinter = new SerialPort()
                {
                    BaudRate = prpPortPrinter,
                    PortName = prpLPT
                };
                portPrinter.Open();
                // The token is passed both to the lambda and to the Task, so a cancel before the
                // task starts leaves it Canceled without running. A cancel after it starts is seen
                // by the loop, which then closes and disposes both ports itself. A token cancelled by
                // Stop is renewed for this start.
                if (token.IsCancellationRequested)
                    token = new CancellationTokenSource();
                task_listen = new Task(() => { TransAndListen(portListenner, portPrinter, token.Token); }, token.Token);
                task_listen.Start();

                return true;
            }
            catch (Exception ex)
            {
                // An Open failure, such as a missing or busy port, is logged and reported as
                // false.
                LoggerManagerHelp.AddFatal("", ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true when the port is already open or opens without an exception. Any exception
        /// is logged and gives false. The listen loop ignores this result and proceeds to its next
        /// steps.
        /// </summary>
        private bool Open(SerialPort port)
        {
            try
            {
                if (!port.IsOpen)
                {
                    port.Open();
                    if (!port.IsOpen)
                    {
                        string com = port.PortName;
                        int b = port.BaudRate;
                        port.Dispose();
                        port = new SerialPort();
                        port.PortName = com;
                        port.BaudRate = b;
                        port.Open();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("", ex);
                return false;
            }
        }
        /// <summary>
        /// 转发到实际打印机并监听
        /// </summary>
        /// <param name="portListener">监听端口串口</param>
        /// <param name="portPrinter">打印机端口串口</param>
        /// <param name="token">监听是否取消事件</param>
        private void TransAndListen(SerialPort portListener, SerialPort portPrinter, CancellationToken token)
        {
            byte[] rd;
            bool flagResult;
            // Each pass checks for cancellation, reopens the ports if needed, mirrors handshake
            // lines, then reads and forwards one batch.
            while (true)
            {
                try
                {
                    if (token.IsCancellationRequested)
                    {
                        portListener.Close();
                        portPrinter.Close();
                        portListener.Dispose();
                        portPrinter.Dispose();
                        break;
                    }

                    Open(portListener);
                    Open(portPrinter);

                    // Mirrors the listener's CTS input onto the printer's RTS output and its DSR
                    // input onto the printer's DTR output, so flow-control signals seen on the
                    // listener reach the printer. Each line is set only when it differs.
                    if (portPrinter.RtsEnable != portListener.CtsHolding)
                    {
                        portPrinter.RtsEnable = portListener.CtsHolding;
                    }
                    if (portPrinter.DtrEnable != portListener.DsrHolding)
                    {
                        portPrinter.DtrEnable = portListener.DsrHolding;
                    }

                    //监听端口收数据
                    rd = Read(portListener);
                    // Cleared before each batch, so bytes are forwarded only when a handler sets
                    // it to true or when there is no handler.
                    flagResult = false;

                    if (rd.Length > 0)
                    {
                        if (null != ReceiveByteEvent)
                            ReceiveByteEvent(rd, portPrinter, out flagResult);
                        else
                            flagResult = true;

                        //转发到打印机
                        if (flagResult)
                            Write(portPrinter, rd);
                    }
                }
                catch (Exception ex)
                {
                }
                // Every pass, including one that threw, waits readTime before polling again. This
                // keeps the loop from spinning; a cancel ends the wait at once.
                token.WaitHandle.WaitOne(readTime);
            }
        }

        /// <summary>
        /// Any exception from port.Write reaches the caller. The method returns true whenever the
        /// write completes.
        /// </summary>
        private bool Write(SerialPort port, byte[] data)
        {
            lock (portWriteLock)
            {
                port.Write(data, 0, data.Length);
            }
            return true;
        }
        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="bs">数据</param>
        /// <param name="isCloseStream">是否关闭流</param>
        /// <returns></returns>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // Writes directly to the printer port outside the listen loop. The shared lock
                // keeps this from interleaving with a batch being forwarded.
                return Write(portPrinter, bs);
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("", ex);
                return false;
            }
        }

        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="_encode">编码</param>
        /// <returns></returns>
        public bool WriteByte(string content, System.Text.Encoding _encode)
        {
            // Encodes the text with the given encoding through PrinterContent.GetByte, then sends
            // it through the byte overload.
            byte[] bs = PrinterContent.GetByte(content, _encode);
            return WriteByte(bs);
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            int i = 0;
            bool result = false;
            try
            {
                if(token!=null)
                {
                    // After cancelling, Stop polls the task at most six times, 10 ms apart. It
                    // returns true only if the task is null or has ended within that time.
                    token.Cancel();
                    i = 0;
                    while (true)
                    {
                        // The counter stops the wait after six checks, so Stop blocks for about 60
                        // ms at most.
                        if (i > 5)
                            break;
                        i++;
                        if (task_listen == null)
                        {
                            result = true;
                            break;
                        }
                        if (task_listen.IsCompleted)
                        {
                            result = true;
                            break;
                        }
                        if (task_listen.Status == TaskStatus.Faulted)
                        {
                            result = true;
                            break;
                        }
                        Thread.Sleep(10);
                    }
                }
                // Cleared even when the task has not finished, so a later Start creates a fresh
                // task.
                task_listen = null;
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("", ex);
            }
            try
            {
                // The ports are also closed here, whether or not the loop reacted to the cancel in
                // time. The loop may have already closed and disposed them. Any exception from
                // releasing them again is swallowed.
                if (portListenner != null)
                {
                    portListenner.Close();
                    portListenner.Dispose();
                }
                if (portPrinter != null)
                {
                    portPrinter.Close();
                    portPrinter.Dispose();
                }
            }
            catch { }
            // The port cleanup does not affect the result; it reflects only whether the listen
            // task ended.
            return result;
        }
    }
}
