using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using M_Model;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// 已经登录
        /// </summary>
        static bool loggedIn = false;
        /// <summary>
        /// 已经登录
        /// </summary>
        public static bool IsLogin { get { return GlobalStatic.loggedIn; } set { GlobalStatic.loggedIn = value; } }

        /// <summary>
        /// 已经锁定,锁屏使用
        /// </summary>
        static bool locked = false;
        /// <summary>
        /// 已经锁定,锁屏使用
        /// </summary>
        public static bool IsLock { get { return GlobalStatic.locked; } set { GlobalStatic.locked = value; } }

        /// <summary>
        /// 首次登录
        /// </summary>
        static bool firstLogin = false;
        /// <summary>
        /// 首次登录
        /// </summary>
        public static bool IsFirstLogin { get { return GlobalStatic.firstLogin; } set { GlobalStatic.firstLogin = value; } }

        /// <summary>
        /// 已选择门店
        /// </summary>
        static bool storeSelected = false;
        /// <summary>
        /// 已选择门店
        /// </summary>
        public static bool IsSelectedStore { get { return GlobalStatic.storeSelected; } set { GlobalStatic.storeSelected = value; } }

        /// <summary>
        /// 忽略的版本号
        /// </summary>
        protected internal static string _IgnoreVersion;
        /// <summary>
        /// 忽略的版本号
        /// </summary>
        public static string IgnoreVersion
        {
            get { return GlobalStatic._IgnoreVersion; }
            // The value is written only when it changes. Null is saved as an empty string, while
            // the in-memory value stays null.
            set { if (GlobalStatic._IgnoreVersion != value) { GlobalStatic._IgnoreVersion = value; ConfigInfo.SetSetUpIni("IgnoreVersion", value ?? "");  } }
        }

        /// <summary>
        /// This is kept for the session only; unlike IgnoreVersion, it is never written to the
        /// stored configuration.
        /// </summary>
        static string versionUpdateInfo;
        public static string VersionUpdate
        {
            get { return GlobalStatic.versionUpdateInfo; }
            set { GlobalStatic.versionUpdateInfo = value; }
        }

        /// <summary>
        /// 应用程序的启动目录
        /// </summary>
        public static string AppStartPath { get { return (new FileInfo(GlobalStatic.appStartFilePath)).DirectoryName; } }
        /// <summary>
        /// AppStartPath takes the directory of this file, so AppStartFile must be set before
        /// AppStartPath is read.
        /// </summary>
        static string appStartFilePath;
        /// <summary>
        /// 应用程序的启动文件
        /// </summary>
        public static string AppStartFile { get { return GlobalStatic.appStartFilePath; } set { GlobalStatic.appStartFilePath = value; } }

        static string appDataPath;
        /// <summary>
        /// 应用程序数据目录
        /// </summary>
        public static string AppData { get { return GlobalStatic.appDataPath; } set { GlobalStatic.appDataPath = value; } }

        /// <summary>
        /// welbeno 程序文件数据目录
        /// </summary>
        public static string AppDataWelbeno
        {
            get
            {
                // Path.Combine rejects null, so this throws if AppData has not been set. Example:
                // AppData "C:\Data" gives "C:\Data\Welbeno".
                string _huluhomepath = Path.Combine(appDataPath, "Welbeno");

                // The folder is checked and created on every read, so callers can use the path
                // immediately. CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(_huluhomepath))
                {
                    Directory.CreateDirectory(_huluhomepath);
                }

                return _huluhomepath;
            } 
        }


        static string locationHookCache;
        /// <summary>
        /// Hook 组件路径
        /// </summary>
        public static string AppLocationhook
        {
            get
            {
                // The path is built once and cached. It is relative, so it resolves against the
                // process's current directory, not AppStartPath.
                if (string.IsNullOrEmpty(locationHookCache))
                {
                    locationHookCache = Path.Combine(@"Bin", @"WelbenoHook.dll");
                }

                return locationHookCache;             
            }
        }


        static string _commandString;
        /// <summary>
        /// This is session-only and never persisted.
        /// </summary>
        public static string CommandString { get { return GlobalStatic._commandString; } set { GlobalStatic._commandString = value; } }

        /// <summary>
        /// This is true only when the user is logged in and a store has been selected. If either
        /// flag is false, paying and showing stay off, including on the login screen.
        /// </summary>
        public static bool IsCanPayAndShow
        {
            get
            {
                //首先判断，登录成功
                if (IsLogin == false || IsSelectedStore == false)
                {
                    //登录界面也是不显示的
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 代理服务器端口
        /// </summary>
        public static int ProxyPort
        {
            get { return _ProxyPort; }
            // The value is written through only on change, so setting the same port again does not
            // touch the stored configuration.
            set { if (_ProxyPort != value) { _ProxyPort = value; ConfigInfo.SetSetUpIni("ProxyPort", value); } }
        }
        /// <summary>
        /// 代理服务器端口
        /// </summary>
        protected internal static int _ProxyPort;

        /// <summary>
        /// 代理服务器IP
        /// </summary>
        public static string ProxyIP
        {
            get { return _ProxyIP; }
            // Null is saved as an empty string; the field itself keeps null.
            set { if (_ProxyIP != value) { _ProxyIP = value; ConfigInfo.SetSetUpIni("ProxyIP", value ?? "");  } }
        }
        /// <summary>
        /// 代理服务器IP
        /// </summary>
        protected internal static string _ProxyIP;

        /// <summary>
        /// 登录方式
        /// </summary>
        public static int LoginType
        {
            get { return _LoginType; }
            // A LoginType of 1 also makes UserPwd persist the password, whatever IsRecordPWD says.
            set { if (_LoginType != value) { _LoginType = value; ConfigInfo.SetSetUpIni("LoginType", value); } ; }
        }
        /// <summary>
        /// 登录方式
        /// </summary>
        protected internal static int _LoginType;

        /// <summary>
        /// 登录账号
        /// </summary>
        public static string UserName
        {
            get { return _UserName; }
            // A different name also writes CurrentUser.EffectiveUser, so CurrentUser must be
            // assigned first. The value is saved under the key "LoginName", which InitalLogin reads.
            set { if (_UserName != value) { _UserName = value; CurrentUser.EffectiveUser = value; ConfigInfo.SetSetUpIni("LoginName", value); } }
        }
        /// <summary>
        /// 登录账号
        /// </summary>
        protected internal static string _UserName;

        /// <summary>
        /// 登录密码
        /// </summary>
        public static string UserPwd
        {
            get { return _UserPwd; }
            set
            {
                // The password is persisted only when "remember password" is on or LoginType is 1.
                // IsRecordPWD and LoginType must therefore be set before this setter for the
                // stored value to follow them.
                if (_IsRecordPWD == true || _LoginType == 1)
                {
                    // This compares against the old _UserPwd, so the field must be assigned only
                    // after this check.
                    if (_UserPwd != value) { ConfigInfo.SetSetUpIni("LoginPass", value); }
                }
                else if (!string.IsNullOrEmpty(ConfigInfo.GetSetUpIni("LoginPass")))
                {
                    // With remembering off, a stored password is blanked, and only when one
                    // exists, so repeated logins do not rewrite the setting.
                    ConfigInfo.SetSetUpIni("LoginPass", "");
                }
                // The in-memory password and CurrentUser.Password are updated on every assignment,
                // even an unchanged one. CurrentUser must already be assigned or this throws.
                _UserPwd = value;
                CurrentUser.Password = value;
            }
        }
        /// <summary>
        /// 登录密码
        /// </summary>
        protected internal static string _UserPwd;

        /// <summary>
        /// 用户登录信息
        /// </summary>
        public static string LoginInfo
        {
            get { return _LoginInfo; }
            set { if (_LoginInfo != value) { _LoginInfo = value; ConfigInfo.SetSetUpIni("LoginInfo", value); }; }
        }
        /// <summary>
        /// 用户登录信息
        /// </summary>
        protected internal static string _LoginInfo;

        /// <summary>
        /// 记录密码
        /// </summary>
        public static bool IsRecordPWD
        {
            get { return _IsRecordPWD; }
            // This is stored as "Y" or "N" rather than as a boolean; the flag setters below use
            // the same form.
            set { if (_IsRecordPWD != value) { _IsRecordPWD = value; ConfigInfo.SetSetUpIni("LoginPassRemember", (value == true ? "Y" : "N")); } }
        }
        /// <summary>
        /// 记录密码
        /// </summary>
        protected internal static bool _IsRecordPWD;

        /// <summary>
        /// 自动登录
        /// </summary>
        public static bool IsAutoLogin
        {
            get { return _IsAutoLogin; }
            set { if (_IsAutoLogin != value) { _IsAutoLogin = value; ConfigInfo.SetSetUpIni("IsAutoLogin", value == true ? "Y" : "N"); } }
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        protected internal static bool _IsAutoLogin;

        /// <summary>
        /// The store code and name are held in memory only; unlike the settings above, they are not
        /// saved when changed.
        /// </summary>
        static string shopNumberValue;
        /// <summary>
        /// 门店编码
        /// </summary>
        public static string ShopNumber { get { return GlobalStatic.shopNumberValue; } set { GlobalStatic.shopNumberValue = value; } }

        static string shopNameValue;
        /// <summary>
        /// 门店名称
        /// </summary>
        public static string ShopName { get { return GlobalStatic.shopNameValue; } set { GlobalStatic.shopNameValue = value; } }

        /// <summary>
        /// This starts out null. The UserName and UserPwd setters dereference it, so it has to be
        /// set before either is assigned.
        /// </summary>
        private static M_People currentUser;
        /// <summary>
        /// 当前用户
        /// </summary>
        public static M_Model.M_People CurrentUser { get { return GlobalStatic.currentUser; } set { GlobalStatic.currentUser = value; } }

        /// <summary>
        /// 扫码枪枪识别付款码后自动跳转到支付页面
        /// </summary>
        public static bool ScanCodeAutoMoneyPage
        {
            get { return _ScanCodeAutoMoneyPage; }
            // This is saved as "Y"/"N" and only when the value changes.
            set { if (_ScanCodeAutoMoneyPage != value) { _ScanCodeAutoMoneyPage = value; ConfigInfo.SetSetUpIni("ScanCodeAutoMoneyPage", (value == true ? "Y" : "N")); };}
        }
        protected internal static bool _ScanCodeAutoMoneyPage;

        /// <summary>
        /// 收款码页面扫码后自动收款
        /// </summary>
        public static bool ReceiveMoneyPageScanCodeAutoReceive
        {
            get { return _ReceiveMoneyPageScanCodeAutoReceive; }
            set { if (_ReceiveMoneyPageScanCodeAutoReceive != value) { _ReceiveMoneyPageScanCodeAutoReceive = value; ConfigInfo.SetSetUpIni("ReceiveMoneyPageScanCodeAutoReceive", (value == true ? "Y" : "N")); }; }
        }
        protected internal static bool _ReceiveMoneyPageScanCodeAutoReceive;

        /// <summary>
        /// USB扫码枪（华仪扫码枪）
        /// </summary>
        public static bool EnableUsbScanCode
        {
            get { return _EnableUsbScanCode; }
            set { if (value != _EnableUsbScanCode) { _EnableUsbScanCode = value; ConfigInfo.SetSetUpIni("EnableUsbScanCode", (value == true ? "Y" : "N")); }; }
        }
        protected internal static bool _EnableUsbScanCode;
        /// <summary>
        /// USB扫码枪扫码超时时间 毫秒
        /// </summary>
        public static int ScanCodeTimeOut
        {
            get 
            {
                // An unset or too small timeout (below 10 ms) is replaced with 50 ms in memory
                // only. The stored setting keeps its original value until the setter runs.
                // Example: a stored 0 reads back as 50.
                if (_ScanCodeTimeOut < 10)
                    _ScanCodeTimeOut = 50;
                return _ScanCodeTimeOut; 
            }
            // The value is stored exactly as given; a value below 10 still reads back as 50
            // through the getter.
            set { if (_ScanCodeTimeOut != value) { _ScanCodeTimeOut = value; ConfigInfo.SetSetUpIni("ScanCodeTimeOut", value); }; }
        }
        protected internal static int _ScanCodeTimeOut;

        /// <summary>
        /// 华仪扫码枪
        /// </summary>
        protected internal static bool _EnableInspireScanCode;

        /// <summary>
        /// 启用串口扫码 串口号
        /// </summary>
        protected internal static string _SerialPortScanCodeName;

        /// <summary>
        /// 启用串口扫码
        /// </summary>
        protected internal static bool _EnabelSerialPortScanCode;

        /// <summary>
        /// 扫码自动付款
        /// </summary>
        protected internal static bool _ScanCodeAutoPay;

        /// <summary>
        /// 快捷后面收款
        /// </summary>
        protected internal static M_HotKey _KeysReceiveMoeny;
        /// <summary>
        /// 订单详情
        /// </summary>
        protected internal static M_HotKey _KeysOrderDetail;
        /// <summary>
        /// 交接班
        /// </summary>
        protected internal static M_HotKey _KeyJiaojieban;
        /// <summary>
        /// 显示键盘
        /// </summary>
        protected internal static M_HotKey _KeyHideShowKeyBoard;
        /// <summary>
        /// 绑定串口
        /// </summary>
        protected internal static M_HotKey _KeyLockPort;
        /// <summary>
        /// 打开客户端所在目录
        /// </summary>
        protected internal static M_HotKey _KeyOpenTool;
        /// <summary>
        /// 发送数据
        /// </summary>
        protected internal static M_HotKey _KeyNumberOne;
        /// <summary>
        /// 打开图片，数字1/2切换
        /// </summary>
        protected internal static M_HotKey _KeyNumberTwo;
        /// <summary>
        /// 打开退款界面
        /// </summary>
        protected internal static M_HotKey _KeyReFundPage;
        /// <summary>
        /// 交易汇总
        /// </summary>
        protected internal static M_HotKey _KeySumPage;
        /// <summary>
        /// 关闭窗体
        /// </summary>
        protected internal static M_HotKey _KeyCloseForm;
        /// <summary>
        /// 收款
        /// </summary>
        protected internal static M_HotKey _KeyReceiveMoeny;
        /// <summary>
        /// 打开设置界面
        /// </summary>
        protected internal static M_HotKey _KeyOpenSet;
        /// <summary>
        /// 监控端口
        /// </summary>
        protected internal static M_HotKey _KeyDetailPort;

        /// <summary>
        /// 热键映射
        /// </summary>
        protected internal static List<M_HotKey_Map> _M_HotKey_Maps;


        /// <summary>
        /// 开机自动启动
        /// </summary>
        protected internal static bool _IsAutoRun;

        /// <summary>
        /// 程序防崩
        /// </summary>
        protected internal static bool _IsProtectProcess;

        /// <summary>
        /// 浮窗尺寸类型
        /// </summary>
        protected internal static int _IsXuanfuSizeType;

        /// <summary>
        /// 启动语音服务
        /// </summary>
        protected internal static bool _IsStartVoliceService;

        /// <summary>
        /// 使用的声音文件
        /// </summary>
        protected internal static int _SoundType;

        /// <summary>
        /// /声音速度
        /// </summary>
        protected internal static int _SoundSpeed;

        /// <summary>
        /// 支付宝声音编号
        /// </summary>
        protected internal static int _SoundAlipay;

        /// <summary>
        /// 微信声音编号
        /// </summary>
        protected internal static int _SoundWX;

        /// <summary>
        /// 云闪付声音编码
        /// </summary>
        protected internal static int _SoundYunShanFu;

        /// <summary>
        /// 收款成功后自动关闭浮窗
        /// </summary>
        protected internal static bool _ReceiveSuccessAutoClose;

        /// <summary>
        /// 收款成功后关闭窗体时间,秒
        /// </summary>
        protected internal static decimal _CloseFormAutoTime;

        /// <summary>
        /// 打印机类型
        /// </summary>
        protected internal static M_PrinterType _printerType;
        /// <summary>
        /// 添加第的端口号
        /// </summary>
        protected internal static string _LPTNumber;

        /// <summary>
        /// 打印机端口
        /// </summary>
        protected internal static int _PrinterPort;


        /// <summary>
        /// 打印机IP
        /// </summary>
        protected internal static string _PrinterIP;

        /// <summary>
        /// 是否开启支付成功自动打印
        /// </summary>
        protected internal static bool _PayPrintEnable;

        /// <summary>
        /// 自动打印张数
        /// </summary>
        protected internal static int _PayPrinterTime;

        /// <summary>
        /// 是否开启退款成功自动打印
        /// </summary>
        protected internal static bool _RefundPrinterEnable;

        /// <summary>
        /// 退款打印张数
        /// </summary>
        protected internal static int _RefundPrinterTime;

        protected internal static System.Text.Encoding _PrinterEncodeing;

        /// <summary>
        ///  是否打印水单
        /// </summary>
        protected internal static bool _IsPayWayBill;

        /// <summary>
        /// 金额读取方法
        /// </summary>
        protected internal static M_RecoginzeMoneyType _CurrentMoneyRec;
        /// <summary>
        /// 识别区域X
        /// </summary>
        protected internal static int _OCRX;
        /// <summary>
        /// 识别区域Y
        /// </summary>
        protected internal static int _OCRY;
        /// <summary>
        /// 识别区域宽度
        /// </summary>
        protected internal static int _OCRWidth;
        /// <summary>
        /// 识别区域高度
        /// </summary>
        protected internal static int _OCRHeight;
        /// <summary>
        /// OCR识别时间
        /// </summary>
        protected internal static int _OCRMillSecond;
        /// <summary>
        /// 识别串口读取超时
        /// </summary>
        protected internal static int _LedSerialPortTimeOut;
        /// <summary>
        /// 识别到的LED文字
        /// </summary>
        protected internal static string _LedSerialPortMoney;
        /// <summary>
        /// 识别监控串口
        /// </summary>
        protected internal static string _SerailMoitorSRegex;
        /// <summary>
        /// 窗体名
        /// </summary>
        protected internal static string _OCRWindowClassInfo;
        /// <summary>
        /// 控件最后点击位置（新的）
        /// </summary>
        protected internal static Point _FormControlPosionNew;
        /// <summary>
        /// 控件大小（新的）
        /// </summary>
        protected internal static Rectangle _FormControlRectangleNew;
        /// <summary>
        /// 控件头文本（新的）-暂时没发现用于识别
        /// </summary>
        protected internal static string _FormControlClassNameNew;
        /// <summary>
        /// 控件父窗台大小（新的）
        /// </summary>
        protected internal static Rectangle _FormControlPatrentRectangleNew;
        /// <summary>
        /// 控件父窗台头文本（新的）
        /// </summary>
        protected internal static string _FormControlParentClassNameNew;
        /// <summary>
        /// 控件父窗台文本（新的）
        /// </summary>
        protected internal static string _FormControlParentTextNew;
        /// <summary>
        /// 窗体头文本
        /// </summary>
        protected internal static string _FormclassName;
        /// <summary>
        /// 窗体位置
        /// </summary>
        protected internal static string _FormLoaction;
        /// <summary>
        /// 窗体文字
        /// </summary>
        protected internal static string _FormText;
        /// <summary>
        /// 窗体位置检查索引
        /// </summary>
        protected internal static string _FormCindex;
        protected internal static int _FormErrorRange;
        protected internal static int _FormErrorRangeVertical;
        protected internal static string _FormWindowDisplay;
        protected internal static int _FormTimeRead;
        /// <summary>
        /// 通用窗体清空数据
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTablesTongyong;
        /// <summary>
        /// 支付宝窗体清空
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTableZhifubao;
        /// <summary>
        /// 微信窗体清空
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTableWeChat;
        /// <summary>
        /// 云闪付窗体清空
        /// </summary>
        protected internal static List<M_ClearTable> _ClearTableYunshanfu;
        /// <summary>
        /// 虚拟的串口名称
        /// </summary>
        protected internal static string _VirtualPortNameIn;
        /// <summary>
        /// 虚拟串口的波特率
        /// </summary>
        protected internal static int _VirtualPortBaurateIn;
        /// <summary>
        /// 虚拟的串口名称
        /// </summary>
        protected internal static string _VirtualPortNameOut;
        /// <summary>
        /// 虚拟串口的波特率
        /// </summary>
        protected internal static int _VirtualPortBaurateOut;
        /// <summary>
        /// 是否显示下跌浮窗
        /// </summary>
        protected internal static bool _ReceiveMoenyVisable;
        /// <summary>
        /// 注册码
        /// </summary>
        protected internal static string _RegisterCode;
        /// <summary>
        /// 模拟付款键盘延时
        /// </summary>
        protected internal static int _Paid_sendkey_timeout;

        /// <summary>
        /// 农行付款码格式化
        /// </summary>
        public static string _formateTime;

        protected internal static string _KeyBoardScanJiaqiangRegex;
        /// <summary>
        /// 扫码枪前缀
        /// </summary>
        protected internal static M_KeyBoardType _KeyBoardType;

        static string refundTemplateText;

        static string paySuccessTemplateText;

        static string shiftTemplateText;

        static string sumStatisticsTemplateText;
        static M_TicketSet payTicketSetCache;

        static M_TicketSet refundMoneySetCache;
        static M_TicketSet ticketJiaojiebanCache;

        /// <summary>
        /// 服务器返回的就绪码前缀
        /// </summary>
        protected internal static string _CodeReturnRegex;

        /// <summary>
        /// 服务器全域名
        /// </summary>
        protected internal static string _URLHost;

 

        /// <summary>
        /// 后台最新软件
        /// </summary>
        protected internal static bool _IsUpdateNext;

 

        /// <summary>
        /// 支付抢占串口句柄
        /// </summary>
        private static IntPtr _hDllHwnd;
        private static int currentProcessId;

        /// <summary>
        /// 显示金额水晶LED命令
        /// </summary>
        protected internal static bool _LedReginizeMoneyCommand;
        /// <summary>
        /// 启用键盘调试
        /// </summary>
        protected internal static bool _KeyBoardDebug;

        /// <summary>
        /// 上次登录角色编号
        /// </summary>
        protected internal static string _LastLoginRoleID = "";
        /// <summary>
        /// 上次登录角色名称
        /// </summary>
        protected internal static string _LastLoginRoleName = "";
        /// <summary>
        /// 上次登录角色门店
        /// </summary>
        protected internal static string _LastLoginShopNo = "";
        /// <summary>
        /// 上次登录角色门店名称
        /// </summary>
        protected internal static string _LastLoginShopName = "";

        /// <summary>
        /// 转接打印
        /// </summary>
        protected internal static int _TransPrinterEnable;
        /// <summary>
        /// 转接打印IP(49109)或则串口号(55530)
        /// </summary>
        protected internal static String _TransPrinterIPOrCom;
        /// <summary>
        /// 端口号（49109）波特率8600（55530）
        /// </summary>
        protected internal static int _TransBaurateOrPort;


        protected internal static int _FormReginzeMoneyExt;

        /// <summary>
        /// 图像识别金额干扰设置
        /// </summary>
        protected internal static DisturbImage _ImageOCRDisturb;
        protected internal static bool _isPayEnable;
        private static bool payStateFlag;

        /// <summary>
        /// LED数据监控-金额文本颜色
        /// </summary>
        protected internal static Color? _ColorMoney_OCR;

        protected internal static bool _IsChengyi6;
        protected internal static bool _USBScanCodeAtPayment;
        protected internal static string _IgnoreScanCodeRegex;
        protected internal static bool _DelayedStartUP;

        protected internal static string _DelayedStartName;
        protected internal static int _DelayedStartTime;

        /// <summary>
        /// 窗体聚焦接管位置
        /// </summary>
        protected static Rectangle? _FocusPosition;
        /// <summary>
        /// 启用聚焦接管热键 enter
        /// </summary>
        protected internal static bool _EnableHookEnter;

        protected internal static string _FormclassName_Read;
        protected internal static string _FormLoaction_Read;
        protected internal static string _FormText_Read;
        protected internal static string _FormCindex_Read;
        protected internal static int _FormErrorRange_Read;
        protected internal static string _FormWindowDisplay_Read;

        /*是否保存识别失败图片*/
        protected internal static bool _IsSavePicture;

        protected internal static string _FocusSoftPath;
        protected internal static string _FocusWindowClassInfo;

        /// <summary>
        /// 开启无聚焦收款
        /// </summary>
        protected internal static bool _IsNoFocusMode;
        /// <summary>
        /// 聚焦自动关闭
        /// </summary>
        protected internal static bool _FocusPosionClose;
        /// <summary>
        /// 前台控制器自动更新
        /// </summary>
        protected internal static bool _LogUrlAddress;

        private static List<M_Goods> goodsList = new List<M_Goods>();
        /// <summary>
        /// 条码验证通过的缓存
        /// </summary>
        public static List<M_GoodManage> TmpGoodsList = new List<M_GoodManage>();
        /// <summary>
        /// 清空条码验证列表
        /// </summary>
        public const int clearTmpGoodsListTick = 10 * 60 * 1000;

        /// <summary>
        /// 打印机宽幅
        /// </summary>
        protected internal static int _PrinterWidth;

        /// <summary>
        /// This holds the time the type was initialized until something assigns it.
        /// </summary>
        public static DateTime LastUpdateTime = DateTime.Now;

        /// <summary>
        /// 启用手工输入支付码
        /// </summary>
        protected internal static bool _ManuallyEnterPayCode;

        /// <summary>
        /// 位置单文件监控位置
        /// </summary>
        protected internal static string _LocationPosFilePath;
        protected internal static bool _LocationDebug;
        protected internal static int _LocationLeft;
        protected internal static int _LocationTop;
        protected internal static int _LocationRight;
        protected internal static int _LocationBottom;
        protected internal static string _LocationType;

        protected internal static bool _LogMoneyWindowKeys;

        static string pendingTextValue;

        static int retryCount;

        internal static string lastImagePath;
        /// <summary>
        /// 是否处理数据，SaveCache文件夹下的
        /// </summary>
        protected internal static bool _isSaveJietu;
        /// <summary>
        /// The list is built from the hotkey fields on each read, so it holds the hotkeys that
        /// InitalParm loaded or a setter assigned last.
        /// </summary>
        public static List<M_HotKey> listPageHotKey { get { return new List<M_HotKey> { _KeyReceiveMoeny, _KeyOpenSet, _KeyLockPort, _KeyReFundPage, _KeySumPage, _KeyOpenTool, _KeyDetailPort }; } }
        /// <summary>
        /// As with listPageHotKey, the entries are the hotkey fields' values at the time of the read.
        /// </summary>
        public static List<M_HotKey> listHotKey { get { return new List<M_HotKey> { _KeysReceiveMoeny, _KeyNumberOne, _KeyNumberTwo, _KeysOrderDetail, _KeyJiaojieban, _KeyHideShowKeyBoard, _KeyCloseForm }; } }
        /// <summary>
        /// 当前激活键
        /// </summary>
        protected internal static string _catchKeys;

        static IntPtr mainWindowHandleValue;
        static bool neverUpdateFlag;
        static bool logHttpPostRawFlag;
        static string[] ignoreList;
        static string suspendProcessName;
        static bool showMoneyWindow;
        static string updateFile;
        static bool hideWelbenoWatingPngs;
        static int httpWebRequestTimeout;
        internal static bool flagFive;
        internal static bool flagSix;
    }
}
