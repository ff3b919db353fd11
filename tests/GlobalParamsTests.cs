/*
 * xUnit tests drive the static GlobalStatic properties and ConfigInfo helpers against throwaway
 * folders under the temp path. Most tests first call NewAppFolders, or UseSettingsFile which
 * builds on it, to point GlobalStatic.AppStartFile and AppData at a fresh folder. They then use
 * SetStatic, which works through reflection, to clear private static caches or repoint
 * ConfigInfo's file paths, so the next read goes to disk instead of returning a value already held
 * in memory. Because these statics are shared by the whole process, the class joins the "Global
 * settings" collection, which stops its tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GlobalParams;
using M_Model;
using Xunit;

namespace Tests
{
    /// <summary>The tests that set GlobalStatic's paths and settings run alone.</summary>
    [CollectionDefinition("Global settings", DisableParallelization = true)]
    public class GlobalSettingsCollection
    {
        /// <summary>A fresh temp folder as GlobalStatic.AppData and AppStartFile.</summary>
        internal static string NewAppFolders()
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so each call gets its own
            // folder and a test does not see files that another test left behind.
            string dir = Path.Combine(Path.GetTempPath(), "h2-" + Guid.NewGuid().ToString("N"));
            // Only the app subfolder is created; the data folder named by AppData is not created
            // here.
            Directory.CreateDirectory(Path.Combine(dir, "app"));
            GlobalStatic.AppStartFile = Path.Combine(dir, "app", "app.exe");
            GlobalStatic.AppData = Path.Combine(dir, "data");
            return dir;
        }

        /// <summary>
        /// Writes a static field by name, public or not. GetField returns null for an unknown name,
        /// so a misspelt field name makes this call throw a NullReferenceException.
        /// </summary>
        internal static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }

    [Collection("Global settings")]
    public class GlobalParamsTests
    {
        /// <summary>
        /// Points ConfigInfo at a settings file that holds only the element rootName. With the
        /// hidden-string placeholders, setting K sits at the XPath "S240" + K and new settings go
        /// under "S256", so only a document element of that name can match.
        /// </summary>
        static string UseSettingsFile(string rootName)
        {
            NewAppFolders();
            // This is the same AppData-relative path that InitalParmWritesAndLoadsTheDefaults
            // expects the settings file to have.
            string file = Path.Combine(GlobalStatic.AppDataWelbeno, "S876");
            File.WriteAllText(file, "<" + rootName + " />");
            // Both the settings path and the backup path move to the new file. Clearing
            // cachedDocument makes the next access parse this file instead of reusing a document
            // loaded by an earlier test.
            SetStatic(typeof(ConfigInfo), "iniFilePath", file);
            SetStatic(typeof(ConfigInfo), "backupFilePath", file + ".bak");
            SetStatic(typeof(ConfigInfo), "cachedDocument", null);
            return file;
        }

        static string NewAppFolders() { return GlobalSettingsCollection.NewAppFolders(); }

        static void SetStatic(Type type, string field, object value) { GlobalSettingsCollection.SetStatic(type, field, value); }

        [Fact]
        public void PrintTemplatesAreWrittenWithDefaultsAndReadBackAfterAChange()
        {
            NewAppFolders();
            // With the cache cleared on a fresh folder, the getter finds no file, returns the
            // default and, as the next assertions show, also writes that default to disk.
            SetStatic(typeof(GlobalStatic), "refundTemplateText", null);
            string file = Path.Combine(GlobalStatic.AppData, "Welbeno", "S0", "RefundMoneyTemplate");

            Assert.StartsWith("模板1：", GlobalStatic.RefundMoneyTemplate);
            Assert.Equal(GlobalStatic.RefundMoneyTemplate, File.ReadAllText(file));

            GlobalStatic.RefundMoneyTemplate = "退款 {SfagPayMoney}";
            // Clearing the cache again means the read below must come from the file the setter
            // wrote, not from memory.
            SetStatic(typeof(GlobalStatic), "refundTemplateText", null);
            Assert.Equal("退款 {SfagPayMoney}", GlobalStatic.RefundMoneyTemplate);
        }

        [Fact]
        public void AnEmptiedTemplateComesBackAsTheDefault()
        {
            NewAppFolders();
            SetStatic(typeof(GlobalStatic), "shiftTemplateText", null);
            // Setting an empty string and reading it back shows that the getter replaces an empty
            // template with its default text.
            GlobalStatic.ShiftTemplate = "";
            Assert.StartsWith("物业有限公司", GlobalStatic.ShiftTemplate);
        }

        [Fact]
        public void TicketSetsSaveAndLoadWithTheirItems()
        {
            NewAppFolders();
            var set = new M_TicketSet { OverContent = "谢谢惠顾", PrinterShopName = "一号店" };
            // Two items with different Checked values check that each item's name and flag both
            // survive the save, and that their order is kept.
            set.PayTicketSetArray.Add(new M_PayTicketSetItem { Name = "支付宝", Checked = true });
            set.PayTicketSetArray.Add(new M_PayTicketSetItem { Name = "现金", Checked = false });
            GlobalStatic.PayTicketSet = set;
            // Clearing the cache forces the getter below to deserialize the saved file.
            SetStatic(typeof(GlobalStatic), "payTicketSetCache", null);

            M_TicketSet back = GlobalStatic.PayTicketSet;
            Assert.Equal("谢谢惠顾", back.OverContent);
            Assert.Equal("一号店", back.PrinterShopName);
            Assert.Equal(new[] { "支付宝=True", "现金=False" }, back.PayTicketSetArray.ConvertAll(i => i.Name + "=" + i.Checked));
        }

        [Fact]
        public void AMissingTicketSetFileGivesNull()
        {
            NewAppFolders();
            // A fresh folder has no file for this set; with its cache cleared, the getter gives
            // null, not a default object.
            SetStatic(typeof(GlobalStatic), "refundMoneySetCache", null);
            Assert.Null(GlobalStatic.RefundMoenySet);
        }

        [Fact]
        public void HotKeyTextConvertsBothWays()
        {
            var hotKey = new M_HotKey { Key = Keys.A, KeyModifier = KeyModifiers.Ctrl, RealKeyModifier = Keys.ControlKey };
            // The text is the real modifier's name, then the separator S5980, then the key name;
            // ConvertHotKey splits it back and restores all three fields.
            string text = hotKey.GetHotKeyChar();
            M_HotKey back = text.ConvertHotKey();

            Assert.Equal("ControlKey" + "S5980" + "A", text);
            Assert.Equal(Keys.A, back.Key);
            Assert.Equal(KeyModifiers.Ctrl, back.KeyModifier);
            Assert.Equal(Keys.ControlKey, back.RealKeyModifier);
            // Text with no separator is read as a key alone.
            Assert.Equal(Keys.F5, "F5".ConvertHotKey().Key);
        }

        [Fact]
        public void NumericHotKeyKeepsTheModifier()
        {
            // The numeric form is two Keys values joined by a comma: 17 is Keys.ControlKey and 65
            // is Keys.A. The Ctrl KeyModifier is derived from the real modifier.
            M_HotKey hotKey = ConfigInfo.GetHotKeyFromChar("17,65");
            Assert.Equal(Keys.A, hotKey.Key);
            Assert.Equal(Keys.ControlKey, hotKey.RealKeyModifier);
            Assert.Equal(KeyModifiers.Ctrl, hotKey.KeyModifier);
        }

        [Fact]
        public void ScreenPointKeepsAPointOnTheScreenAndResetsAnAxisOffIt()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            var inside = new Point(area.X + 10, area.Y + 10);
            Assert.Equal(inside, ScreenHelper.GetScreenPoint(inside));
            // An X far past the right edge is reset to 0, while the Y, which is still on screen,
            // is kept, so each axis is checked on its own.
            Assert.Equal(new Point(0, inside.Y), ScreenHelper.GetScreenPoint(new Point(area.Right + 99999, inside.Y)));
        }

        [Theory]
        [InlineData("Y", true)]
        [InlineData("True", true)]
        [InlineData("true", true)]
        [InlineData("1", true)]
        [InlineData("S990", true)]
        [InlineData("N", false)]
        [InlineData("False", false)]
        [InlineData("0", false)]
        [InlineData("", false)]
        public void ToBoolValueReadsEveryFormTheSettersWrite(string stored, bool expected)
        {
            // Each row is checked against the token from LookupString(990). Y, True in either
            // case, 1 and the literal S990 count as true; N, False, 0 and an empty string count as
            // false.
            Assert.Equal(expected, ConfigInfo.ToBoolValue(stored, ConfigInfo.LookupString(990)));
        }

        [Fact]
        public void ToBoolValueAgainstTheFalseTokenMatchesFalseForms()
        {
            // Against LookupString(1066) the result flips, with "0" true and "1" false, so the
            // second argument decides which forms count as a match.
            Assert.True(ConfigInfo.ToBoolValue("0", ConfigInfo.LookupString(1066)));
            Assert.False(ConfigInfo.ToBoolValue("1", ConfigInfo.LookupString(1066)));
        }

        [Fact]
        public void TheFiveWritePathsSaveIntoTheSettingsFile()
        {
            string file = UseSettingsFile("S256");
            // Each value is the current one plus one, or negated, so the stored text must differ
            // from whatever was there before, and the assertions prove that a write happened.
            int port = GlobalStatic.ProxyPort + 1, rate = GlobalStatic.VirtualPortBaurateIn + 1, delay = GlobalStatic.DelayedStartTime + 1;
            GlobalStatic.ProxyPort = port;
            GlobalStatic.EnableInspireScanCode = !GlobalStatic.EnableInspireScanCode;
            GlobalStatic.VirtualPortBaurateIn = rate;
            GlobalStatic.DelayedStartTime = delay;
            // The file path is just a distinct string here; it is saved under the element S4140.
            GlobalStatic.URLHost = file;

            var doc = new XmlDocument();
            // Reloading the file from disk, instead of reading through ConfigInfo, shows that each
            // setter saved it.
            doc.Load(file);
            Assert.Equal(port.ToString(), doc.SelectSingleNode("S256/ProxyPort").InnerText);
            Assert.Equal(GlobalStatic.EnableInspireScanCode.ToString(), doc.SelectSingleNode("S256/EnableInspireScanCode").InnerText);
            Assert.Equal(rate.ToString(), doc.SelectSingleNode("S256/VirtualPortBaurateIn").InnerText);
            Assert.Equal(delay.ToString(), doc.SelectSingleNode("S256/DelayedStartTime").InnerText);
            Assert.Equal(file, doc.SelectSingleNode("S256/S4140").InnerText);
        }

        [Fact]
        public void ASecondReaderWaitsForTheSettingsFileTheFirstIsStillLoading()
        {
            string file = UseSettingsFile("S256"), fifo = file + ".fifo";
            // mkfifo creates a named pipe, so this test needs a Unix-like system with mkfifo and
            // sh.
            Process.Start("mkfifo", fifo).WaitForExit();
            SetStatic(typeof(ConfigInfo), "iniFilePath", fifo);
            XmlNode seen = null;
            // ToString only forces the GetAllSetUpIni getter; cachedDocument was cleared by
            // UseSettingsFile, so this access must load the file.
            var first = new Thread(() => ConfigInfo.GetAllSetUpIni.ToString());
            var second = new Thread(() => seen = ConfigInfo.GetAllSetUpIni.SelectSingleNode("S256"));
            // The settings file is a named pipe: the first reader stays inside Load until the writer,
            // which says "opened" once that reader has the pipe open, passes on the text.
            var writer = Process.Start(new ProcessStartInfo("sh", "-c \"exec 3>$0; echo opened; cat >&3\" " + fifo)
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                first.Start();
                // The writer prints its line only after its open for writing returns, which
                // happens once the first thread has opened the pipe, so the second thread starts
                // while the first is still in Load.
                writer.StandardOutput.ReadLine();
                second.Start();
                // The bounded join gives the second thread time to enter the getter while the
                // first is blocked, without hanging the test if the second thread waits.
                second.Join(500);
                writer.StandardInput.Write("<S256 />");
                // Closing stdin ends cat, which closes the pipe, so the first Load gets
                // end-of-file and completes.
                writer.StandardInput.Close();
                first.Join();
                second.Join();
            }
            finally
            {
                // Restoring the regular file path and deleting the pipe happen even if a thread or
                // the writer fails.
                SetStatic(typeof(ConfigInfo), "iniFilePath", file);
                File.Delete(fifo);
            }
            // seen is non-null only if the second thread got back a document that contains the
            // S256 element.
            Assert.NotNull(seen);
        }

        [Fact]
        public void AHotKeySavedByItsSetterIsReadBackByTheLoader()
        {
            UseSettingsFile("S240KeysReceiveMoeny");
            GlobalStatic._KeysReceiveMoeny = new M_HotKey();
            GlobalStatic.KeysReceiveMoeny = new M_HotKey { Key = Keys.F2, KeyModifier = KeyModifiers.Alt, RealKeyModifier = Keys.Menu };

            // ReadHotKey returns an object, hence the cast; it reads what the setter just wrote to
            // the file.
            var back = (M_HotKey)ConfigInfo.ReadHotKey("KeysReceiveMoeny");
            Assert.Equal(Keys.F2, back.Key);
            Assert.Equal(KeyModifiers.Alt, back.KeyModifier);
            Assert.Equal(Keys.Menu, back.RealKeyModifier);
        }

        [Fact]
        public void TheLoginNameSavedByItsSetterIsRestoredByInitalLogin()
        {
            UseSettingsFile("S240LoginName");
            GlobalStatic.CurrentUser = new M_People();
            GlobalStatic._UserName = null;
            GlobalStatic.UserName = "收银员";
            // Clearing _UserName after the setter means the name asserted below can only have come
            // back through InitalLogin reading the file.
            GlobalStatic._UserName = null;

            ConfigInfo.InitalLogin();
            Assert.Equal("收银员", GlobalStatic.UserName);
        }

        [Fact]
        public void HotKeyMapsAreSavedInOneSectionThatReadsBack()
        {
            string file = UseSettingsFile("Root");
            var a = new M_HotKey { Key = Keys.A, KeyModifier = KeyModifiers.Ctrl, RealKeyModifier = Keys.ControlKey };
            var b = new M_HotKey { Key = Keys.B };
            ConfigInfo.SetM_HotKey_Maps(new List<M_HotKey_Map> { new M_HotKey_Map { yuan = a, to1 = b, to2 = b } });
            // The second call replaces the earlier section instead of appending to it: afterwards
            // there is one section, holding the two maps of the second list.
            ConfigInfo.SetM_HotKey_Maps(new List<M_HotKey_Map> { new M_HotKey_Map { yuan = b, to1 = a, to2 = a }, new M_HotKey_Map { yuan = a, to1 = b, to2 = b } });

            var doc = new XmlDocument();
            doc.Load(file);
            XmlNodeList sections = doc.SelectNodes("Root/M_HotKey_Maps");
            Assert.Equal(1, sections.Count);
            Assert.Equal(2, sections[0].ChildNodes.Count);
            // The first child is the first map of the second list, whose to1 is a, so it reads
            // back as A with Ctrl.
            M_HotKey to1 = ConfigInfo.GetHotKeyFromChar(sections[0].ChildNodes[0].Attributes["to1"].InnerText);
            Assert.Equal(Keys.A, to1.Key);
            Assert.Equal(KeyModifiers.Ctrl, to1.KeyModifier);
        }

        [Fact]
        public void AClearTableHotKeyWithAltReadsBackWithItsModifier()
        {
            string file = UseSettingsFile("图像处理");
            var table = new M_ClearTable { KeyGroup = new M_HotKey { Key = Keys.A, KeyModifier = KeyModifiers.Alt, RealKeyModifier = Keys.Menu } };
            // The assertions show each table written as an Image element under the section named
            // by the second argument, with its hot key in the KeyGroup attribute.
            ConfigInfo.SetSetClearTable(new List<M_ClearTable> { table }, "通用");

            var doc = new XmlDocument();
            doc.Load(file);
            M_HotKey back = ConfigInfo.GetHotKeyFromChar(doc.SelectSingleNode("图像处理/通用/Image").Attributes["KeyGroup"].InnerText);
            Assert.Equal(Keys.A, back.Key);
            Assert.Equal(KeyModifiers.Alt, back.KeyModifier);
            Assert.Equal(Keys.Menu, back.RealKeyModifier);
        }

        [Fact]
        public void InitalParmWritesAndLoadsTheDefaults()
        {
            string file = UseSettingsFile("S256");
            try
            {
                // An ArgumentException from resolving the printer encoding is tolerated; the
                // settings written and loaded before that point are still checked.
                ConfigInfo.InitalParm();
            }
            catch (ArgumentException)
            {
                // The printer encoding's name is a hidden-string placeholder (ConfigInfo.InitalParm.cs, ResolveEncoding).
            }

            // The settings file lies at S876 in the Welbeno subfolder under AppData, as
            // UseSettingsFile placed it through AppDataWelbeno.
            Assert.Equal(file, Path.Combine(GlobalStatic.AppData, "Welbeno", "S876"));
            var doc = new XmlDocument();
            doc.Load(file);
            // The default of 50 is both written under S1230 and loaded into ScanCodeTimeOut; the
            // other values are the defaults for a fresh file.
            Assert.Equal("50", doc.SelectSingleNode("S256/S1230").InnerText);
            Assert.Equal(50, GlobalStatic.ScanCodeTimeOut);
            Assert.Equal(9600, GlobalStatic.ProxyPort);
            Assert.True(GlobalStatic.IsPayEnable);
            Assert.False(GlobalStatic.KeyBoardDebug);
            Assert.True(GlobalStatic.ScanCodeAutoMoneyPage);
        }

        [Fact]
        public void TheHotKeyListsHoldTheHotKeysInitalParmLoads()
        {
            UseSettingsFile("S256");
            try
            {
                ConfigInfo.InitalParm();
            }
            catch (ArgumentException)
            {
                // As above: the printer encoding's name is a placeholder.
            }

            Assert.DoesNotContain(null, GlobalStatic.listPageHotKey);
            Assert.DoesNotContain(null, GlobalStatic.listHotKey);
            // Assert.Same shows that the list holds the very object loaded into _KeyCloseForm, at
            // index 6.
            Assert.Same(GlobalStatic._KeyCloseForm, GlobalStatic.listHotKey[6]);
        }
    }
}
