/*
 * Stores a hotkey remapping table in the settings XML document under Root/M_HotKey_Maps and reads
 * it back. It also sets up the class's static state and offers thin wrappers over file, XML,
 * process, string and logging calls. Writing clears the section, adds one element per mapping,
 * then calls Save and logs the outcome. Reading builds a list from whatever children GetSetUpNode
 * returns for that section. Many wrappers take object and cast inside. ToBoolValue and ReadHotKey
 * interpret stored setting text.
 */
using Localization;
using LogFileHelper;
using M_Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// Rebuilds the section from scratch: it creates the section if it is missing, or otherwise
        /// empties it, then appends the mappings in list order. A null or empty list leaves an
        /// empty section, which is still saved. The document must already hold a Root element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetM_HotKey_Maps(List<M_HotKey_Map> list)
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode root = doc.SelectSingleNode("Root");
            XmlNode products = root.SelectSingleNode("M_HotKey_Maps");
            if (products == null)
            {
                products = doc.CreateElement("M_HotKey_Maps");
                root.AppendChild(products);
            }
            else
            {
                // Removes index 0 until nothing is left, because XmlNodeList is live and removing
                // children inside a foreach over it would skip nodes.
                while (products.ChildNodes != null && products.ChildNodes.Count > 0)
                {
                    XmlNode oldNode = products.ChildNodes[0];
                    products.RemoveChild(oldNode);
                }
            }

            if (list != null)
            {
                foreach (M_HotKey_Map item in list)
                {
                    // The element name is only written here; GetM_HotKey_Maps reads every child of
                    // the section whatever its name.
                    XmlElement node = doc.CreateElement("product");
                    // Each key is stored as "modifier,key" using the enum's integer values, for
                    // example "17,65"; GetHotKeyFromChar reads this same form back.
                    node.SetAttribute("m_Type", (int)item.yuan.RealKeyModifier + "," + (int)item.yuan.Key);
                    node.SetAttribute("to1", (int)item.to1.RealKeyModifier + "," + (int)item.to1.Key);
                    node.SetAttribute("to2", (int)item.to2.RealKeyModifier + "," + (int)item.to2.Key);
                    products.AppendChild(node);
                }

            }


            // The log line records this process's id and whether Save reported success; a failed
            // save is only logged, not thrown.
            bool saved = Save(doc);
            LogFileHelper.LoggerManagerHelp.AddInfo("更新快捷映射表：" + Process.GetCurrentProcess().Id + " --> " + (saved ? "成功" : "失败") + "：");
        }

        /// <summary>
        /// Returns an empty list when the section is absent. Each child must carry m_Type, to1 and
        /// to2 attributes, or the attribute lookup yields null and reading InnerText throws.
        /// Entries come back in document order, which is the order SetM_HotKey_Maps wrote them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<M_HotKey_Map> GetM_HotKey_Maps()
        {

            List<M_HotKey_Map> list = new List<M_HotKey_Map>();
            var obj = GetSetUpNode("M_HotKey_Maps");
            if (obj != null)
            {
                foreach (XmlNode item in obj.ChildNodes)
                {
                    M_HotKey_Map one = new M_HotKey_Map();
                    one.yuan = GetHotKeyFromChar(item.Attributes["m_Type"].InnerText);
                    one.to1 = GetHotKeyFromChar(item.Attributes["to1"].InnerText);
                    one.to2 = GetHotKeyFromChar(item.Attributes["to2"].InnerText);
                    list.Add(one);
                }
            }

            return list;
        }

        /// <summary>
        /// InitMemberReadInfo runs before InitConfig receives this instance, so InitConfig sees
        /// that setup already done.
        /// </summary>
        public ConfigInfo()
        {
            InitMemberReadInfo();
            InitConfig(this);
        }

        /// <summary>
        /// The fields below are assigned after InitializeRemote and InitMemberReadInfo return, so
        /// any value those calls put in these fields is replaced here.
        /// </summary>
        static ConfigInfo()
        {
            InitializeRemote();
            InitMemberReadInfo();
            originPoint = new Point(0, 0);
            _moneyReceivePoint = new Point();
            backupFilePath = "";
            iniFilePath = "";
            cachedDocument = null;
            loadLock = new object();
            IsSave = true;
            cacheLock = new object();
            // The three URLs come from the string resource table by id.
            urlSunFlower = LookupString(6272);
            urlSerialPortMonitor = LookupString(6414);
            urlVirtualPort = LookupString(6558);
            reservedTextD = LookupString(6698);
        }

        /// <summary>
        /// Some helpers below take object and cast inside, so passing the wrong type
        /// fails with InvalidCastException at the call rather than at compile time.
        /// </summary>
        internal static string GetAppData()
        {
            return GlobalStatic.AppDataWelbeno;
        }

        internal static string LookupString(int id)
        {
            return StringResources.GetString(id);
        }

        internal static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// Directory.Exists returns false for a null or invalid path instead of throwing.
        /// </summary>
        internal static bool DirectoryExists(object d)
        {
            return Directory.Exists((string)d);
        }

        internal static object CreateDirectory(object d)
        {
            return Directory.CreateDirectory((string)d);
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        internal static Point GetScreenPoint(Point _point)
        {
            return ScreenHelper.GetScreenPoint(_point);
        }

        internal static string ConcatThree(object arg0, object arg1, object arg2)
        {
            return string.Concat(arg0, arg1, arg2);
        }

        internal static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// d must be an XmlDocument and o a path string; a missing file or bad XML throws from
        /// Load.
        /// </summary>
        internal static void LoadXmlDocument(object d, object o)
        {
            ((XmlDocument)d).Load((string)o);
        }

        internal static object GetCurrentProcess()
        {
            return Process.GetCurrentProcess();
        }

        internal static int GetProcessId(object d)
        {
            return ((Process)d).Id;
        }

        internal static void LogError(string message, Exception e)
        {
            LoggerManagerHelp.AddError(message, e);
        }

        /// <summary>
        /// With overwrite false, an existing destination file makes File.Copy throw IOException.
        /// </summary>
        internal static void CopyFile(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        internal static void InitializeSetUp()
        {
            InitializeDocument();
        }

        /// <summary>
        /// Must be called on the thread that holds the lock on d, otherwise Monitor.Exit throws
        /// SynchronizationLockException.
        /// </summary>
        internal static void MonitorExit(object d)
        {
            Monitor.Exit(d);
        }

        internal static object CreateXmlElement(object d, object o)
        {
            return ((XmlDocument)d).CreateElement((string)o);
        }

        internal static object AppendXmlChild(object d, object o)
        {
            return ((XmlNode)d).AppendChild((XmlNode)o);
        }

        /// <summary>
        /// Returns whatever Save reports, the same value SetM_HotKey_Maps logs.
        /// </summary>
        internal static bool SaveXmlDocument(object d)
        {
            return Save((XmlDocument)d);
        }

        internal static void LogInfo(string message)
        {
            LoggerManagerHelp.AddInfo(message);
        }

        /// <summary>
        /// string.Concat on a single null object gives an empty string, not null.
        /// </summary>
        internal static string ConcatObject(object value)
        {
            return string.Concat(value);
        }

        internal static object ConcatStrings(object d, object o)
        {
            return string.Concat((string)d, (string)o);
        }

        internal static object SelectSingleXmlNode(object d, object o)
        {
            return ((XmlNode)d).SelectSingleNode((string)o);
        }

        internal static void SetInnerText(object d, object o)
        {
            ((XmlNode)d).InnerText = (string)o;
        }

        /// <summary>
        /// d must be an object array; null elements are concatenated as empty strings.
        /// </summary>
        internal static object ConcatStringArray(object d)
        {
            return string.Concat((object[])d);
        }

        internal static object GetInnerText(object d)
        {
            return ((XmlNode)d).InnerText;
        }

        internal static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        internal static void SetXmlAttribute(object d, object o, object t)
        {
            ((XmlElement)d).SetAttribute((string)o, (string)t);
        }

        internal static void SaveXmlDocumentToFile(object d, object o)
        {
            ((XmlDocument)d).Save((string)o);
        }

        internal static void LogFatal(string message, Exception e)
        {
            LoggerManagerHelp.AddFatal(message, e);
        }

        internal static void SaveXmlDocumentToStream(object d, object o)
        {
            ((XmlDocument)d).Save((Stream)o);
        }

        internal static void DisposeObject(object d)
        {
            ((IDisposable)d).Dispose();
        }

        internal static object GetChildNodes(object d)
        {
            return ((XmlNode)d).ChildNodes;
        }

        internal static object GetNodeListEnumerator(object d)
        {
            return ((XmlNodeList)d).GetEnumerator();
        }

        /// <summary>
        /// Current is only valid after MoveNextEnumerator has returned true on the same enumerator.
        /// </summary>
        internal static object GetEnumeratorCurrent(object d)
        {
            return ((IEnumerator)d).Current;
        }

        internal static object GetNodeName(object d)
        {
            return ((XmlNode)d).Name;
        }

        internal static bool MoveNextEnumerator(object d)
        {
            return ((IEnumerator)d).MoveNext();
        }

        /// <summary>
        /// d must be a List&lt;string&gt;; another list type fails the cast.
        /// </summary>
        internal static int GetListCount(object d)
        {
            return ((List<string>)d).Count;
        }

        internal static object ListToArray(object d)
        {
            return ((List<string>)d).ToArray();
        }

        internal static int ObjectToInt(object value)
        {
            return Exetension.ObjectToInt(value);
        }

        /// <summary>
        /// True when the text is the given token, or is another form of the same value that the
        /// setters write: the true token, "1", "Y" or "True", or the false token, "0", "N" or
        /// "False" (any case).
        /// </summary>
        internal static bool ToBoolValue(string value, string token)
        {
            // Only the value is trimmed and null-guarded, not the token. For example, value " y "
            // with token "True" matches the first group through "True", and "y" equals "Y"
            // ignoring case, so the result is true. Value "0" with the same token gives false.
            string text = (value ?? "").Trim();
            // The first group whose forms contain the token decides the result, so a token is
            // compared only against forms from its own group.
            foreach (string[] forms in new[] { new[] { LookupString(990), "1", "Y", "True" }, new[] { LookupString(1066), "0", "N", "False" } })
            {
                if (Array.Exists(forms, f => string.Equals(f, token, StringComparison.OrdinalIgnoreCase)))
                {
                    return Array.Exists(forms, f => string.Equals(f, text, StringComparison.OrdinalIgnoreCase));
                }
            }
            // A token outside both groups falls back to an exact, case-sensitive match of the
            // trimmed text.
            return text == token;
        }

        internal static string NormalizeText(string text)
        {
            return (text ?? "").Trim();
        }

        /// <summary>
        /// Reads a hotkey in the JSON form its setter writes; an empty setting gives an empty hotkey.
        /// </summary>
        internal static M_HotKey ReadHotKey(string nodeName)
        {
            string json = GetSetUpIni(nodeName);
            // Malformed JSON is not caught here; the serializer's exception reaches the caller.
            return string.IsNullOrWhiteSpace(json) ? new M_HotKey() : new JavaScriptSerializer().Deserialize<M_HotKey>(json);
        }

        internal static System.Text.Encoding ResolveEncoding(string name)
        {
            // An unknown encoding name makes Encoding.GetEncoding throw ArgumentException.
            return System.Text.Encoding.GetEncoding(name);
        }

        internal static int LastIndexOfString(object d, object o)
        {
            // Returns -1 when o does not occur in d. This overload compares using the current
            // culture.
            return ((string)d).LastIndexOf((string)o);
        }
    }

}
