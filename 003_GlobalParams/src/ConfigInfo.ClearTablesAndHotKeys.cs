/*
 * Reads and writes image-splitting table entries and hotkey combinations kept in an XML settings
 * document, and exposes three static URL settings backed by fields. GetClearTable walks the
 * element children of a named setup node and turns their attributes into M_ClearTable objects,
 * filling defaults for missing attributes. Hotkey text made of comma- or space-separated numbers
 * passes through GetHotKey(string) or GetHotKeyFromChar into GetHotKey(string[]), which sorts each
 * number into modifier or key. SetSetClearTable goes the other way: it finds or creates the
 * section under the 图像处理 root, replaces its children with one Image element per entry, saves and
 * logs the result. GetDisturbImage, GetRectangle and GetPoint are private string parsers.
 */
using System;
using System.Collections.Generic;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// 向日葵地址
        /// </summary>
        public static string UrlSunFlower
        {
            get { return urlSunFlower; }
            set { urlSunFlower = value; }
        }

        /// <summary>
        /// 溢出进程通讯口
        /// </summary>
        public static string UrlSerialPortMointort
        {
            get { return urlSerialPortMonitor; }
            set { urlSerialPortMonitor = value; }
        }



        /// <summary>
        /// 是否更改引擎模式为虚拟串口
        /// </summary>
        public static string UrlVirtualPort
        {
            get { return urlVirtualPort; }
            set { urlVirtualPort = value; }
        }

 

        #region 2014-4-4增加的方法，用于支持新的表格分割方式


        /// <summary>
        /// 根据名称获取干扰图像类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static M_Model.DisturbImage GetDisturbImage(string value)
        {
            // The enum's zero value is returned both for blank input and for no match, so callers
            // cannot tell a miss from a real match on the zero member.
            var result = default(M_Model.DisturbImage);
            if (string.IsNullOrWhiteSpace(value))
                return result;
            foreach (var item in Enum.GetValues(typeof (M_Model.DisturbImage)))
            {
                // Both sides are trimmed and lowered before comparing, so " abc " matches a member
                // named Abc; the first matching member wins.
                if (item.ToString().Trim().ToLower() == value.Trim().ToLower())
                {
                    result = (M_Model.DisturbImage) item;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// 从字符串中读取区域
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static System.Drawing.Rectangle GetRectangle(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return System.Drawing.Rectangle.Empty;
            // Expects "x,y,width,height"; empty entries are dropped, so "1,,2,3,4" still yields
            // four parts, while any count other than exactly four returns Rectangle.Empty.
            var values = value.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length != 4)
                return System.Drawing.Rectangle.Empty;
            var rect = new System.Drawing.Rectangle();
            rect.X = Exetension.ToIntGlobal(values[0], 0);
            rect.Y = Exetension.ToIntGlobal(values[1], 0);
            rect.Width = Exetension.ToIntGlobal(values[2], 0);
            rect.Height = Exetension.ToIntGlobal(values[3], 0);
            return rect;
        }

        /// <summary>
        /// 从字符串中读取坐标
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static System.Drawing.Point GetPoint(string value)
        {
            var point = System.Drawing.Point.Empty;
            // At least two parts are needed and extras are ignored, so "3,4,5" gives (3,4); a
            // single part returns Point.Empty.
            var values = value.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length <= 1)
                return point;
            point = new System.Drawing.Point();
            point.X = Exetension.ToIntGlobal(values[0], 0);
            point.Y = Exetension.ToIntGlobal(values[1], 0);
            return point;
        }


        #region 分表设置参数



        /// <summary>
        /// 从配置文件中读取截图配置
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<M_Model.M_ClearTable> GetClearTable(string nodeName)
        {
            var item = new System.Collections.Generic.List<M_Model.M_ClearTable>();
            // When GetSetUpNode returns null the method returns an empty list rather than failing.
            System.Xml.XmlNode node = GetSetUpNode(nodeName);
            if (node != null)
                foreach (System.Xml.XmlNode n in node.ChildNodes)
                {
                    // Only elements hold an entry; a comment or text child has no attributes.
                    if (n.NodeType != System.Xml.XmlNodeType.Element)
                        continue;
                    string[] vPoint;

                    if (n.Attributes["Location"] != null)
                    {
                        // Commas and spaces both separate, so "10, 20" splits into "10" and "20";
                        // a missing attribute becomes a single empty part, which later yields a
                        // null Location.
                        vPoint = n.Attributes["Location"].InnerText.Split(new[] {",", ",", " "},
                                                                          StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        vPoint = new[] { "" };
                    }
                    System.Drawing.Point? vLocation = null;
                    // Only exactly two parts produce a location; "10" or "10,20,30" leaves
                    // Location null.
                    if (vPoint.Length == 2)
                    {
                        vLocation = new System.Drawing.Point
                            {
                                X = Exetension.ToIntGlobal(vPoint[0], 0),
                                Y = Exetension.ToIntGlobal(vPoint[1], 0)
                            };
                    }
                    else
                        vLocation = null;


                    var ct = new M_Model.M_ClearTable();

                    // A missing Index defaults to 1, while a present one is converted with 0
                    // passed to ToIntGlobal.
                    if (n.Attributes["Index"] != null)
                    {
                        ct.Index = Exetension.ToIntGlobal(n.Attributes["Index"].InnerText, 0);
                    }
                    else
                        ct.Index = 1;

                    // Without a KeyGroup attribute the entry keeps whatever hotkey M_ClearTable
                    // starts with.
                    if (n.Attributes["KeyGroup"] != null)
                    {
                        ct.KeyGroup = GetHotKeyFromChar(n.Attributes["KeyGroup"].InnerText);
                    }
                    ct.Location = vLocation;

                    // A missing Way defaults to 0.
                    if (n.Attributes["Way"] != null)
                    {
                        ct.Way = Exetension.ToIntGlobal(n.Attributes["Way"].InnerText, 0);
                    }
                    else
                        ct.Way = 0;

                    // A missing TimeSpan gives 100, whereas a present attribute is converted with
                    // 10 passed to ToIntGlobal.
                    if (n.Attributes["TimeSpan"] != null)
                    {
                        ct.TimeSpan = Exetension.ToIntGlobal(n.Attributes["TimeSpan"].InnerText, 10);
                    }
                    else
                        ct.TimeSpan = 100;

                    // A missing Step gives 0, whereas a present attribute is converted with 1
                    // passed to ToIntGlobal.
                    if (n.Attributes["Step"] != null)
                    {
                        ct.Step = Exetension.ToIntGlobal(n.Attributes["Step"].InnerText, 1);
                    }
                    else
                        ct.Step = 0;


                    // A blank value counts as enabled; any other text is enabled only when it is
                    // exactly 启用, the word SetSetClearTable writes, and 禁用 reads back as disabled.
                    // A missing attribute leaves the constructor's value.
                    if (n.Attributes["EnableHuiTian"] != null)
                    {
                        var v = true;
                        var vc = n.Attributes["EnableHuiTian"].InnerText;
                        if (!string.IsNullOrWhiteSpace(vc))
                            v = vc == "启用";

                        ct.EnableHuitian = v;
                    }

                    item.Add(ct);
                }
            return item;
        }

        /// <summary>
        /// 获取热键(传入配置项名称)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static M_Model.M_HotKey GetHotKey(string key)
        {
            // GetSetUpIni supplies the raw setting text; blank text gives an empty M_HotKey.
            string keyValue = GetSetUpIni(key);
            if (!string.IsNullOrWhiteSpace(keyValue))
            {
                var values = keyValue.Split(new[] {",", " "}, StringSplitOptions.RemoveEmptyEntries);
                return GetHotKey(values);
            }
            return new M_Model.M_HotKey();
        }

        /// <summary>
        /// 获取热键组合键
        /// </summary>
        /// <param name="keysChar"></param>
        /// <returns></returns>
        public static M_Model.M_HotKey GetHotKeyFromChar(string keysChar)
        {
            // Same parsing as GetHotKey(string), but the caller passes the key text itself rather
            // than a setting name, as GetClearTable does for KeyGroup.
            if (string.IsNullOrWhiteSpace(keysChar))
                return new M_Model.M_HotKey();
            var values = keysChar.Split(new[] {",", " "}, StringSplitOptions.RemoveEmptyEntries);

            return GetHotKey(values);
        }

        /// <summary>
        /// 获取热键
        /// </summary>
        /// <param name="_values"></param>
        /// <returns></returns>
        public static M_Model.M_HotKey GetHotKey(string[] _values)
        {
            var value = new M_Model.M_HotKey();
            System.Windows.Forms.Keys temp;
            // Each number is cast to Keys and later entries overwrite earlier ones of the same
            // kind, so "17,65,66" ends with Key 66; modifier and key may appear in either order.
            foreach (var s in _values)
            {
                temp = (System.Windows.Forms.Keys)Exetension.ToIntGlobal(s, 0);
                if (Exetension.IsKeyModifiers(temp))
                {
                    // RealKeyModifier keeps the raw Keys value, which is what SetSetClearTable
                    // writes back, while KeyModifier holds the converted form from GetKeyModifier.
                    value.RealKeyModifier = temp;
                    value.KeyModifier = Exetension.GetKeyModifier(temp);
                }
                else
                {
                    value.Key = temp;
                }
            }

            return value;
        }
        #endregion

        #region 保存设置


        /// <summary>
        /// 设置配置文件
        /// </summary>
        /// <param name="list"></param>
        /// <param name="nodeName"></param>
        public static void SetSetClearTable(System.Collections.Generic.List<M_Model.M_ClearTable> list,
                                            string nodeName)
        {
            // GetAllSetUpIni provides the whole settings document that is edited and then saved.
            System.Xml.XmlDocument doc = GetAllSetUpIni;
            System.Xml.XmlNode root = doc.SelectSingleNode("图像处理");
            System.Xml.XmlNode node = doc.SelectSingleNode("图像处理" + "/" + nodeName);
            // A missing section is created and appended under the 图像处理 root, so the first save of
            // a new table name still works.
            if (node == null)
            {
                node = doc.CreateElement(nodeName);
                root.AppendChild(node);
            }
            // Children are removed from index 0 until none remain, so after the loop the section
            // holds only the entries written below; a null list leaves it empty but still saved.
            while ((node.ChildNodes != null) && (node.ChildNodes.Count > 0))
            {
                var child = node.ChildNodes[0];
                node.RemoveChild(child);
            }

            if (list != null)
                foreach (M_Model.M_ClearTable t  in list)
                {
                    var e = doc.CreateElement("Image");
                    e.SetAttribute("Index", t.Index + "");
                    e.SetAttribute("TimeSpan", t.TimeSpan +"");
                    e.SetAttribute("Way",t.Way + "");
                    e.SetAttribute("Step", t.Step + "");
                    // KeyGroup is written as the numeric RealKeyModifier followed by the numeric
                    // Key, for example "17,65" for ControlKey + A. On reading, GetHotKey treats each number as a Keys
                    // value and files it as modifier or key, so the saved modifier number comes
                    // back through that same test.
                    e.SetAttribute("KeyGroup",(int) t.KeyGroup.RealKeyModifier + "," + (int) t.KeyGroup.Key);
                    // Location is omitted when null, which GetClearTable reads back as null.
                    if (t.Location != null)
                        e.SetAttribute("Location", t.Location.Value.X + "," + t.Location.Value.Y);
                    e.SetAttribute("EnableHuiTian", t.EnableHuitian ? "启用" : "禁用");
                    node.AppendChild(e);
                }
            // The save outcome is only logged as 成功 or 失败; the method returns nothing and callers
            // cannot see a failure. The log text labels the process Id as a thread ID.
            var saved = Save(doc);
            LogFileHelper.LoggerManagerHelp.AddInfo("线程ID:" + System.Diagnostics.Process.GetCurrentProcess().Id + ", 将 " + nodeName + " 保存到指定路径, 结果：" + (saved ? "成功" : "失败") + "! ");
        }
        #endregion
        #endregion


    }
}
