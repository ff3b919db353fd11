/*
 * Wraps one TabPage, set once by the constructor and exposed read-only through ColseTabPage.
 */
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class TabPageEventArgs
    {
        TabPage closeTabPage;
        public TabPage ColseTabPage { get { return closeTabPage; } }
        public TabPageEventArgs(TabPage ColseTabPage)
        {
            closeTabPage = ColseTabPage;
        }
    }
}
