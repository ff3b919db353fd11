using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;

namespace CCWin.SkinControl.Internals
{
    /// <summary>
    /// 富文本框的 OLE 对象宿主。通过 IRichEditOle（EM_GETOLEINTERFACE）把 WinForms 控件
    /// 作为 OLE 对象嵌入到指定字符位置（带用户标记 dwUser），并按位置顺序列出已嵌入的对象。
    /// 需要富文本框的窗口句柄。没有 OLE 接口的文本框（不是 RichEdit 窗口）里没有嵌入对象，
    /// 插入时抛出 NotSupportedException。
    /// </summary>
    public class ControlHost
    {
        private const int EM_GETOLEINTERFACE = 0x043C;
        private const int REO_CP_SELECTION = -1;
        private const uint REO_GETOBJ_POLEOBJ = 0x1;
        private const uint REO_BELOWBASELINE = 0x2;
        private const uint DVASPECT_CONTENT = 1;
        private const uint STGM_SHARE_EXCLUSIVE = 0x10, STGM_READWRITE = 0x2, STGM_CREATE = 0x1000;
        private static readonly Guid IID_IOleObject = new Guid("00000112-0000-0000-C000-000000000046");

        [ComImport, Guid("00020D00-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IRichEditOle
        {
            [PreserveSig]
            int GetClientSite(out IntPtr site);
            [PreserveSig]
            int GetObjectCount();
            [PreserveSig]
            int GetLinkCount();
            [PreserveSig]
            int GetObject(int index, ref REOBJECT reobject, uint flags);
            [PreserveSig]
            int InsertObject(ref REOBJECT reobject);
        }

        // IOleObject::SetClientSite，vtable 第 3 项（IUnknown 的三项之后）
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetClientSiteMethod(IntPtr self, IntPtr site);

        private readonly IRichEditOle richEditOle;

        public ControlHost(RichTextBox owner)
        {
            IntPtr buffer = Marshal.AllocCoTaskMem(IntPtr.Size);
            try
            {
                // The slot is zeroed first. If the window does not answer EM_GETOLEINTERFACE, it
                // reads back as zero and richEditOle stays null.
                Marshal.WriteIntPtr(buffer, IntPtr.Zero);
                NativeMethods.SendMessage(owner.Handle, EM_GETOLEINTERFACE, IntPtr.Zero, buffer);
                IntPtr unknown = Marshal.ReadIntPtr(buffer);
                if (unknown != IntPtr.Zero)
                {
                    this.richEditOle = (IRichEditOle)Marshal.GetObjectForIUnknown(unknown);
                    // The runtime wrapper holds its own reference, so the one returned by the
                    // message is released here.
                    Marshal.Release(unknown);
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
            }
        }

        /// <summary>
        /// 已嵌入的对象，按字符位置从前到后
        /// </summary>
        public List<REOBJECT> GetPosistionList()
        {
            List<REOBJECT> list = new List<REOBJECT>();
            if (this.richEditOle == null)
            {
                return list;
            }
            int count = this.richEditOle.GetObjectCount();
            for (int i = 0; i < count; i++)
            {
                REOBJECT reobject = new REOBJECT();
                // cbStruct must be set before every GetObject call, because the text box checks
                // the structure size.
                reobject.cbStruct = Marshal.SizeOf(typeof(REOBJECT));
                // An index whose GetObject fails is skipped, so the list can be shorter than
                // count.
                if (this.richEditOle.GetObject(i, ref reobject, REO_GETOBJ_POLEOBJ) == 0)
                {
                    // 文本框自己还持有对象，这里只放掉 GetObject 多加的一次引用
                    Marshal.Release(reobject.poleobj);
                    list.Add(reobject);
                }
            }
            return list;
        }

        /// <summary>
        /// 把控件嵌入到当前选区处
        /// </summary>
        public void InsertREObjectService(Control control)
        {
            // REO_CP_SELECTION (-1) places the object at the current selection instead of at a
            // fixed character position.
            this.InsertREObjectService(control, REO_CP_SELECTION, 0);
        }

        /// <summary>
        /// 把控件嵌入到字符位置 position，带用户标记 dwUser
        /// </summary>
        public void InsertREObjectService(Control control, int position, uint dwUser)
        {
            if (this.richEditOle == null)
            {
                throw new NotSupportedException("The text box has no rich edit OLE interface (EM_GETOLEINTERFACE).");
            }
            IntPtr site = IntPtr.Zero, lockBytes = IntPtr.Zero, storage = IntPtr.Zero, unknown = IntPtr.Zero, oleObject = IntPtr.Zero;
            try
            {
                Marshal.ThrowExceptionForHR(this.richEditOle.GetClientSite(out site));
                // The storage lives in HGLOBAL memory that is freed when the lock bytes are
                // released.
                Marshal.ThrowExceptionForHR(NativeMethods.CreateILockBytesOnHGlobal(IntPtr.Zero, true, out lockBytes));
                Marshal.ThrowExceptionForHR(NativeMethods.StgCreateDocfileOnILockBytes(lockBytes, STGM_SHARE_EXCLUSIVE | STGM_READWRITE | STGM_CREATE, 0, out storage));
                unknown = Marshal.GetIUnknownForObject(control);
                Guid iid = IID_IOleObject;
                Marshal.ThrowExceptionForHR(Marshal.QueryInterface(unknown, ref iid, out oleObject));
                // This reads the vtable pointer, then slot 3. The offset is 24 bytes in a 64-bit
                // process and 12 in a 32-bit one.
                IntPtr setClientSite = Marshal.ReadIntPtr(Marshal.ReadIntPtr(oleObject), 3 * IntPtr.Size);
                ((SetClientSiteMethod)Marshal.GetDelegateForFunctionPointer(setClientSite, typeof(SetClientSiteMethod)))(oleObject, site);
                // This marks the object as embedded in a container.
                NativeMethods.OleSetContainedObject(oleObject, true);

                REOBJECT reobject = new REOBJECT();
                reobject.cbStruct = Marshal.SizeOf(typeof(REOBJECT));
                reobject.posistion = position;
                reobject.clsid = control.GetType().GUID;
                reobject.poleobj = oleObject;
                reobject.pstg = storage;
                reobject.polesite = site;
                reobject.dvaspect = DVASPECT_CONTENT;
                // The object is laid out reaching below the text baseline.
                reobject.dwFlags = REO_BELOWBASELINE;
                reobject.dwUser = dwUser;
                // A failing HRESULT throws here, and the finally block still releases every
                // pointer obtained so far.
                Marshal.ThrowExceptionForHR(this.richEditOle.InsertObject(ref reobject));
            }
            finally
            {
                // 文本框对保留的接口各自加了引用
                foreach (IntPtr pointer in new IntPtr[] { oleObject, unknown, storage, lockBytes, site })
                {
                    // A step that threw leaves the later pointers at zero, and those are skipped.
                    if (pointer != IntPtr.Zero)
                    {
                        Marshal.Release(pointer);
                    }
                }
            }
        }
    }
}
