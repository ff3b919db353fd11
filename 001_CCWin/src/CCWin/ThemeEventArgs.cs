/*
 * Carries one TalteNiaMain instance, given to the constructor and readable only through the
 * get-only AfterTheme property, so the value stays fixed for the object's lifetime.
 */
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CCWin
{
    public class ThemeEventArgs
    {
        private TalteNiaMain afterTheme = null;
        public TalteNiaMain AfterTheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return afterTheme; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThemeEventArgs(TalteNiaMain afterTheme)
        {
            this.afterTheme = afterTheme;
        }

    }
}
