using System.Drawing;
using System.Windows.Forms;

namespace OskKeyboard
{
    /// <summary>
    /// One key of the on-screen keyboard: a button that paints itself in the colours below, by
    /// state (held down by the mouse, pressed or latched, under the mouse, plain).
    /// </summary>
    public class KeyButton : Button
    {
        /// <summary>The virtual-key code the key sends.</summary>
        public short KeyCode;

        /// <summary>True for a modifier (Shift, Ctrl, Alt): a click latches it until the next key.</summary>
        public bool IsModifier;

        /// <summary>True draws a border of the border colour.</summary>
        public bool HasBorder;

        /// <summary>Border colour.</summary>
        public Color BorderColor;

        /// <summary>Back and fore colour while pressed or latched.</summary>
        public Color PressedBackColor, PressedForeColor;

        /// <summary>Back and fore colour while the mouse holds the key down.</summary>
        public Color MouseDownBackColor, MouseDownForeColor;

        /// <summary>Back, border and fore colour while the mouse is over the key.</summary>
        public Color MouseOverBackColor, MouseOverBorderColor, MouseOverForeColor;

        private bool pressed, mouseDown, mouseOver;

        /// <summary>Pressed or latched: a latched modifier, or a key held on the physical keyboard.</summary>
        public bool Pressed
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
            Color back = BackColor, fore = ForeColor, border = BorderColor;
            if (mouseDown)
            {
                back = MouseDownBackColor;
                fore = MouseDownForeColor;
            }
            else if (pressed)
            {
                back = PressedBackColor;
                fore = PressedForeColor;
            }
            else if (mouseOver)
            {
                back = MouseOverBackColor;
                fore = MouseOverForeColor;
                border = MouseOverBorderColor;
            }
            e.Graphics.Clear(back);
            if (HasBorder)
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
