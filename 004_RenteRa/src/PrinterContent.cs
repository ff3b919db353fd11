using CommonHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace RenteRa
{
    /// <summary>
    ///标签+[二维码]
    ///[一维码]+标签
    ///标签+[一维码]标签
    /// </summary>
    public class PrinterContent
    {
        /// <summary>
        /// Splits the content into leading text, an optional QR section, an optional barcode
        /// section and trailing text, and emits the bytes in that order.
        /// </summary>
        public static byte[] GetByte(string _content, Encoding _Encode)
        {
            // A section runs from its start marker to the last end marker ([/QRCODE], [/BARCODE]).
            // Only one QR section and one barcode section are produced.
            var _qrcode = _content.IndexOf("[QRCODE]");
            var _qrcodeend = _content.LastIndexOf("[/QRCODE]");
            var _barcode = _content.IndexOf("[BARCODE]");
            var _barcodeend = _content.LastIndexOf("[/BARCODE]");

            string _str1 = string.Empty;
            string _ginstr = string.Empty;
            string _gstr = string.Empty;
            string _gend = string.Empty;
            var gcontent = new List<byte>();

            // A marker counts wherever it is found, at the very start too.
            if (_qrcode >= 0)
            {//二维码
                _str1 = _content.Substring(0, _qrcode);
                // The offsets are the marker lengths: 8 and 9 for [QRCODE] and [/QRCODE], 9 and 10
                // for [BARCODE] and [/BARCODE]. Substring throws when an end marker is missing.
                _ginstr = _content.Substring(_qrcode + 8, _qrcodeend - _qrcode - 8);
                if (_barcode >= 0)
                {//一维码
                    // When both sections exist, the text that follows the QR section is taken only
                    // after the barcode.
                    _gstr = _content.Substring(_barcode + 9, _barcodeend - _barcode - 9);
                    _gend = _content.Substring(_barcodeend + 10);
                }
                else
                {
                    _gstr = null;
                    _gend = _content.Substring(_qrcodeend + 9);
                }
            }
            else
            {
                _ginstr = null;
                if (_barcode >= 0)
                {//一维码
                    _str1 = _content.Substring(0, _barcode);
                    _gstr = _content.Substring(_barcode + 9, _barcodeend - _barcode - 9);
                    _gend = _content.Substring(_barcodeend + 10);
                }
                else
                {
                    _str1 = _content;
                    _gend = null;
                    _gstr = null;
                }
            }

            if (string.IsNullOrWhiteSpace(_str1) == false)
            {
                // Regex.Unescape turns escapes such as \n into real characters. It throws on an
                // invalid escape, such as a backslash before a letter it does not recognize.
                gcontent.AddRange(_Encode.GetBytes(Regex.Unescape(_str1)));
            }

            if (string.IsNullOrWhiteSpace(_ginstr) == false)
            {
                gcontent.AddRange(BarCodes.GetQrCode(_ginstr, 25));
            }

            if (string.IsNullOrWhiteSpace(_gstr) == false)
            {
                gcontent.AddRange(BarCodes.GetBarCode(_gstr, 40, 10));
            }

            if (string.IsNullOrWhiteSpace(_gend) == false)
            {
                gcontent.AddRange(_Encode.GetBytes(Regex.Unescape(_gend)));
            }

            return gcontent.ToArray();
        }

        public static string GetTestPrinterContent
        {
            get
            {
                return @"[STARTLabel]gw_PreFilled#9.20,6.10,2.20,2.00,0,0,1,0,0,3,6.00,#标签+[二维码]
TEXT,1.10,0.30,24,64,0,2,100,0,0,FALSE,2,2,0,0,[WareName1]#长备份
CODE,1.10,0.80,23,60,N,0,0,0,5,#WARE_CD
[QRCODE]123[/QRCODE][TEXT,1.00,3.60,16,48,0,2,100,0,0,FALSE,2,2,0,0,#完整性校验
TEXT,4.20,4.20,16,48,0,2,100,0,0,FALSE,2,2,0,0,这个QQ2013啊啊啊.qqq]C:\Program Files\SmartWare PrinterText,1.80,3.90,16,48,0,(32131,31221,31232,12303),(,1,2,100,0,0,FALSE,2,2,0,0,3]
TEXT,1.00,4.50,16,48,0,2,100,0,0,FALSE,2,2,0,0,#首合格套数
TEXT,1.10,4.80,16,48,0,(32131,31221,31232,12303),1,10,0,0,,0,#F_PAL_Yield
TEXT,3.30,4.50,16,48,0,2,100,0,0,FALSE,2,2,0,0,#序列号
TEXT,3.30,4.80,16,48,0,(32131,31221,31232,12303),1,10,0,0,,0,#DISTRIBUTE_NO
[UNREGISTERED_BARCODE][BARCODE]iiiiiiiiiiiiiiiiiiiiiiXYZ123456789[/BARCODE][TEXT,3.50,5.30,10,40,0,0,0,0,0,FALSE,0,0,0,0,#条码2][/UNREGISTERED_BARCODE][ENDPage]";
            }
        }

    }
}
