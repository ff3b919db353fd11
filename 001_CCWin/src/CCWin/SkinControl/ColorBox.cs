/*
 * Provides a color picker control and its event data. Clicking one of sixteen palette cells
 * changes the selection, requests a repaint and raises ColorChanged. The layout is computed from
 * fixed constants instead of being stored, so OnPaint and OnMouseClick both call CellRectangle and
 * always agree on where each cell is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 颜色改变事件数据
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        private Color color;

        public ColorChangedEventArgs(Color color)
        {
            this.color = color;
        }

        /// <summary>
        /// 新的颜色
        /// </summary>
        public Color Color
        {
            get { return this.color; }
        }
    }

    /// <summary>
    /// 截图用的取色板：左侧为当前颜色，右侧两行共 16 种颜色，点击选色并引发 ColorChanged。
    /// </summary>
    [ToolboxItem(false)]
    public class ColorBox : Control
    {
        public delegate void ColorChangedHandler(object sender, ColorChangedEventArgs e);

        /// <summary>
        /// 选中的颜色改变时发生
        /// </summary>
        public event ColorChangedHandler ColorChanged;

        private static readonly Color[] Palette = new Color[]
        {
            Color.Black, Color.Gray, Color.Maroon, Color.Olive, Color.Green, Color.Teal, Color.Navy, Color.Purple,
            Color.White, Color.Silver, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta
        };

        /// <summary>
        /// Cells are 14 pixels square on a 16-pixel pitch, which leaves a 2-pixel gap. With 8
        /// columns, the 16 colors form two rows.
        /// </summary>
        private const int CellSize = 14;
        private const int CellStep = 16;
        private const int Columns = 8;

        private Color selectedColor = Color.Red;

        public ColorBox()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            this.Size = new Size(165, 35);
        }

        /// <summary>
        /// 选中的颜色，初始为红色
        /// </summary>
        [Browsable(false)]
        public Color SelectedColor
        {
            get { return this.selectedColor; }
        }

        private Rectangle SwatchRectangle
        {
            // The swatch spans two cell rows and is centered vertically. At the default height of
            // 35 it sits at (3, 2) with a size of 30x30.
            get { return new Rectangle(3, (this.Height - 2 * CellStep) / 2 + 1, 2 * CellStep - 2, 2 * CellStep - 2); }
        }

        /// <summary>
        /// 第 index 个颜色格的位置
        /// </summary>
        private Rectangle CellRectangle(int index)
        {
            Rectangle swatch = this.SwatchRectangle;
            // Index 10 falls in column 2, row 1, so at the default height its cell is at x = 33 +
            // 4 + 32 = 69 and y = 2 + 16 = 18.
            return new Rectangle(swatch.Right + 4 + (index % Columns) * CellStep, swatch.Top + (index / Columns) * CellStep, CellSize, CellSize);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            for (int i = 0; i < Palette.Length; i++)
            {
                if (this.CellRectangle(i).Contains(e.Location))
                {
                    // Clicking the color that is already selected does nothing, so ColorChanged
                    // fires only on a real change, after the repaint is requested.
                    if (this.selectedColor != Palette[i])
                    {
                        this.selectedColor = Palette[i];
                        this.Invalidate();
                        if (this.ColorChanged != null)
                        {
                            this.ColorChanged(this, new ColorChangedEventArgs(this.selectedColor));
                        }
                    }
                    // Cells do not overlap, so the first hit ends the search. Clicks in the gaps
                    // or on the swatch change nothing.
                    break;
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            Rectangle swatch = this.SwatchRectangle;
            using (SolidBrush brush = new SolidBrush(this.selectedColor))
            {
                g.FillRectangle(brush, swatch);
                g.DrawRectangle(Pens.Gray, swatch);
                for (int i = 0; i < Palette.Length; i++)
                {
                    Rectangle cell = this.CellRectangle(i);
                    // One brush is reused by recoloring it for each cell. The cell matching the
                    // selection, which is Red at start, is outlined in black.
                    brush.Color = Palette[i];
                    g.FillRectangle(brush, cell);
                    g.DrawRectangle(Palette[i] == this.selectedColor ? Pens.Black : Pens.Gray, cell);
                }
            }
            base.OnPaint(e);
        }
    }
}
