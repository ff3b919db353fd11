using System;
using System.Windows.Forms;

namespace OskKeyboard
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new OskKeyboardForm());
        }
    }
}
