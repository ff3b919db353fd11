/*
 * Finds controls in other applications' windows by the digits in their text, and reads a decimal
 * value from a control picked by its position inside a configured window. search enumerates every
 * top-level window except the caller's own and all their descendants on the first call, keeping
 * the controls whose digits equal the given text. Later calls only re-read and narrow that list.
 * read first tries a cached control held in static fields, then falls back to finding the window
 * through FindWindow and matching a child's rectangle against the configured offsets. The static
 * fields are shared by all instances, so one instance's read can reuse a control cached by
 * another.
 */
using CommonHelper;
using CommonHelper.SingleClass;
using Factories;
using GlobalParams;
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Exetension = CommonHelper.Exetension;

namespace KeyBoardHelper
{
    /// <summary>
    /// 找文本
    /// </summary>
    public class WindowText
    {
        /// <summary>
        /// Handles already visited during one search pass. It is cleared at the start of each
        /// search, so each handle is read and logged once per pass even when it is reached through
        /// more than one parent.
        /// </summary>
        List<IntPtr> enumeratedHandles = new List<IntPtr>();

        /// <summary>
        /// Candidate controls from the last search. While it is null, the next search does a full
        /// enumeration; once set, later searches only filter it. Setting it back to null starts
        /// over.
        /// </summary>
        public List<SEARCH_CONTROL> search_control;

        /// <summary>
        /// 找到的控件句柄
        /// </summary>
        static IntPtr m_handlerControl;

        /// <summary>
        /// 表单位置文本
        /// </summary>
        static string formLocationText;

        /// <summary>
        /// 控件显示状态文本
        /// </summary>
        static string formWindowDisplayText;

        /// <summary>
        /// 表单序号文本
        /// </summary>
        static string formIndexText;

        /// <summary>
        /// The control that gave the last successful read value, or IntPtr.Zero. read resets it at
        /// the start and sets it only when a number is actually parsed.
        /// </summary>
        public static IntPtr handerControl = IntPtr.Zero;

        /// <summary>
        /// Handles already taken by FindByIndexPath. read replaces it with a new list before each
        /// position-based lookup.
        /// </summary>
        List<IntPtr> visitedControls;

        public class SEARCH_CONTROL
        {
            /// <summary>
            /// 父句柄
            /// </summary>
            public IntPtr hWnd;

            /// <summary>
            /// 子句柄
            /// </summary>
            public IntPtr cWnd;

            /// <summary>
            /// 序号
            /// </summary>
            public string cIndex;

            /// <summary>
            /// 扩展
            /// </summary>
            public bool ext;

            /// <summary>
            /// 结果
            /// </summary>
            public string text;
        }

        /// <summary>
        /// 查控件
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="ext"></param>
        /// <param name="_this"></param>
        public void search(string txt, bool ext,IntPtr _this)
        {
            enumeratedHandles.Clear();
            // Logs the searched text and the ext flag between two message-table strings before any
            // work, so every pass leaves a start entry and an end entry.
            LoggerManagerHelp.AddInfo(GetLocalizedText(12) + txt + "," + ext + GetLocalizedText(40));

            if (search_control == null)
            {
                search_control = new List<SEARCH_CONTROL>();
                List<IntPtr> topWindows = CommonHelper.WinAPI.EnumWindows();
                // The caller's own window is removed before enumeration, so its controls never
                // become candidates even when they show the same number.
                topWindows.Remove(_this);
                // Top-level windows are marked as visited before the recursion starts, so a
                // top-level handle returned again as a child is skipped.
                enumeratedHandles.AddRange(topWindows);
                foreach (IntPtr topWindow in topWindows)
                {
                    EnumWnd(topWindow, topWindow, txt, " > " + topWindow + " , ", "", ext);
                }
            }
            else
            {
                // Entries whose digits no longer equal txt are removed, and x is stepped back after
                // each removal so the entry that shifts into that slot is checked too.
                for (int x = 0; x < search_control.Count; x++)
                {
                    // The entry is re-read with the ext value of this call, not the one stored in
                    // the entry, so the text-reading order can differ from the first pass.
                    string text = this.GetText(search_control[x].cWnd, ext).Trim();
                    LoggerManagerHelp.AddInfo(GetLocalizedText(64) + search_control[x].hWnd + GetLocalizedText(76) + search_control[x].cWnd + " , " + text);
                    if (CharDeal.OnlyNumber(text) != txt)
                    {
                        search_control.RemoveAt(x);
                        x--;
                    }
                }
            }

            LoggerManagerHelp.AddInfo(GetLocalizedText(84));
        }

        /// <summary>
        /// 查控件
        /// </summary>
        /// <param name="topWindow"></param>
        /// <param name="parent"></param>
        /// <param name="txt"></param>
        /// <param name="logPath"></param>
        /// <param name="indexPath"></param>
        /// <param name="ext"></param>
        private void EnumWnd(IntPtr topWindow, IntPtr parent, string txt, string logPath, string indexPath, bool ext)
        {
            // Depth-first walk; each child is checked and then descended into before its next
            // sibling. logPath carries the chain of hex handles for the log, and indexPath carries
            // child positions.
            List<IntPtr> children = CommonHelper.WinAPI.EnumChildWindows(parent);
            for (int i = 0; i < children.Count; i++)
            {
                if (enumeratedHandles.Contains(children[i]))
                {
                    continue;
                }
                enumeratedHandles.Add(children[i]);

                string cs = this.GetText(children[i], ext).Trim();

                LoggerManagerHelp.AddInfo(GetLocalizedText(102) + logPath + " > " + children[i].ToString("x8") + GetLocalizedText(118)
                    + (ext ? GetLocalizedText(132) : GetLocalizedText(126)) + GetLocalizedText(138) + cs);

                // Only the digits are compared; for example, a control showing "Total: 1,250"
                // matches txt "1250" if OnlyNumber keeps just the digits.
                if (CharDeal.OnlyNumber(cs) == txt)
                {
                    this.search_control.Add(new SEARCH_CONTROL
                    {
                        hWnd = topWindow,
                        cWnd = children[i],
                        cIndex = indexPath + "," + i,
                        ext = ext,
                        text = cs
                    });
                }
                this.EnumWnd(topWindow, children[i], txt, logPath + " > " + children[i].ToString("x8") + " , ", indexPath + "," + i, ext);
            }
        }

        /// <summary>
        /// Reads with a single method chosen by ext and has no fallback, unlike GetText. read uses
        /// this with ext true for the cached control.
        /// </summary>
        private string getText(IntPtr hWnd, bool ext = false)
        {
            string s;
            if (ext)
            {
                s = CommonHelper.WinAPI.GetWindowTextRaw(hWnd);
            }
            else
            {
                s = CommonHelper.WinAPI.GetWindowText(hWnd);
            }
            return s;
        }

        /// <summary>
        /// 获取内容
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        private string GetText(IntPtr hWnd, bool ext)
        {
            // ext only picks which of the two reads is tried first. When that read returns null or
            // empty, the other is used, so the result is empty only if both are.
            string cs;
            if (ext)
            {
                cs = CommonHelper.WinAPI.GetWindowTextRaw(hWnd);
                if (String.IsNullOrEmpty(cs))
                {
                    cs = CommonHelper.WinAPI.GetWindowText(hWnd);
                }
            }
            else
            {
                cs = CommonHelper.WinAPI.GetWindowText(hWnd);
                if (String.IsNullOrEmpty(cs))
                {
                    cs = CommonHelper.WinAPI.GetWindowTextRaw(hWnd);
                }
            }

            return cs;
        }

        /// <summary>
        /// 找到的控件，
        /// </summary>
        /// <param name="ret">找到的结果</param>
        /// <returns>是否找到</returns>
        public bool read(out decimal ret)
        {
            // ret starts at -1 for the lookup path. On the cached path a failed TryParse leaves
            // ret at 0 and still returns false.
            handerControl = IntPtr.Zero;
            ret = -1;

            //找到先前窗体是否已经关闭，已经关闭的话，句柄清空
            if (m_handlerControl != IntPtr.Zero)
            {
                if (CommonHelper.WinAPI.IsWindow(m_handlerControl) == 0)
                {
                    m_handlerControl = IntPtr.Zero;
                }
            }

            // The cached handle is reused only if the location and display settings still equal
            // the values saved with it, so changing either setting forces a fresh lookup.
            if (m_handlerControl != IntPtr.Zero
                && formLocationText == GlobalParams.GlobalStatic.FormLoaction_Read
                && formWindowDisplayText == GlobalParams.GlobalStatic.FormWindowDisplay_Read)
            {
                string s = this.getText(m_handlerControl, true);
                if (!decimal.TryParse(CharDeal.OnlyNumber(s), out ret))
                {
                    return false;
                }
                handerControl = m_handlerControl;
                return true;
            }

            try
            {
                CommonHelper.WinAPI.RECT rect = new CommonHelper.WinAPI.RECT();

                //找到的窗体句柄
                IntPtr formHandle = CommonHelper.WinAPI.FindWindow(GlobalParams.GlobalStatic.FormclassName_Read, GlobalParams.GlobalStatic.FormText_Read);

                //如果找到的窗体句柄是空的,找窗体类名
                if (formHandle == IntPtr.Zero)
                {
                    formHandle = CommonHelper.WinAPI.FindWindow(GlobalParams.GlobalStatic.FormclassName_Read, null);
                }

                //如果找到的窗体句柄是空的,找窗体标题
                if (formHandle == IntPtr.Zero)
                {
                    formHandle = CommonHelper.WinAPI.FindWindow(null, GlobalParams.GlobalStatic.FormText_Read);
                }

                if (formHandle == IntPtr.Zero)
                {
                    ret = -1;
                    return false;
                }

                visitedControls = new List<IntPtr>();
                // The form's screen rectangle is the origin for FindByLocation, which turns every
                // child rectangle into offsets from this corner.
                CommonHelper.WinAPI.GetWindowRect(formHandle, out rect);
                ret = this.FindByLocation(formHandle, ref rect);
            }
            catch (Exception e)
            {
                // Any exception in the lookup is logged with the exception object and reported as
                // a failed read.
                LoggerManagerHelp.AddInfo("窗体Pid【null】,跨越进程识别方式错误", e);
                return false;
            }

            // -1 is what FindByLocation gives when no control at the configured place holds a number.
            return ret != -1;
        }

        /// <summary>
        /// 查找控件
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="indexPath"></param>
        /// <returns></returns>
        private decimal FindByIndexPath(IntPtr parent, List<int> indexPath)
        {
            decimal outResult = new decimal(0);
            var children = CommonHelper.WinAPI.EnumChildWindows(parent);
            // Each entry of indexPath is a child position at one level; for example, [2,0] takes
            // the parent's third child and then that child's first child. A position past the
            // child count, or a handle already in visitedControls, gives 0.
            if (children.Count > indexPath[0])
            {
                var cHwnd = children[indexPath[0]];
                if (visitedControls.Contains(cHwnd))
                {
                    //查找完全，退出
                    return new decimal(0);
                }
                else
                {
                    visitedControls.Add(cHwnd);
                }
                // The caller's list is consumed: its first entry is removed at each level, so it
                // is empty after a full walk.
                indexPath.RemoveAt(0);
                if (indexPath.Count == 0)
                {
                    string text = this.GetText(cHwnd, false);
                    String stringValue = CharDeal.OnlyNumber(text);
                    // A failed parse leaves outResult at 0, and the control is still cached below.
                    decimal.TryParse(stringValue, out outResult);

                    // Caches the control together with the location, display and index settings of
                    // this moment. read compares the first two of these to decide whether the
                    // cache is still valid.
                    m_handlerControl = cHwnd;
                    formLocationText = GlobalParams.GlobalStatic.FormLoaction_Read;
                    formWindowDisplayText = GlobalParams.GlobalStatic.FormWindowDisplay_Read;
                    formIndexText = GlobalParams.GlobalStatic.FormCindex_Read;
                }
                else
                {
                    outResult = this.FindByIndexPath(cHwnd, indexPath);
                }
            }
            return outResult;
        }

        /// <summary>
        /// 按位置查找控件并取值
        /// </summary>
        /// <param name="formHandle">窗体句柄</param>
        /// <param name="formRect">窗体位置</param>
        /// <returns></returns>
        private decimal FindByLocation(IntPtr formHandle, ref CommonHelper.WinAPI.RECT formRect)
        {
            List<IntPtr> windows = new List<IntPtr>();
            // The list holds the form itself followed by all descendants in depth-first order, so
            // the form can match too, at relative position 0,0.
            EnumWndtree(formHandle, ref windows);
            foreach (IntPtr window in windows)
            {
                CommonHelper.WinAPI.RECT rect = new CommonHelper.WinAPI.RECT();
                CommonHelper.WinAPI.GetWindowRect(window, out rect);
                rect.Left = rect.Left - formRect.Left;
                rect.Top = rect.Top - formRect.Top;
                rect.Right = rect.Right - formRect.Left;
                rect.Bottom = rect.Bottom - formRect.Top;

                // The configured location and range are read again for each window, so a setting
                // change during the loop takes effect from the next window on.
                string location = GlobalParams.GlobalStatic.FormLoaction_Read;
                int range = GlobalParams.GlobalStatic.FormErrorRange_Read;
                string[] parts = location.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int left = 0;
                int top = 0;
                int right = 0;
                int bottom = 0;
                // Any setting without exactly four parts leaves all four offsets at 0, so only a
                // control sitting within range of the window's top-left corner can match.
                if (parts.Length == 4)
                {
                    left = Exetension.ToInt(parts[0], 0);
                    top = Exetension.ToInt(parts[1], 0);
                    right = Exetension.ToInt(parts[2], 0);
                    bottom = Exetension.ToInt(parts[3], 0);
                }
                string text;
                decimal value;
                string number;
                // A child matches when every edge lies within range of the configured
                // "left,top,right,bottom" offsets, measured from the top-left of the top-level
                // window; e.g. setting "10,20,110,40" with range = 3 accepts a left edge from 7 to 13.
                if (rect.Left >= left - range && rect.Left <= left + range && rect.Top >= top - range && rect.Top <= top + range && rect.Right >= right - range && rect.Right <= right + range && rect.Bottom >= bottom - range && rect.Bottom <= bottom + range)
                {
                    // The first window in tree order that falls in range decides the result. If
                    // its digits do not parse, -1 is returned at once and later windows are not
                    // tried.
                    text = GetText(window, true);
                    number = CharDeal.OnlyNumber(text);
                    Console.WriteLine(GetLocalizedText(172) + number);
                    if (decimal.TryParse(number, out value))
                    {
                        // Only handerControl is set here, not the cached m_handlerControl, so read
                        // repeats this search each time unless FindByIndexPath has cached a
                        // control.
                        handerControl = window;
                        return value;
                    }
                    return new decimal(-1);
                }
            }
            return new decimal(-1);
        }

        /// <summary>
        /// 控件位置是否在误差范围内
        /// </summary>
        /// <param name="rect">控件位置</param>
        /// <returns></returns>
        private bool IsInErrorRange(CommonHelper.WinAPI.RECT rect)
        {
            string location = GlobalParams.GlobalStatic.FormLoaction_Read;
            int range = GlobalParams.GlobalStatic.FormErrorRange_Read;
            string[] parts = location.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            int left = 0;
            int top = 0;
            int right = 0;
            int bottom = 0;
            if (parts.Length == 4)
            {
                left = Exetension.ToInt(parts[0], 0);
                top = Exetension.ToInt(parts[1], 0);
                right = Exetension.ToInt(parts[2], 0);
                bottom = Exetension.ToInt(parts[3], 0);
            }

            return rect.Left >= left + range && rect.Left <= left - range
                && rect.Top >= top + range && rect.Top <= top - range
                && rect.Right >= right + range && rect.Right <= right - range
                && rect.Bottom >= bottom + range && rect.Bottom <= bottom - range;
        }

        /// <summary>
        /// 子窗体递归与查找
        /// </summary>
        /// <param name="parent">父窗体句柄</param>
        /// <param name="handles">查找对象的集合</param>
        private void EnumWndtree(IntPtr parent, ref List<IntPtr> handles)
        {
            // The Contains check keeps each handle once in the list, but the recursion still
            // descends into the children of a handle that is already present.
            if (!handles.Contains(parent))
            {
                handles.Add(parent);
            }

            var children = CommonHelper.WinAPI.EnumChildWindows(parent);
            foreach (var child in children)
            {
                EnumWndtree(child, ref handles);
            }
        }

        /// <summary>
        /// Looks up message text by numeric id for the log and console strings built throughout
        /// this class.
        /// </summary>
        private static string GetLocalizedText(int id)
        {
            return MessageTextLookup.GetString(id);
        }
    }
}
