/*
 * Holds process-wide settings for voice prompts, payment announcements, receipt printing, amount
 * recognition and a serial display as static properties that any caller reads and writes directly.
 * Each property wraps a static backing field with a leading underscore. Each setter compares the
 * incoming value with the stored one and, only when they differ, writes a line through
 * SystemLog.Instance.RunLog and then stores the value, so assigning the same value again leaves no
 * log line. Two setters differ: CloseFormAutoTime rewrites tiny or negative values before
 * comparing, and PrinterEncodeing stores every value whether or not it changed.
 */
using System.Text;
using M_Model;
using LogFileHelper;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// The voice type is a bare integer with no range check, so any int, negative ones
        /// included, is accepted and logged.
        /// </summary>
        public static int SoundType
        {
            get { return _SoundType; }
            set
            {
                // The inequality check keeps the log quiet when settings are reloaded with
                // unchanged values; the log call runs before the assignment, so it records the new
                // value while the field still holds the old one.
                if (_SoundType != value)
                {
                    
                    SystemLog.Instance.RunLog("声音类型改变: " + value);
                    _SoundType = value;
                }
            }
        }

        public static int SoundSpeed
        {
            get { return _SoundSpeed; }
            set
            {
                if (_SoundSpeed != value)
                {
                    
                    SystemLog.Instance.RunLog("播报速度改变: " + value);
                    _SoundSpeed = value;
                }
            }
        }

        /// <summary>
        /// This and the two per-channel announcement settings that follow use the same int pattern,
        /// with no range check.
        /// </summary>
        public static int SoundAlipay
        {
            get { return _SoundAlipay; }
            set
            {
                if (_SoundAlipay != value)
                {
                    
                    SystemLog.Instance.RunLog("支付宝: " + value);
                    _SoundAlipay = value;
                }
            }
        }

        public static int SoundWX
        {
            get { return _SoundWX; }
            set
            {
                if (_SoundWX != value)
                {
                    
                    SystemLog.Instance.RunLog("微信: " + value);
                    _SoundWX = value;
                }
            }
        }

        public static int SoundYunShanFu
        {
            get { return _SoundYunShanFu; }
            set
            {
                if (_SoundYunShanFu != value)
                {
                    SystemLog.Instance.RunLog("云闪付: " + value);
                    _SoundYunShanFu = value;
                }
            }
        }

        public static bool ReceiveSuccessAutoClose
        {
            get { return _ReceiveSuccessAutoClose; }
            set
            {
                if (_ReceiveSuccessAutoClose != value)
                {
                    // The boolean is logged as 开 when true and 关 when false, so the log shows the
                    // state reached rather than the raw value.
                    SystemLog.Instance.RunLog("收款成功自动关闭扫码页面改: " + (value ? "开" : "关"));
                    _ReceiveSuccessAutoClose = value;
                }
            }
        }

        public static decimal CloseFormAutoTime
        {
            get { return _CloseFormAutoTime; }
            set
            {
                // Any value at or below 0.001, zero and negatives included, becomes 1 before
                // comparing: setting 0 stores 1, and setting 0.0005 while the field already holds
                // 1 writes no log line. A value of 0.002 passes through unchanged.
                if (value <= 0.001m)
                {
                    value = 1;
                }
                // The comparison and the log both use the adjusted value, so the log shows what is
                // stored, not what the caller passed.
                if (_CloseFormAutoTime != value)
                {
                    SystemLog.Instance.RunLog("定时器自动关闭窗体时间改变:" + value.ToString());
                    _CloseFormAutoTime = value;
                }
            }
        }

        public static M_PrinterType PrinterType
        {
            get { return _printerType; }
            set
            {
                if (_printerType != value)
                {
                    // The enum is logged as its underlying integer, so reading the log needs the
                    // numbering of M_PrinterType.
                    SystemLog.Instance.RunLog("打印机类型改变:" + ((int)value).ToString());
                    _printerType = value;
                }
            }
        }

        public static string LPTNumber
        {
            get { return _LPTNumber; }
            set
            {
                // String inequality compares contents case-sensitively, so "LPT1" and "lpt1" count
                // as a change, and so do null and the empty string.
                if (_LPTNumber != value)
                {
                    SystemLog.Instance.RunLog("LPT号:" + value);
                    _LPTNumber = value;
                }
            }
        }
        public static int PrinterPort
        {
            get { return _PrinterPort; }
            set
            {
                if (_PrinterPort != value)
                {
                    // The log text has no separator between the label and the port number.
                    SystemLog.Instance.RunLog("COM口改变" + value.ToString());
                    _PrinterPort = value;
                }
            }
        }
        public static string PrinterIP
        {
            get { return _PrinterIP; }
            set
            {
                // Same string rule as LPTNumber: the address is stored as given, with no format
                // check.
                if (_PrinterIP != value)
                {
                    SystemLog.Instance.RunLog("IP改变:" + value);
                    _PrinterIP = value;
                }
            }
        }
        /// <summary>
        ///  自动打印
        /// </summary>
        public static bool PayPrintEnable
        {
            get { return _PayPrintEnable; }
            set
            {
                if (_PayPrintEnable != value)
                {
                    // Logged with the same on/off words as the other boolean settings.
                    SystemLog.Instance.RunLog("自动打印" + (value ? "开" : "关"));
                    _PayPrintEnable = value;
                }
            }
        }
        /// <summary>
        /// 打印延时
        /// </summary>
        public static int PayPrinterTime
        {
            get { return _PayPrinterTime; }
            set
            {
                if (_PayPrinterTime != value)
                {
                    // The log labels this delay in milliseconds; no lower or upper bound is
                    // applied, so zero or negative values are stored.
                    SystemLog.Instance.RunLog("打印延时毫秒" + (value).ToString());
                    _PayPrinterTime = value;
                }
            }
        }
        public static bool RefundPrinterEnable
        {
            get { return _RefundPrinterEnable; }
            set
            {
                if (_RefundPrinterEnable != value)
                {
                    SystemLog.Instance.RunLog("退款打印:" + (value ? "开" : "关"));
                    _RefundPrinterEnable = value;
                }
            }
        }

        public static int RefundPrinterTime
        {
            get { return _RefundPrinterTime; }
            set
            {
                if (_RefundPrinterTime != value)
                {
                    // Unlike PayPrinterTime, the log text for this delay gives no unit, and the
                    // value is likewise unbounded.
                    SystemLog.Instance.RunLog("退款打印延时改变:" + value);
                    _RefundPrinterTime = value;
                }
            }
        }
        public static Encoding PrinterEncodeing
        {
            get { return _PrinterEncodeing; }
            set
            {
                // Only the log call sits inside this check.
                if (_PrinterEncodeing != value)
                {
                    SystemLog.Instance.RunLog("打印编码改变:" + value.BodyName);
                }
                // The assignment is outside the if, so it runs on every set, unlike every other
                // property here; the field is replaced even when the check found no change.
                _PrinterEncodeing = value;
            }
        }

        public static bool IsPayWayBill
        {
            get { return _IsPayWayBill; }
            set
            {
                if (_IsPayWayBill != value)
                {
                    // The log label for this flag does not match the property name; the state is
                    // again written as the on/off word.
                    SystemLog.Instance.RunLog("点单超市:" + (value ? "开" : "关"));
                    _IsPayWayBill = value;
                }
            }
        }

        //识别银行类型
        public static M_RecoginzeMoneyType CurrentMoneyRec
        {
            get { return _CurrentMoneyRec; }
            set
            {
                if (_CurrentMoneyRec != value)
                {
                    // Logged as the underlying integer of M_RecoginzeMoneyType, like PrinterType.
                    SystemLog.Instance.RunLog("金额识别改变" + ((int)value).ToString());
                    _CurrentMoneyRec = value;
                }
            }
        }

        public static int OCRX
        {
            get { return _OCRX; }
            set
            {
                // OCRX, OCRY, OCRWidth and OCRHeight are four independent settings; changing them
                // all takes four separate assignments, each checked and logged on its own, and
                // nothing here ties them together or checks that width and height are positive.
                if (_OCRX != value)
                {
                    SystemLog.Instance.RunLog("OCRX改变" + value.ToString());
                    _OCRX = value;
                }
            }
        }

        public static int OCRY
        {
            get { return _OCRY; }
            set
            {
                if (_OCRY != value)
                {
                    SystemLog.Instance.RunLog("OCRY改变" + value.ToString());
                    _OCRY = value;
                }
            }
        }

        public static int OCRWidth
        {
            get { return _OCRWidth; }
            set
            {
                if (_OCRWidth != value)
                {
                    SystemLog.Instance.RunLog("ocr宽度改变" + value.ToString());
                    _OCRWidth = value;
                }
            }
        }

        public static int OCRHeight
        {
            get { return _OCRHeight; }
            set
            {
                if (_OCRHeight != value)
                {
                    SystemLog.Instance.RunLog("ocr高度改变" + value.ToString());
                    _OCRHeight = value;
                }
            }
        }

        public static int OCRMillSecond
        {
            get { return _OCRMillSecond; }
            set
            {
                // The log labels this as the recognition interval; there is no lower bound, so
                // zero is accepted.
                if (_OCRMillSecond != value)
                {
                    SystemLog.Instance.RunLog("ocr识别间隔改变" + value.ToString());
                    _OCRMillSecond = value;
                }
            }
        }

        public static int LedSerialPortTimeOut
        {
            get { return _LedSerialPortTimeOut; }
            set
            {
                // The log labels this as the serial screen timeout; the value is stored without
                // bounds.
                if (_LedSerialPortTimeOut != value)
                {
                    SystemLog.Instance.RunLog("串口屏超时关闭改变:" + value.ToString());
                    _LedSerialPortTimeOut = value;
                }
            }
        }

        public static string LedSerialPortMoney
        {
            get { return _LedSerialPortMoney; }
            set
            {
                // The amount format text for the serial screen is stored as given; nothing here
                // checks that it is a usable format string.
                if (_LedSerialPortMoney != value)
                {
                    SystemLog.Instance.RunLog("串口屏金额格式改变:" + value);
                    _LedSerialPortMoney = value;
                }
            }
        }

        public static string SerailMoitorSRegex
        {
            get { return _SerailMoitorSRegex; }
            set
            {
                // The pattern is kept as plain text and is neither compiled nor validated here, so
                // an invalid pattern is accepted and logged; the log labels it as the QR-code
                // pattern.
                if (_SerailMoitorSRegex != value)
                {
                    SystemLog.Instance.RunLog("二维码正则改变:" + value);
                    _SerailMoitorSRegex = value;
                }
            }
        }

    }

   
}
