/*
 * An image viewer window that shows one image from a list, centered as the form background. It
 * browses the list with wrap-around, zooms with the mouse wheel between 10% and 500%, rotates by
 * 90 degrees, and offers copy and save. The field image holds the current unscaled image, while
 * BackgroundImage holds what is drawn, which may be a scaled copy; browsing, rotation, copy and
 * save all work from image. OnLoad sizes the window to the image and starts a thread that keeps
 * hiding the zoom label. Mouse movement sets skinPanel1.Tag, and timer_lead slides the toolbar
 * toward that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin
{
    public class FrmPrintscreen : TalteNiaMain
    {
        /// <summary>
        /// The images being browsed; index selects the one shown.
        /// </summary>
        List<Image> list;
        public List<Image> ListImg
        {
            get { return list; }
            set
            {
                // Assigning the same list instance does nothing; a different list switches both
                // image and the display to list[index].
                if (value != list)
                {
                    list = value;
                    // An index past the end of the new list starts it from its first image; the
                    // caller sets Index afterwards.
                    if (index >= list.Count)
                    {
                        index = 0;
                    }
                    this.BackgroundImage = image = list[index];
                }
            }
        }
        /// <summary>
        /// The current image at original scale; zoom always scales from it, so repeated wheel steps
        /// do not compound.
        /// </summary>
        Image image;

        /// <summary>
        /// The working-area size of the window's screen, filled in OnLoad and used only to center
        /// the window.
        /// </summary>
        int screenWidth;
        int screenHeight;

        int index;
        /// <summary>
        /// 图片索引
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                // A new index replaces both image and the display with that list item, dropping
                // any zoom; the same value leaves the view unchanged.
                if (value != index)
                {
                    index = value;
                    this.BackgroundImage = image = list[index];
                }
            }
        }

        public FrmPrintscreen(List<Image> ListImg, int SelectIndex)
        {
            InitializeComponent();
            // The prev/next buttons are enabled only when a list is given; the designer creates
            // them disabled.
            if (ListImg!=null)
            {
                list = ListImg;
                this.BackgroundImage = ListImg[SelectIndex];
                index = SelectIndex;
                skinButton_next.Enabled = skinButton_prev.Enabled = true;
            }
        }
        
        protected override void OnLoad(EventArgs e)
        {
            // Takes the constructor's chosen image as the unscaled source before the window is
            // sized from it.
            image = this.BackgroundImage;
            Thread threadOne = new Thread(HideZoomLabelLoop);
            threadOne.IsBackground = true;
            threadOne.Start();

            // MinimumSize (615x415) overrides smaller images: a 400x300 image on a 1920x1040
            // working area gives a 615x415 window at ((1920-615)/2, (1040-415)/2) = (652, 312).
            this.Size = image.Size;
            Rectangle r = Screen.GetWorkingArea(this);
            screenWidth = r.Width;
            screenHeight = r.Height;
            this.Location = new Point((screenWidth - this.Width) / 2, (screenHeight - this.Height) / 2);
            base.OnLoad(e);
        }

        private void HideZoomLabelLoop()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(500);
                    // Hides the zoom label about half a second after the last wheel or reset shows
                    // it, on the window's own thread.
                    this.BeginInvoke(new MethodInvoker(delegate { label1.Visible = false; }));
                }
            }
            catch (InvalidOperationException)
            {
                // The viewer was closed and its window is gone, so the thread ends.
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            label1.Visible = true;
            // The zoom percentage is kept only in label1's text, so each wheel step parses it
            // back. A standard notch of Delta 120 gives 120/12 = 10 by integer division, so 100%
            // becomes 110%.
            double f = int.Parse(label1.Text.Replace("%", ""));
            double delt = e.Delta / 12;
            f = f + delt;
            // A step that would leave 10–500% is ignored: the label, the view and the base handler
            // are all skipped.
            if (f >= 10 && f <= 500)
            {
                label1.Text = f + "%";
                Size s = image.Size;
                // For example, a 400x300 image at 110% is drawn as a new 440x330 bitmap.
                this.BackgroundImage = new Bitmap(image,Convert.ToInt32(s.Width*(f/100)),Convert.ToInt32(s.Height * (f/100)));
                base.OnMouseWheel(e);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {

            // When maximized, the window uses a 42 px close box with its own images and a 2 px
            // offset. Otherwise it uses the 25 px set that matches the designer defaults.
            if (WindowState==FormWindowState.Maximized)
	        {
                CloseBoxSize = new Size(42, 42);
                ControlBoxOffset = new Point(2, 2);
                CloseDownBack = Properties.Resources.nav42e2VNZ;
                CloseMouseBack = Properties.Resources.G5J4RfGusI;
                CloseNormlBack = Properties.Resources.tno4wQjb5t;
	        }
            else 
            {
                CloseBoxSize = new Size(25, 25);
                ControlBoxOffset = new Point(4, 4);
                CloseDownBack = Properties.Resources.GJi4CqZc3t;
                CloseMouseBack = Properties.Resources.NPJ4xKBVoO;
                CloseNormlBack = Properties.Resources.rGL4GgoEK6;
            }
            base.OnSizeChanged(e);
        }

        private void FrmPrintscreen_MouseMove(object sender, MouseEventArgs e)
        {
            // skinButton_prev sits at the left edge and shows when the pointer is within 100 px of
            // it; skinButton_next mirrors this on the right.
            skinButton_prev.Visible = e.X <= 100;
            skinButton_next.Visible = e.X >= this.Width - 100;
            // Tag stores whether the toolbar should be shown, which is while the pointer is in the
            // top 80 px; timer_lead_Tick reads it.
            skinPanel1.Tag = e.Y <= 80;

            // r is where ImageLayout.Center draws the displayed image. A 615x415 window showing a
            // 440x330 image gives r at (87, 42). The hand cursor appears only over r.
            Rectangle r = new Rectangle(new Point((this.Width - this.BackgroundImage.Width) / 2, (this.Height - this.BackgroundImage.Height) / 2), this.BackgroundImage.Size);

            // Restarted on every move so the toolbar keeps sliding toward the state just stored in
            // Tag.
            timer_lead.Start();
            if (r.Contains(e.Location))
            {
                this.Cursor = Cursors.Hand;
            }
            else 
            {
                this.Cursor = Cursors.Default;
            }
        }
        //上一张
        private void skinButton_prev_Click(object sender, EventArgs e)
        {
            // Wraps from the first image to the last. Showing the list item resets image, which
            // drops any zoom.
            if (index == 0)
            {
                index = ListImg.Count - 1;
            }
            else 
            {
                index = index - 1;
            }
            this.BackgroundImage = image = list[index];
        }
        //下一张
        private void skinButton_next_Click(object sender, EventArgs e)
        {
            // Wraps from the last image back to the first, also dropping any zoom.
            if (index == ListImg.Count - 1)
            {
                index = 0;
            }
            else
            {
                index = index + 1;
            }
            this.BackgroundImage = image = list[index];
        }
        //鼠标离开
        private void browseButtons_MouseLeave(object sender, EventArgs e)
        {
            skinButton_prev.Visible = skinButton_next.Visible = false;
        }
        //计时器触发
        private void timer_lead_Tick(object sender, EventArgs e)
        {
            // Tag is set before every start of the timer, by MouseMove or the toolbar's
            // MouseLeave, so the cast always sees a bool. Each tick moves the panel 4 px. The
            // shown target is Top = 1 and the hidden target is -Height. For the 47 px panel,
            // hiding from 1 takes 12 moves to reach -47 and stops on the next tick.
            if ((bool)skinPanel1.Tag)
            {
                if (skinPanel1.Top < 1)//判断顶部工具栏是否是初始状态
                {
                    skinPanel1.Top += 4;
                }
                else
                {
                    skinPanel1.Top = 1;
                    timer_lead.Stop();
                }
            }
            else
            {
                if (skinPanel1.Top <= -skinPanel1.Height)//判断顶部工具栏是否是收起状态
                {
                    skinPanel1.Top = -skinPanel1.Height;
                    timer_lead.Stop();
                }
                else
                {
                    skinPanel1.Top -= 4;
                }
            }
        }
        //鼠标离开工具栏
        private void skinToolStrip1_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the toolbar slides it up even if the pointer is still near the top, until
            // the next mouse move sets Tag again.
            skinPanel1.Tag = false;
            timer_lead.Start();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }
        #region 菜单按钮
        //还原
        private void skinButton_restore_Click(object sender, EventArgs e)
        {
            // The tooltip follows the new state, and OnSizeChanged swaps the close box to match.
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            skinButton_maximize.ToolTipText = WindowState == FormWindowState.Maximized ? "还原" : "最大化";
        }

        //原图大小
        private void skinButton_original_Click(object sender, EventArgs e)
        {
            // Shows an unscaled copy of image and puts back the label text the designer starts
            // with, which the next wheel step parses.
            label1.Visible = true;
            label1.Text = GetLocalizedText(924);
            this.BackgroundImage = new Bitmap(image);
        }
        //向左旋转90度
        private void skinButton_270_Click(object sender, EventArgs e)
        {
            label1.Text = GetLocalizedText(924);
            // RotateFlip changes image in place, and image is the list item itself, so the
            // rotation stays when browsing back to it; any zoom is dropped.
            image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            this.BackgroundImage = image;
            this.Invalidate();
        }
        //向右旋转90度
        private void skinButton_90_Click(object sender, EventArgs e)
        {
            label1.Text = GetLocalizedText(924);
            image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.BackgroundImage = image;
            this.Invalidate();
        }


        //复制到剪贴板
        private void toolStripMenuItem_copy_Click(object sender, EventArgs e)
        {
            // Copies the unscaled, possibly rotated image, not the zoomed view.
            Clipboard.SetImage(image);
        }

        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            // list is the same object the caller passed in, so clearing it also empties the
            // caller's list.
            list.Clear();
            list = null;
            base.OnClosing(e);
        }
        //保存为文件
        private void skinButton_saveFile_Click(object sender, EventArgs e)
        {
            // Saving uses the unscaled image, with rotations applied. The toolbar button and the
            // context-menu item share this handler.
            Bitmap bitmap = (Bitmap)image;
            SaveFileDialog d = new SaveFileDialog();
            d.Filter = "JPEG图片文件（*.jpg）|*.jpg|PNG图片文件（*.png）|*.png|BMP图片文件(*.bmp)|*.bmp|GIF图片文件(*.gif,*gif)|*.gif";
            // The default file name is the current time, formatted with a localized format string.
            d.FileName = DateTime.Now.ToString(GetLocalizedText(1010));
            if (d.ShowDialog() == DialogResult.OK)
            {
                // FilterIndex is 1-based and follows the filter: JPEG, PNG, 24-bit BMP, GIF.
                switch (d.FilterIndex)
                {
                    case 1:
                        bitmap.Save(d.FileName, ImageFormat.Jpeg);
                        break;
                    case 2:
                        bitmap.Save(d.FileName, ImageFormat.Png);
                        break;
                    case 3:
                        //重新画一遍，确保拷贝下来的内容为24位彩色
                        bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format24bppRgb).Save(d.FileName, ImageFormat.Bmp);
                        break;
                    case 4:
                        bitmap.Save(d.FileName, ImageFormat.Gif);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up a numbered string in ResourceHost.StringResources; used here for control names,
        /// texts, fonts and resource keys.
        /// </summary>
        private static string GetLocalizedText(int id)
        {
            return ResourceHost.StringResources.GetMessage(id);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as timer_lead together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: label1 is the hidden zoom readout, the browse buttons start hidden
        /// and disabled, skinPanel1 holds the toolbar at Top 1, timer_lead ticks at a 1 ms
        /// interval, and a context menu offers copy and save.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrintscreen));
            this.label1 = new CCWin.SkinControl.SkinButton();
            this.skinButton_prev = new CCWin.SkinControl.SkinButton();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.skinToolStrip1 = new CCWin.SkinControl.SkinToolStrip();
            this.skinButton_original = new System.Windows.Forms.ToolStripButton();
            this.skinButton_maximize = new System.Windows.Forms.ToolStripButton();
            this.skinButton_270 = new System.Windows.Forms.ToolStripButton();
            this.skinButton_90 = new System.Windows.Forms.ToolStripButton();
            this.skinButton_blank = new System.Windows.Forms.ToolStripButton();
            this.skinButton_saveFile = new System.Windows.Forms.ToolStripButton();
            this.skinButton_more = new System.Windows.Forms.ToolStripButton();
            this.timer_lead = new System.Windows.Forms.Timer(this.components);
            this.skinContextMenuStrip1 = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolStripMenuItem_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_save = new System.Windows.Forms.ToolStripMenuItem();
            this.skinButton_next = new CCWin.SkinControl.SkinButton();
            this.skinPanel1.SuspendLayout();
            this.skinToolStrip1.SuspendLayout();
            this.skinContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BaseColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.label1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.label1.DownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1050))));
            this.label1.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.label1.Font = new System.Drawing.Font(GetLocalizedText(438), 13F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(254, 185);
            this.label1.MouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1082))));
            this.label1.Name = GetLocalizedText(1116);
            this.label1.NormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1130))));
            this.label1.Size = new System.Drawing.Size(107, 44);
            this.label1.TabIndex = 1;
            this.label1.Text = GetLocalizedText(924);
            this.label1.UseVisualStyleBackColor = false;
            this.label1.Visible = false;
            // 
            // skinButton_prev
            // 
            this.skinButton_prev.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.skinButton_prev.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_prev.BaseColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.skinButton_prev.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinButton_prev.DownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1164))));
            this.skinButton_prev.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.skinButton_prev.Enabled = false;
            this.skinButton_prev.FadeGlow = false;
            this.skinButton_prev.Location = new System.Drawing.Point(12, 181);
            this.skinButton_prev.MouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1206))));
            this.skinButton_prev.Name = GetLocalizedText(1250);
            this.skinButton_prev.NormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1274))));
            this.skinButton_prev.Size = new System.Drawing.Size(48, 48);
            this.skinButton_prev.TabIndex = 3;
            this.skinButton_prev.UseVisualStyleBackColor = false;
            this.skinButton_prev.Visible = false;
            this.skinButton_prev.Click += new System.EventHandler(this.skinButton_prev_Click);
            this.skinButton_prev.MouseLeave += new System.EventHandler(this.browseButtons_MouseLeave);
            // 
            // skinPanel1
            // 
            this.skinPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.skinPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel1.BackRectangle = new System.Drawing.Rectangle(15, 15, 15, 15);
            this.skinPanel1.Controls.Add(this.skinToolStrip1);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1318))));
            this.skinPanel1.Location = new System.Drawing.Point(167, 1);
            this.skinPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.skinPanel1.MouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1356))));
            this.skinPanel1.Name = GetLocalizedText(1396);
            this.skinPanel1.NormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1416))));
            this.skinPanel1.Palace = true;
            this.skinPanel1.Size = new System.Drawing.Size(281, 47);
            this.skinPanel1.TabIndex = 124;
            // 
            // skinToolStrip1
            // 
            this.skinToolStrip1.Arrow = System.Drawing.Color.White;
            this.skinToolStrip1.AutoSize = false;
            this.skinToolStrip1.Back = System.Drawing.Color.White;
            this.skinToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.skinToolStrip1.BackRadius = 16;
            this.skinToolStrip1.BackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.skinToolStrip1.Base = System.Drawing.Color.Transparent;
            this.skinToolStrip1.BaseFore = System.Drawing.Color.Black;
            this.skinToolStrip1.BaseForeAnamorphosis = false;
            this.skinToolStrip1.BaseForeAnamorphosisBorder = 4;
            this.skinToolStrip1.BaseForeAnamorphosisColor = System.Drawing.Color.White;
            this.skinToolStrip1.BaseForeOffset = new System.Drawing.Point(0, 0);
            this.skinToolStrip1.BaseHoverFore = System.Drawing.Color.White;
            this.skinToolStrip1.BaseItemAnamorphosis = true;
            this.skinToolStrip1.BaseItemBorder = System.Drawing.Color.FromArgb(93, 93, 93);
            this.skinToolStrip1.BaseItemBorderShow = true;
            this.skinToolStrip1.BaseItemDown = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1456))));
            this.skinToolStrip1.BaseItemHover = System.Drawing.Color.FromArgb(30, 255, 255, 255);
            this.skinToolStrip1.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1504))));
            this.skinToolStrip1.BaseItemNorml = null;
            this.skinToolStrip1.BaseItemPressed = System.Drawing.Color.Transparent;
            this.skinToolStrip1.BaseItemRadius = 2;
            this.skinToolStrip1.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip1.BaseItemSplitter = System.Drawing.Color.Transparent;
            this.skinToolStrip1.BindTabControl = null;
            this.skinToolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinToolStrip1.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.skinToolStrip1.Fore = System.Drawing.Color.Black;
            this.skinToolStrip1.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.skinToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStrip1.HoverFore = System.Drawing.Color.White;
            this.skinToolStrip1.ItemAnamorphosis = false;
            this.skinToolStrip1.ItemBorder = System.Drawing.Color.FromArgb(60, 148, 212);
            this.skinToolStrip1.ItemBorderShow = false;
            this.skinToolStrip1.ItemHover = System.Drawing.Color.FromArgb(60, 148, 212);
            this.skinToolStrip1.ItemPressed = System.Drawing.Color.FromArgb(60, 148, 212);
            this.skinToolStrip1.ItemRadius = 1;
            this.skinToolStrip1.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.skinButton_original,
            this.skinButton_maximize,
            this.skinButton_270,
            this.skinButton_90,
            this.skinButton_blank,
            this.skinButton_saveFile,
            this.skinButton_more});
            this.skinToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.skinToolStrip1.Name = GetLocalizedText(1554);
            this.skinToolStrip1.RadiusStyle = CCWin.SkinClass.RoundStyle.Bottom;
            this.skinToolStrip1.Size = new System.Drawing.Size(281, 47);
            this.skinToolStrip1.SkinAllColor = true;
            this.skinToolStrip1.TabIndex = 124;
            this.skinToolStrip1.Text = GetLocalizedText(1576);
            this.skinToolStrip1.TitleAnamorphosis = false;
            this.skinToolStrip1.TitleColor = System.Drawing.Color.FromArgb(209, 228, 236);
            this.skinToolStrip1.TitleRadius = 4;
            this.skinToolStrip1.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip1.MouseLeave += new System.EventHandler(this.skinToolStrip1_MouseLeave);
            // 
            // skinButton_original
            // 
            this.skinButton_original.AutoSize = false;
            this.skinButton_original.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_original.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1608))));
            this.skinButton_original.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_original.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_original.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.skinButton_original.Name = GetLocalizedText(1648);
            this.skinButton_original.Size = new System.Drawing.Size(33, 24);
            this.skinButton_original.Text = GetLocalizedText(1676);
            this.skinButton_original.ToolTipText = GetLocalizedText(1712);
            this.skinButton_original.Click += new System.EventHandler(this.skinButton_original_Click);
            // 
            // skinButton_maximize
            // 
            this.skinButton_maximize.AutoSize = false;
            this.skinButton_maximize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_maximize.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1724))));
            this.skinButton_maximize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_maximize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_maximize.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.skinButton_maximize.Name = GetLocalizedText(1760);
            this.skinButton_maximize.Size = new System.Drawing.Size(33, 24);
            this.skinButton_maximize.Text = GetLocalizedText(1676);
            this.skinButton_maximize.ToolTipText = "最大化";
            this.skinButton_maximize.Click += new System.EventHandler(this.skinButton_restore_Click);
            // 
            // skinButton_270
            // 
            this.skinButton_270.AutoSize = false;
            this.skinButton_270.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_270.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1784))));
            this.skinButton_270.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_270.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_270.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.skinButton_270.Name = GetLocalizedText(1820);
            this.skinButton_270.Size = new System.Drawing.Size(33, 24);
            this.skinButton_270.Text = GetLocalizedText(1676);
            this.skinButton_270.ToolTipText = GetLocalizedText(1844);
            this.skinButton_270.Click += new System.EventHandler(this.skinButton_270_Click);
            // 
            // skinButton_90
            // 
            this.skinButton_90.AutoSize = false;
            this.skinButton_90.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_90.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1854))));
            this.skinButton_90.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_90.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_90.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.skinButton_90.Name = GetLocalizedText(1892);
            this.skinButton_90.Size = new System.Drawing.Size(33, 24);
            this.skinButton_90.Text = GetLocalizedText(1676);
            this.skinButton_90.ToolTipText = GetLocalizedText(1918);
            this.skinButton_90.Click += new System.EventHandler(this.skinButton_90_Click);
            // 
            // skinButton_blank
            // 
            this.skinButton_blank.AutoSize = false;
            this.skinButton_blank.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_blank.Enabled = false;
            this.skinButton_blank.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(1928))));
            this.skinButton_blank.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_blank.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_blank.Name = GetLocalizedText(1982);
            this.skinButton_blank.Size = new System.Drawing.Size(23, 44);
            // 
            // skinButton_saveFile
            // 
            this.skinButton_saveFile.AutoSize = false;
            this.skinButton_saveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_saveFile.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2024))));
            this.skinButton_saveFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_saveFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_saveFile.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.skinButton_saveFile.Name = GetLocalizedText(2062);
            this.skinButton_saveFile.Size = new System.Drawing.Size(33, 24);
            this.skinButton_saveFile.Text = GetLocalizedText(1676);
            this.skinButton_saveFile.ToolTipText = GetLocalizedText(2088);
            this.skinButton_saveFile.Click += new System.EventHandler(this.skinButton_saveFile_Click);
            // 
            // skinButton_more
            // 
            this.skinButton_more.AutoSize = false;
            this.skinButton_more.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.skinButton_more.Image = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2096))));
            this.skinButton_more.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.skinButton_more.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.skinButton_more.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.skinButton_more.Name = GetLocalizedText(2144);
            this.skinButton_more.Size = new System.Drawing.Size(33, 24);
            this.skinButton_more.Text = GetLocalizedText(1676);
            this.skinButton_more.ToolTipText = GetLocalizedText(2180);
            // 
            // timer_lead
            // 
            this.timer_lead.Interval = 1;
            this.timer_lead.Tick += new System.EventHandler(this.timer_lead_Tick);
            // 
            // skinContextMenuStrip1
            // 
            this.skinContextMenuStrip1.Arrow = System.Drawing.Color.Black;
            this.skinContextMenuStrip1.Back = System.Drawing.Color.White;
            this.skinContextMenuStrip1.BackRadius = 4;
            this.skinContextMenuStrip1.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.skinContextMenuStrip1.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.skinContextMenuStrip1.Fore = System.Drawing.Color.Black;
            this.skinContextMenuStrip1.HoverFore = System.Drawing.Color.White;
            this.skinContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(11, 11);
            this.skinContextMenuStrip1.ItemAnamorphosis = false;
            this.skinContextMenuStrip1.ItemBorder = System.Drawing.Color.FromArgb(50, 136, 200);
            this.skinContextMenuStrip1.ItemBorderShow = false;
            this.skinContextMenuStrip1.ItemHover = System.Drawing.Color.FromArgb(50, 136, 200);
            this.skinContextMenuStrip1.ItemPressed = System.Drawing.Color.FromArgb(50, 136, 200);
            this.skinContextMenuStrip1.ItemRadius = 4;
            this.skinContextMenuStrip1.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_copy,
            this.toolStripMenuItem_save});
            this.skinContextMenuStrip1.ItemSplitter = System.Drawing.Color.FromArgb(197, 197, 197);
            this.skinContextMenuStrip1.Name = GetLocalizedText(2188);
            this.skinContextMenuStrip1.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinContextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            this.skinContextMenuStrip1.SkinAllColor = true;
            this.skinContextMenuStrip1.TitleAnamorphosis = false;
            this.skinContextMenuStrip1.TitleColor = System.Drawing.Color.FromArgb(209, 228, 236);
            this.skinContextMenuStrip1.TitleRadius = 4;
            this.skinContextMenuStrip1.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolStripMenuItem_copy
            // 
            this.toolStripMenuItem_copy.Name = GetLocalizedText(2210);
            this.toolStripMenuItem_copy.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_copy.Text = GetLocalizedText(2230);
            this.toolStripMenuItem_copy.Click += new System.EventHandler(this.toolStripMenuItem_copy_Click);
            // 
            // toolStripMenuItem_save
            // 
            this.toolStripMenuItem_save.Name = GetLocalizedText(2246);
            this.toolStripMenuItem_save.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_save.Text = GetLocalizedText(2266);
            this.toolStripMenuItem_save.Click += new System.EventHandler(this.skinButton_saveFile_Click);
            // 
            // skinButton_next
            // 
            this.skinButton_next.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.skinButton_next.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_next.BaseColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.skinButton_next.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinButton_next.DownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2290))));
            this.skinButton_next.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.skinButton_next.Enabled = false;
            this.skinButton_next.FadeGlow = false;
            this.skinButton_next.Location = new System.Drawing.Point(555, 181);
            this.skinButton_next.MouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2334))));
            this.skinButton_next.Name = GetLocalizedText(2380);
            this.skinButton_next.NormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2406))));
            this.skinButton_next.Size = new System.Drawing.Size(48, 48);
            this.skinButton_next.TabIndex = 127;
            this.skinButton_next.UseVisualStyleBackColor = false;
            this.skinButton_next.Visible = false;
            this.skinButton_next.Click += new System.EventHandler(this.skinButton_next_Click);
            this.skinButton_next.MouseLeave += new System.EventHandler(this.browseButtons_MouseLeave);
            // 
            // FrmPrintscreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BackShade = false;
            this.BackToColor = false;
            this.BorderPalace = Properties.Resources.xHM5H85LHh;
            this.ClientSize = new System.Drawing.Size(615, 415);
            this.CloseBoxSize = new System.Drawing.Size(25, 25);
            this.CloseDownBack = Properties.Resources.GJi4CqZc3t;
            this.CloseMouseBack = Properties.Resources.NPJ4xKBVoO;
            this.CloseNormlBack = Properties.Resources.rGL4GgoEK6;
            this.ContextMenuStrip = this.skinContextMenuStrip1;
            this.ControlBoxOffset = new System.Drawing.Point(4, 4);
            this.Controls.Add(this.skinButton_next);
            this.Controls.Add(this.skinPanel1);
            this.Controls.Add(this.skinButton_prev);
            this.Controls.Add(this.label1);
            this.DropBack = false;
            this.EffectCaption = TitleType.None;
            this.HelpButton = true;
            this.MaxDownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2452))));
            this.MaxMouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2490))));
            this.MaxNormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2530))));
            this.MaxSize = new System.Drawing.Size(5, 5);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(615, 415);
            this.Name = GetLocalizedText(2570);
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.RestoreDownBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2602))));
            this.RestoreMouseBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2648))));
            this.RestoreNormlBack = ((System.Drawing.Image)(resources.GetObject(GetLocalizedText(2696))));
            this.ShadowWidth = 8;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = GetLocalizedText(2744);
            this.TopMost = true;
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmPrintscreen_MouseMove);
            this.skinPanel1.ResumeLayout(false);
            this.skinToolStrip1.ResumeLayout(false);
            this.skinToolStrip1.PerformLayout();
            this.skinContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A SkinButton used only as the zoom readout; its text carries the current percentage.
        /// </summary>
        private CCWin.SkinControl.SkinButton label1;
        private CCWin.SkinControl.SkinButton skinButton_prev;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private CCWin.SkinControl.SkinToolStrip skinToolStrip1;
        private System.Windows.Forms.ToolStripButton skinButton_original;
        private System.Windows.Forms.ToolStripButton skinButton_maximize;
        private System.Windows.Forms.ToolStripButton skinButton_270;
        private System.Windows.Forms.ToolStripButton skinButton_90;
        private System.Windows.Forms.ToolStripButton skinButton_blank;
        private System.Windows.Forms.ToolStripButton skinButton_more;
        /// <summary>
        /// Drives the toolbar slide; it stops itself once the panel reaches its target.
        /// </summary>
        private System.Windows.Forms.Timer timer_lead;
        private CCWin.SkinControl.SkinContextMenuStrip skinContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_copy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_save;
        private System.Windows.Forms.ToolStripButton skinButton_saveFile;
        private CCWin.SkinControl.SkinButton skinButton_next;
    }
}
