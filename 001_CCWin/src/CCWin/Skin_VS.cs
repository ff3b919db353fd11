/*
 * Defines a form skin that, when constructed, fixes the base form's look: back, border and caption
 * colors, padding, caption height and font, square corners, and three resource images each for the
 * close, maximize, minimize and restore buttons. Sizes and offsets of those buttons are set before
 * LoadSkin runs as the last step. Dispose releases the designer component container only during an
 * explicit dispose.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.Properties;
using CCWin.SkinClass;
using System.Runtime.CompilerServices;

namespace CCWin
{
    public class Skin_VS : TalteNiaMain
    {
        public Skin_VS() {
            // Only when NewVersion is false does the form switch to fully owner-drawn,
            // double-buffered painting that also repaints on resize. UpdateStyles applies the new
            // style bits at once.
            if (M_Model.M_BaseFun.NewVersion == false) {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.ResizeRedraw
                     | ControlStyles.UserPaint
                     | ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();
            }
            this.ShowSystemMenu = true;
            this.ControlBoxSpace = 2;
            this.ControlBoxOffset = new Point(8, 8);
            TitleColor = Color.FromArgb(40, 40, 40);
            BorderColor = Color.Black;
            BackColor = Color.FromArgb(42, 58, 86);
            Padding = new Padding(4, 0, 4, 4);
            CaptionBackColorTop = Color.FromArgb(214, 219, 233);
            CaptionBackColorBottom = Color.FromArgb(244, 247, 252);
            this.CloseNormlBack = Resources.VsCloseNormal;
            this.CloseDownBack = Resources.VsCloseDown;
            this.CloseMouseBack = Resources.VsCloseMouse;
            this.MaxNormlBack = Resources.VsMaxNormal;
            this.MaxDownBack = Resources.VsMaxDown;
            this.MaxMouseBack = Resources.VsMaxMouse;
            this.MiniNormlBack = Resources.VsMiniNormal;
            this.MiniDownBack = Resources.VsMiniDown;
            this.MiniMouseBack = Resources.VsMiniMouse;
            this.RestoreNormlBack = Resources.VsRestoreNormal;
            this.RestoreDownBack = Resources.VsRestoreDown;
            this.RestoreMouseBack = Resources.VsRestoreMouse;
            RoundStyle = RoundStyle.None;
            ICoOffset = new Point(3, 0);
            // The caption is 35 pixels tall. The close box is 45x20, while the maximize and
            // minimize boxes are 25x20 and 26x20, so all the buttons share a 20-pixel height.
            this.CaptionHeight = 35;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            EffectCaption = TitleType.Title;
            this.CloseBoxSize = new System.Drawing.Size(45, 20);
            this.MaxSize = new System.Drawing.Size(25, 20);
            this.MiniSize = new System.Drawing.Size(26, 20);
            // This is called after every assignment above, so it runs with this skin's final
            // property values already in place.
            LoadSkin();
        }


        #region 通用设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, that is, on an explicit
            // Dispose rather than during finalization. The base class receives the call in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Skin_VS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(42, 58, 86);
            this.BorderColor = System.Drawing.Color.Black;
            this.CaptionBackColorBottom = System.Drawing.Color.FromArgb(214, 219, 233);
            this.CaptionBackColorTop = System.Drawing.Color.FromArgb(214, 219, 233);
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CaptionHeight = 35;
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.CloseBoxSize = new System.Drawing.Size(45, 20);
            this.CloseDownBack = Resources.VsCloseDown;
            this.CloseMouseBack = Resources.VsCloseMouse;
            this.CloseNormlBack = Resources.VsCloseNormal;
            this.ControlBoxOffset = new System.Drawing.Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new System.Drawing.Point(3, 0);
            this.MaxDownBack = Resources.VsMaxDown;
            this.MaxMouseBack = Resources.VsMaxMouse;
            this.MaxNormlBack = Resources.VsMaxNormal;
            this.MaxSize = new System.Drawing.Size(25, 20);
            this.MiniDownBack = Resources.VsMiniDown;
            this.MiniMouseBack = Resources.VsMiniMouse;
            this.MiniNormlBack = Resources.VsMiniNormal;
            this.MiniSize = new System.Drawing.Size(26, 20);
            this.Name = "Skin_VS";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.RestoreDownBack = Resources.VsRestoreDown;
            this.RestoreMouseBack = Resources.VsRestoreMouse;
            this.RestoreNormlBack = Resources.VsRestoreNormal;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
