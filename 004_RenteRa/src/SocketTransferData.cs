/*
 * Relays TCP traffic between local clients and a printer. Start binds a listener on ListenPort on
 * every local IPv4 address, opens the outgoing printer connection to TargetIP:TargetPort on a
 * separate thread, and hands each accepted client to a task running _receive. Each chunk a client
 * sends passes through ReceiveByteEvent. Unless the handler says stop, SendData writes the chunk
 * to the printer stream and sends the printer's answer back to that client. All clients share the
 * one printer connection in _client and _printerStream, and static locks serialize writes, reads
 * and the write-then-read exchange on it.
 */
using CommonHelper;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenteRa
{
    /// <summary>
    /// Socket 数据传输
    /// </summary>
    public class SocketTransferData : ITransDataPrinter
    {
        #region 成员
        /// <summary>
        /// These defaults are overwritten by the constructor with the values from
        /// GlobalParams.GlobalStatic.
        /// </summary>
        private int _printerPort = 9090;
        private string _printerIP = "127.0.0.1";
        /// <summary>
        /// Used only as the local port that Start binds and that Stop connects to on loopback.
        /// </summary>
        private int _transBaurateOrPort = 9090;
        private Task _receiveTask;
        private Socket _socket;
        private NetworkStream _printerStream;
        /// <summary>
        /// The three locks are static, so they serialize the write, read and exchange steps across
        /// every instance of this class, not just within one.
        /// </summary>
        private static object socketStreamWriteLock = new object();
        private static object socketStreamExchangeLock = new object();
        private TcpClient _client;
        private static object socketStreamReadLock = new object();
        /// <summary>
        /// Set by Stop and cleared by Start. The listen loop checks it after each Accept, and
        /// _receive checks it between receives.
        /// </summary>
        private bool _isClosed;
        #endregion

        #region 构造函数
        public SocketTransferData()
        {
            #region 获取系统配置信息
            _printerPort = GlobalParams.GlobalStatic.PrinterPort;
            _printerIP = GlobalParams.GlobalStatic.PrinterIP;
            _transBaurateOrPort = GlobalParams.GlobalStatic.TransBaurateOrPort;
            #endregion
        }
        #endregion

        #region Socket传输数据属性
        public string TargetIP
        {
            get { return _printerIP; }
            set { _printerIP = value; }
        }


        public int ListenPort
        {
            get { return _transBaurateOrPort; }
            set { _transBaurateOrPort = value; }
        }

        public int TargetPort
        {
            get { return _printerPort; }
            set { _printerPort = value; }
        }
        #endregion

        #region 方法
        public bool Start()
        {
            try
            {
                // An invalid printer address makes Start return false before any socket is bound.
                if (!CommonHelper.Exetension.CheckIPValidate(TargetIP))
                {
                    return false;
                }
                else
                {
                    // Any earlier listener is closed first, so calling Start again rebinds the
                    // port instead of failing because it is already bound; Stop's flag is cleared.
                    _closeListener();
                    _isClosed = false;
                    _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPEndPoint bindEndPoint = new IPEndPoint(IPAddress.Any, _transBaurateOrPort);
                    _socket.Bind(bindEndPoint);
                    // Binding to a port already in use throws here, and the outer catch turns that
                    // into a logged false.
                    _socket.Listen(2000);
                    // The listen thread keeps its own socket, so an earlier thread that Stop woke
                    // cannot close the listener of a later Start.
                    Socket _listenSocket = _socket;

                    // The printer connection is made on its own thread, so Start returns true
                    // before that connection has succeeded or failed.
                    Thread connectThread = new Thread(() =>
                    {
                        _close();
                        GetStreamConntect();
                    });
                    connectThread.Start();

                    Thread listenThread = new Thread(() =>
                    {
                        try
                        {
                            while (true)
                            {
                                LogFileHelper.LoggerManagerHelp.AddWarn("监控=：监听中！");
                                // Accept blocks. Stop unblocks it by connecting to this port
                                // itself, and the loop then sees _isClosed set. If the listener
                                // has already been closed, Accept throws instead and the catch
                                // ends the thread.
                                Socket _socketClient = _listenSocket.Accept(); //接受新客户端
                                if (_isClosed)
                                {
                                    // The accepted socket here is Stop's own wake-up connection,
                                    // so it is dropped and the listener closed instead of being
                                    // served.
                                    _socketClient.Close();
                                    _listenSocket.Close();
                                    return;
                                }
                                Task receiveTask = new Task(() =>
                                {
                                    _receive(_socketClient); //接收数据
                                });
                                receiveTask.Start();
                            }
                        }
                        catch (SocketException ex)
                        {
                            // A SocketException is the normal way this thread ends once
                            // _closeListener has closed the socket underneath a pending Accept.
                            LogFileHelper.LoggerManagerHelp.AddWarn("监控器异常=释放资源！", ex);
                        }
                        catch (Exception ex)
                        {
                            LogFileHelper.LoggerManagerHelp.AddWarn("监控器异常=释放资源！", ex);
                        }
                    });
                    listenThread.Start();

                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddWarn("监控端口开启异常！", ex);
                return false;
            }
        }

        /// <summary>
        /// Serves one client until it disconnects, Stop is seen, the error budget is used up, or a
        /// non-socket exception occurs. Chunks are handled as they arrive, with no message framing,
        /// so one client write may arrive as several chunks and each chunk is forwarded separately.
        /// </summary>
        private void _receive(Socket clientSocket)
        {
            int times = 0;
            List<byte> datas = new List<byte>();
            while (true)
            {
                // More than 30 socket errors in a row end the connection. Any successful receive
                // resets the counter to zero.
                if (times > 30)
                {
                    try
                    {
                        clientSocket.Close();
                    }
                    catch { }
                    break;
                }
                if (_isClosed)
                {
                    try
                    {
                        clientSocket.Close();
                    }
                    catch
                    {
                    }
                    break;
                }

                // With no timeout, Receive waits until data, an orderly close or an error. A Stop
                // is therefore noticed only after the next one of these arrives.
                clientSocket.ReceiveTimeout = Timeout.Infinite;
                try
                {
                    byte[] bs = new byte[1024];
                    // Reads at most 1024 bytes per call. For example, a 3000-byte send could come
                    // back as 1024, 1024 and 952 bytes across three passes.
                    int len = clientSocket.Receive(bs);
                    Console.WriteLine(clientSocket.Connected); //判断链接状态
                    if (len > 0)
                    {
                        byte[] _data = new byte[len];
                        Array.Copy(bs, _data, len);
                        // The bytes go into a fresh list so that the event handler can alter them
                        // in place. Whatever the list holds afterwards is what gets forwarded.
                        List<byte> chunk = new List<byte>();
                        chunk.AddRange(_data);
                        bool _iscontinue = true;
                        // With no handler attached, _iscontinue stays true and every chunk is
                        // forwarded unchanged.
                        if (this.ReceiveByteEvent != null)
                            this.ReceiveByteEvent(chunk, clientSocket, out _iscontinue);
                        Console.WriteLine("转换为字符串2：" + Encoding.UTF8.GetString(chunk.ToArray()));
                        if (_iscontinue)
                            SendData(chunk.ToArray(), clientSocket);
                        times = 0;
                    }
                    else
                    {
                        // A return value of 0 means the client closed its side, so the socket is
                        // closed and the loop ends.
                        try
                        {
                            clientSocket.Close();
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
                catch (System.Net.Sockets.SocketException)
                {
                    times++;
                    if (datas.Count > 0)
                    {
                        SendData(datas.ToArray(), clientSocket);
                    }
                }
                catch (Exception)
                {
                    break;
                }
            }
        }
        #region  ISocketTransferData 接口实现
        /// <summary>
        /// Holds the exchange lock for the whole write-then-read step, so a printer reply is read
        /// by the same client whose request caused it. Without the lock, two clients could take
        /// each other's replies.
        /// </summary>
        public void SendData(byte[] bs, Socket _client)
        {
            lock (socketStreamExchangeLock)
            {
                try
                {
                    // Passing false keeps the existing printer connection instead of reconnecting
                    // before each write. A new connection is opened only when _client is null.
                    WriteByte(bs, false);
                    byte[] rcvBytes = ReadByte();
                    // When the printer says nothing within the read timeout, the client gets no
                    // reply at all.
                    if (rcvBytes.Length > 0)
                    {
                        _client.Send(rcvBytes);
                    }
                }
                catch (Exception ex)
                {
                    LogFileHelper.LoggerManagerHelp.AddFatal("SendData异常：", ex);
                }
            }
        }

        /// <summary>
        /// Connection errors are swallowed here. Callers notice a failure only when they next use
        /// _printerStream.
        /// </summary>
        private void GetStreamConntect()
        {
            IPEndPoint point = null;
            try
            {
                if (_client != null)
                {
                    _close();
                }
                _client = new TcpClient();
                point = new IPEndPoint(IPAddress.Parse(_printerIP), _printerPort);
                _client.Connect(point);
                _printerStream = _client.GetStream();
                // These 100 ms timeouts apply to writes. ReadByte raises the read timeout to 200
                // ms each time it runs.
                _printerStream.ReadTimeout = 100;
                _printerStream.WriteTimeout = 100;
            }
            catch { }
        }

        /// <summary>
        /// Makes up to five attempts. The loop breaks once i exceeds 4, and i goes from 1 to 5.
        /// Failed attempts drop the connection and pause 1 ms. With isCloseStream true, each
        /// attempt first closes the connection and opens a new one.
        /// </summary>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            lock (socketStreamWriteLock)
            {
                int i = 0;
                bool ok = false;
                while (true)
                {
                    if (i > 4)
                        break;
                    i++;
                    if (isCloseStream)
                        _close();
                    if (_client == null)
                    {
                        try
                        {
                            GetStreamConntect();
                        }
                        catch
                        {
                            _close();
                        }
                    }
                    try
                    {
                        // If the connect step failed, _printerStream is null and this throws. The
                        // catch treats that as a failed attempt.
                        _printerStream.Write(bs, 0, bs.Length);
                        _printerStream.Flush();
                        ok = true;
                        break;
                    }
                    catch
                    {
                        _close();
                    }
                    if (!ok)
                        Thread.Sleep(1);
                }
                return ok;
            }
        }

        /// <summary>
        /// Tears down both the stream and the client and nulls them. Errors are ignored, so it can
        /// be called repeatedly or when nothing is open. A null _client makes WriteByte reconnect
        /// on its next attempt.
        /// </summary>
        private void _close()
        {
            try
            {
                if (_printerStream != null)
                {
                    _printerStream.Close();
                    _printerStream = null;
                }
            }
            catch { }
            try
            {
                if (_client != null)
                {
                    try
                    {
                        _client.Client.Dispose();
                    }
                    catch { }
                    try
                    {
                        _client.Close();
                        _client = null;
                        _printerStream = null;
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Every step's errors are ignored, including Disconnect on a socket that only listens, so
        /// the Close and Dispose calls still run.
        /// </summary>
        private void _closeListener()
        {
            try
            {
                if (_socket != null)
                {
                    try
                    {
                        _socket.Disconnect(true);
                    }
                    catch { }
                    _socket.Close();
                    _socket.Dispose();
                    _socket = null;
                }
            }
            catch { }
        }

        public bool WriteByte(string content, Encoding _encode)
        {
            byte[] bs = PrinterContent.GetByte(content, _encode);
            // Uses the default isCloseStream of true, so each string write runs on a newly opened
            // printer connection.
            return WriteByte(bs);
        }

        public event ReceiveByteHandle ReceiveByteEvent;

        /// <summary>
        /// Collects everything the printer sends until a read returns 0 or throws. The 200 ms
        /// timeout ends the loop through the empty catch. For example, reads of 1024 and then 476
        /// bytes followed by a timeout return 1500 bytes.
        /// </summary>
        private byte[] ReadByte()
        {
            lock (socketStreamReadLock)
            {
                List<byte> reply = new List<byte>();
                int _count = 0;
                byte[] bs = null;
                try
                {
                    _printerStream.ReadTimeout = 200;
                    while (true)
                    {
                        bs = new byte[1024];
                        _count = _printerStream.Read(bs, 0, bs.Length);
                        if (_count <= 0)
                            break;
                        byte[] _data = new byte[_count];
                        Array.Copy(bs, _data, _count);
                        reply.AddRange(_data);
                    }
                }
                catch (Exception)
                {

                }
                return reply.ToArray();
            }
        }
        #endregion
        /// <summary>
        /// 停止连接
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            _isClosed = true;
            try
            {
                // The listener's own port is dialed on loopback only to wake the blocked Accept.
                // The connection is closed immediately, and the listen thread, seeing _isClosed,
                // shuts down.
                if (_socket != null)
                {
                    TcpClient client = new TcpClient();
                    IPEndPoint point = new IPEndPoint(IPAddress.Parse("127.0.0.1"), _transBaurateOrPort);
                    client.Connect(point);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("Socket传输端口关闭异常！", ex);
            }
            // The listener is also closed here in case the wake-up connection failed. A
            // still-pending Accept then throws and the listen thread exits through its catch.
            _closeListener();
            // Always reports success, and leaves the printer connection open.
            return true;
        }
        #endregion
    }
}
