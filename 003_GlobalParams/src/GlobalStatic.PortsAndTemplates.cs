/*
 * Keeps application-wide settings as static properties that persist themselves when changed. The
 * scalar settings (ports, a visibility flag, registration code, timeout, a scan regex and the
 * keyboard type) are written through ConfigInfo.SetSetUpIni. The four printer templates are cached
 * in static text fields backed by files under ConfigInfo.PrinterTemplatePath. Every setter
 * compares against its cached field first, so assigning the same value again writes nothing.
 * Template getters load lazily, and when nothing usable is found they save a built-in default, so
 * the first read can create the file. Two private helpers write and read a ticket-set XML file
 * with the same node layout, so output from one can be read back by the other.
 */
namespace GlobalParams
{
    using M_Model;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public partial class GlobalStatic
    {
        public static int VirtualPortBaurateIn
        {
            get
            {
                return _VirtualPortBaurateIn;
            }
            set
            {
                if (_VirtualPortBaurateIn != value)
                {
                    // The ini is written before the field is updated. If SetSetUpIni throws, the
                    // field keeps its old value, so memory never runs ahead of the stored setting.
                    // The same order is used by every scalar setter below.
                    ConfigInfo.SetSetUpIni("VirtualPortBaurateIn", value);
                    _VirtualPortBaurateIn = value;
                }
            }
        }

        public static string VirtualPortNameOut
        {
            get
            {
                return _VirtualPortNameOut;
            }
            set
            {
                if (_VirtualPortNameOut != value)
                {
                    ConfigInfo.SetSetUpIni("VirtualPortNameOut", value);
                    _VirtualPortNameOut = value;
                }
            }
        }

        public static int VirtualPortBaurateOut
        {
            get
            {
                return _VirtualPortBaurateOut;
            }
            set
            {
                if (_VirtualPortBaurateOut != value)
                {
                    ConfigInfo.SetSetUpIni("VirtualPortBaurateOut", value);
                    _VirtualPortBaurateOut = value;
                }
            }
        }

        public static bool ReceiveMoenyVisable
        {
            get
            {
                return _ReceiveMoenyVisable;
            }
            set
            {
                if (_ReceiveMoenyVisable != value)
                {
                    // The flag is stored as the lowercase text "true" or "false", not passed as a
                    // bool.
                    ConfigInfo.SetSetUpIni("ReceiveMoenyVisable", value ? "true" : "false");
                    _ReceiveMoenyVisable = value;
                }
            }
        }

        public static string RegisterCode
        {
            get
            {
                return _RegisterCode;
            }
            set
            {
                if (_RegisterCode != value)
                {
                    ConfigInfo.SetSetUpIni("RegisterCode", value);
                    _RegisterCode = value;
                }
            }
        }

        public static int Paid_sendkey_timeout
        {
            get
            {
                return _Paid_sendkey_timeout;
            }
            set
            {
                if (_Paid_sendkey_timeout != value)
                {
                    ConfigInfo.SetSetUpIni("Paid_sendkey_timeout", value);
                    _Paid_sendkey_timeout = value;
                }
            }
        }

        public static string KeyBoardScanJiaqiangRegex
        {
            get
            {
                return _KeyBoardScanJiaqiangRegex;
            }
            set
            {
                if (_KeyBoardScanJiaqiangRegex != value)
                {
                    ConfigInfo.SetSetUpIni("KeyBoardScanJiaqiangRegex", value);
                    _KeyBoardScanJiaqiangRegex = value;
                }
            }
        }

        public static M_KeyBoardType KeyBoardType
        {
            get
            {
                return _KeyBoardType;
            }
            set
            {
                if (_KeyBoardType != value)
                {
                    // The enum is saved as its integer value. Renumbering M_KeyBoardType members
                    // would change what existing saved settings mean.
                    ConfigInfo.SetSetUpIni("KeyBoardType", (int)value);
                    _KeyBoardType = value;
                }
            }
        }

        public static string RefundMoneyTemplate
        {
            get
            {
                // The path is rebuilt on every get, but the file is read only while the cached
                // text is null or empty. After the first successful load, later reads never touch
                // the disk.
                string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "RefundMoneyTemplate");
                if (string.IsNullOrEmpty(refundTemplateText) && ConfigInfo.FileExists(str))
                {
                    refundTemplateText = File.ReadAllText(str);
                }
                // This catches both a missing file and an empty one. For example, a zero-byte file
                // makes ReadAllText return "", so the default below is used and overwrites that
                // file.
                if (string.IsNullOrEmpty(refundTemplateText))
                {
                    refundTemplateText = "模板1：\r\n\r\n                =====  退 款 =====\r\n  {SfchkTicketSetTitle} No: {SfcmConnectCode}" +
                        "\r\n\r\n\r\n----------------------------------\r\n\r\n彩票商: {SaleName}\r\n时间: {SfaeEndTime:yyyy-MM-dd " +
                        "HH:mm:ss}\r\n退款金额: {SfagPayMoney}\r\n交易流水号: {SfafPayNo}\r\n付款方式: {SfahPayTy" +
                        "pe}\r\n\r\n\r\n\r\n           = 彩民存根 -本票 = \r\n";
                    // The default is written back so the template file exists on disk afterwards.
                    File.WriteAllText(str, refundTemplateText);
                }
                return refundTemplateText;
            }
            set
            {
                // The file is written only when the value differs from the cache. Setting ""
                // stores an empty file, but the next get sees the empty cache, reads "", and
                // restores the default. An empty template therefore never survives a read.
                if (refundTemplateText != value)
                {
                    string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "RefundMoneyTemplate");
                    refundTemplateText = value;
                    File.WriteAllText(str, value);
                }
            }
        }

        public static string PaySuccessTemplate
        {
            get
            {
                string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "PaySuccessTemplate");
                if (string.IsNullOrEmpty(paySuccessTemplateText) && ConfigInfo.FileExists(str))
                {
                    paySuccessTemplateText = File.ReadAllText(str);
                }
                if (string.IsNullOrEmpty(paySuccessTemplateText))
                {
                    // This verbatim string keeps its line breaks and leading spaces exactly as
                    // they are printed. The brace placeholders stay as literal text here.
                    paySuccessTemplateText = @"
                    ===== 出 票 =====        
   {SfchkTicketSetTitle} No: {SfcmConnectCode}          
                                
彩票商:{SaleName}           
时间:{SfaeEndTime:yyyy-MM-dd HH:mm:ss}
出票结果:{SfdfSendTicketStatus}
        
        
           = 彩民存根 -本票 = 

{SfdsTicketSetContent}
        
        
   = 彩民存根-附件 = { SfahPayType}

金额:¥{SfagPayMoney}
支付流水号:{SfafPayNo}



        

= 客户存根 -本票 = {TypeName} 

{gir.TicketOrder.dg}
        
票机:{gir.TicketDeviceInfo.PcDeviceCode} -{gir.TicketDeviceInfo.PcIP}
用户:{gir.TicketDeviceInfo.PcAccount}";
                    File.WriteAllText(str, paySuccessTemplateText);
                }
                return paySuccessTemplateText;
            }
            set
            {
                if (paySuccessTemplateText != value)
                {
                    string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "PaySuccessTemplate");
                    paySuccessTemplateText = value;
                    File.WriteAllText(str, value);
                }
            }
        }

        public static string ShiftTemplate
        {
            get
            {
                string str;
                // Unlike the two templates above, the path is only built when the cache is empty,
                // so a cached read does no path work at all.
                if (string.IsNullOrEmpty(shiftTemplateText))
                {
                    str = Path.Combine(ConfigInfo.PrinterTemplatePath, "ShiftTemplate");
                    if (ConfigInfo.FileExists(str))
                    {
                        shiftTemplateText = File.ReadAllText(str);
                    }
                    if (string.IsNullOrEmpty(shiftTemplateText))
                    {
                        shiftTemplateText = @"物业有限公司
{SaleName}
零售商（{SaflSaleCode}）
坐席{UserID} 考核流水号:
下班结账单
退票笔数:{RefundCount}
退票金额:{RefundMoney}
销售笔数:{SaleCount}
销售金额:{SaleMoney}
收款机交款总金额:各类充值数总和:0
收款机交款总金额:{PosMoney}
已卖票未开奖笔数:{UnopenedCount}
中奖定额及附加奖已领笔数:0
中奖定额及附加奖已领金额:0";
                        File.WriteAllText(str, shiftTemplateText);
                    }
                }
                return shiftTemplateText;
            }
            set
            {
                if (shiftTemplateText != value)
                {
                    string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "ShiftTemplate");
                    shiftTemplateText = value;
                    File.WriteAllText(str, value);
                }
            }
        }

        public static string SumStasticsTemplate
        {
            get
            {
                string str;
                if (string.IsNullOrEmpty(sumStatisticsTemplateText))
                {
                    str = Path.Combine(ConfigInfo.PrinterTemplatePath, "SumStasticsTemplate");
                    if (ConfigInfo.FileExists(str))
                    {
                        sumStatisticsTemplateText = File.ReadAllText(str);
                    }
                    if (string.IsNullOrEmpty(sumStatisticsTemplateText))
                    {
                        // Format specifiers such as g29 inside the placeholders are stored as
                        // plain text. Nothing in this class applies them.
                        sumStatisticsTemplateText = @"汇总统计
总计: {gir.通用统计.ApplicationTransferMoney_CountMoney:g29}张 {gir.通用统计.ApplicationTransferMoney_SumMoney:g29}元
退票【 {gir.通用统计.Refund_CountMoney:g29}张{gir.通用统计.Refund_SumMoney:g29}元
通兑: { gir.通用统计.Prize_CountMoney:g29}张{gir.通用统计.Prize_SumMoney:g29}元
注销: { gir.通用统计.CancelT_CountMoney:g29}张{gir.通用统计.CancelT_SumMoney:g29}元
销售: {gir.通用统计.CancelTTo_CountMoney:g29}张{gir.通用统计.CancelTTo_SumMoney:g29}元】";
                        File.WriteAllText(str, sumStatisticsTemplateText);
                    }
                }
                return sumStatisticsTemplateText;
            }
            set
            {
                if (sumStatisticsTemplateText != value)
                {
                    string str = Path.Combine(ConfigInfo.PrinterTemplatePath, "SumStasticsTemplate");
                    sumStatisticsTemplateText = value;
                    File.WriteAllText(str, value);
                }
            }
        }

        /// <summary>
        /// Builds a ticket set from the XML file at path. Any missing node is skipped, so that
        /// field keeps the value a new M_TicketSet gives it.
        /// </summary>
        private static M_TicketSet ParseTicketSet(string path)
        {
            M_TicketSet array = null;
            try
            {
                if (ConfigInfo.FileExists(path) && (array == null))
                {
                    array = new M_TicketSet();
                    XmlDocument document = new XmlDocument();
                    // With a null resolver, Load does not fetch external DTDs or entities
                    // referenced by the file.
                    document.XmlResolver = null;
                    document.Load(path);
                    // TicketSetItemArray maps to OverContent and MAXCount maps to PrinterShopName.
                    // These are the same element names BuildTicketXml writes for those two fields.
                    XmlNode node = document.SelectSingleNode("root/TicketSetItemArray");
                    if (node != null)
                    {
                        array.OverContent = node.InnerText;
                    }
                    node = document.SelectSingleNode("root/MAXCount");
                    if (node != null)
                    {
                        array.PrinterShopName = node.InnerText;
                    }
                    XmlNode node2 = document.SelectSingleNode("root/PayTicketSets");
                    if (node2 != null)
                    {
                        // The foreach casts every child to XmlElement. A non-element child, such
                        // as an XML comment, throws; the catch below then returns the set filled
                        // so far.
                        foreach (XmlElement element in node2.ChildNodes)
                        {
                            List<M_PayTicketSetItem> list = array.PayTicketSetArray;
                            M_PayTicketSetItem item = new M_PayTicketSetItem();
                            item.Name = element.GetAttribute("SfabTicketName");
                            // Only the exact text "true" sets Checked. "True", any other text, or
                            // a missing attribute all give false.
                            item.Checked = element.GetAttribute("SfaiTicketPrice") == "true";
                            list.Add(item);
                        }
                    }
                }
                // This re-check turns the result into null whenever the file is absent, including
                // when it disappears after the first check.
                if (!ConfigInfo.FileExists(path))
                {
                    array = null;
                }
            }
            catch
            {
            }
            // The result is null when there is no file. Otherwise it is the set, even if parsing
            // failed after it was created. For example, malformed XML makes Load throw and an
            // empty M_TicketSet comes back.
            return array;
        }

        /// <summary>
        /// Writes ticketSet to path as XML and overwrites any existing file. Returns false on
        /// any exception.
        /// </summary>
        private static bool BuildTicketXml(string path, M_TicketSet ticketSet)
        {
            bool result;
            try
            {
                XmlDocument document = new XmlDocument();
                XmlElement newChild = document.CreateElement("root");
                XmlElement element3 = document.CreateElement("TicketSetItemArray");
                // OverContent and PrinterShopName are stored as element text, read back by
                // ParseTicketSet through InnerText.
                element3.InnerText = ticketSet.OverContent;
                newChild.AppendChild(element3);
                element3 = document.CreateElement("MAXCount");
                element3.InnerText = ticketSet.PrinterShopName;
                newChild.AppendChild(element3);
                XmlElement element2 = document.CreateElement("PayTicketSets");
                // Each item becomes one PayTicketSet element in list order. Checked is written as
                // lowercase "true" or "false", matching the exact comparison in ParseTicketSet.
                foreach (M_PayTicketSetItem item in ticketSet.PayTicketSetArray)
                {
                    XmlElement element = document.CreateElement("PayTicketSet");
                    element.SetAttribute("SfabTicketName", item.Name);
                    element.SetAttribute("SfaiTicketPrice", item.Checked ? "true" : "false");
                    element2.AppendChild(element);
                }
                newChild.AppendChild(element2);
                document.AppendChild(newChild);
                // Save replaces any existing file at path. Any exception, such as a null ticketSet
                // or an unwritable path, is turned into a false return.
                document.Save(path);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
