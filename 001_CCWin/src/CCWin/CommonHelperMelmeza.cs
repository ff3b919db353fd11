/*
 * Creates GDI bitmap handles from Bitmap objects and records each one in a caller-supplied list,
 * so DisposeObject can later pass every recorded handle to NativeMethods.DeleteObject and empty
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CCWin;
using CCWin.Win32;

namespace CCWin{
    public class CommonHelperMelmeza
    {
        public static IntPtr GetBitMapInptr(Bitmap _bitmap,Color _color,List<IntPtr> listHbitmap)
        {
            // GetHbitmap makes a new handle on every call, with the given color filling
            // transparent areas.
            IntPtr _inptr = _bitmap.GetHbitmap(_color);
            if (!listHbitmap.Contains(_inptr))
            {   
                listHbitmap.Add(_inptr);
            }
            return _inptr;
        }

        public static IntPtr GetBitMapInptr(Bitmap _bitmap, List<IntPtr> listHbitmap)
        {
            IntPtr _inptr = _bitmap.GetHbitmap();
            // A handle that is already in the list is not added a second time.
            if (!listHbitmap.Contains(_inptr))
            {
                listHbitmap.Add(_inptr);
            }
            return _inptr;
        }

        public static void DisposeObject(List<IntPtr> listHbitmap)
        {
            try
            {
                int _objCountForList = listHbitmap.Count;
                // Count is read again after each removal, so the loop ends once the list is empty;
                // any exception stops it silently and leaves the remaining handles in the list.
                while (_objCountForList > 0)
                {
                    NativeMethods.DeleteObject(listHbitmap[0]);
                    listHbitmap.RemoveAt(0);
                    _objCountForList = listHbitmap.Count;
                }                
            }
            catch
            { 
            
            }
        }
    }
}
