/*
 * Holds process-wide settings as static properties of the partial GlobalStatic class, most backed
 * by a private field and mirrored to configuration through ConfigInfo. The three ticket-set
 * properties lazily load an M_TicketSet from a file under ConfigInfo.DataSavePath on first read
 * and cache it. On assignment they replace the cache and rewrite that file through BuildTicketXml.
 * Each scalar property that persists compares the new value with its field and calls
 * ConfigInfo.SetSetUpIni, with a key from ConfigInfo.LookupString, only when the value differs, so
 * assigning the same value again causes no write. A few properties, such as the process ID, window
 * handles, pay state, OCR color and some flags, live only in memory, and Version is read-only.
 */
using System;
using System.Drawing;
using M_Model;

namespace GlobalParams
{
    /// <summary>
    /// 使用静态类
    /// </summary>
    public partial class GlobalStatic
    {
        /// <summary>
        /// 交易单票机打印证票设置
        /// </summary>
        public static M_TicketSet PayTicketSet
        {
            // The path is built on every read but used only when the cache is empty; once loaded,
            // later reads return the same cached object without touching the file.
            get
            {
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12638));
                if (payTicketSetCache == null)
                {
                    // If ParseTicketSet yields null, the cache stays null and the next read loads the
                    // file again.
                    payTicketSetCache = ParseTicketSet(path);
                }
                return payTicketSetCache;
            }
            // The cache is assigned before the file is written, so if BuildTicketXml throws,
            // readers still see the new object; assigning null leaves the cache empty, so the next
            // read parses the file again.
            set
            {
                payTicketSetCache = value;
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12638));
                BuildTicketXml(path, payTicketSetCache);
            }
        }
        /// <summary>
        /// 退款单机打印证票设置
        /// </summary>
        public static M_TicketSet RefundMoenySet
        {
            // Follows the same lazy-load pattern as PayTicketSet, with its own file key and cache
            // field, so the three ticket sets are cached and saved independently of each other.
            get
            {
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12668));
                if (refundMoneySetCache == null)
                {
                    refundMoneySetCache = ParseTicketSet(path);
                }
                return refundMoneySetCache;
            }
            // Cache first, then write, in the same order as PayTicketSet's setter.
            set
            {
                refundMoneySetCache = value;
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12668));
                BuildTicketXml(path, refundMoneySetCache);
            }
        }
        /// <summary>
        /// 交接班-单票机打印证票设置
        /// </summary>
        public static M_TicketSet TicketJiaojiebanSet
        {
            // Uses a third key and cache field; loading one ticket set never fills another's
            // cache.
            get
            {
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12702));
                if (ticketJiaojiebanCache == null)
                {
                    ticketJiaojiebanCache = ParseTicketSet(path);
                }
                return ticketJiaojiebanCache;
            }
            set
            {
                ticketJiaojiebanCache = value;
                string path = ConfigInfo.CombinePath(ConfigInfo.DataSavePath, ConfigInfo.LookupString(12702));
                BuildTicketXml(path, ticketJiaojiebanCache);
            }
        }
        /// <summary>
        /// 图像识别验证码正则表达式
        /// </summary>
        public static string CodeReturnRegex
        {
            get { return _CodeReturnRegex; }
            // String != compares by value, so only an actual text change is written; null and an
            // empty string count as different values, and switching between them is saved.
            set
            {
                if (_CodeReturnRegex != value)
                {
                    _CodeReturnRegex = value;
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4106), value);
                }
            }
        }
        /// <summary>
        /// 服务器主机URL
        /// </summary>
        public static string URLHost
        {
            get { return _URLHost; }
            // Persists under its own key only when the text changes, and the field is updated in
            // the same branch.
            set
            {
                if (_URLHost != value)
                {
                    _URLHost = value;
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4140), value);
                }
            }
        }
        /// <summary>
        /// 收银主机是否通知软件升级
        /// </summary>
        public static bool IsUpdateNext
        {
            get
            {
                return _IsUpdateNext;
            }
            // Setting true clears IgnoreVersion on every assignment, even when the flag is already
            // true, because this happens before the change check; the flag itself is saved as 1 or
            // 0 only when it flips.
            set
            {
                if (value)
                {
                    IgnoreVersion = "";
                }
                if (value != _IsUpdateNext)
                {
                    _IsUpdateNext = value;
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4158), value ? 1 : 0);
                }
            }
        }
        /// <summary>
        /// 焦点窗口句柄
        /// </summary>
        public static IntPtr FocusWindowHand
        {
            get { return _hDllHwnd; }
            // Zero or negative handle values are ignored and the previous handle is kept, so
            // IntPtr.Zero cannot clear the handle through this setter. The handle is not written
            // to configuration.
            set
            {
                if (value.ToInt32() > 0)
                {
                    _hDllHwnd = value;
                }
            }
        }
        /// <summary>
        /// 当前进程PID
        /// </summary>
        public static int CurrentProcessID
        {
            // In memory only: neither accessor calls ConfigInfo.
            get { return currentProcessId; }
            set { currentProcessId = value; }
        }
        /// <summary>
        /// LED播报设备是否需要发送付款成功命令
        /// </summary>
        public static bool LedReginizeMoneyCommand
        {
            get
            {
                return _LedReginizeMoneyCommand;
            }
            // Writes 1 or 0 only on change, then assigns the field unconditionally; assigning the
            // value it already holds leaves configuration untouched.
            set
            {
                if (value != _LedReginizeMoneyCommand)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(3268), value ? 1 : 0);
                }
                _LedReginizeMoneyCommand = value;
            }
        }
        /// <summary>
        /// 是否启用键盘调试
        /// </summary>
        public static bool KeyBoardDebug
        {
            get
            {
                return _KeyBoardDebug;
            }
            // Uses the same write-on-change pattern as LedReginizeMoneyCommand, under a separate
            // key.
            set
            {
                if (value != _KeyBoardDebug)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(1264), value ? 1 : 0);
                }
                _KeyBoardDebug = value;
            }
        }
        /// <summary>
        /// 上次登录角色ID
        /// </summary>
        public static string LastLoginRoleID
        {
            get { return _LastLoginRoleID; }
            // Each of the four LastLogin properties is saved under its own key; setting a role ID
            // does not update the role name, and setting a shop code does not update the shop
            // name.
            set
            {
                if (value != _LastLoginRoleID)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4224), value);
                }
                _LastLoginRoleID = value;
            }
        }

        /// <summary>
        /// 上次登录角色名称
        /// </summary>
        public static string LastLoginRoleName
        {
            get { return _LastLoginRoleName; }
            // Compared by string value, like LastLoginRoleID, and saved only when the text
            // differs.
            set
            {
                if (value != _LastLoginRoleName)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4186), value);
                }
                _LastLoginRoleName = value;
            }
        }
        /// <summary>
        /// 上次登录门店代码
        /// </summary>
        public static string LastLoginShopNo
        {
            get { return _LastLoginShopNo; }
            set
            {
                if (value != _LastLoginShopNo)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4258), value);
                }
                _LastLoginShopNo = value;
            }
        }
        /// <summary>
        /// 上次登录门店名称
        /// </summary>
        public static string LastLoginShopName
        {
            get { return _LastLoginShopName; }
            set
            {
                if (value != _LastLoginShopName)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4292), value);
                }
                _LastLoginShopName = value;
            }

        }
        /// <summary>
        /// 收银机是否启用交易回执行格打印机及其种类
        /// </summary>
        public static int TransPrinterEnable
        {
            get
            {
                return _TransPrinterEnable;
            }
            // Saved as the raw integer rather than the 1/0 mapping used by the bool settings, so
            // any int value is stored as given.
            set
            {
                if (value != _TransPrinterEnable)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4330), value);
                }
                _TransPrinterEnable = value;
            }
        }
        /// <summary>
        /// 交易行格回执打印机串口/IP
        /// </summary>
        public static string TransPrinterIPOrCom
        {
            get { return _TransPrinterIPOrCom; }
            // A single string holds either a serial port or an IP address; it is saved on change,
            // separately from TransBaurateOrPort.
            set
            {
                if (_TransPrinterIPOrCom != value)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4370), value);
                }
                _TransPrinterIPOrCom = value;
            }
        }
        /// <summary>
        /// 行格打印机串口波特率或连接端口
        /// </summary>
        public static int TransBaurateOrPort
        {
            get { return _TransBaurateOrPort; }
            // A single int holds either a baud rate or a port number; there is no range check, so
            // any value is saved when it differs.
            set
            {
                if (_TransBaurateOrPort != value)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4412), value);
                }
                _TransBaurateOrPort = value;
            }
        }
        /// <summary>
        /// 口头付款时延期设置收银线程窗体有效期
        /// </summary>
        public static int FormReginzeMoneyExt
        {
            get { return _FormReginzeMoneyExt; }
            // Saved as a raw int on change; there is no range check, so zero or negative values
            // are stored as given.
            set
            {
                if (_FormReginzeMoneyExt != value)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(2934), value);
                }
                _FormReginzeMoneyExt = value;
            }
        }
        /// <summary>
        /// 获取金额，如果采用图像识别扰动模式。
        /// </summary>
        public static DisturbImage ImageOCRDisturb
        {
            get { return _ImageOCRDisturb; }
            // A change is detected with DisturbImage's != and saved as value.ToString(), so the
            // stored text is whatever that type's ToString returns.
            set
            {
                if (_ImageOCRDisturb != value)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4452), value.ToString());
                }
                _ImageOCRDisturb = value;
            }
        }
        /// <summary>
        /// 程序版本
        /// </summary>
        public static string Version
        {
            // Not cached and has no setter: each read returns
            // System.Windows.Forms.Application.ProductVersion.
            get { return System.Windows.Forms.Application.ProductVersion; }
        }
        /// <summary>
        /// 自助付款功能，默认禁用，可根据主机授权得到
        /// </summary>
        public static bool IsPayEnable
        {
            get { return _isPayEnable; }
            // Unlike the LedReginizeMoneyCommand pattern, the field is assigned only inside the
            // change branch; the result is the same, because an unchanged value needs no store.
            set
            {
                if (value != _isPayEnable)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(1294), value ? 1 : 0);
                    _isPayEnable = value;
                }
            }
        }
        /// <summary>
        /// 交易是否完成
        /// </summary>
        public static bool IsPayEnd
        {
            // An in-memory flag with no change check and no configuration write.
            get { return payStateFlag; }
            set { payStateFlag = value; }
        }
        /// <summary>
        /// 系统窗体句柄
        /// </summary>
        public static IntPtr MainWindowHandle
        {
            // Holds the handle in memory only; unlike FocusWindowHand, any value, including zero,
            // is accepted.
            get { return mainWindowHandleValue; }
            set { mainWindowHandleValue = value; }
        }
        /// <summary>
        /// Nullable, so null is a state distinct from every color; kept in memory only and never
        /// persisted.
        /// </summary>
        public static Nullable<System.Drawing.Color> ColorMoney_OCR
        {
            get { return _ColorMoney_OCR; }
            set { _ColorMoney_OCR = value; }
        }
        /// <summary>
        /// 6号机
        /// </summary>
        public static bool IsTalletia6
        {
            get { return _IsChengyi6; }
            // Stores one looked-up string for true and another for false instead of 1 or 0, so the
            // saved value for this key is text.
            set
            {
                if (value != _IsChengyi6)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4518), value ? ConfigInfo.LookupString(990) : ConfigInfo.LookupString(1066));
                    _IsChengyi6 = value;
                }
            }
        }
        /// <summary>
        /// 不升级机器
        /// </summary>
        public static bool NeverUpdate
        {
            // A plain in-memory flag: no change check and no configuration write.
            get { return neverUpdateFlag; }
            set { neverUpdateFlag = value; }
        }
        /// <summary>
        /// 是否记录HTTP.POST的RAW原始状态
        /// </summary>
        public static bool LogHttpPostRaw
        {
            // Like NeverUpdate, it is held only in memory and is not written through ConfigInfo.
            get { return logHttpPostRawFlag; }
            set { logHttpPostRawFlag = value; }
        }
        /// <summary>
        /// 是否在付款界面收到USB扫描枪
        /// </summary>
        public static bool USBScanCodeAtPayment
        {
            get { return _USBScanCodeAtPayment; }
            set
            {
                if (value != _USBScanCodeAtPayment)
                {
                    // Uses the same two decoded strings as IsTalletia6 to save true and false.
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4600), value ? ConfigInfo.LookupString(990) : ConfigInfo.LookupString(1066));
                    _USBScanCodeAtPayment = value;
                }
            }
        }
        /// <summary>
        /// 个别机器不希望自动忽略付款码识别
        /// </summary>
        public static string IgnoreScanCodeRegex
        {
            get { return _IgnoreScanCodeRegex; }
            // Assigning null or an empty string counts as a change from a non-empty pattern and is
            // saved; the field is updated only in that branch.
            set
            {
                if (value != _IgnoreScanCodeRegex)
                {
                    ConfigInfo.SetSetUpIni(ConfigInfo.LookupString(4644), value);
                    _IgnoreScanCodeRegex = value;
                }
            }
        }
    }
}
