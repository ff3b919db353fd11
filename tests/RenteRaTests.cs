/*
 * Tests the printing and relay classes against local endpoints. PrinterStandIn is a loopback TCP
 * listener that records each connection's bytes and can answer every chunk it reads. FreePort
 * picks an unused port. Pseudo-terminals opened through libc take the place of serial ports.
 * PrinterContent's output is checked against BarCodes section by section, and NetPrinterHelper and
 * SocketTransferData send to the TCP listener. The LPT and driver helpers write under
 * WindowsStandInCollection.Folder(), while the serial and LPT relays run in a child csharp process
 * fed through a listener pty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using CommonHelper;
using RenteRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these never run in parallel
    /// with the others that share the folder and calls.log.
    /// </summary>
    [Collection("Windows stand-in")]
    public class RenteRaTests
    {
        /// <summary>
        /// Used both to build the expected bytes and as the encoding passed to the classes under
        /// test, so text on both sides is encoded alike.
        /// </summary>
        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");

        /// <summary>
        /// Joins the arrays in argument order into one new array.
        /// </summary>
        static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port, which is read and then released.
        /// Nothing reserves it afterwards, so another socket could take it before the test binds
        /// it.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A printer on 127.0.0.1: keeps what each connection sends, answers each chunk with reply.</summary>
        class PrinterStandIn : IDisposable
        {
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// One MemoryStream per accepted connection, in accept order. The lock guards both the
            /// list and the streams, since reader threads write to them while the test reads.
            /// </summary>
            readonly List<MemoryStream> connections = new List<MemoryStream>();
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public PrinterStandIn(byte[] reply)
            {
                listener.Start();
                // The accept loop ends when Dispose stops the listener, which makes
                // AcceptTcpClient throw the SocketException caught below.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var c = listener.AcceptTcpClient();
                            var got = new MemoryStream();
                            lock (connections) connections.Add(got);
                            new Thread(() =>
                            {
                                var s = c.GetStream();
                                var buf = new byte[4096];
                                int n;
                                try
                                {
                                    // Read returns 0 when the peer closes. The reply goes out once
                                    // per chunk read, so the number of replies depends on how TCP
                                    // splits the data.
                                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                                    {
                                        lock (connections) got.Write(buf, 0, n);
                                        if (reply != null) s.Write(reply, 0, reply.Length);
                                    }
                                }
                                catch (IOException) { }
                            }) { IsBackground = true }.Start();
                        }
                    }
                    catch (SocketException) { }
                }) { IsBackground = true }.Start();
            }

            public int Connections { get { lock (connections) return connections.Count; } }

            /// <summary>All bytes received, once at least count of them arrived (or after 5 s).</summary>
            public byte[] Received(int count)
            {
                // Polls up to 100 times, 50 ms apart, for about 5 seconds. Whatever has arrived is
                // returned even when short, so the caller's assertion shows the shortfall.
                for (int i = 0; i < 100 && All().Length < count; i++) Thread.Sleep(50);
                return All();
            }

            /// <summary>
            /// Concatenates every connection's bytes in accept order.
            /// </summary>
            byte[] All() { lock (connections) return connections.SelectMany(c => c.ToArray()).ToArray(); }

            /// <summary>
            /// Stops only the listener. Connection threads are background threads and end with
            /// their sockets or the process.
            /// </summary>
            public void Dispose() { listener.Stop(); }
        }

        [Fact]
        public void PrinterContent_TextQrAndBarcodeSectionsInOrder()
        {
            // text, QR, barcode, text; escapes unescaped, text in the chosen encoding
            Assert.Equal(
                Cat(Gbk.GetBytes("\x1B@合计 12.50\n"), BarCodes.GetQrCode("https://x.y/1", 25), BarCodes.GetBarCode("690123", 40, 10), Gbk.GetBytes("谢谢\n")),
                PrinterContent.GetByte(@"\x1B@合计 12.50\n[QRCODE]https://x.y/1[/QRCODE][BARCODE]690123[/BARCODE]谢谢\n", Gbk));
            Assert.Equal(
                Cat(Gbk.GetBytes("单号 "), BarCodes.GetBarCode("690123", 40, 10), Gbk.GetBytes("完")),
                PrinterContent.GetByte("单号 [BARCODE]690123[/BARCODE]完", Gbk));
            // The verbatim literal holds a backslash and an n; the expected bytes hold a real
            // newline, so unescaping happens with UTF-8 too.
            Assert.Equal(Encoding.UTF8.GetBytes("合计\n"), PrinterContent.GetByte(@"合计\n", Encoding.UTF8));

            // the class's own sample: its QR payload is 123
            var sample = PrinterContent.GetTestPrinterContent;
            // Only the prefix up to the end of the first QR section is compared, i.e. head.Length
            // + qr.Length bytes. The rest of the sample is not checked.
            var head = Gbk.GetBytes(sample.Substring(0, sample.IndexOf("[QRCODE]")));
            var qr = BarCodes.GetQrCode("123", 25);
            Assert.Equal(Cat(head, qr), PrinterContent.GetByte(sample, Gbk).Take(head.Length + qr.Length).ToArray());
        }

        [Fact]
        public void PrinterContent_ContentThatBeginsWithASection()
        {
            // With no leading text, the output starts straight with the section's bytes.
            Assert.Equal(Cat(BarCodes.GetQrCode("A1", 25), Gbk.GetBytes("谢谢")), PrinterContent.GetByte("[QRCODE]A1[/QRCODE]谢谢", Gbk));
            Assert.Equal(Cat(BarCodes.GetBarCode("690123", 40, 10), Gbk.GetBytes("完")), PrinterContent.GetByte("[BARCODE]690123[/BARCODE]完", Gbk));
        }

        [Fact]
        public void NetPrinterHelper_PrintsToTheTcpPrinter()
        {
            const string text = @"\x1B@合计 12.50\n[QRCODE]A1[/QRCODE]谢谢\n";
            // The byte overload of Print sends these bytes unchanged, after the text's GetByte
            // output on the same connection.
            byte[] raw = { 0x1B, 0x40, 0x41, 0x0A, 0x1D, 0x56, 0x00 };
            int port;
            using (var printer = new PrinterStandIn(null))
            {
                port = printer.Port;
                var helper = new NetPrinterHelper();
                helper.Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port };
                Assert.True(helper.Open());
                Assert.True(helper.Print(text, Gbk));
                Assert.True(helper.Print(raw));
                var expected = Cat(PrinterContent.GetByte(text, Gbk), raw);
                // Waits until the whole expected length has arrived, since sends and receives run
                // on different threads.
                Assert.Equal(expected, printer.Received(expected.Length));
                Assert.True(helper.Close());
            }
            // The using block has stopped the listener, so a new helper pointed at the same port
            // cannot print.
            var closed = new NetPrinterHelper();
            closed.Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port };
            Assert.False(closed.Print(raw));
            // no printer model: the send and its retry both fail
            Assert.False(new NetPrinterHelper().Print(raw));
        }

        [Fact]
        public void NetPrinterHelper_OpensOnceThePrinterIsUp()
        {
            int port = FreePort();
            var helper = new NetPrinterHelper();
            helper.Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port };
            // Nothing listens on the port yet, so Open fails. The same helper's next Open succeeds
            // once a listener is bound there.
            Assert.False(helper.Open());
            var printer = new TcpListener(IPAddress.Loopback, port);
            printer.Start();
            try
            {
                Assert.True(helper.Open());
                Assert.True(helper.Close());
            }
            finally { printer.Stop(); }
        }

        [Fact]
        public void SocketTransferData_RelaysToThePrinterAndBack_AndAHandlerCanVeto()
        {
            using (var printer = new PrinterStandIn(Encoding.ASCII.GetBytes("12")))
            {
                var relay = new SocketTransferData { TargetIP = "127.0.0.1", TargetPort = printer.Port, ListenPort = FreePort() };
                // Chunks whose first byte is 'X' are not forwarded, so "XVETO" never reaches the
                // printer.
                relay.ReceiveByteEvent += (IList<byte> data, object source, out bool forward) => { forward = data[0] != (byte)'X'; };
                Assert.True(relay.Start());
                // Gives the relay time to begin listening before the client connects.
                Thread.Sleep(300);
                using (var client = new TcpClient("127.0.0.1", relay.ListenPort))
                {
                    var s = client.GetStream();
                    s.ReadTimeout = 3000;
                    s.Write(new byte[] { 0x1B, 0x40, 0x48, 0x69, 0x0A }, 0, 5);
                    var reply = new byte[2];
                    // The printer answers each chunk with "12", and the relay carries that answer
                    // back to the client.
                    Assert.Equal(2, s.Read(reply, 0, 2));
                    Assert.Equal("12", Encoding.ASCII.GetString(reply));
                    s.Write(Encoding.ASCII.GetBytes("XVETO"), 0, 5);
                    // Lets the relay read and veto the chunk before the client disconnects.
                    Thread.Sleep(300);
                }
                Assert.True(relay.WriteByte(Encoding.ASCII.GetBytes("Direct")));
                // The printer received the first chunk's 5 bytes, ESC @ H i \n, and then "Direct",
                // which is 6 bytes, for 11 in total; the vetoed chunk is not among them.
                Assert.Equal(Encoding.ASCII.GetBytes("\x1B@Hi\nDirect"), printer.Received(11));
                Assert.True(relay.Stop());
                Thread.Sleep(200);
                // Stop wakes its own listener; the printer sees only the relay's two connections
                Assert.Equal(2, printer.Connections);
            }
        }

        [Fact]
        public void SocketTransferData_RelaysAgainAfterStopAndStart()
        {
            using (var printer = new PrinterStandIn(Encoding.ASCII.GetBytes("12")))
            {
                var relay = new SocketTransferData { TargetIP = "127.0.0.1", TargetPort = printer.Port, ListenPort = FreePort() };
                Assert.True(relay.Start());
                Thread.Sleep(300);
                Assert.True(relay.Stop());
                // another listen port: Mono binds without SO_REUSEADDR, so the port just stopped
                // may sit in TIME_WAIT
                relay.ListenPort = FreePort();
                Assert.True(relay.Start());
                Thread.Sleep(300);
                using (var client = new TcpClient("127.0.0.1", relay.ListenPort))
                {
                    var s = client.GetStream();
                    s.ReadTimeout = 3000;
                    s.Write(Encoding.ASCII.GetBytes("Hi\n"), 0, 3);
                    var reply = new byte[2];
                    Assert.Equal(2, s.Read(reply, 0, 2));
                }
                // After the restart the relay still forwards to the same target port.
                Assert.Equal(Encoding.ASCII.GetBytes("Hi\n"), printer.Received(3));
                Assert.True(relay.Stop());
            }
        }

        [Fact]
        public void LptPrinterHelper_PrintsToThePortThroughTheWindowsStandIn()
        {
            // The LPT helper's output for port LPT1 is expected in a file of that name in the
            // shared folder.
            string file = Path.Combine(WindowsStandInCollection.Folder(), "LPT1");
            var helper = new LPTPrinterHelper();
            helper.Model = "LPT1";
            Assert.True(helper.Print(@"\x1B@合计 12.50\n", Gbk));
            // Only the unescaped text, encoded in GBK, is written to the port.
            Assert.Equal(Gbk.GetBytes("\x1B@合计 12.50\n"), File.ReadAllBytes(file));
        }

        [Fact]
        public void DriverPrinterHelper_RefusesWhenWmiCannotTellItIsOnline()
        {
            // Mono's System.Management throws NotImplementedException in ManagementScope.Connect:
            // the online check fails, so no job reaches the spooler.
            string dir = WindowsStandInCollection.Folder();
            string name = "POS58";
            var helper = new DriverPrinterHelper();
            // If a job had reached the spooler, it would show up as name + ".prn" in the folder;
            // its absence is checked below.
            helper.Model = name;
            Assert.False(helper.Open());
            Assert.False(helper.Print(new byte[] { 0x1B, 0x40 }));
            Assert.False(File.Exists(Path.Combine(dir, name + ".prn")));
        }

        // ---- the serial relays, over pseudo-terminals, in a child mono with the modem-line shim ----

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        /// <summary>
        /// libc calls used to create and drive pseudo-terminals, whose slave side the relays open
        /// as serial ports.
        /// </summary>
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>A pseudo-terminal: the master's descriptor (non-blocking) and the slave's path.</summary>
        static int OpenPty(out string slave)
        {
            int fd = posix_openpt(0x2 | 0x100 | 0x800); // O_RDWR | O_NOCTTY | O_NONBLOCK
            // grantpt and unlockpt must succeed before the slave can be opened; ptsname then gives
            // its device path.
            Assert.True(fd >= 0 && grantpt(fd) == 0 && unlockpt(fd) == 0);
            slave = Marshal.PtrToStringAnsi(ptsname(fd));
            return fd;
        }

        /// <summary>
        /// Writes the string's ASCII bytes to a descriptor; the count written is not checked.
        /// </summary>
        static void Write(int fd, string s) { var b = Encoding.ASCII.GetBytes(s); write(fd, b, (IntPtr)b.Length); }

        /// <summary>
        /// Run by csharp in the child process. It reads RELAY, LISTEN, PRINTER and RESTART from the
        /// environment, prints "Start &lt;bool&gt;", waits for one input line, then prints "Stop
        /// &lt;bool&gt;", adding the printer port's RtsEnable for the serial relay.
        /// </summary>
        const string RelayScript = @"
using System; using System.Collections.Generic; using System.IO.Ports; using System.Reflection; using GlobalParams; using RenteRa;
// These two setters save to the settings file through a hidden-string XPath that the stand-in cannot answer.
typeof(GlobalStatic).GetField(""_TransPrinterIPOrCom"", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.GetEnvironmentVariable(""LISTEN""));
typeof(GlobalStatic).GetField(""_TransBaurateOrPort"", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 9600);
GlobalStatic.LPTNumber = Environment.GetEnvironmentVariable(""PRINTER"");
GlobalStatic.PrinterPort = 9600;
ITransDataPrinter relay = Environment.GetEnvironmentVariable(""RELAY"") == ""lpt"" ? (ITransDataPrinter)new LPTPrinterTransferData() : new SerialPortTransferData();
relay.ReceiveByteEvent += (IList<byte> data, object source, out bool forward) => { forward = data[0] != (byte)'X'; };
bool started = relay.Start();
if (Environment.GetEnvironmentVariable(""RESTART"") != null) started = relay.Stop() && relay.Start();
Console.WriteLine(""Start "" + started);
// The serial listener's clear-to-send line goes up (Mono's own modem-line call, kept by the shim).
var any = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
Func<string, SerialPort> port = name => (SerialPort)relay.GetType().GetField(name, any).GetValue(relay);
if (relay is SerialPortTransferData)
{
    object stream = typeof(SerialPort).GetField(""stream"", any).GetValue(port(""portListenner""));
    stream.GetType().GetMethod(""set_signal"", any).Invoke(null, new object[] { stream.GetType().GetField(""fd"", any).GetValue(stream),
        Enum.ToObject(typeof(SerialPort).Assembly.GetType(""System.IO.Ports.SerialSignal""), 2), true });
}
string wait = Console.ReadLine();
string rts = relay is SerialPortTransferData ? "", printer RTS "" + port(""portPrinter"").RtsEnable : """";
Console.WriteLine(""Stop "" + relay.Stop() + rts);
Environment.Exit(0);
";

        /// <summary>
        /// Starts a relay in a child mono with the pty modem-line shim preloaded (stubs/ptymodem.c, built
        /// beside Client.dll), when restart is set once more after a Stop. Feeds its listener pty a receipt,
        /// a chunk the handler vetoes and "OK", and returns what reached the printer: the printer pty
        /// (serial relay, whose RTS follows the listener's raised CTS) or the stand-in's LPT1 file.
        /// </summary>
        static byte[] RunRelay(string kind, bool restart = false)
        {
            // Client.dll and libptymodem.so are looked for beside the test assembly.
            string bin = Path.GetDirectoryName(typeof(PrinterContent).Assembly.Location);
            // A fresh temporary folder per run, deleted in finally. It is the child's working
            // directory and its WIN32_STANDIN_DIR, so LPT1 output lands here.
            string dir = Path.Combine(Path.GetTempPath(), "renteRa_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "relay.csx"), RelayScript);
            string listen, printer = "LPT1";
            // printerMaster stays -1 for the LPT relay; awaitBytes uses that to read the LPT1 file
            // instead of a pty.
            int listenMaster = OpenPty(out listen), printerMaster = kind == "serial" ? OpenPty(out printer) : -1;
            var psi = new ProcessStartInfo("csharp", "-r:\"" + Path.Combine(bin, "Client.dll") + "\" relay.csx")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = dir
            };
            // Preloads the modem-line shim into the child process.
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(bin, "libptymodem.so");
            psi.EnvironmentVariables["WIN32_STANDIN_DIR"] = dir;
            psi.EnvironmentVariables["RELAY"] = kind;
            psi.EnvironmentVariables["LISTEN"] = listen;
            psi.EnvironmentVariables["PRINTER"] = printer;
            if (restart) psi.EnvironmentVariables["RESTART"] = "1";
            var child = Process.Start(psi);
            var got = new List<byte>();
            var buf = new byte[4096];
            // Polls for up to about 5 seconds. From the non-blocking pty it appends whatever read
            // returns; for LPT it replaces got with the whole file each time, since the file keeps
            // growing.
            Action<int> awaitBytes = count =>
            {
                for (int i = 0; i < 100 && got.Count < count; i++)
                {
                    Thread.Sleep(50);
                    if (printerMaster >= 0)
                    {
                        // read returns -1 when nothing is waiting on the non-blocking master, so
                        // only positive counts are kept.
                        long n = (long)read(printerMaster, buf, (IntPtr)buf.Length);
                        if (n > 0) got.AddRange(buf.Take((int)n));
                    }
                    else if (File.Exists(Path.Combine(dir, "LPT1")))
                        got = File.ReadAllBytes(Path.Combine(dir, "LPT1")).ToList();
                }
            };
            try
            {
                string line;
                // Skips output lines until the script's "Start " line. If the child exits first,
                // line is null and the assertion fails.
                while ((line = child.StandardOutput.ReadLine()) != null && !line.StartsWith("Start ")) { }
                Assert.Equal("Start True", line);
                Write(listenMaster, "\x1B@Receipt 12.50\n");
                // 16 bytes: ESC and @ (2), "Receipt" (7), a space (1), "12.50" (5) and the newline
                // (1).
                awaitBytes(16);
                Write(listenMaster, "XVETO\n");
                Thread.Sleep(2500); // the relay polls once a second: the vetoed chunk is read alone
                Write(listenMaster, "OK\n");
                // 19 bytes: the 16 of the receipt plus "OK\n" (3); the vetoed chunk adds nothing.
                awaitBytes(19);
                // The empty line ends the script's ReadLine, so it stops the relay and prints its
                // Stop line.
                child.StandardInput.WriteLine();
                Assert.Equal(kind == "serial" ? "Stop True, printer RTS True" : "Stop True", child.StandardOutput.ReadLine());
                return got.ToArray();
            }
            finally
            {
                // Waits up to 5 seconds for the child, then kills it, before closing the pty
                // masters and removing the folder.
                if (!child.WaitForExit(5000)) child.Kill();
                close(listenMaster);
                if (printerMaster >= 0) close(printerMaster);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SerialPortTransferData_CopiesTheListenerPortToThePrinterPort_AndAHandlerCanVeto()
        {
            // The expected bytes are the receipt and "OK\n" with the vetoed chunk left out; the
            // other relay tests below expect the same.
            Assert.Equal(Encoding.ASCII.GetBytes("\x1B@Receipt 12.50\nOK\n"), RunRelay("serial"));
        }

        [Fact]
        public void SerialPortTransferData_RelaysAgainAfterStopAndStart()
        {
            Assert.Equal(Encoding.ASCII.GetBytes("\x1B@Receipt 12.50\nOK\n"), RunRelay("serial", true));
        }

        [Fact]
        public void LPTPrinterTransferData_CopiesTheListenerPortToLpt1_AndAHandlerCanVeto()
        {
            Assert.Equal(Encoding.ASCII.GetBytes("\x1B@Receipt 12.50\nOK\n"), RunRelay("lpt"));
        }

        [Fact]
        public void LPTPrinterTransferData_RelaysAgainAfterStopAndStart()
        {
            Assert.Equal(Encoding.ASCII.GetBytes("\x1B@Receipt 12.50\nOK\n"), RunRelay("lpt", true));
        }
    }
}
