using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;
using RenteRa;
using TeltaBex;

namespace Example
{
    /// <summary>
    /// 收款：输入金额、选择付款方式，打印小票
    /// </summary>
    public class PayForm : Skin_VS
    {
        private readonly TextBox txtAmount = new TextBox();
        private readonly SkinComboBox cmbPayType = new SkinComboBox();
        private readonly SkinButton btnPay = new SkinButton();
        private readonly IPrinterHelper printer = new LPTPrinterHelper { Model = "LPT1" };

        public PayForm()
        {
            this.Text = "收款";
            this.ClientSize = new Size(320, 190);
            txtAmount.SetBounds(20, 50, 280, 24);
            cmbPayType.SetBounds(20, 88, 280, 24);
            cmbPayType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPayType.Items.AddRange(new object[] { "现金", "微信", "支付宝" });
            cmbPayType.SelectedIndex = 0;
            btnPay.SetBounds(20, 130, 280, 36);
            btnPay.Text = "收款";
            btnPay.Click += new EventHandler(btnPay_Click);
            this.Controls.AddRange(new Control[] { txtAmount, cmbPayType, btnPay });
        }

        private void btnPay_Click(object sender, EventArgs e)
        {
            decimal amount;
            if (!decimal.TryParse(txtAmount.Text.Trim(), out amount))
            {
                ShowMessage("请输入收款金额");
                return;
            }
            string receipt = "收款小票\n"
                + "金额：" + amount.ToString("0.00") + "\n"
                + "大写：" + new ConvertMoney().ConvertSum(amount) + "\n"
                + "付款方式：" + cmbPayType.Text + "\n"
                + "[QRCODE]" + cmbPayType.Text + " " + amount.ToString("0.00") + "[/QRCODE]"
                + "\n谢谢惠顾\n\n";
            byte[] data = PrinterContent.GetByte(receipt, Encoding.GetEncoding("GBK"));
            bool printed = printer.Open() && printer.Print(data);
            printer.Close();
            ShowMessage(printed ? "小票已打印" : "小票打印失败");
        }

        private void ShowMessage(string text)
        {
            using (MessageBoxForm box = new MessageBoxForm())
            {
                box.ShowMessageBoxDialog(new MessageBoxArgs { Owner = this, Caption = this.Text, Text = text, Buttons = MessageBoxButtons.OK, Icon = SystemIcons.Information });
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PayForm());
        }
    }
}
