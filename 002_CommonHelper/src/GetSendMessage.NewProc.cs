using System;

namespace CommonHelper
{
    public partial class GetSendMessage
    {
        /// <summary>
        /// 窗体过程（SetWindowLong 换上的新过程）
        /// </summary>
        private delegate int NewProc(IntPtr hwnd, int msg, int wParam, IntPtr lParam);
    }
}
