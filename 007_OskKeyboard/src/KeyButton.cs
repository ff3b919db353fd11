using System.Drawing;
using System.Windows.Forms;

namespace Wr4Abl6gB3AFS16cqx
{
    /// <summary>
    /// One key of the on-screen keyboard: a button that paints itself in the colours below, by
    /// state (held down by the mouse, pressed or latched, under the mouse, plain). The names are
    /// the ones the form's helpers use.
    /// </summary>
    public class t89pu6YmuqGSYwvkbF : Button
    {
        /// <summary>The virtual-key code the key sends.</summary>
        public short kVDwgxyxKL;

        /// <summary>True for a modifier (Shift, Ctrl, Alt): a click latches it until the next key.</summary>
        public bool q6nwui9W7c;

        /// <summary>True draws a border of the border colour.</summary>
        public bool vuHwzL1Fyc;

        /// <summary>Border colour.</summary>
        public Color m9bwJrPTG6;

        /// <summary>Back and fore colour while pressed or latched.</summary>
        public Color QIrwXb8Tl4, MaIwhRBV2R;

        /// <summary>Back and fore colour while the mouse holds the key down.</summary>
        public Color t9RwnrDOxa, XWrweOEwU2;

        /// <summary>Back, border and fore colour while the mouse is over the key.</summary>
        public Color ABKw3fJ4sO, Dk5wFbqEO3, Mi6wy7Npge;

        private bool pressed, mouseDown, mouseOver;

        /// <summary>Pressed or latched: a latched modifier, or a key held on the physical keyboard.</summary>
        public bool Wvt2wXBP3V
        {
            get { return pressed; }
            set { pressed = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDown = e.Button == MouseButtons.Left;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = BackColor, fore = ForeColor, border = m9bwJrPTG6;
            if (mouseDown)
            {
                back = t9RwnrDOxa;
                fore = XWrweOEwU2;
            }
            else if (pressed)
            {
                back = QIrwXb8Tl4;
                fore = MaIwhRBV2R;
            }
            else if (mouseOver)
            {
                back = ABKw3fJ4sO;
                fore = Mi6wy7Npge;
                border = Dk5wFbqEO3;
            }
            e.Graphics.Clear(back);
            if (vuHwzL1Fyc)
            {
                using (Pen pen = new Pen(border))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, fore,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
