/*
 * Reads and seeds settings through the partial class's GetAllSetUpIni document and GetSetUpIni
 * helper, and copies folder trees. GetPayWays collects the names of the child nodes under a root
 * "Database" node. If it finds none, it calls SetSetUpPayWay three times with fixed values and
 * reads again. The int overload of GetSetUpIni turns a string setting into a number with a
 * fallback. InitalLogin fills the GlobalStatic credentials from config only when they are still
 * empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace GlobalParams
{
    /// <summary>
    /// 读取、设置config文件
    /// </summary>
    public partial class ConfigInfo
    {
        #region 读取和设置支付方式

        /// <summary>
        /// 读取支付方式
        /// </summary>
        public static string[] GetPayWays
        {
            get
            {
                List<string> listPayWay = new List<string>();
                XmlDocument objDoc = null;
                XmlNode objNode = null;

                objDoc = GetAllSetUpIni;
                // As an XPath from the document node, this matches only a root element named
                // Database; any other root gives null and an empty list.
                objNode = objDoc.SelectSingleNode("Database");
                if (objNode != null)
                {
                    IEnumerator etr = objNode.ChildNodes.GetEnumerator();
                    try
                    {
                        // Each child node adds its Name, so text or comment children add names
                        // such as "#text" too.
                        while (etr.MoveNext())
                        {
                            XmlNode Dr = (XmlNode)etr.Current;
                            listPayWay.Add(Dr.Name);
                        }
                    }
                    finally
                    {
                        // Disposes the enumerator when it supports it, as a foreach loop would.
                        IDisposable disposeClass = etr as IDisposable;
                        if (disposeClass != null)
                            disposeClass.Dispose();
                    }
                }
                // Seeding runs only when the first pass found nothing; if the second pass also
                // finds nothing, an empty array is returned.
                if (listPayWay.Count <= 0)
                {
                    SetSetUpPayWay("导入", "自由车", "VIP车", "水票");
                    SetSetUpPayWay("唐山院安装", "储值卡", "集团车", "水票");
                    SetSetUpPayWay("solvelor", "银行IC", "银嘉IC", "银行CPU");
                    // The document is fetched again instead of reusing objDoc, so the second pass
                    // goes through GetAllSetUpIni after the SetSetUpPayWay calls.
                    objDoc = GetAllSetUpIni;
                    objNode = objDoc.SelectSingleNode("Database");
                    if (objNode != null)
                    {
                        IEnumerator etr = objNode.ChildNodes.GetEnumerator();
                        try
                        {
                            while (etr.MoveNext())
                            {
                                XmlNode Dr = (XmlNode)etr.Current;
                                listPayWay.Add(Dr.Name);
                            }
                        }
                        finally
                        {
                            IDisposable disposeClass = etr as IDisposable;
                            if (disposeClass != null)
                                disposeClass.Dispose();
                        }
                    }
                }
                return listPayWay.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// 读取config节点
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static int GetSetUpIni(string nodeName,int _default)
        {
            string strValue = GetSetUpIni(nodeName);

            // A null string converts to 0, but non-numeric text throws FormatException.
            int getValue = Convert.ToInt32(strValue);

            // A stored "0" is treated like a missing value, so this overload can never return 0
            // unless _default is 0.
            if (getValue == 0)
            {
                getValue = _default;
            }
            return getValue;
        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="strFromPath"></param>
        /// <param name="strToPath"></param>
        public static void CopyFolder(string strFromPath, string strToPath)
        {
            string strFolderName = "";
            string[] filenames = null;
            if (Directory.Exists(strFromPath))
            {
                // Takes the text after the last backslash, so "C:\\a\\b" gives "b". A trailing
                // backslash gives an empty name, and files then land directly in strToPath.
                strFolderName = strFromPath.Substring(strFromPath.LastIndexOf("\\") + 1, strFromPath.Length - strFromPath.LastIndexOf("\\") - 1);

                if (!Directory.Exists(strToPath + "\\" + strFolderName))
                {
                    Directory.CreateDirectory(strToPath + "\\" + strFolderName);
                }
                filenames = Directory.GetFiles(strFromPath);
            }
            else
            {
                // A missing source returns without creating anything at the target.
                return;
            }

            for (int i = 0; i < filenames.Length; i++)
            {
                string file = filenames[i];
                string currentFileName = file.Substring(file.LastIndexOf("\\") + 1, file.Length - file.LastIndexOf("\\") - 1);

                // Passing true overwrites files that already exist at the target.
                File.Copy(filenames[i], strToPath + "\\" + strFolderName + "\\" + currentFileName, true);
            }
            DirectoryInfo dir = new DirectoryInfo(strFromPath);
            DirectoryInfo[] dirs = dir.GetDirectories();
            for (int j = 0; j < dirs.Length; j++)
            {
                string str1 = strFromPath + "\\" + dirs[j].ToString();
                // Recurses with the new folder as the target, so each subfolder is recreated
                // beneath it and the tree shape is kept.
                CopyFolder(str1, strToPath + "\\" + strFolderName);
            }
        }
        /// <summary>
        /// 初始化登录信息
        /// </summary>
        public static void InitalLogin()
        {
            // Values already set, for example by a login screen, are kept and not replaced from
            // config.
            if (string.IsNullOrEmpty(GlobalStatic._UserName))
            {
                //登陆用户名
                GlobalStatic._UserName = GetSetUpIni("LoginName");
            }
            if (string.IsNullOrEmpty(GlobalStatic._UserPwd))
            {
                //登陆密码
                GlobalStatic._UserPwd = GetSetUpIni("LoginPass");
            }
        }
    }
}
