using System.IO;
using System.Linq;
using System.Text;
using CommonHelper;
using RenteRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that reach a printer or the shell through Windows calls; under Mono they reach the
    /// stand-in in stubs/win32, which works in the folder WIN32_STANDIN_DIR.
    /// </summary>
    [Collection("Windows stand-in")]
    public class Win32StandInTests
    {
        [Fact]
        public void RawPrintSendsTheUnescapedJobToThePrintQueue()
        {
            string dir = WindowsStandInCollection.Folder();
            // The C# literal holds the four characters \x1B, not the escape byte, so RawPrint must
            // turn them into one byte.
            Assert.True(PrinterHookWinAPI.RawPrint("P1", Encoding.ASCII.GetBytes("\\x1B@Total 12.50\n")));

            // Expected: 0x1B from the escape, 0x40 for '@', then the text unchanged.
            byte[] expected = new byte[] { 0x1B, 0x40 }.Concat(Encoding.ASCII.GetBytes("Total 12.50\n")).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(dir, "P1.prn")));
        }

        [Fact]
        public void RefreshNotificationMovesTheMouseOverBothToolbars()
        {
            string dir = WindowsStandInCollection.Folder(new[]
            {
                "0x10 0 Shell_TrayWnd 0 760 1280 800",
                "0x11 0x10 TrayNotifyWnd 1100 760 1280 800",
                "0x12 0x11 SysPager 1110 760 1200 800",
                "0x13 0x12 ToolbarWindow32 User Promoted Notification Area 1110 760 1120 765",
                "0x20 0 Progman 0 0 1280 800",
                "0x21 0x20 ToolbarWindow32 0 0 6 6",
            });

            TaskBarUtil.RefreshNotification();

            // WM_MOUSEMOVE every 5 pixels, lParam = (y << 16) + x: 10x5 gives x 0, 5; 6x6 gives x and y 0, 5.
            Assert.Equal(new[]
            {
                "SendMessage 0x13 0x200 0 0", "SendMessage 0x13 0x200 0 5",
                "SendMessage 0x21 0x200 0 0", "SendMessage 0x21 0x200 0 327680",
                "SendMessage 0x21 0x200 0 5", "SendMessage 0x21 0x200 0 327685",
            }, WindowsStandInCollection.Calls(dir));
        }

        [Fact]
        public void LptPrinterSendsTheCommandToThePort()
        {
            string dir = WindowsStandInCollection.Folder();
            var printer = new LPTPrinter("LPT1");
            byte[] command = { 0x1B, 0x40, 0x41, 0x0A };

            // Open comes before SendCommand.
            Assert.True(printer.Open());
            Assert.True(printer.SendCommand(command));

            // These bytes are not escape text, so they must reach the port file unchanged.
            Assert.Equal(command, File.ReadAllBytes(Path.Combine(dir, "LPT1")));
        }
    }
}
