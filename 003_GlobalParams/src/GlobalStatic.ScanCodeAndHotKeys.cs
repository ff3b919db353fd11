/*
 * Holds process-wide settings in static backing fields: scan-code switches, the serial port name,
 * a set of named hotkeys, the full hotkey map list, autorun, process protection, the Xuanfu window
 * size type and voice service. Each getter returns the cached field without reading the ini file.
 * Each setter except M_HotKey_Maps returns early when the new value equals the cached one, and
 * otherwise updates the field and writes to the setup ini through ConfigInfo.SetSetUpIni. Hotkeys
 * are compared and stored as their ToJson text, and several hotkey getters stamp a fixed
 * EnumCommand onto the stored hotkey before returning it.
 */
using GlobalParams.Controls;
using M_Model;
using M_Model.Common;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into callers; every accessor in this
        /// class carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHotKeyCode(M_Model.M_HotKey _hotKey)
        {
            // Builds a lookup key from the integer values of Key and AltKey joined by an
            // underscore, so a Key of 65 with an AltKey of 1 yields "65_1". Two hotkeys get the
            // same code only when both parts match.
            return (int)_hotKey.Key + "_" + (int)_hotKey.AltKey;
        }
        #region 
        /// <summary>
        /// The setter writes the literal strings "True" or "False", not bool.ToString, under a key
        /// that matches the property name.
        /// </summary>
        public static bool EnableInspireScanCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._EnableInspireScanCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the current value again is a no-op, so repeated assignments from a
                // settings form cause no ini writes.
                if (GlobalStatic._EnableInspireScanCode != value)
                {
                    GlobalStatic._EnableInspireScanCode = value;
                    // The field is assigned before the ini write, so if the write throws, memory
                    // and file disagree until the next change.
                    ConfigInfo.SetSetUpIni("EnableInspireScanCode", (value ? "True" : "False"));
                }
            }
        }
        #endregion  
        #region 
        /// <summary>
        /// The ini key is spelled exactly like the property, "EnabelSerialPortScanCode". Renaming
        /// either one changes which entry gets written.
        /// </summary>
        public static bool EnabelSerialPortScanCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._EnabelSerialPortScanCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (GlobalStatic._EnabelSerialPortScanCode != value)
                {
                    GlobalStatic._EnabelSerialPortScanCode = value;
                    ConfigInfo.SetSetUpIni("EnabelSerialPortScanCode", (value ? "True" : "False"));
                }
            }
        }
        #endregion  
        #region 
        public static string SerialPortScanCodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._SerialPortScanCodeName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // String == compares ordinally and is null-aware, so assigning null while the
                // field is already null returns without a write, but a change in letter case
                // counts as a change.
                if (GlobalStatic._SerialPortScanCodeName == value)
                {
                    return;
                }
                GlobalStatic._SerialPortScanCodeName = value;
                // The port name goes into the ini as given, with no trimming or validation.
                ConfigInfo.SetSetUpIni("SerialPortScanCodeName", value);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Same on-change persistence as the other bool flags, under the key "ScanCodeAutoPay".
        /// </summary>
        public static bool ScanCodeAutoPay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._ScanCodeAutoPay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (GlobalStatic._ScanCodeAutoPay != value)
                {
                    GlobalStatic._ScanCodeAutoPay = value;
                    ConfigInfo.SetSetUpIni("ScanCodeAutoPay", (value ? "True" : "False"));
                }
            }
        }
        #endregion  
        #region 监控收款快捷键
        public static M_Model. M_HotKey KeysReceiveMoeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // SystemTool.Try is handed the stored hotkey and a message, and its result is
                // ignored. The next line still dereferences the field.
                SystemTool.Try(_KeysReceiveMoeny, "监控收款快捷键未定义");
                // Each read overwrites EnumCommand on the stored hotkey with a fixed value.
                // Whatever command a caller assigned through the setter or loaded from the ini is
                // replaced on the first read, and the stamped value stays in the field.
                _KeysReceiveMoeny.EnumCommand = EnumCommand.保留快捷键;
                return _KeysReceiveMoeny;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Equality is by serialized JSON, so a different instance with identical content
                // is treated as unchanged and is not rewritten. Because the getter stamps
                // EnumCommand into the field, the stored side of this comparison carries that
                // command once it has been read.
                if (value.ToJson() == _KeysReceiveMoeny.ToJson())
                {
                    return;
                }
                _KeysReceiveMoeny = value;
                // The hotkey is persisted as its JSON text under "KeysReceiveMoeny", a separate
                // key from the one used by KeyReceiveMoeny.
                ConfigInfo.SetSetUpIni("KeysReceiveMoeny", value.ToJson());
            }
        }
        #endregion
        #region 监控京东成交快捷键
        public static M_Model. M_HotKey KeysOrderDetail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeysOrderDetail, "监控收款快捷键未定义");
                // Every read fixes this hotkey's command to 监控下端口, whatever command was set.
                _KeysOrderDetail.EnumCommand = EnumCommand.监控下端口;
                return _KeysOrderDetail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeysOrderDetail.ToJson())
                {
                    return;
                }
                _KeysOrderDetail = value;
                ConfigInfo.SetSetUpIni("KeysOrderDetail", value.ToJson());
            }
        }
        #endregion
        #region 交接班快捷键
        public static M_Model. M_HotKey KeyJiaojieban
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the stamped hotkeys, this getter leaves EnumCommand as stored, so the
                // command comes from the setter or whatever filled the field. KeyHideShowKeyBoard,
                // KeyNumberOne, KeyNumberTwo and KeyReceiveMoeny behave the same way.
                SystemTool.Try(_KeyJiaojieban, "交接班快捷键未定义");
                return _KeyJiaojieban;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyJiaojieban.ToJson())
                {
                    return;
                }
                _KeyJiaojieban = value;
                // Persisted as JSON under the key "KeyJiaojieban".
                ConfigInfo.SetSetUpIni("KeyJiaojieban", value.ToJson());
            }
        }
        #endregion
        #region 隐藏显示键盘
        public static M_Model. M_HotKey KeyHideShowKeyBoard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyHideShowKeyBoard, "隐藏显示键盘快捷键未定义");
                // Returns the stored hotkey without changing its command.
                return _KeyHideShowKeyBoard;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyHideShowKeyBoard.ToJson())
                {
                    return;
                }
                _KeyHideShowKeyBoard = value;
                ConfigInfo.SetSetUpIni("KeyHideShowKeyBoard", value.ToJson());
            }
        }
        #endregion
        #region 端口锁定
        public static M_Model. M_HotKey KeyLockPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyLockPort, "端口锁定快捷键未定义");
                // The command is forced to 监控上端口 on each read.
                _KeyLockPort.EnumCommand = EnumCommand.监控上端口;
                return _KeyLockPort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyLockPort.ToJson())
                {
                    return;
                }
                _KeyLockPort = value;
                ConfigInfo.SetSetUpIni("KeyLockPort", value.ToJson());
            }
        }
        #endregion
        #region 开启校验物品管理
        public static M_Model. M_HotKey KeyOpenTool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyOpenTool, "备用快捷键一未定义");
                // The command is forced to 开启物品管理 on each read.
                _KeyOpenTool.EnumCommand = EnumCommand.开启物品管理;
                return _KeyOpenTool;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyOpenTool.ToJson())
                {
                    return;
                }
                _KeyOpenTool = value;
                ConfigInfo.SetSetUpIni("KeyOpenTool", value.ToJson());
            }
        }
        #endregion
        #region 备用快捷键一
        public static M_Model. M_HotKey KeyNumberOne
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyNumberOne, "备用快捷键一未定义");
                // No command is stamped, so this spare hotkey keeps whatever EnumCommand was
                // assigned to it.
                return _KeyNumberOne;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyNumberOne.ToJson())
                {
                    return;
                }
                _KeyNumberOne = value;
                ConfigInfo.SetSetUpIni("KeyNumberOne", value.ToJson());
            }
        }
        #endregion
        #region 备用快捷键二
        public static M_Model. M_HotKey KeyNumberTwo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyNumberTwo, "备用快捷键二未定义");
                // Like KeyNumberOne, this getter returns the stored hotkey untouched.
                return _KeyNumberTwo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyNumberTwo.ToJson())
                {
                    return;
                }
                _KeyNumberTwo = value;
                ConfigInfo.SetSetUpIni("KeyNumberTwo", value.ToJson());
            }
        }
        #endregion
        #region 退款查询
        public static M_Model. M_HotKey KeyReFundPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyReFundPage, "退款查询页快捷键未定义");
                // The command is forced to 退款页 on each read.
                _KeyReFundPage.EnumCommand = EnumCommand.退款页;
                return _KeyReFundPage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyReFundPage.ToJson())
                {
                    return;
                }
                _KeyReFundPage = value;
                ConfigInfo.SetSetUpIni("KeyReFundPage", value.ToJson());
            }
        }
        #endregion

        #region 汇总查询
        public static M_Model. M_HotKey KeySumPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeySumPage, "汇总查询页快捷键未定义");
                // The command is forced to 汇总页 on each read.
                _KeySumPage.EnumCommand = EnumCommand.汇总页;
                return _KeySumPage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeySumPage.ToJson())
                {
                    return;
                }
                _KeySumPage = value;
                ConfigInfo.SetSetUpIni("KeySumPage", value.ToJson());
            }
        }
        #endregion
        #region 关闭所有
        public static M_Model. M_HotKey KeyCloseForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyCloseForm, "关闭所有快捷键未定义");
                // The command is forced to 关闭所有 on each read.
                _KeyCloseForm.EnumCommand = EnumCommand.关闭所有;
                return _KeyCloseForm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyCloseForm.ToJson())
                {
                    return;
                }
                _KeyCloseForm = value;
                ConfigInfo.SetSetUpIni("KeyCloseForm", value.ToJson());
            }
        }
        #endregion
        #region 快速收款
        /// <summary>
        /// This property is separate from KeysReceiveMoeny. It has its own field and the ini key
        /// "KeyReceiveMoeny", and no command is stamped on read.
        /// </summary>
        public static M_Model. M_HotKey KeyReceiveMoeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyReceiveMoeny, "快速收款快捷键未定义");
                return _KeyReceiveMoeny;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyReceiveMoeny.ToJson())
                {
                    return;
                }
                _KeyReceiveMoeny = value;
                ConfigInfo.SetSetUpIni("KeyReceiveMoeny", value.ToJson());
            }
        }
        #endregion
        #region 打开现金箱
        public static M_Model. M_HotKey KeyOpenSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyOpenSet, "备用快捷键为定义");
                // The command is forced to 现金箱 on each read.
                _KeyOpenSet.EnumCommand = EnumCommand.现金箱;
                return _KeyOpenSet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyOpenSet.ToJson())
                {
                    return;
                }
                _KeyOpenSet = value;
                ConfigInfo.SetSetUpIni("KeyOpenSet", value.ToJson());
            }
        }
        #endregion
        #region 端口选择
        public static M_Model. M_HotKey KeyDetailPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                SystemTool.Try(_KeyDetailPort, "端口选择快捷键未定义");
                // The command is forced to 选择端口 on each read.
                _KeyDetailPort.EnumCommand = EnumCommand.选择端口;
                return _KeyDetailPort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToJson() == _KeyDetailPort.ToJson())
                {
                    return;
                }
                _KeyDetailPort = value;
                ConfigInfo.SetSetUpIni("KeyDetailPort", value.ToJson());
            }
        }
        #endregion
        #region 所有快捷键
        /// <summary>
        /// Returns the cached list itself, so callers that add or edit entries change the in-memory
        /// list, but nothing is saved until the setter is called again.
        /// </summary>
        public static List<M_Model. M_HotKey_Map> M_HotKey_Maps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._M_HotKey_Maps;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // There is no equality check here, so every assignment persists, even of the same
                // list. Persistence runs before the field is replaced, so a failing save leaves
                // the previous list cached.
                ConfigInfo.SetM_HotKey_Maps(value);
                GlobalStatic._M_HotKey_Maps = value;
            }
        }
        #endregion
        #region 开机自启
        public static bool IsAutoRun
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._IsAutoRun;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The ini key is "AutoRun", not the property name. The file is written before the
                // field, so a failed write leaves the cached flag unchanged.
                if (value == GlobalStatic._IsAutoRun)
                {
                    return;
                }
                ConfigInfo.SetSetUpIni("AutoRun", value ? "True" : "False");
                GlobalStatic._IsAutoRun = value;
            }
        }
        #endregion
        #region 双进程守护
        public static bool IsProtectProcess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._IsProtectProcess;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (GlobalStatic._IsProtectProcess != value)
                {
                    // Stored under "ProtectProcess". As with IsAutoRun, the ini is written before
                    // the cached field.
                    ConfigInfo.SetSetUpIni("ProtectProcess", value ? "True" : "False");
                    GlobalStatic._IsProtectProcess = value;
                }
            }
        }
        #endregion
        #region 宣传窗口大小0-大窗口   1-小窗口 
        /// <summary>
        /// Per the region label, 0 means the large window and 1 the small one. The setter does no
        /// range check, so any other integer is cached and stored as given.
        /// </summary>
        public static int IsXuanfuSizeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._IsXuanfuSizeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (GlobalStatic._IsXuanfuSizeType == value)
                {
                    return;
                }
                // The int goes to SetSetUpIni as a number under the key "XuanfuSizeType", unlike
                // the bool settings, which are converted to "True" or "False" text first.
                ConfigInfo.SetSetUpIni("XuanfuSizeType", value);
                GlobalStatic._IsXuanfuSizeType = value;
            }
        }
        #endregion
        #region 启动语音播报
        public static bool IsStartVoliceService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GlobalStatic._IsStartVoliceService;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (GlobalStatic._IsStartVoliceService != value)
                {
                    // Stored under "StartVoliceService", with the ini written before the field
                    // like the other process-level flags.
                    ConfigInfo.SetSetUpIni("StartVoliceService", value ? "True" : "False");
                    GlobalStatic._IsStartVoliceService = value;
                }
            }
        }
        #endregion
    }
}
