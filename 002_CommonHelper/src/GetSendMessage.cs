/*
 * Receives strings that other processes send to a window with WM_COPYDATA. The constructor lets
 * WM_COPYDATA through the message filter and swaps the window's procedure for WinProc, saving the
 * previous one. WinProc reads the string out of each WM_COPYDATA, raises GetMessageEvent with it,
 * and passes every message on to the saved procedure. Stop puts the saved procedure back and
 * removes the filter entry. The instance must stay reachable until then, because its field keeps
 * the delegate that native code calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GlobalParams;

namespace CommonHelper
{
    public partial class GetSendMessage
    {
        /// <summary>
        /// These are the ChangeWindowMessageFilter flags: 1 adds the message to the allowed list
        /// and 2 removes it.
        /// </summary>
        private int DISALLOW_MESSAGES = 2;
        private int ALLOW_MESSAGES = 1;
        /// <summary>
        /// Holds the window procedure that was in place before WinProc; zero means the swap did not
        /// happen.
        /// </summary>
        private int NextHookProc = 0;
        /// <summary>
        /// Keeps the delegate referenced so the garbage collector does not free it while the window
        /// still calls it through a native pointer.
        /// </summary>
        private NewProc _newProc;
        private EventHandler<ResolveEventArgs> _getMessageEvent;

        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        private static extern int SetWindowLong(IntPtr hwnd,
                                         int nIndex,
                                         NewProc dwNewLong);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        private static extern int RestoreWindowLong(IntPtr hwnd,
                                         int nIndex,
                                         int dwNewLong);
        [DllImport("user32.dll", EntryPoint = "CallWindowProc")]
        private static extern int CallWindowProc(int lpPrevWndFunc,
                                        IntPtr hwnd,
                                        int Msg,
                                        int wParam,
                                        IntPtr lParam);
        [DllImport("user32", EntryPoint = "ChangeWindowMessageFilter")]
        private static extern bool ChangeMessageFilter(uint message, int flag);

        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// lpData is read as a null-terminated ANSI string, and cbData is not used to limit it.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private IntPtr _window = IntPtr.Zero;

        public GetSendMessage(IntPtr handle)
        {
            // 改变线程允许的消息，否则如果在windows7下以管理员权限只能获取映射中消息，并且send now只能获取history中消息（这两个问题window7 64位机无法解决）。
            ChangeMessageFilter(GlobalParams.WinMessage.WM_COPYDATA, ALLOW_MESSAGES);
            _window = handle;
            _newProc = new NewProc(WinProc);
            // SetWindowLongA with GWL_WNDPROC installs WinProc and returns the previous procedure,
            // which WinProc forwards to and Stop restores.
            NextHookProc = SetWindowLong(_window,
                                    GlobalParams.WinMessage.GWL_WNDPROC,
                                    _newProc);
        }

        public void Stop()
        {
            // Without a saved procedure there is nothing to restore. The filter entry is still
            // removed either way.
            if (NextHookProc != 0)
            {
                if (_window != IntPtr.Zero)
                {
                    RestoreWindowLong(_window,
                                      GlobalParams.WinMessage.GWL_WNDPROC,
                                      NextHookProc);
                }
            }
            // 恢复线程允许的消息
            ChangeMessageFilter(GlobalParams.WinMessage.WM_COPYDATA, DISALLOW_MESSAGES);
        }

        public event EventHandler<ResolveEventArgs> GetMessageEvent
        {
            add
            {
                // This is a lock-free update. Combine into a new delegate, then swap it in only if
                // the field still holds the value that was read. If another thread changed it in
                // between, CompareExchange returns that newer value and the loop retries with it.
                EventHandler<ResolveEventArgs> handler = _getMessageEvent;
                EventHandler<ResolveEventArgs> handler2;
                do
                {
                    handler2 = handler;
                    EventHandler<ResolveEventArgs> value2 = (EventHandler<ResolveEventArgs>)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<ResolveEventArgs>>(ref _getMessageEvent, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler<ResolveEventArgs> handler = _getMessageEvent;
                EventHandler<ResolveEventArgs> handler2;
                do
                {
                    handler2 = handler;
                    // Same retry loop as add. Removing a handler that was never added leaves the
                    // list unchanged.
                    EventHandler<ResolveEventArgs> value2 = (EventHandler<ResolveEventArgs>)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<ResolveEventArgs>>(ref _getMessageEvent, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        private int WinProc(IntPtr hwnd,
                            int Msg,
                            int wParam,
                            IntPtr lParam)
        {
            if (Msg == WinMessage.WM_COPYDATA)
            {
                // PtrToStructure copies the structure that lParam points to, including the string,
                // while the message is being handled.
                COPYDATASTRUCT mystr =
                   (COPYDATASTRUCT)Marshal.PtrToStructure(
                        lParam,
                        typeof(COPYDATASTRUCT));
                if (_getMessageEvent != null)
                {
                    // The sender is null, and the received string is carried as the
                    // ResolveEventArgs name.
                    _getMessageEvent(null, new ResolveEventArgs(mystr.lpData));
                }
            }
            // Every message, WM_COPYDATA included, goes on to the previous window procedure, so
            // the window keeps its normal behaviour.
            return CallWindowProc(NextHookProc,
                                  hwnd,
                                  Msg,
                                  wParam,
                                  lParam);
        }
    }
}
