using System;
using System.Windows.Forms;


namespace KeyBoardHelper
{
    public class HelpFormThree
    {
        public static IntPtr handerControl=IntPtr.Zero;

        public static string Read()
        {
            handerControl = IntPtr.Zero;
            // decimal.MinValue is a sentinel: if read leaves it unchanged, the value is treated as
            // not read.
            decimal d = decimal.MinValue;
            var result = windowText.read(out d);
            // Copies WindowText's handle once the read has finished.
            handerControl = WindowText.handerControl;
            // read returns false when nothing was read; the "0" format rounds, so 12.6 returns "13".
            if (d != decimal.MinValue && result)
                return d.ToString("0");

            // Empty string when read fails or d keeps the sentinel.
            return "";
        }
        private static WindowText windowText = new WindowText();
    }
}
