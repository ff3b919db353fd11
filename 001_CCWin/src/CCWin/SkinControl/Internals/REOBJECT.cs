using System;
using System.Runtime.InteropServices;

namespace CCWin.SkinControl.Internals
{
    /// <summary>
    /// 富文本框中的一个 OLE 对象（richedit 的 REOBJECT，字段顺序和大小与之一致）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct REOBJECT
    {
        public int cbStruct;
        /// <summary>
        /// 对象所在的字符位置（REO_CP_SELECTION = -1：当前选区）
        /// </summary>
        public int posistion;
        public Guid clsid;
        /// <summary>
        /// 对象的 IOleObject 指针；嵌入的是控件时，Marshal.GetObjectForIUnknown 得到该控件
        /// </summary>
        public IntPtr poleobj;
        public IntPtr pstg;
        public IntPtr polesite;
        public int sizelWidth;
        public int sizelHeight;
        public uint dvaspect;
        public uint dwFlags;
        /// <summary>
        /// 插入时给的用户标记（10000：普通图片，其他：表情ID）
        /// </summary>
        public uint dwUser;
    }
}
