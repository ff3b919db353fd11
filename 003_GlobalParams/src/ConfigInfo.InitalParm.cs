/*
 * Loads the application's settings at startup into GlobalStatic fields. InitalParm first moves the
 * settings file and its backup into the GetAppData folder. It copies them from the start-up
 * folder, then from GlobalStatic.AppData, each only while the target is still missing, and points
 * iniFilePath and backupFilePath at the GetAppData copies. It then reads each key through
 * GetSetUpIni or GetSetUpIni2 and converts it with ToBoolValue, ToIntGlobal, GetPoint and similar
 * helpers into a GlobalStatic field. Many blank or absent keys are written back with a default
 * through SetSetUpIni, so the file fills in as the program runs.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using M_Model;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// Runs as one pass: file migration first, then every setting in a fixed sequence, with no
        /// early return. Only the two migration blocks and the printer-encoding block catch
        /// exceptions. If any other helper throws, the method stops there and every GlobalStatic
        /// field after that point keeps its previous value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitalParm()
        {
            // Both fields first point at the start-up folder. Here they serve as copy sources, and
            // further down they are replaced by the GetAppData paths.
            iniFilePath = CombinePath(GlobalStatic.AppStartPath, LookupString(876));
            backupFilePath = CombinePath(GlobalStatic.AppStartPath, LookupString(900));
            // A second pair of sources under GlobalStatic.AppData uses the same two file-name
            // keys: 876 for iniFilePath's file and 900 for the backup.
            string legacyIniPath = CombinePath(GlobalStatic.AppData, LookupString(876));
            string legacyBackupPath = CombinePath(GlobalStatic.AppData, LookupString(900));
            // The copy targets are the same two file names under GetAppData(). They become the
            // working paths once migration is done.
            string appDataIniPath = CombinePath(GetAppData(), LookupString(876));
            string appDataBackupPath = CombinePath(GetAppData(), LookupString(900));

            // The start-up-folder copies run first. Each copy happens only while its target is
            // missing, so a start-up-folder file wins over a GlobalStatic.AppData file when both
            // exist. An existing target is not replaced by either block.
            try
            {
                if (FileExists(iniFilePath) && !FileExists(appDataIniPath))
                {
                    // The overwrite flag is true, but the existence check above already limits the
                    // copy to a missing target.
                    CopyFile(iniFilePath, appDataIniPath, true);
                }
                if (FileExists(backupFilePath) && !FileExists(appDataBackupPath))
                {
                    CopyFile(backupFilePath, appDataBackupPath, true);
                }
            }
            catch
            {
            }

            // A failed copy above is swallowed, so an unreadable or locked source does not stop
            // start-up. This block then tries the GlobalStatic.AppData source for whichever target
            // is still missing.
            try
            {
                if (FileExists(legacyIniPath) && !FileExists(appDataIniPath))
                {
                    CopyFile(legacyIniPath, appDataIniPath, true);
                }
                // The backup is checked on its own, so the settings file and its backup can come
                // from different source folders.
                if (FileExists(legacyBackupPath) && !FileExists(appDataBackupPath))
                {
                    CopyFile(legacyBackupPath, appDataBackupPath, true);
                }
            }
            catch
            {
            }

            // From here on the GetAppData copies are the working files. The start-up and
            // GlobalStatic.AppData files are not deleted or changed.
            iniFilePath = appDataIniPath;
            backupFilePath = appDataBackupPath;
            // First login is decided after both migration blocks. It is true only when no settings
            // file existed in, or could be copied into, the GetAppData folder.
            GlobalStatic.IsFirstLogin = !FileExists(iniFilePath);

            #region 基础配置参数

            // The stored point is passed through GetScreenPoint. If the result differs in either
            // coordinate, the result is both written back to the file and used in memory. For
            // example, if GetScreenPoint returned 1800,300 for a stored 5000,300, the key is
            // rewritten as 1800, the LookupString(82) separator, then 300. The next start then
            // reads the corrected text directly.
            _moneyReceivePoint = GetPoint(GetSetUpIni(LookupString(88)));
            Point screenFormPoint = GetScreenPoint(_moneyReceivePoint);
            if (screenFormPoint.X != _moneyReceivePoint.X || screenFormPoint.Y != _moneyReceivePoint.Y)
            {
                SetSetUpIni(LookupString(88), ConcatThree(screenFormPoint.X, LookupString(82), screenFormPoint.Y));
                _moneyReceivePoint = screenFormPoint;
            }

            // The second stored point gets the same correction and write-back, using the same
            // separator.
            originPoint = GetPoint(GetSetUpIni(LookupString(58)));
            Point screenOriginPoint = GetScreenPoint(originPoint);
            if (screenOriginPoint.X != originPoint.X || screenOriginPoint.Y != originPoint.Y)
            {
                SetSetUpIni(LookupString(58), ConcatThree(screenOriginPoint.X, LookupString(82), screenOriginPoint.Y));
                originPoint = screenOriginPoint;
            }

            GlobalStatic._ProxyIP = GetSetUpIni(LookupString(924));
            // The second argument of ToIntGlobal is the value used when the text gives no number;
            // here it is 9600.
            GlobalStatic._ProxyPort = Exetension.ToIntGlobal(GetSetUpIni(LookupString(942)), 9600);
            // Every boolean in this method is read by ToBoolValue against the same
            // LookupString(990) text. The one exception is the update key further down, which
            // compares against LookupString(1066).
            GlobalStatic._IsAutoLogin = ToBoolValue(GetSetUpIni(LookupString(964)), LookupString(990));
            GlobalStatic._IsRecordPWD = ToBoolValue(GetSetUpIni(LookupString(996)), LookupString(990));
            GlobalStatic._LoginInfo = NormalizeText(GetSetUpIni(LookupString(1022)));

            // For a blank login type, the LookupString(1066) text goes both to the file and into
            // the local value. The parse below therefore sees the same text that now sits in the
            // file.
            string loginType = GetSetUpIni(LookupString(1044));
            if (IsNullOrWhiteSpace(loginType))
            {
                loginType = LookupString(1066);
                SetSetUpIni(LookupString(1044), loginType);
            }
            GlobalStatic._LoginType = Exetension.ToIntGlobal(loginType, 0);

            string scanCodeAutoMoneyPage = GetSetUpIni(LookupString(1072));
            // An absent or blank key counts as on; only stored text that ToBoolValue rejects turns
            // it off. Unlike the keys that get a default further down, nothing is written back
            // here.
            GlobalStatic._ScanCodeAutoMoneyPage = IsNullOrWhiteSpace(scanCodeAutoMoneyPage) || ToBoolValue(scanCodeAutoMoneyPage, LookupString(990));

            string enableUsbScanCode = GetSetUpIni(LookupString(1118));
            // Same on-when-blank rule as the previous key, again without writing the key.
            GlobalStatic._EnableUsbScanCode = IsNullOrWhiteSpace(enableUsbScanCode) || ToBoolValue(enableUsbScanCode, LookupString(990));

            string receiveMoneyPageScanCodeAutoReceive = GetSetUpIni(LookupString(1156));
            // There is no on-when-blank rule here: a blank key goes straight to ToBoolValue.
            GlobalStatic._ReceiveMoneyPageScanCodeAutoReceive = ToBoolValue(receiveMoneyPageScanCodeAutoReceive, LookupString(990));

            string scanCodeTimeOut = GetSetUpIni(LookupString(1230));
            // When the key is blank, the file gets the number 50 but the local string stays blank.
            // This run therefore takes its value from the 50 passed to ToIntGlobal. Both numbers
            // must be changed together to keep the file and memory aligned.
            if (IsNullOrWhiteSpace(scanCodeTimeOut))
            {
                SetSetUpIni(LookupString(1230), 50);
            }
            GlobalStatic._ScanCodeTimeOut = Exetension.ToIntGlobal(scanCodeTimeOut, 50);

            string keyBoardDebug = GetSetUpIni(LookupString(1264));
            if (IsNullOrWhiteSpace(keyBoardDebug))
            {
                keyBoardDebug = LookupString(1066);
                SetSetUpIni(LookupString(1264), keyBoardDebug);
            }
            GlobalStatic._KeyBoardDebug = ToBoolValue(keyBoardDebug, LookupString(990));

            string payEnable = GetSetUpIni(LookupString(1294));
            if (IsNullOrWhiteSpace(payEnable))
            {
                payEnable = LookupString(990);
                SetSetUpIni(LookupString(1294), payEnable);
            }
            GlobalStatic._isPayEnable = ToBoolValue(payEnable, LookupString(990));

            GlobalStatic._EnableInspireScanCode = ToBoolValue(GetSetUpIni(LookupString(1320)), LookupString(990));
            GlobalStatic._EnabelSerialPortScanCode = ToBoolValue(GetSetUpIni(LookupString(1366)), LookupString(990));
            GlobalStatic._SerialPortScanCodeName = GetSetUpIni(LookupString(1418));
            GlobalStatic._ScanCodeAutoPay = ToBoolValue(GetSetUpIni(LookupString(1466)), LookupString(990));

            // Each hot key is read by ReadHotKey under its own key name. _KeysReceiveMoeny and
            // _KeyReceiveMoeny are separate fields filled from different keys, 1500 and 1802.
            GlobalStatic._KeysReceiveMoeny = ReadHotKey(LookupString(1500));
            GlobalStatic._KeysOrderDetail = ReadHotKey(LookupString(1536));
            GlobalStatic._KeyHideShowKeyBoard = ReadHotKey(LookupString(1570));
            GlobalStatic._KeyLockPort = ReadHotKey(LookupString(1612));
            GlobalStatic._KeyOpenTool = ReadHotKey(LookupString(1638));
            GlobalStatic._KeyNumberOne = ReadHotKey(LookupString(1664));
            GlobalStatic._KeyNumberTwo = ReadHotKey(LookupString(1692));
            GlobalStatic._KeyReFundPage = ReadHotKey(LookupString(1720));
            GlobalStatic._KeySumPage = ReadHotKey(LookupString(1750));
            GlobalStatic._KeyCloseForm = ReadHotKey(LookupString(1774));
            GlobalStatic._KeyReceiveMoeny = ReadHotKey(LookupString(1802));
            GlobalStatic._KeyOpenSet = ReadHotKey(LookupString(1836));
            GlobalStatic._KeyDetailPort = ReadHotKey(LookupString(1860));
            GlobalStatic._KeyJiaojieban = ReadHotKey(LookupString(1890));

            // The map is built by GetM_HotKey_Maps only after all the single hot-key fields above
            // have been assigned.
            GlobalStatic._M_HotKey_Maps = GetM_HotKey_Maps();
            GlobalStatic._IsAutoRun = ToBoolValue(GetSetUpIni(LookupString(1920)), LookupString(990));

            string protectProcess = GetSetUpIni(LookupString(1942));
            // A blank key stores the number 1 in the file. The local text is set to
            // LookupString(990), the same text ToBoolValue compares against below.
            if (IsNullOrWhiteSpace(protectProcess))
            {
                protectProcess = LookupString(990);
                SetSetUpIni(LookupString(1942), 1);
            }
            GlobalStatic._IsProtectProcess = ToBoolValue(protectProcess, LookupString(990));

            // Falls back to 2 when the text gives no number; no range check follows.
            GlobalStatic._IsXuanfuSizeType = Exetension.ToIntGlobal(GetSetUpIni(LookupString(1978)), 2);

            string startVoliceService = GetSetUpIni(LookupString(2014));
            // On when blank. Otherwise the stored text goes through NormalizeText before
            // ToBoolValue, which the plain reads above do not do.
            GlobalStatic._IsStartVoliceService = IsNullOrWhiteSpace(startVoliceService) || ToBoolValue(NormalizeText(startVoliceService), LookupString(990));

            string soundType = GetSetUpIni(LookupString(2058));
            if (IsNullOrWhiteSpace(soundType))
            {
                soundType = LookupString(1066);
                SetSetUpIni(LookupString(2058), soundType);
            }
            GlobalStatic._SoundType = Exetension.ToIntGlobal(soundType, 0);

            // Blank speed is filled with LookupString(1066) in both the file and the local text
            // before parsing with fallback 0.
            string soundSpeed = GetSetUpIni(LookupString(2080));
            if (IsNullOrWhiteSpace(soundSpeed))
            {
                soundSpeed = LookupString(1066);
                SetSetUpIni(LookupString(2080), soundSpeed);
            }
            GlobalStatic._SoundSpeed = Exetension.ToIntGlobal(soundSpeed, 0);
            // The parsed speed is clamped to the range -4 to 4, so a stored 9 runs as 4 and a
            // stored -6 runs as -4. The file keeps the stored number.
            if (GlobalStatic._SoundSpeed < -4)
                GlobalStatic._SoundSpeed = -4;
            if (GlobalStatic._SoundSpeed > 4)
                GlobalStatic._SoundSpeed = 4;

            // The three per-channel sound keys share one pattern. A blank key becomes
            // LookupString(990) in the file and the local text, then ToIntGlobal parses it with
            // fallback 1.
            string soundAlipay = GetSetUpIni(LookupString(2104));
            if (IsNullOrWhiteSpace(soundAlipay))
            {
                soundAlipay = LookupString(990);
                SetSetUpIni(LookupString(2104), soundAlipay);
            }
            GlobalStatic._SoundAlipay = Exetension.ToIntGlobal(soundAlipay, 1);

            string soundWX = GetSetUpIni(LookupString(2130));
            if (IsNullOrWhiteSpace(soundWX))
            {
                soundWX = LookupString(990);
                SetSetUpIni(LookupString(2130), soundWX);
            }
            GlobalStatic._SoundWX = Exetension.ToIntGlobal(soundWX, 1);

            string soundYunShanFu = GetSetUpIni(LookupString(2148));
            if (IsNullOrWhiteSpace(soundYunShanFu))
            {
                soundYunShanFu = LookupString(990);
                SetSetUpIni(LookupString(2148), soundYunShanFu);
            }
            GlobalStatic._SoundYunShanFu = Exetension.ToIntGlobal(soundYunShanFu, 1);

            string receiveSuccessAutoClose = GetSetUpIni(LookupString(2180));
            // On when blank, with NormalizeText applied first, like the voice-service key.
            GlobalStatic._ReceiveSuccessAutoClose = IsNullOrWhiteSpace(receiveSuccessAutoClose) || ToBoolValue(NormalizeText(receiveSuccessAutoClose), LookupString(990));

            // Parsed as a decimal with 1m as the fallback.
            GlobalStatic._CloseFormAutoTime = Exetension.ObjectToDecimal(GetSetUpIni(LookupString(2230)), 1m);
            // ObjectToInt's result is cast straight to M_PrinterType. A C# enum cast accepts any
            // int, so a number that matches no member is kept as is.
            GlobalStatic._printerType = (M_PrinterType)ObjectToInt(GetSetUpIni(LookupString(2268)));
            GlobalStatic._LPTNumber = GetSetUpIni(LookupString(2294));
            GlobalStatic._PrinterPort = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2316)), 0);
            GlobalStatic._PrinterIP = GetSetUpIni(LookupString(2342));
            GlobalStatic._PayPrintEnable = ToBoolValue(GetSetUpIni(LookupString(2364)), LookupString(990));
            GlobalStatic._PayPrinterTime = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2396)), 1);
            GlobalStatic._RefundPrinterEnable = ToBoolValue(GetSetUpIni(LookupString(2428)), LookupString(990));
            GlobalStatic._RefundPrinterTime = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2470)), 1);

            // A blank key writes the number 0 to the file while the local text becomes
            // LookupString(1066). The cast to M_RecoginzeMoneyType then uses whatever ObjectToInt
            // returns for that text, with no range check.
            string currentMoneyRec = GetSetUpIni(LookupString(2508));
            if (IsNullOrWhiteSpace(currentMoneyRec))
            {
                SetSetUpIni(LookupString(2508), 0);
                currentMoneyRec = LookupString(1066);
            }
            GlobalStatic._CurrentMoneyRec = (M_RecoginzeMoneyType)ObjectToInt(currentMoneyRec);

            // The four capture-area values each fall back to 0 independently, so one bad entry
            // does not affect the others.
            GlobalStatic._OCRX = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2542)), 0);
            GlobalStatic._OCRY = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2554)), 0);
            GlobalStatic._OCRWidth = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2566)), 0);
            GlobalStatic._OCRHeight = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2586)), 0);

            string ocrMillSecond = GetSetUpIni(LookupString(2608));
            // Same pattern as the scan timeout: the file gets 1000, the local string stays blank,
            // and the 1000 fallback supplies this run's value.
            if (IsNullOrWhiteSpace(ocrMillSecond))
            {
                SetSetUpIni(LookupString(2608), 1000);
            }
            GlobalStatic._OCRMillSecond = Exetension.ToIntGlobal(ocrMillSecond, 1000);

            GlobalStatic._OCRWindowClassInfo = GetSetUpIni(LookupString(2638));
            GlobalStatic._FormclassName = GetSetUpIni(LookupString(2678));
            GlobalStatic._FormLoaction = GetSetUpIni(LookupString(2708));
            GlobalStatic._FormText = GetSetUpIni(LookupString(2736));
            GlobalStatic._FormCindex = GetSetUpIni(LookupString(2756));

            string formErrorRange = GetSetUpIni(LookupString(2780));
            // For a blank key the file gets the number 20, and the local text takes
            // LookupString(2812). If that text does not parse, the 20 fallback still applies.
            if (IsNullOrWhiteSpace(formErrorRange))
            {
                SetSetUpIni(LookupString(2780), 20);
                formErrorRange = LookupString(2812);
            }
            GlobalStatic._FormErrorRange = Exetension.ToIntGlobal(formErrorRange, 20);

            string formErrorRangeVertical = GetSetUpIni(LookupString(2820));
            // The vertical range follows the horizontal one exactly, with the same 20 and the same
            // LookupString(2812) text.
            if (IsNullOrWhiteSpace(formErrorRangeVertical))
            {
                SetSetUpIni(LookupString(2820), 20);
                formErrorRangeVertical = LookupString(2812);
            }
            GlobalStatic._FormErrorRangeVertical = Exetension.ToIntGlobal(formErrorRangeVertical, 20);

            GlobalStatic._FormWindowDisplay = GetSetUpIni(LookupString(2868));
            GlobalStatic._FormTimeRead = Exetension.ToIntGlobal(GetSetUpIni(LookupString(2906)), 100);

            string formReginzeMoneyExt = GetSetUpIni(LookupString(2934));
            // The file gets 1 and the local string stays blank, so the fallback 1 is what this run
            // uses.
            if (IsNullOrWhiteSpace(formReginzeMoneyExt))
            {
                SetSetUpIni(LookupString(2934), 1);
            }
            GlobalStatic._FormReginzeMoneyExt = Exetension.ToIntGlobal(formReginzeMoneyExt, 1);

            GlobalStatic._VirtualPortNameIn = GetSetUpIni(LookupString(2976));
            string virtualPortBaurateIn = GetSetUpIni(LookupString(3014));
            // Both baud rates share this shape: 9600 is written for a blank key, and 9600 is the
            // parse fallback.
            if (IsNullOrWhiteSpace(virtualPortBaurateIn))
            {
                SetSetUpIni(LookupString(3014), 9600);
            }
            GlobalStatic._VirtualPortBaurateIn = Exetension.ToIntGlobal(virtualPortBaurateIn, 9600);

            GlobalStatic._VirtualPortNameOut = GetSetUpIni(LookupString(3058));
            string virtualPortBaurateOut = GetSetUpIni(LookupString(3098));
            if (IsNullOrWhiteSpace(virtualPortBaurateOut))
            {
                SetSetUpIni(LookupString(3098), 9600);
            }
            GlobalStatic._VirtualPortBaurateOut = Exetension.ToIntGlobal(virtualPortBaurateOut, 9600);

            GlobalStatic._LedSerialPortMoney = GetSetUpIni(LookupString(3144));

            string serailMoitorSRegex = GetSetUpIni(LookupString(3184));
            // The default here is whatever regex GlobalStatic already holds. That value is written
            // to the file and assigned back, while a stored regex replaces it.
            if (IsNullOrWhiteSpace(serailMoitorSRegex))
            {
                serailMoitorSRegex = GlobalStatic._SerailMoitorSRegex;
                SetSetUpIni(LookupString(3184), serailMoitorSRegex);
            }
            GlobalStatic._SerailMoitorSRegex = serailMoitorSRegex;

            string ledSerialPortTimeOut = GetSetUpIni(LookupString(3224));
            // For a blank key, ConcatObject turns the current in-memory timeout into text for the
            // local value, and SetSetUpIni receives the number itself. The text is then parsed
            // back with fallback 20.
            if (IsNullOrWhiteSpace(ledSerialPortTimeOut))
            {
                ledSerialPortTimeOut = ConcatObject(GlobalStatic._LedSerialPortTimeOut);
                SetSetUpIni(LookupString(3224), GlobalStatic._LedSerialPortTimeOut);
            }
            GlobalStatic._LedSerialPortTimeOut = Exetension.ToIntGlobal(ledSerialPortTimeOut, 20);

            string ledReginizeMoneyCommand = GetSetUpIni(LookupString(3268));
            // A present value is parsed by ToBoolValue. A blank key gets LookupString(1066) in the
            // file, and the flag is set to false directly rather than through ToBoolValue.
            if (!IsNullOrWhiteSpace(ledReginizeMoneyCommand))
            {
                GlobalStatic._LedReginizeMoneyCommand = ToBoolValue(ledReginizeMoneyCommand, LookupString(990));
            }
            else
            {
                SetSetUpIni(LookupString(3268), LookupString(1066));
                GlobalStatic._LedReginizeMoneyCommand = false;
            }

            GlobalStatic._IsPayWayBill = ToBoolValue(GetSetUpIni(LookupString(3318)), LookupString(990));

            // There are four clear-table settings, one per key, each built by GetClearTable from
            // its key name.
            GlobalStatic._ClearTablesTongyong = GetClearTable(LookupString(3346));
            GlobalStatic._ClearTableYunshanfu = GetClearTable(LookupString(3386));
            GlobalStatic._ClearTableWeChat = GetClearTable(LookupString(3428));
            GlobalStatic._ClearTableZhifubao = GetClearTable(LookupString(3464));

            GlobalStatic._ReceiveMoenyVisable = ToBoolValue(GetSetUpIni(LookupString(3504)), LookupString(990));
            GlobalStatic._RegisterCode = GetSetUpIni(LookupString(3546));
            GlobalStatic._Paid_sendkey_timeout = Exetension.ToIntGlobal(GetSetUpIni(LookupString(3574)), 100);
            GlobalStatic._KeyBoardScanJiaqiangRegex = GetSetUpIni(LookupString(3618));
            // The int is cast to M_KeyBoardType with fallback 1 and, as with the other enum casts,
            // is not range-checked.
            GlobalStatic._KeyBoardType = (M_KeyBoardType)Exetension.ToIntGlobal(GetSetUpIni(LookupString(3672)), 1);

            // GetSetUpIni2 returns null only for an absent key. An empty value is left alone. Either
            // way the in-memory ignore-version is reset to empty on every start.
            string ignoreVersion = GetSetUpIni2(LookupString(3700));
            if (ignoreVersion == null)
            {
                SetSetUpIni(LookupString(3700), "");
            }
            GlobalStatic._IgnoreVersion = "";

            // The control rectangles and point are parsed from text by GetRectangle and GetPoint.
            // Unlike the two points at the top, this point is not passed through GetScreenPoint.
            GlobalStatic._FormControlRectangleNew = GetRectangle(GetSetUpIni(LookupString(3730)));
            GlobalStatic._FormControlClassNameNew = GetSetUpIni(LookupString(3780));
            GlobalStatic._FormControlPatrentRectangleNew = GetRectangle(GetSetUpIni(LookupString(3830)));
            GlobalStatic._FormControlParentClassNameNew = GetSetUpIni(LookupString(3894));
            GlobalStatic._FormControlParentTextNew = GetSetUpIni(LookupString(3956));
            GlobalStatic._FormControlPosionNew = GetPoint(GetSetUpIni(LookupString(4008)));

            // The default encoding is assigned before the try. If reading or resolving the stored
            // name throws, the default stays in effect and start-up continues.
            GlobalStatic._PrinterEncodeing = ResolveEncoding(LookupString(4052));
            try
            {
                string printerEncodeing = GetSetUpIni(LookupString(4070));
                // For a blank key the default encoding name is written, and the default already
                // assigned above is kept.
                if (IsNullOrWhiteSpace(printerEncodeing))
                {
                    SetSetUpIni(LookupString(4070), LookupString(4052));
                }
                else
                {
                    Encoding encoding = ResolveEncoding(printerEncodeing);
                    GlobalStatic._PrinterEncodeing = encoding;
                }
            }
            catch
            {
            }

            // This runs the other way from most keys: a stored regex replaces the in-memory one. A
            // blank key is filled from the value GlobalStatic already holds.
            string codeReturnRegex = GetSetUpIni(LookupString(4106));
            if (!IsNullOrWhiteSpace(codeReturnRegex))
            {
                GlobalStatic._CodeReturnRegex = codeReturnRegex;
            }
            else
            {
                SetSetUpIni(LookupString(4106), GlobalStatic._CodeReturnRegex);
            }

            string urlHost = GetSetUpIni(LookupString(4140));
            // The host follows the same rule as the regex above, so the in-memory default only
            // changes when the file holds text.
            if (IsNullOrWhiteSpace(urlHost))
            {
                SetSetUpIni(LookupString(4140), GlobalStatic._URLHost);
            }
            else
            {
                GlobalStatic._URLHost = urlHost;
            }

            string updateNext = GetSetUpIni(LookupString(4158));
            // The flag is true when the key is blank, or when ToBoolValue against
            // LookupString(1066) returns false. This is the only read in the method whose result
            // is inverted.
            GlobalStatic._IsUpdateNext = IsNullOrWhiteSpace(updateNext) || !ToBoolValue(updateNext, LookupString(1066));

            GlobalStatic._LastLoginRoleName = GetSetUpIni(LookupString(4186));
            GlobalStatic._LastLoginRoleID = GetSetUpIni(LookupString(4224));
            GlobalStatic._LastLoginShopNo = GetSetUpIni(LookupString(4258));
            GlobalStatic._LastLoginShopName = GetSetUpIni(LookupString(4292));
            // The enable value falls back to 0 and the port or baud value to 9600.
            GlobalStatic._TransPrinterEnable = Exetension.ToIntGlobal(GetSetUpIni(LookupString(4330)), 0);
            GlobalStatic._TransPrinterIPOrCom = GetSetUpIni(LookupString(4370));
            GlobalStatic._TransBaurateOrPort = Exetension.ToIntGlobal(GetSetUpIni(LookupString(4412)), 9600);

            string imageOCRDisturb = GetSetUpIni(LookupString(4452));
            // For a blank key the file gets the text of a default DisturbImage. The local string
            // stays blank, and that blank string is what GetDisturbImage parses this run.
            if (IsNullOrWhiteSpace(imageOCRDisturb))
            {
                SetSetUpIni(LookupString(4452), default(DisturbImage).ToString());
            }
            GlobalStatic._ImageOCRDisturb = GetDisturbImage(imageOCRDisturb);

            // GetSetUpIni2 tells an absent key (null) apart from a present empty one. An absent
            // key gets an empty value written, but ToColor still receives null on that run; later
            // runs pass the empty string.
            string colorMoneyOCR = GetSetUpIni2(LookupString(4486));
            if (colorMoneyOCR == null)
            {
                SetSetUpIni(LookupString(4486), "");
            }
            GlobalStatic._ColorMoney_OCR = Exetension.ToColor(colorMoneyOCR);

            // A blank key becomes LookupString(990) in both the file and the local text before
            // parsing.
            string chengyi6 = GetSetUpIni(LookupString(4518));
            if (IsNullOrWhiteSpace(chengyi6))
            {
                chengyi6 = LookupString(990);
                SetSetUpIni(LookupString(4518), chengyi6);
            }
            GlobalStatic._IsChengyi6 = ToBoolValue(chengyi6, LookupString(990));

            // The two option flags both default to LookupString(1066), written to the file and
            // used locally.
            string optionA = GetSetUpIni(LookupString(4542));
            if (IsNullOrWhiteSpace(optionA))
            {
                optionA = LookupString(1066);
                SetSetUpIni(LookupString(4542), optionA);
            }
            GlobalStatic.flagFive = ToBoolValue(optionA, LookupString(990));

            string optionB = GetSetUpIni(LookupString(4568));
            if (IsNullOrWhiteSpace(optionB))
            {
                optionB = LookupString(1066);
                SetSetUpIni(LookupString(4568), optionB);
            }
            GlobalStatic.flagSix = ToBoolValue(optionB, LookupString(990));

            string usbScanCodeAtPayment = GetSetUpIni(LookupString(4600));
            if (IsNullOrWhiteSpace(usbScanCodeAtPayment))
            {
                usbScanCodeAtPayment = LookupString(1066);
                SetSetUpIni(LookupString(4600), usbScanCodeAtPayment);
            }
            GlobalStatic._USBScanCodeAtPayment = ToBoolValue(usbScanCodeAtPayment, LookupString(990));

            // An absent key is stored and used as an empty string. A present value, even a blank
            // one, is taken unchanged.
            string ignoreScanCodeRegex = GetSetUpIni2(LookupString(4644));
            if (ignoreScanCodeRegex == null)
            {
                ignoreScanCodeRegex = "";
                SetSetUpIni(LookupString(4644), ignoreScanCodeRegex);
            }
            GlobalStatic._IgnoreScanCodeRegex = ignoreScanCodeRegex;

            string delayedStartUP = GetSetUpIni(LookupString(4686));
            if (IsNullOrWhiteSpace(delayedStartUP))
            {
                delayedStartUP = LookupString(1066);
                SetSetUpIni(LookupString(4686), delayedStartUP);
            }
            GlobalStatic._DelayedStartUP = ToBoolValue(delayedStartUP, LookupString(990));

            GlobalStatic._DelayedStartName = GetSetUpIni(LookupString(4718));

            string delayedStartTime = GetSetUpIni(LookupString(4754));
            // Besides blank text, a stored value equal to LookupString(4790) is also replaced, by
            // LookupString(4796), and rewritten. The parse then falls back to 2.
            if (IsNullOrWhiteSpace(delayedStartTime) || delayedStartTime == LookupString(4790))
            {
                delayedStartTime = LookupString(4796);
                SetSetUpIni(LookupString(4754), delayedStartTime);
            }
            GlobalStatic._DelayedStartTime = Exetension.ToIntGlobal(delayedStartTime, 2);

            string lastImagePath = GetSetUpIni2(LookupString(4802));
            // An absent key becomes an empty path in the file. The value passes through
            // NormalizeText before it is kept.
            if (lastImagePath == null)
            {
                lastImagePath = "";
                SetSetUpIni(LookupString(4802), lastImagePath);
            }
            GlobalStatic.lastImagePath = NormalizeText(lastImagePath);

            string enableHookEnter = GetSetUpIni(LookupString(4842));
            if (IsNullOrWhiteSpace(enableHookEnter))
            {
                enableHookEnter = LookupString(1066);
                SetSetUpIni(LookupString(4842), enableHookEnter);
            }
            GlobalStatic._EnableHookEnter = ToBoolValue(enableHookEnter, LookupString(990));

            // These window-matching values are kept apart from the earlier _FormclassName group;
            // the range falls back to 20.
            GlobalStatic._FormclassName_Read = GetSetUpIni(LookupString(4876));
            GlobalStatic._FormLoaction_Read = GetSetUpIni(LookupString(4916));
            GlobalStatic._FormText_Read = GetSetUpIni(LookupString(4954));
            GlobalStatic._FormCindex_Read = GetSetUpIni(LookupString(4984));
            GlobalStatic._FormWindowDisplay_Read = GetSetUpIni(LookupString(5018));
            GlobalStatic._FormErrorRange_Read = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5066)), 20);
            GlobalStatic._FocusWindowClassInfo = GetSetUpIni(LookupString(5108));

            string hideWelbenoWatingPngs = GetSetUpIni(LookupString(5152));
            if (IsNullOrWhiteSpace(hideWelbenoWatingPngs))
            {
                hideWelbenoWatingPngs = LookupString(1066);
                SetSetUpIni(LookupString(5152), hideWelbenoWatingPngs);
            }
            GlobalStatic.HideWelbenoWatingPngs = ToBoolValue(hideWelbenoWatingPngs, LookupString(990));

            // A missing timeout is written from a token, and 10000 is used only if that text does
            // not parse.
            string httpWebRequestTimeout = GetSetUpIni(LookupString(5192));
            if (IsNullOrWhiteSpace(httpWebRequestTimeout))
            {
                httpWebRequestTimeout = LookupString(5238);
                SetSetUpIni(LookupString(5192), httpWebRequestTimeout);
            }
            GlobalStatic.HttpWebRequestTimeout = Exetension.ToIntGlobal(httpWebRequestTimeout, 10000);
            // The timeout has a floor of 5000. A stored 3000 runs as 5000, but the file keeps
            // 3000.
            if (GlobalStatic.HttpWebRequestTimeout < 5000)
            {
                GlobalStatic.HttpWebRequestTimeout = 5000;
            }

            string savePicture = GetSetUpIni(LookupString(5252));
            // Both the file and the local value get LookupString(1066), through two separate
            // lookups of the same key.
            if (IsNullOrWhiteSpace(savePicture))
            {
                savePicture = LookupString(1066);
                SetSetUpIni(LookupString(5252), LookupString(1066));
            }
            GlobalStatic._IsSavePicture = ToBoolValue(savePicture, LookupString(990));

            string focusSoftPath = GetSetUpIni2(LookupString(5282));
            // An absent key is stored and used as empty; a present value is used as read.
            if (focusSoftPath == null)
            {
                focusSoftPath = "";
                SetSetUpIni(LookupString(5282), focusSoftPath);
            }
            GlobalStatic._FocusSoftPath = focusSoftPath;

            string noFocusMode = GetSetUpIni2(LookupString(5312));
            // Because GetSetUpIni2 is used, only an absent key takes the LookupString(990)
            // default. A present empty value goes to ToBoolValue as it is.
            if (noFocusMode == null)
            {
                noFocusMode = LookupString(990);
                SetSetUpIni(LookupString(5312), noFocusMode);
            }
            GlobalStatic._IsNoFocusMode = ToBoolValue(noFocusMode, LookupString(990));

            string focusPosionClose = GetSetUpIni2(LookupString(5342));
            // Same absent-only default as the previous key.
            if (focusPosionClose == null)
            {
                focusPosionClose = LookupString(990);
                SetSetUpIni(LookupString(5342), focusPosionClose);
            }
            GlobalStatic._FocusPosionClose = ToBoolValue(focusPosionClose, LookupString(990));

            string logUrlAddress = GetSetUpIni(LookupString(5378));
            if (IsNullOrWhiteSpace(logUrlAddress))
            {
                logUrlAddress = LookupString(1066);
                SetSetUpIni(LookupString(5378), logUrlAddress);
            }
            GlobalStatic._LogUrlAddress = ToBoolValue(logUrlAddress, LookupString(990));

            string printerWidth = GetSetUpIni(LookupString(5408));
            // A blank width is filled with LookupString(5436) in the file and the local text.
            if (IsNullOrWhiteSpace(printerWidth))
            {
                printerWidth = LookupString(5436);
                SetSetUpIni(LookupString(5408), printerWidth);
            }
            // ObjectToInt is used here instead of ToIntGlobal, so there is no explicit fallback for
            // unparsable widths.
            GlobalStatic._PrinterWidth = ObjectToInt(printerWidth);

            string manuallyEnterPayCode = GetSetUpIni(LookupString(5444));
            if (IsNullOrWhiteSpace(manuallyEnterPayCode))
            {
                manuallyEnterPayCode = LookupString(990);
                SetSetUpIni(LookupString(5444), manuallyEnterPayCode);
            }
            GlobalStatic._ManuallyEnterPayCode = ToBoolValue(manuallyEnterPayCode, LookupString(990));

            // The four location edges each fall back to 0 on their own.
            GlobalStatic._LocationPosFilePath = GetSetUpIni(LookupString(5488));
            GlobalStatic._LocationDebug = ToBoolValue(GetSetUpIni(LookupString(5530)), LookupString(990));
            GlobalStatic._LocationLeft = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5560)), 0);
            GlobalStatic._LocationTop = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5588)), 0);
            GlobalStatic._LocationRight = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5614)), 0);
            GlobalStatic._LocationBottom = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5644)), 0);

            int locationType = Exetension.ToIntGlobal(GetSetUpIni(LookupString(5676)), 0);
            // Types above 5 are reset to 0, so a stored 8 becomes 0 while 3 stays 3. The file is
            // not rewritten.
            if (locationType > 5)
            {
                locationType = 0;
            }
            // The checked number is kept in GlobalStatic as text, through ConcatObject.
            GlobalStatic._LocationType = ConcatObject(locationType);

            string logMoneyWindowKeys = GetSetUpIni(LookupString(5704));
            if (IsNullOrWhiteSpace(logMoneyWindowKeys))
            {
                logMoneyWindowKeys = LookupString(1066);
                SetSetUpIni(LookupString(5704), logMoneyWindowKeys);
            }
            GlobalStatic._LogMoneyWindowKeys = ToBoolValue(logMoneyWindowKeys, LookupString(990));

            string saveJietu = GetSetUpIni(LookupString(5744));
            // A blank key becomes LookupString(990) in both the file and the local text.
            if (IsNullOrWhiteSpace(saveJietu))
            {
                saveJietu = LookupString(990);
                SetSetUpIni(LookupString(5744), saveJietu);
            }
            GlobalStatic._isSaveJietu = ToBoolValue(saveJietu, LookupString(990));

            string catchKeys = GetSetUpIni2(LookupString(5770));
            // An absent key becomes empty in the file and in memory; a present value is used
            // unchanged.
            if (catchKeys == null)
            {
                catchKeys = "";
                SetSetUpIni(LookupString(5770), catchKeys);
            }
            GlobalStatic._catchKeys = catchKeys;

            #endregion
        }
    }
}
