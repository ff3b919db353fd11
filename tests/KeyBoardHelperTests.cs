/*
 * Tests HelpFormThree.Read, which reads a number from a control at a configured place in another
 * program's window, and WindowText.search, which finds controls whose text shows a given number.
 * Each test writes the Windows lines through WindowsStandInCollection.Folder, then either sets the
 * window class, title, place and error range with Settings and calls Read, or runs a search.
 * Dispose puts WIN32_STANDIN_DIR back to the value read when the test object was created.
 */
using System;
using System.IO;
using System.Linq;
using GlobalParams;
using KeyBoardHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 006: reading an amount from another program's window, whose windows are the lines of the
    /// Windows stand-in's windows.txt (handle parent class title left top right bottom).
    /// </summary>
    [Collection("Windows stand-in")]
    public class KeyBoardHelperTests : IDisposable
    {
        private readonly string standInFolder = Environment.GetEnvironmentVariable("WIN32_STANDIN_DIR");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WIN32_STANDIN_DIR", standInFolder);
        }

        /// <summary>
        /// Control 0x102 spans 111,120 to 211,141 in window 0x100, whose origin is 100,100, so
        /// relative to that window its place is 11,20,111,41. 0x101 has an empty title, shown by
        /// the double space.
        /// </summary>
        private static readonly string[] Windows =
        {
            "0x100 0 CashForm 收银台 100 100 600 500",
            "0x101 0x100 Panel  110 120 590 300",
            "0x102 0x101 Edit ¥ 1,212.60 111 120 211 141",
            "0x103 0x101 Static 合计 300 120 400 141",
            "0x200 0 Notepad 记事本 700 100 900 300",
            "0x201 0x200 Edit 1212.60 710 110 800 130",
        };

        /// <summary>
        /// The window to read, by class and title, and the control's place in it, set as the settings
        /// loader (ConfigInfo.InitalParm) sets them. The setters save under a hidden XPath first,
        /// which the placeholder table cannot answer.
        /// </summary>
        private static void Settings(string className, string title, string place, int range)
        {
            GlobalStatic._FormclassName_Read = className;
            GlobalStatic._FormText_Read = title;
            GlobalStatic._FormLoaction_Read = place;
            GlobalStatic._FormErrorRange_Read = range;
        }

        [Fact]
        public void ReadGivesTheRoundedAmountOfTheControlAtTheConfiguredPlace()
        {
            WindowsStandInCollection.Folder(Windows);
            Settings("CashForm", "收银台", "10,20,110,40", 3);
            // The Edit text "¥ 1,212.60" is read as 1212.60 and rounded to 1213; handerControl
            // keeps the handle of the control that was read.
            Assert.Equal("1213", HelpFormThree.Read());
            Assert.Equal((IntPtr)0x102, HelpFormThree.handerControl);
        }

        [Fact]
        public void ReadIsEmptyWhenTheWindowIsMissingOrNoNumberSitsAtThePlace()
        {
            WindowsStandInCollection.Folder(Windows);
            Settings("NoSuch", "NoSuch", "10,20,110,40", 3);
            Assert.Equal("", HelpFormThree.Read());
            Assert.Equal(IntPtr.Zero, HelpFormThree.handerControl);
            // With range 0, the place 200,20,300,41 is exactly Static 0x103 (300-100, 120-100,
            // 400-100, 141-100), whose text holds no number, so Read gives an empty string.
            Settings("CashForm", "收银台", "200,20,300,41", 0);
            Assert.Equal("", HelpFormThree.Read());
        }

        [Fact]
        public void ReadFindsTheWindowByClassAloneThenByTitleAlone()
        {
            WindowsStandInCollection.Folder(Windows);
            // With the right class but a wrong title, and then the right title but a wrong class,
            // both reads still find window 0x100.
            Settings("CashForm", "other title", "10,20,110,40", 3);
            Assert.Equal("1213", HelpFormThree.Read());
            Settings("OtherClass", "收银台", "10,20,110,40", 3);
            Assert.Equal("1213", HelpFormThree.Read());
        }

        [Fact]
        public void ThePlaceMatchesWithinTheErrorRangeOnEveryEdge()
        {
            WindowsStandInCollection.Folder(Windows);
            // Against 11,20,111,41, each edge of 8,17,108,38 is off by exactly 3, so it matches; a
            // bottom of 37 is off by 4 and fails. A place with only three numbers gives an empty
            // string.
            Settings("CashForm", "收银台", "8,17,108,38", 3);
            Assert.Equal("1213", HelpFormThree.Read());
            Settings("CashForm", "收银台", "8,17,108,37", 3);
            Assert.Equal("", HelpFormThree.Read());
            Settings("CashForm", "收银台", "11,20,111", 3);
            Assert.Equal("", HelpFormThree.Read());
        }

        [Fact]
        public void SearchCollectsTheControlsShowingTheNumberLeavingOutTheCallersWindow()
        {
            WindowsStandInCollection.Folder(Windows);
            WindowText text = new WindowText();
            // Window 0x200 is left out along with its child, so only 0x102 matches, even though
            // its text has a currency sign and a comma; hWnd is its top-level window.
            text.search("1212.60", true, (IntPtr)0x200);
            WindowText.SEARCH_CONTROL found = Assert.Single(text.search_control);
            Assert.Equal((IntPtr)0x100, found.hWnd);
            Assert.Equal((IntPtr)0x102, found.cWnd);
            Assert.Equal(",0,0", found.cIndex);
        }

        [Fact]
        public void SearchAgainWithTheNewNumberKeepsOnlyTheControlsNowShowingIt()
        {
            string dir = WindowsStandInCollection.Folder(Windows);
            WindowText text = new WindowText();
            // With IntPtr.Zero nothing is left out, so both Edit controls match, in file order.
            text.search("1212.60", true, IntPtr.Zero);
            Assert.Equal(new[] { (IntPtr)0x102, (IntPtr)0x201 }, text.search_control.Select(c => c.cWnd));

            // Only the text of 0x102 changes, to 8.00; 0x201 still shows 1212.60.
            File.WriteAllLines(Path.Combine(dir, "windows.txt"), Windows.Select(l => l.Replace("1,212.60", "8.00")));
            // Searching again with the new number keeps only the controls now showing it, so 0x201
            // drops out.
            text.search("8.00", true, IntPtr.Zero);
            Assert.Equal((IntPtr)0x102, Assert.Single(text.search_control).cWnd);
        }
    }
}
