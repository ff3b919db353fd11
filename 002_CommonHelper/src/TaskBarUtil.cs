/*
 * Clears stale notification-area icons by sweeping simulated mouse moves across toolbar windows.
 * RefreshNotification first finds the taskbar's tray toolbar and then a toolbar under ProgMan,
 * each by following a chain of FindWindowEx lookups by class name. For each handle that was found,
 * RefreshToolBarHandle reads the client size and sends WM_MOUSEMOVE to points on a 5-pixel grid.
 * Hovering over a tray icon whose owner has exited is what prompts the tray to remove it.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    /// <summary>
    /// 消除任务栏系统托盘图标残留的工具类。
    /// </summary>
    public class TaskBarUtil
    {
        /// <summary>
        /// 查找指定父窗口下的指定类名和窗口名的子窗口。
        /// </summary>
        /// <param name="parentHandle">父窗口句柄</param>
        /// <param name="childAfter">开始查找的位置句柄</param>
        /// <param name="className">类名</param>
        /// <param name="windowName">窗口名</param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowName);

        /// <summary>
        /// 获取窗口矩形
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="lpRect">窗口矩形结构体</param>
        /// <returns></returns>
        [DllImport("user32.dll")] 
        private static extern bool GetClientRect(IntPtr hWnd, out WindowRect lpRect);

        /// <summary>
        /// 向指定窗口发送一条窗体消息。
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="wMsg">窗口消息</param>
        /// <param name="wParam">第一个消息参数</param>
        /// <param name="lParam">第二个消息参数</param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint wMsg, int wParam, int lParam);

        /// <summary>
        /// 清理任务栏系统托盘图标残留
        /// </summary>
        public static void RefreshNotification()
        {
            // The two lookups are independent, so a missing taskbar toolbar does not stop the
            // ProgMan toolbar from being refreshed.
            IntPtr taskBarHandle = GetTaskBarHandle();
            if (taskBarHandle != IntPtr.Zero)
            {
                RefreshToolBarHandle(taskBarHandle);
            }
            IntPtr notifyHandle = GetDesktopHandle();
            if (notifyHandle != IntPtr.Zero)
            {
                RefreshToolBarHandle(notifyHandle);
            }
        }

        /// <summary>
        /// 刷新工具栏窗口
        /// </summary>
        /// <param name="toolbarWindow">工具栏窗口句柄</param>
        private static void RefreshToolBarHandle(IntPtr toolbarWindow)
        {
            WindowRect rect_;
            // Client coordinates start at 0,0, so Right and Bottom are the width and height. A
            // 100x30 area gives x values 0 to 95 and y values 0 to 25, which is 20 × 6 = 120
            // messages.
            GetClientRect(toolbarWindow, out rect_);
            for (var x = 0; x < rect_.Right; x += 5)
            {
                for (var y = 0; y < rect_.Bottom; y += 5)
                {
                    // lParam carries x in the low word and y in the high word. For x=10 and y=20,
                    // (20 << 16) + 10 = 1310730.
                    SendMessage(toolbarWindow, WM_MOUSEMOVE, 0, (y << 16) + x);
                }
            }
        }

        /// <summary>
        /// 获取任务栏通知区域的工具栏窗口。
        /// </summary>
        /// <returns></returns>
        private static IntPtr GetTaskBarHandle()
        {
            // Each call searches the children of the window found by the step before, following
            // Shell_TrayWnd, TrayNotifyWnd, SysPager and then ToolbarWindow32.
            IntPtr vHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", string.Empty);
            IntPtr vNotifyHandle = FindWindowEx(vHandle, IntPtr.Zero, "TrayNotifyWnd", string.Empty);
            IntPtr vPagerHandle = FindWindowEx(vNotifyHandle, IntPtr.Zero, "SysPager", string.Empty);
            IntPtr vTaskBarHandle = FindWindowEx(vPagerHandle, IntPtr.Zero, "ToolbarWindow32", null);
            return vTaskBarHandle;
        }

        /// <summary>
        /// 获取另一处的工具栏窗口
        /// </summary>
        /// <returns></returns>
        private static IntPtr GetDesktopHandle()
        {
            // ProgMan is searched among top-level windows, and the toolbar is searched among its
            // direct children.
            IntPtr vHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "ProgMan", string.Empty);
            IntPtr vHandle1 = FindWindowEx(vHandle, IntPtr.Zero, "ToolbarWindow32", null);
            return vHandle1;
        }

        /// <summary>
        /// 矩形结构体。
        /// </summary>
        private struct WindowRect
        {
            /// <summary>
            /// The fields follow the Win32 RECT order, so GetClientRect fills them correctly.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        /// <summary>
        /// 窗口消息定义
        /// </summary>
        private const uint WM_MOUSEMOVE = 0x0200;
    }
}
