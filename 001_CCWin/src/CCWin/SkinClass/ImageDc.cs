/*
 * Wraps a GDI memory device context with a bitmap selected into it, for drawing off screen. Both
 * constructors call CreateImageMemDC, which makes a DC compatible with the display, creates a
 * bitmap of the given size or adopts the one passed in, and selects it. Dispose, through FreeDC,
 * restores the DC's first bitmap, then deletes the bitmap and the DC.
 */
using System;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
using CCWin.Win32;
using CCWin.Win32.Const;

namespace CCWin.SkinClass
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        /// <summary>
        /// 画布宽度
        /// </summary>
        private int width;
        /// <summary>
        /// 画布高度
        /// </summary>
        private int height;
        /// <summary>
        /// 位图设备上下文
        /// </summary>
        private IntPtr srcdc;
        /// <summary>
        /// 画布位图
        /// </summary>
        private IntPtr dstbmp;
        /// <summary>
        /// 原位图
        /// </summary>
        private IntPtr oldbmp;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="width">画布宽度</param>
        /// <param name="height">画布高度</param>
        /// <param name="hBmp">原位图句柄</param>
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            // The passed bitmap is then owned here: FreeDC deletes it on failed setup or on
            // Dispose.
            CreateImageMemDC(width, height, hBmp);
        }
       /// <summary>
        /// 构造函数
       /// </summary>
       /// <param name="width">画布宽度</param>
       /// <param name="height">画布高度</param>
        public ImageDc(int width, int height)
        {
            CreateImageMemDC(width, height, IntPtr.Zero);
        }
        /// <summary>
         /// 位图设备上下文
        /// </summary>
        public IntPtr Hdc
        {
            // Zero once FreeDC has run, after a failed setup or Dispose.
            get { return srcdc; }
        }
        /// <summary>
        /// 原位图句柄
        /// </summary>
        public IntPtr HBmp
        {
            // Returns the bitmap selected into the DC, passed in or created, not the DC's original
            // bitmap.
            get { return dstbmp; }
        }
        /// <summary>
        /// 创建内存DC
        /// </summary>
        /// <param name="width">画布宽度</param>
        /// <param name="height">画布高度</param>
        /// <param name="hBmp">原来位图</param>
        private void CreateImageMemDC(int width, int height, IntPtr hBmp)
        {
            IntPtr hDCScreen = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            srcdc = NativeMethods.CreateCompatibleDC(hDCScreen);

            // The width and height only shape a newly created bitmap; an adopted one keeps its own
            // size.
            if (hBmp == IntPtr.Zero)
                dstbmp = NativeMethods.CreateCompatibleBitmap(hDCScreen, width, height);
            else
                dstbmp = hBmp;

            oldbmp = NativeMethods.SelectObject(srcdc, dstbmp);
            // Zero means the bitmap could not be selected, so every handle is released and width
            // and height stay zero.
            if (oldbmp == IntPtr.Zero)
            {
                FreeDC();
            }
            else
            {
                this.width = width;
                this.height = height;
            }
            // The screen DC is only a template and is deleted on both paths.
            NativeMethods.DeleteDC(hDCScreen);
        }
        /// <summary>
        /// 释放DC
        /// </summary>
        private void FreeDC()
        {
            if (oldbmp != IntPtr.Zero)
            {
                // The original bitmap goes back first, because deleting a bitmap still selected
                // into a DC fails.
                NativeMethods.SelectObject(srcdc, oldbmp);
                oldbmp = IntPtr.Zero;
            }
            if (dstbmp != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(dstbmp);
                dstbmp = IntPtr.Zero;
            }
            if (srcdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(srcdc);
                srcdc = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Dispose接口
        /// </summary>
        public void Dispose()
        {
            // Each handle is zeroed as it is freed, so a second call does nothing.
            FreeDC();
        }
    }
}
