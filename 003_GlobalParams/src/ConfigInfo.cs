/*
 * Keeps application settings in an XML document that is loaded once into a static cache and shared
 * by every caller. The first read loads the settings file, falls back to a backup copy if loading
 * fails, and otherwise builds a new document with a single root element. Setters change a node in
 * the cached document under cacheLock and then call Save. Save writes both the main file and the
 * backup, but only while IsSave is true. The two point properties and the two path properties are
 * built on the same settings store and the application-data folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Xml;

namespace GlobalParams
{
	public partial class ConfigInfo
	{
		private static Point originPoint;

		private static Point _moneyReceivePoint;

		private static string backupFilePath;

		private static string iniFilePath;

		/// <summary>
		/// The one shared settings document, read without a lock once set; loadLock guards only its
		/// first load, and cacheLock guards edits and file writes.
		/// </summary>
		private static XmlDocument cachedDocument;

		private static object loadLock = new object();

		/// <summary>
		/// Gates every write: while false, Save returns false and nothing reaches disk, though
		/// in-memory edits still apply.
		/// </summary>
		public static bool IsSave = false;

		private static object cacheLock = new object();

		private static string urlSunFlower;

		private static string urlSerialPortMonitor;

		private static string urlVirtualPort;

		private static string reservedTextD;

		public static string PrinterTemplatePath
		{
			get
			{
				// The directory is created on each read if it is absent, so callers always get a
				// path that exists; DataSavePath below does the same.
				string text = Path.Combine(GetAppData(), LookupString(0));
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				return text;
			}
		}

		public static string DataSavePath
		{
			get
			{
				string text = Path.Combine(GetAppData(), LookupString(34));
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				return text;
			}
		}

		public static Point StartPoint
		{
			get
			{
				return originPoint;
			}
			set
			{
				// Unchanged input skips both the conversion and the write; e.g. with (10,20)
				// stored, setting (10,20) stores it as given.
				if (value.X != originPoint.X || value.Y != originPoint.Y)
				{
					value = GetScreenPoint(value);
					// Compared again after GetScreenPoint, so a value that converts to the stored
					// point is not written; the stored field takes the converted value either way.
					if (value.X != originPoint.X || value.Y != originPoint.Y)
					{
						SetSetUpIni(LookupString(58), value.X + LookupString(82) + value.Y);
					}
				}
				originPoint = value;
			}
		}

		public static Point MoneyReceivePoint
		{
			get
			{
				return _moneyReceivePoint;
			}
			set
			{
				if (value.X != _moneyReceivePoint.X || value.Y != _moneyReceivePoint.Y)
				{
					value = GetScreenPoint(value);
					if (value.X != _moneyReceivePoint.X || value.Y != _moneyReceivePoint.Y)
					{
						SetSetUpIni(LookupString(88), value.X + LookupString(82) + value.Y);
					}
				}
				_moneyReceivePoint = value;
			}
		}

		public static XmlDocument GetAllSetUpIni
		{
			get
			{
				// Double-checked: the unlocked test serves every call after the first load, and
				// the test under the lock stops a second thread from loading again.
				if (cachedDocument != null)
				{
					return cachedDocument;
				}
				bool lockTaken = false;
				try
				{
					Monitor.Enter(loadLock, ref lockTaken);
					if (cachedDocument != null)
					{
						return cachedDocument;
					}
					if (File.Exists(iniFilePath))
					{
						try
						{
							// cachedDocument is assigned only once the file is loaded, so a reader on
							// the unlocked fast path never sees a document still being loaded; a failed
							// load leaves it null, and every catch path below sets it before returning.
							XmlDocument document = new XmlDocument();
							document.Load(iniFilePath);
							cachedDocument = document;
						}
						catch (Exception e)
						{
							LogError(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(136), e);
							if (File.Exists(backupFilePath))
							{
								try
								{
									// The backup overwrites the main file before it is loaded, so
									// the next start reads the restored copy.
									File.Copy(backupFilePath, iniFilePath, true);
									XmlDocument document = new XmlDocument();
									document.Load(iniFilePath);
									cachedDocument = document;
									return cachedDocument;
								}
								catch
								{
									LogError(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(160), e);
									// If the backup cannot be used either, settings restart from
									// an empty root, and the Save inside InitializeDocument
									// overwrites both files when IsSave is true.
									InitializeDocument();
									return cachedDocument;
								}
							}
							InitializeDocument();
							return cachedDocument;
						}
						return cachedDocument;
					}
					InitializeDocument();
					return cachedDocument;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(loadLock);
					}
				}
			}
		}

		private static void InitializeDocument()
		{
			XmlDocument document = new XmlDocument();
			XmlNode root = document.CreateElement(LookupString(186));
			document.AppendChild(root);
			cachedDocument = document;
			// Saved immediately so the empty root replaces a missing or unreadable file on disk.
			Save(cachedDocument);
			LogInfo(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(198));
		}

		public static void SetSetUpIni(string nodeName, int nodeValue)
		{
			SetSetUpIni(nodeName, nodeValue.ToString());
		}

		public static void SetSetUpIni(string nodeName, string nodeValue)
		{
			XmlDocument getAllSetUpIni = GetAllSetUpIni;
			// The change is made under the lock that Save holds, so two setters do not both add the
			// node and no save writes the document while it is being changed.
			lock (cacheLock)
			{
				XmlNode xmlNode = getAllSetUpIni.SelectSingleNode(LookupString(240) + nodeName);
				if (xmlNode == null)
				{
					XmlNode xmlNode2 = getAllSetUpIni.SelectSingleNode(LookupString(256));
					xmlNode = getAllSetUpIni.CreateElement(nodeName);
					xmlNode2.AppendChild(xmlNode);
				}
				xmlNode.InnerText = nodeValue;
			}
			// Saved outside the lock block because Save takes cacheLock itself; the log line
			// records whether the main file was written.
			bool saved = Save(getAllSetUpIni);
			var v = new object[9];
			v[0] = LookupString(126);
			v[1] = Process.GetCurrentProcess().Id;
			v[2] = LookupString(270);
			v[3] = nodeValue;
			v[4] = LookupString(298);
			v[5] = nodeName;
			v[6] = LookupString(312);
			v[7] = saved ? LookupString(352) : LookupString(344);
			v[8] = LookupString(360);
			LogInfo(string.Concat(v));
		}

		public static string GetSetUpIni(string nodeName)
		{
			XmlNode setUpNode = GetSetUpNode(nodeName);
			if (setUpNode != null)
			{
				return setUpNode.InnerText;
			}
			// Returns an empty string for a missing node, while GetSetUpIni2 returns null, so
			// callers can tell a missing setting from an empty one.
			return "";
		}

		public static string GetSetUpIni2(string nodeName)
		{
			XmlNode setUpNode = GetSetUpNode(nodeName);
			if (setUpNode != null)
			{
				return setUpNode.InnerText;
			}
			return null;
		}

		public static XmlNode GetSetUpNode(string nodeName)
		{
			// A blank name returns null without loading the document.
			if (string.IsNullOrWhiteSpace(nodeName))
			{
				return null;
			}
			return GetAllSetUpIni.SelectSingleNode(LookupString(240) + nodeName);
		}

		public static void SetSetUpPayWay(string nodeName, string nodeValue, string payName, string fileName = "葫芦到账")
		{
			XmlDocument getAllSetUpIni = GetAllSetUpIni;
			// The container element is created on first use, under the node found by the same path
			// SetSetUpIni uses as a parent; the per-name child is then found by a path relative to
			// that container.
			XmlNode xmlNode = getAllSetUpIni.SelectSingleNode(LookupString(256));
			XmlNode xmlNode2 = getAllSetUpIni.SelectSingleNode(LookupString(382));
			if (xmlNode2 == null)
			{
				xmlNode2 = getAllSetUpIni.CreateElement(LookupString(410));
				xmlNode.AppendChild(xmlNode2);
			}
			XmlNode xmlNode3 = xmlNode2.SelectSingleNode(nodeName);
			if (xmlNode3 == null)
			{
				xmlNode3 = getAllSetUpIni.CreateElement(nodeName);
				xmlNode2.AppendChild(xmlNode3);
			}
			((XmlElement)xmlNode3).SetAttribute(LookupString(426), fileName);
			((XmlElement)xmlNode3).SetAttribute(LookupString(446), payName);
			xmlNode3.InnerText = nodeValue;
			bool saved = Save(getAllSetUpIni);
			var v = new object[9];
			v[0] = LookupString(126);
			v[1] = Process.GetCurrentProcess().Id;
			v[2] = LookupString(458);
			v[3] = payName;
			v[4] = LookupString(298);
			v[5] = nodeName;
			v[6] = LookupString(312);
			v[7] = saved ? LookupString(352) : LookupString(344);
			v[8] = LookupString(360);
			LogInfo(string.Concat(v));
		}

		public static bool Save(XmlDocument _doc)
		{
			bool flag = false;
			if (!IsSave)
			{
				return flag;
			}
			bool lockTaken = false;
			try
			{
				Monitor.Enter(cacheLock, ref lockTaken);
				try
				{
					_doc.Save(iniFilePath);
					// Only the main file's write sets the result; a failed backup write is logged
					// but does not change the return value.
					flag = true;
				}
				catch (Exception e)
				{
					LogFatal(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(494), e);
				}
				try
				{
					// FileMode.Create truncates any existing backup, so the backup always mirrors
					// the document just saved.
					using (FileStream fileStream = new FileStream(backupFilePath, FileMode.Create, FileAccess.Write, FileShare.Write))
					{
						_doc.Save(fileStream);
					}
				}
				catch (Exception e2)
				{
					LogFatal(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(518), e2);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(cacheLock);
				}
			}
			return flag;
		}

		public static XmlNode GetSetUpPayWay(string nodeName)
		{
			// Uses its own path prefix, so it reads the elements that SetSetUpPayWay writes under
			// its container rather than the settings read by GetSetUpNode.
			return GetAllSetUpIni.SelectSingleNode(LookupString(544) + nodeName);
		}
	}
}
