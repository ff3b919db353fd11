using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 画布设置：输入图片的宽和高，确定后由 ImageSize 取得。
    /// </summary>
    public class FrmSize : Form
    {
        private NumericUpDown widthBox;
        private NumericUpDown heightBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="size">当前画布大小</param>
        public FrmSize(Size size)
        {
            this.Text = "画布设置";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(200, 100);
            this.widthBox = this.AddSizeRow("宽度:", 12, size.Width);
            this.heightBox = this.AddSizeRow("高度:", 40, size.Height);
            this.okButton = new Button();
            this.okButton.Text = "确定";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.SetBounds(30, 70, 65, 23);
            this.cancelButton = new Button();
            this.cancelButton.Text = "取消";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.SetBounds(105, 70, 65, 23);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            // Enter and Esc press these buttons, and their DialogResult closes the form when it is
            // shown with ShowDialog.
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
        }

        /// <summary>
        /// 设置的画布大小
        /// </summary>
        public Size ImageSize
        {
            // Both boxes stay within 1..10000, so the int casts never overflow and the size is
            // never empty.
            get { return new Size((int)this.widthBox.Value, (int)this.heightBox.Value); }
        }

        private NumericUpDown AddSizeRow(string caption, int top, int value)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(20, top + 3, 50, 20);
            NumericUpDown box = new NumericUpDown();
            box.Minimum = 1;
            box.Maximum = 10000;
            // NumericUpDown throws if Value lies outside Minimum..Maximum, so the incoming size is
            // clamped first. A width of 0 shows as 1, and 20000 shows as 10000. Minimum and
            // Maximum must be set before Value.
            box.Value = Math.Max(1, Math.Min(10000, value));
            box.SetBounds(75, top, 100, 21);
            this.Controls.Add(label);
            this.Controls.Add(box);
            return box;
        }
    }
}
