/*
 * Replaces a Graphics object's clip with a given region while drawing, then restores the earlier
 * clip on Dispose. It is meant for a using block around the clipped drawing.
 */
using System;
using System.Drawing;

namespace CCWin.SkinClass
{
    public class NewClipGraphics : IDisposable
    {
        private Region originalClip;
        private Region newClip;
        private Graphics targetGraphics;
        private bool disposeNewClip;


        public NewClipGraphics(Graphics g, Region newClip, bool disposeNewClip)
        {
            this.originalClip = g.Clip;
            this.targetGraphics = g;
            this.disposeNewClip = disposeNewClip;
            this.newClip = newClip;
            g.Clip = newClip;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.targetGraphics.Clip = originalClip;
            // The Clip setter takes a copy, so the saved region is freed here.
            originalClip.Dispose();

            // The new region is freed only when the caller passed ownership; otherwise the caller
            // still owns it.
            if (disposeNewClip)
            {
                this.newClip.Dispose();
            }
        }
    }
}
