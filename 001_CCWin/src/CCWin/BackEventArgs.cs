/*
 * Wraps two images given once to the constructor and exposes them through get-only properties; no
 * member of the class replaces them afterwards, so each instance stays fixed once created.
 */
using System.Runtime.CompilerServices;
using System.Drawing;

namespace CCWin
{
    public class BackEventArgs
    {
        private Image beforeBack = null;
        public Image BeforeBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return beforeBack; }
        }
        private Image afterBack = null;
        public Image AfterBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return afterBack; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BackEventArgs(Image beforeBack, Image afterBack)
        {
            this.beforeBack = beforeBack;
            this.afterBack = afterBack;
        }
    }
}
