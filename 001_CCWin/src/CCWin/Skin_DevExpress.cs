/*
 * Builds a form on TalteNiaMain with a fixed white, square-cornered, shadowless skin and bitmap
 * caption buttons, all set once by the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin
{
    public class Skin_DevExpress : TalteNiaMain
    {
        private IContainer components = null;

        public Skin_DevExpress()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Name and Text both come from string message 860.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderColor = System.Drawing.Color.FromArgb(0, 144, 198);
            this.CaptionHeight = 30;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.CloseBoxSize = new System.Drawing.Size(45, 20);
            this.CloseDownBack = global::CCWin.Properties.Resources.PyM5MBapeo;
            this.CloseMouseBack = global::CCWin.Properties.Resources.kBB5kLGCnj;
            this.CloseNormlBack = global::CCWin.Properties.Resources.HA350Za2Li;
            this.ControlBoxOffset = new System.Drawing.Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = CCWin.TitleType.Title;
            this.ICoOffset = new System.Drawing.Point(1, 0);
            this.MaxDownBack = global::CCWin.Properties.Resources.ytBgMTbZIJ;
            this.MaxMouseBack = global::CCWin.Properties.Resources.Sakgk37QQk;
            this.MaxNormlBack = global::CCWin.Properties.Resources.cbDg0Oc5Qw;
            this.MaxSize = new System.Drawing.Size(25, 20);
            this.MiniDownBack = global::CCWin.Properties.Resources.utBgvlYqvL;
            this.MiniMouseBack = global::CCWin.Properties.Resources.h9UgiggIkM;
            this.MiniNormlBack = global::CCWin.Properties.Resources.p0tgnlVGA4;
            this.MiniSize = new System.Drawing.Size(26, 20);
            this.InnerBorderColor = Color.White;
            this.Name = ResourceHost.StringResources.GetMessage(860);
            this.RestoreDownBack = global::CCWin.Properties.Resources.zOd1Bif7Lp;
            this.RestoreMouseBack = global::CCWin.Properties.Resources.Rbl1vyEliw;
            this.RestoreNormlBack = global::CCWin.Properties.Resources.gcI1iR1ZLU;
            this.Radius = 1;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.Shadow = false;
            this.Text = ResourceHost.StringResources.GetMessage(860);
            this.TitleCenter = true;
            this.ResumeLayout(false);
        }
    }
}
