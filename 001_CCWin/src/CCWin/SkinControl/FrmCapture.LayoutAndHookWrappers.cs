using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// A non-Control argument throws InvalidCastException. NoInlining keeps each helper in its
        /// own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control) 
        { 
            ((Control)control).PerformLayout(); 
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object hook) 
        { 
            // Returns UnLoadHook's own result. An argument that is not a MouseHook throws
            // InvalidCastException.
            return ((MouseHook)hook).UnLoadHook(); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Pen GetSteelBluePen() 
        { 
            // Pens.SteelBlue is a shared system pen; disposing it throws.
            return System.Drawing.Pens.SteelBlue; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetChangedColor(object args) 
        { 
            // Any EventArgs other than ColorChangedEventArgs throws InvalidCastException.
            return ((ColorChangedEventArgs)args).Color; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunDeferredCleanup()
        {
            Bootstrap.StaticInitializer.InitializeStartup();
            return;
        }
    }
}
