/*
 * Static helpers for a WinForms program: parsing integers with a fallback, comparing version
 * strings, disposing a control's children, and scanning folders for subfolder names or assemblies.
 * The separator, name pattern, file mask and assembly name all come from
 * StringResources.ResourceLookup by number, so these methods behave only as those strings define.
 * The methods share no state and can be called in any order.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Management;
using M_Model;
using System.Reflection;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace CommonHelper.SingleClass
{ 
    public class UtilitySingle
    {
        public UtilitySingle() { }

        #region   将字符转换为int类型   [ToInt]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ToInt(string str, int _default = 0 )
        {
            int _return;
            // A null, non-numeric or out-of-range string returns _default; for example, "abc"
            // gives 0 and "12" gives 12.
            if (int.TryParse(str, out _return)) return _return;
            else return _default;
        }
        #endregion

        #region 比较版本号    [CompareVersion]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CompareVersion(string ver1,string ver2)
        {
            try
            {
                string[] _verList1 = ver1.Split(new string[] { StringResources.ResourceLookup.GetString(524) }, StringSplitOptions.RemoveEmptyEntries);
                string[] _verList2 = ver2.Split(new string[] { StringResources.ResourceLookup.GetString(524) }, StringSplitOptions.RemoveEmptyEntries);
                int i;
                bool f = false;
                // Walks ver2's parts and compares them with ver1's at the same position; parts
                // that are not numbers count as 0. The result is true only when ver2 is lower at
                // the first position where the two differ. For example, parts 1,2,3 against 1,1,9
                // stop at the second part (1 < 2) and return true.
                for (i = 0; i < _verList2.Length; i++)
                {
                    // Parts that ver2 has beyond ver1's length are ignored, so equal versions and
                    // longer ver2 values with the same prefix give false.
                    if (_verList1.Length > i)
                    {
                        if (ToInt(_verList2[i], 0) > ToInt(_verList1[i], 0)) 
                            break;
                        if (ToInt(_verList2[i], 0) < ToInt(_verList1[i], 0))
                        {
                            f = true;
                            break;
                        }
                    }
                }
                return f;
            }
            catch{  return false; }
        }
        #endregion

        #region 释放控件资源   [DisposeControls]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DisposeControls(System.Windows.Forms.Control ctrl)
        {
            if (ctrl != null)
            {
                if (!ctrl.IsDisposed)
                {
                    // Only direct children are disposed, and ctrl itself stays alive. The children
                    // are copied first because the collection is cleared before disposal.
                    List<System.Windows.Forms.Control> m = new List<Control>();
                    foreach (System.Windows.Forms.Control c in ctrl.Controls) m.Add(c);
                    ctrl.Controls.Clear();
                    foreach (System.Windows.Forms.Control n in m) n.Dispose();
                }
            }
        }
        #endregion

        #region 获取更新版本   [GetRevisionList]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<string> GetRevisionList(string path)
        {
            // Only immediate subdirectories are listed. A missing path throws here, and the
            // exception is not caught.
            string[] _dirlist = System.IO.Directory.GetDirectories(path);
            string _dirname = null;
            List<string> _liststring = new List<string>();
            for (int i = 0; i < _dirlist.Length; i++)
            {
                // Keeps just the folder name after the last backslash before matching it against
                // the pattern.
                _dirname = _dirlist[i].Substring(_dirlist[i].LastIndexOf('\\') + 1);
                if (System.Text.RegularExpressions.Regex.IsMatch(_dirname, StringResources.ResourceLookup.GetString(3988))) _liststring.Add(_dirname);
            }
            return _liststring;
        }
        #endregion
         
        #region 获取启动程序 [GetStartExe]
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetStartExe(ref string filePathWelbenoChajian, string str )
        {
            bool r = false;
            // Searches only the top level of str with the resource file mask.
            var filePathList = Directory.GetFiles(str, StringResources.ResourceLookup.GetString(4036));
            var filePath = "";
            for (int i = 0; i < filePathList.Length; i++)
            {
                filePath = filePathList[i];
                if (!File.Exists(filePath)) continue;
                try
                {
                    // GetAssemblyName reads the name without loading the file, and throws on files
                    // that are not .NET assemblies, which the catch skips. The first match wins, and
                    // the ref argument is left unchanged when the result is false.
                    if (string.Equals(StringResources.ResourceLookup.GetString(4050), AssemblyName.GetAssemblyName(filePath).Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        filePathWelbenoChajian = filePath;
                        r = true;
                        break;
                    }
                }
                catch {
                }
            }
            return r;
        }
        #endregion
    }
}
