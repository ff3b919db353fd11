/*
 * Bridges a serial port to an LPT printer. Start opens the serial port named in the global
 * settings and launches a background task that, about once a second, reads whatever bytes are
 * waiting and offers them to ReceiveByteEvent. The task forwards those bytes to the LPT printer
 * helper when the subscriber approves, or when nobody subscribes. WriteByte sends bytes or encoded
 * text straight to that helper. Stop cancels the shared token, waits briefly for the task, then
 * closes the port and drops the helper, so Start must come before any write.
 */
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenteRa
{
    /// <summary>
    /// 传输类
    /// </summary>
    public class LPTPrinterTransferData : ITransDataPrinter
    {
        /// <summary>
        /// Milliseconds, used both as the serial read timeout and as the pause between receive
        /// passes.
        /// </summary>
        private int timeOutInterval;
        /// <summary>
        /// Created by Start and set to null by Stop; all printing goes through it.
        /// </summary>
        private LPTPrinterHelper lptPrinterHelper = null;
        // COM 管理类
        private SerialPort sPortReceiveObj;
        /// <summary>
        /// 任务,需要一直Read
        /// </summary>
        private Task task;

        /// <summary>
        /// 任务取消令牌
        /// </summary>
        private CancellationTokenSource taskCancellationTokenSource;

        /// <summary>
        /// 接收数据事件
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent;

        /// <summary>
        /// Printer类
        /// </summary>
        public LPTPrinterTransferData()
        {
            timeOutInterval = 1000;
            // Created here so Start finds a live source; Start replaces it only after a cancel.
            taskCancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// 读取打印机输出流
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private byte[] ReadByteFromCom(SerialPort port)
        {
            List<byte> listBuffe = new List<byte>();
            // Only the bytes waiting at entry are targeted, and data arriving later waits for the
            // next pass. With zero waiting the loop is skipped and an empty array comes back.
            int length = port.BytesToRead;
            port.ReadTimeout = timeOutInterval;
            int number = 0;
            while (number < length)
            {
                try
                {
                    // A read may return fewer bytes than asked, so reads repeat until the running
                    // count reaches the snapshot. For example, with 10 waiting, a first read of 6
                    // and a second of 4 end the loop at 10.
                    byte[] buffer = new byte[length];

                    int bytesRead = port.Read(buffer, 0, buffer.Length);

                    number += bytesRead;

                    if (bytesRead > 0)
                    {
                        byte[] readBytes = new byte[bytesRead];
                        Array.Copy(buffer, readBytes, bytesRead);

                        listBuffe.AddRange(readBytes);
                    }
                }
                catch
                {
                    // A timeout or port error ends the reading, and the bytes gathered so far are
                    // still returned.
                    break;
                }
            }

            return listBuffe.ToArray();
        }

        /// <summary>
        /// 启动
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                lptPrinterHelper = new LPTPrinterHelper();
                string lptNumber = GlobalParams.GlobalStatic.LPTNumber; // 获取用户选择LPT编号
                // The helper is bound to the user's LPT number before the serial side is touched,
                // so it exists even if the port setup below fails.
                lptPrinterHelper.Model = lptNumber;
                {
                    // 串口
                    string strPort = GlobalParams.GlobalStatic.TransPrinterIPOrCom;
                    int intBaudRate = GlobalParams.GlobalStatic.TransBaurateOrPort;

                    // A blank port name fails Start without opening anything or starting the task.
                    if (string.IsNullOrWhiteSpace(strPort))
                    {
                        return false;
                    }

                    sPortReceiveObj = new SerialPort();
                    sPortReceiveObj.BaudRate = intBaudRate;
                    sPortReceiveObj.PortName = strPort;
                    sPortReceiveObj.Open();
                    // The loop watches this token itself and closes and disposes the port when it
                    // sees cancellation. A source cancelled by Stop is renewed for this start.
                    if (taskCancellationTokenSource.IsCancellationRequested)
                        taskCancellationTokenSource = new CancellationTokenSource();
                    // Because the token is passed here, a cancel that comes before the task is
                    // scheduled keeps its loop from ever running.
                    task = new Task(ReceiveTaskAction, taskCancellationTokenSource.Token);
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                // A failure opening the port is logged and reported as false, and no task is
                // started in that case.
                LoggerManagerHelp.AddFatal("打开传输端口错误", ex);
                return false;
            }
            return true;
        }
        #region 接收任务

        /// <summary>
        /// 启动
        /// </summary>
        /// <returns></returns>
        private bool Start(SerialPort port)
        {
            string portName = null;
            int baudRate = 0;
            try
            {
                // Called at the top of every pass to reconnect a port that has closed; a port that
                // is already open is left alone and reported as true.
                if (!port.IsOpen)
                {
                    port.Open();
                    if (port.IsOpen)
                    {
                        return true;
                    }
                    // 串口
                    portName = port.PortName;
                    baudRate = port.BaudRate;
                    port.Dispose();

                    port = new SerialPort();
                    port.PortName = portName;
                    port.BaudRate = baudRate;
                    port.Open();
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("打开传输端口错误", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 任务接收到数据
        /// </summary>
        private void ReceiveTaskAction()
        {
            // Reads the port and the token from the fields at the moment the task begins running.
            ReceiveTaskAction(sPortReceiveObj, taskCancellationTokenSource.Token);
        }

        /// <summary>
        /// 任务接收到数据
        /// </summary>
        private void ReceiveTaskAction(SerialPort port, CancellationToken token)
        {
            byte[] bytesBuffer = null;
            bool result = false;
            while (true)
            {
                try
                {
                    // Cancellation is checked here; the wait at the end of a pass ends at once on a
                    // cancel.
                    if (token.IsCancellationRequested)
                    {
                        // 关闭Com
                        port.Close();
                        port.Dispose();
                        break;
                    }
                    // 重连端口
                    Start(port);
                    // Reads after the reconnect attempt. If the port is still closed, the read
                    // throws and the empty catch below moves on to the next pass.
                    bytesBuffer = ReadByteFromCom(port);
                    result = false;
                    if (bytesBuffer.Length > 0)
                    {
                        // Copying the event to a local keeps a subscriber removed on another
                        // thread from turning it null between the check and the call.
                        ReceiveByteHandle handler = ReceiveByteEvent;
                        if (handler != null)
                        {
                            handler(bytesBuffer, port, out result);
                        }
                        else
                        {
                            // With no subscriber, every received chunk is forwarded.
                            result = true;
                        }

                        if (result)
                        {
                            // Forwards the received bytes unchanged to the LPT printer.
                            WriteByte(bytesBuffer, true);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Pauses one interval between passes, so polling runs about once per second.
                token.WaitHandle.WaitOne(timeOutInterval);
            }
        }
        #endregion


        /// <summary>
        /// 发送byte[]
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // Before Start, or after Stop sets the helper to null, this call throws inside the
                // try, so the method logs and returns false.
                return lptPrinterHelper.Print(bs);
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("发送数据错误", ex);
                return false;
            }
        }

        public bool WriteByte(string content, Encoding _encode)
        {
            // Encodes the text with the given encoding through PrinterContent and sends it through
            // the byte overload.
            byte[] sendByte = PrinterContent.GetByte(content, _encode);
            return WriteByte(sendByte);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            int count = 0;
            bool isClose = false;
            try
            {
                if (taskCancellationTokenSource != null)
                {
                    taskCancellationTokenSource.Cancel();
                    // Checks at most six times, 10 ms apart, so Stop waits roughly 60 ms for the
                    // task before moving on.
                    while (count <= 5)
                    {
                        count++;
                        if (task != null)
                        {
                            if (task.IsCompleted)
                            {
                                isClose = true;
                                break;
                            }
                            if (task.Status == TaskStatus.Faulted)
                            {
                                isClose = true;
                                break;
                            }
                        }
                        else
                        {
                            isClose = true;
                            break;
                        }
                        Thread.Sleep(10);
                    }
                    // The reference is dropped even when the task was not seen to end.
                    task = null;
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("停止打印错误", ex);
            }
            try
            {
                if (sPortReceiveObj != null)
                {
                    // The task also closes and disposes this port when it sees the cancel, so both
                    // paths may act on the same object; the empty catch absorbs errors from this
                    // step.
                    sPortReceiveObj.Close();
                    sPortReceiveObj.Dispose();
                }
                lptPrinterHelper = null;
            }
            catch
            {
            }
            // True only when the task was seen ended, or no task existed; the port is closed
            // either way.
            return isClose;
        }
    }
}
