/*
 * Holds the program's settings as static properties over static backing fields, so any part of the
 * program reads them without an instance. Most setters compare the incoming value with the stored
 * one and, only when it differs, write it through ConfigInfo.SetSetUpIni under a key spelled like
 * the property. Repeated assignments of the same value therefore cause no file writes. Flags are
 * saved as "1" or "0", whole numbers through an int overload, and the focus rectangle as
 * "X,Y,Width,Height". A few properties only keep their value in memory and never reach the
 * settings file, so they last only while the process runs.
 */
using System.Collections.Generic;
using M_Model;
using System.Drawing;

namespace GlobalParams
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public partial class GlobalStatic
    {
        #region 程序配置
        /// <summary>
        /// 程序忽略列表
        /// </summary>
        public static string[] LstIgnore
        {
            get { return ignoreList; }
            // The array reference itself is stored, not a copy, and nothing is persisted. Changes
            // a caller makes to the array's elements are seen by every later reader.
            set { ignoreList = value; }
        }

        /// <summary>
        /// 延迟启动


        /// </summary>
        public static bool DelayedStartUP
        {
            get
            {
                return _DelayedStartUP;

            }
            set
            {
                // The inequality check keeps equal assignments from touching the file. The file is
                // written before the field changes, so if SetSetUpIni throws, the in-memory value
                // stays at its old state.
                if (value != _DelayedStartUP)
                {
                    // A flag maps to text as true to "1" and false to "0". Any reader of this key
                    // must parse that form back.
                    ConfigInfo.SetSetUpIni("DelayedStartUP", value ? "1" : "0");
                    _DelayedStartUP = value;
                }
            }
        }
        /// <summary>
        /// 延迟启动程序完整路径名


        /// </summary>
        public static string DelayedStartName
        {
            get
            {
                return _DelayedStartName;

            }
            set
            {
                // String != compares contents. Switching between null and an empty string still
                // counts as a change and causes a write.
                if (value != _DelayedStartName)
                {
                    ConfigInfo.SetSetUpIni("DelayedStartName", value);
                    _DelayedStartName = value;
                }
            }
        }
        /// <summary>
        /// 延迟启动程序时间


        /// </summary>
        public static int DelayedStartTime
        {
            get
            {
                return _DelayedStartTime;
            }
            set
            {

                if (value != _DelayedStartTime)
                {
                    // Integer settings are saved with the int overload of SetSetUpIni.
                    ConfigInfo.SetSetUpIni("DelayedStartTime", value);
                    _DelayedStartTime = value;
                }
            }
        }

        /// <summary>
        /// 挂起的进程名字


        /// </summary>
        public static string SuspendProcessName
        {
            get { return suspendProcessName; }
            // Kept only in memory; the setter does no change check and writes nothing to the
            // settings file.
            set { suspendProcessName = value; }
        }

        /// <summary>
        /// 焦点位置


        /// </summary>
        public static Rectangle? FocusPosition
        {
            get { return GlobalStatic._FocusPosition; }
            set
            {
                // Both null branches write an empty string under the key, with no change check.
                // Clearing an already empty position still rewrites the entry.
                if (value == null && _FocusPosition.HasValue)
                    ConfigInfo.SetSetUpIni("FocusPosition", "");
                else if (value == null)
                    ConfigInfo.SetSetUpIni("FocusPosition", "");
                else
                {
                    Rectangle currValue = value.Value;
                    // A default Rectangle stands in as the previous value when none is stored, so
                    // the field-by-field comparison below always has something to compare against.
                    if (_FocusPosition == null) _FocusPosition = new Rectangle();
                    Rectangle preValue = _FocusPosition.Value;
                    // Each of the four fields is compared. For example, going from 10,20,300,50 to
                    // 10,20,300,40 differs in Height, so "10,20,300,40" is written.
                    if (currValue.X != preValue.X || currValue.Y != preValue.Y
                        || currValue.Width != preValue.Width || currValue.Height != preValue.Height)
                        ConfigInfo.SetSetUpIni("FocusPosition", currValue.X + "," + currValue.Y + "," + currValue.Width + "," + currValue.Height);
                }
                // The field is updated on every path, including null, and only after any write has
                // been made.
                GlobalStatic._FocusPosition = value;
            }
        }
        /// <summary>
        /// 启用回车键焦点锁定窗口


        /// </summary>
        public static bool EnableHookEnter
        {
            get
            {
                return _EnableHookEnter;

            }
            set
            {
                // Unlike the setters above, this one updates the field before writing. If the
                // write throws, memory already holds the new flag while the file keeps the old
                // one.
                if (_EnableHookEnter != value)
                {
                    _EnableHookEnter = value;
                    ConfigInfo.SetSetUpIni("EnableHookEnter", value ? "1" : "0");
                }
            }
        }
        #endregion

            #region 点击查看配置

        /// <summary>
        /// 类名读取配置


        /// </summary>
        public static string FormclassName_Read
        {
            get
            {
                return _FormclassName_Read;

            }
            set
            {
                if (value != _FormclassName_Read)
                {
                    // The class-name setting is persisted only on change, using the same key text
                    // as the property name.
                    ConfigInfo.SetSetUpIni("FormclassName_Read", value);
                    _FormclassName_Read = value;
                }
            }
        }
        /// <summary>
        /// 位置读取配置


        /// </summary>
        public static string FormLoaction_Read
        {
            get
            {
                return _FormLoaction_Read;
            }
            set
            {
                if (value != _FormLoaction_Read)
                {
                    // The key keeps the property's own spelling, so the file entry matches it
                    // exactly.
                    ConfigInfo.SetSetUpIni("FormLoaction_Read", value);
                    _FormLoaction_Read = value;
                }
            }

        }
        /// <summary>
        /// 标题文本读取配置

        /// </summary>
        public static string FormText_Read
        {
            get
            {
                return _FormText_Read;

            }
            set
            {
                if (value != _FormText_Read)
                {
                    ConfigInfo.SetSetUpIni("FormText_Read", value);
                    _FormText_Read = value;
                }
            }
        }
        /// <summary>
        /// 容器序号读取配置


        /// </summary>
        public static string FormCindex_Read
        {
            get
            {
                return _FormCindex_Read;
            }
            set
            {
                if (value != _FormCindex_Read)
                {
                    // The container index is stored as a string, so any text is accepted with no
                    // numeric check.
                    ConfigInfo.SetSetUpIni("FormCindex_Read", value);
                    _FormCindex_Read = value;
                }
            }
        }
        /// <summary>
        /// 误差范围读取配置


        /// </summary>
        public static int FormErrorRange_Read
        {
            get
            {
                return _FormErrorRange_Read;
            }
            set
            {
                if (_FormErrorRange_Read != value)
                {
                    // The error range is an integer setting and is saved with the int overload,
                    // only on change.
                    ConfigInfo.SetSetUpIni("FormErrorRange_Read", value);
                    _FormErrorRange_Read = value;
                }
            }
        }
        /// <summary>
        /// 控件显示状态读取


        /// </summary>
        public static string FormWindowDisplay_Read
        {
            get
            {
                return _FormWindowDisplay_Read;
            }
            set
            {
                if (value != _FormWindowDisplay_Read)
                {
                    // Display-state text is persisted only when it differs from the stored string.
                    ConfigInfo.SetSetUpIni("FormWindowDisplay_Read", value);
                    _FormWindowDisplay_Read = value;
                }
            }
        }
        #endregion

        #region 其他配置
        /// <summary>
        /// Kept only in memory; the setter neither checks for a change nor persists.
        /// </summary>
        public static bool ShowMoneyWindow
        {
            get { return showMoneyWindow; }
            set { showMoneyWindow = value; }
        }

        /// <summary>
        /// 更新文件URL


        /// </summary>
        public static string UpdateFile
        {
            get { return updateFile; }
            // Any string, including null, is accepted and held only for the running process.
            set { updateFile = value; }
        }
        /// <summary>
        /// 隐藏葫芦卡Png是否显示 true 显示 
        /// </summary>
        public static bool HideWelbenoWatingPngs
        {
            get { return hideWelbenoWatingPngs; }
            // Held only in memory. Per the summary, true means the images are shown.
            set { hideWelbenoWatingPngs = value; }
        }
        /// <summary>
        /// Http访问超时时间


        /// </summary>
        public static int HttpWebRequestTimeout
        {
            get { return httpWebRequestTimeout; }
            // Any int is stored unchecked, including zero or negative values, and nothing is
            // persisted.
            set { httpWebRequestTimeout = value; }
        }
        #endregion

        #region 图片传输
        /// <summary>
        /// 是否保存捕获图片到文件


        /// </summary>
        public static bool IsSavePicture
        {
            get
            {
                return _IsSavePicture;
            }
            set
            {
                // Assigned directly with no change check and no write, unlike the focus settings
                // below.
                _IsSavePicture = value;
            }
        }
        #endregion

        #region 使用光标坐标和键盘模拟


        /// <summary>
        /// 焦点软件路径


        /// </summary>
        public static string FocusSoftPath
        {
            get
            {
                return _FocusSoftPath;
            }
            set
            {
                if (value != _FocusSoftPath)
                {
                    // The path is written to the settings file before the field changes, and only
                    // when the text differs.
                    ConfigInfo.SetSetUpIni("FocusSoftPath", value);
                    _FocusSoftPath = value;
                }
            }
        }
        /// <summary>
        /// 焦点窗体类样式和窗体标题


        /// </summary>
        public static string FocusWindowClassInfo
        {
            get
            {
                return _FocusWindowClassInfo;
            }
            set
            {
                if (value != _FocusWindowClassInfo)
                {
                    // The class style and title are kept together in one string under a single
                    // key.
                    ConfigInfo.SetSetUpIni("FocusWindowClassInfo", value);
                    _FocusWindowClassInfo = value;
                }
            }
        }
        #endregion

        #region 4.7.9使用


        /// <summary>
        /// 商品列表


        /// </summary>
        public static List<M_Goods> GoodsList
        {
            get
            {
                // The list is created lazily, so this getter never returns null. The first read
                // stores a new empty list that later reads share.
                if (goodsList != null) return goodsList;
                return goodsList = new List<M_Goods>();
            }
            set
            {
                if (value == null) goodsList = new List<M_Goods>();
                goodsList = value;
            }
        }
        /// <summary>
        /// 无焦点模式


        /// </summary>
        public static bool IsNoFocusMode
        {
            get
            {
                return _IsNoFocusMode;

            }
            set
            {
                // The field is set first, then the flag is persisted as "1" or "0" only on change.
                if (_IsNoFocusMode != value)
                {
                    _IsNoFocusMode = value;
                    ConfigInfo.SetSetUpIni("IsNoFocusMode", value ? "1" : "0");
                }
            }
        }
        /// <summary>
        /// 焦点关闭按钮选项


        /// </summary>
        public static bool FocusPosionClose
        {
            get
            {
                return _FocusPosionClose;

            }
            set
            {
                // Same order as the other flags in this region: memory first, then the file, and
                // only when the value differs.
                if (_FocusPosionClose != value)
                {
                    _FocusPosionClose = value;
                    ConfigInfo.SetSetUpIni("FocusPosionClose", value ? "1" : "0");
                }
            }
        }
        /// <summary>
        /// 记录后台地址


        /// </summary>
        public static bool LogUrlAddress
        {
            get
            {
                return _LogUrlAddress;
            }
            set
            {
                // Persisted as "1" or "0"; equal assignments are ignored.
                if (_LogUrlAddress != value)
                {
                    _LogUrlAddress = value;
                    ConfigInfo.SetSetUpIni("LogUrlAddress", value ? "1" : "0");
                }
            }
        }
        /// <summary>
        /// 打印机宽度  80 57


        /// </summary>
        public static int PrinterWidth
        {
            get
            {
                return _PrinterWidth;

            }
            set
            {
                // Only 57 and 80 are accepted. Any other input, for example 58 or 0, is forced to
                // 57 before the comparison. Setting 100 while the width is already 57 therefore
                // writes nothing.
                if (value != 57 && value != 80) value = 57;
                if (_PrinterWidth == value) return;
                _PrinterWidth = value;
                // The normalized width is saved through the int overload, so the file only ever
                // receives 57 or 80 from this setter.
                ConfigInfo.SetSetUpIni("PrinterWidth", value);
            }
        }
        /// <summary>
        /// 手工输入付款码


        /// </summary>
        public static bool ManuallyEnterPayCode
        {
            get
            {
                return _ManuallyEnterPayCode;

            }
            set
            {
                // Enabling manual entry is persisted only on change, with the field updated first.
                if (_ManuallyEnterPayCode != value)
                {
                    _ManuallyEnterPayCode = value;
                    ConfigInfo.SetSetUpIni("ManuallyEnterPayCode", value ? "1" : "0");
                }
            }
        }
        #endregion

        #region 使用坐标进行确定区域


        /// <summary>
        /// 位置文件路径


        /// </summary>
        public static string LocationPosFilePath
        {
            get
            {
                return _LocationPosFilePath;

            }
            set
            {
                // The location file path is persisted before the field changes, so a failed write
                // leaves the old path in memory.
                if (value != _LocationPosFilePath)
                {
                    ConfigInfo.SetSetUpIni("LocationPosFilePath", value);
                    _LocationPosFilePath = value;
                }
            }
        }
        /// <summary>
        /// 位置调试模式


        /// </summary>
        public static bool LocationDebug
        {
            get
            {
                return _LocationDebug;
            }
            set
            {
                // The write happens only on change, but the field is assigned on every call either
                // way.
                if (_LocationDebug != value)
                    ConfigInfo.SetSetUpIni("LocationDebug", value ? "1" : "0");
                _LocationDebug = value;
            }
        }

        /// <summary>
        /// X坐标位置


        /// </summary>
        public static int LocationLeft
        {
            get
            {
                return _LocationLeft;
            }
            set
            {
                // An early return skips equal values. Otherwise the coordinate is written through
                // the int overload and then stored.
                if (_LocationLeft == value) return;
                ConfigInfo.SetSetUpIni("LocationLeft", value);
                _LocationLeft = value;
            }
        }

        /// <summary>
        /// Y坐标位置


        /// </summary>
        public static int LocationTop
        {
            get
            {
                return _LocationTop;
            }
            set
            {
                // Same pattern as LocationLeft: no write for an unchanged value, and the file is
                // written before memory.
                if (_LocationTop == value) return;
                ConfigInfo.SetSetUpIni("LocationTop", value);
                _LocationTop = value;
            }
        }

        /// <summary>
        /// X坐标右边位置


        /// </summary>
        public static int LocationRight
        {
            get
            {
                return _LocationRight;
            }
            set
            {
                // The right edge is persisted independently of left and top, so each coordinate
                // writes its own key when it alone changes.
                if (_LocationRight == value) return;
                ConfigInfo.SetSetUpIni("LocationRight", value);
                _LocationRight = value;
            }
        }
        #endregion
    }
}
