/*
 * A WinForms control that draws one file-transfer entry: an icon, a title, the file name, a
 * rounded progress bar with a percentage, a transferred/total size readout, an average-speed
 * readout, and text buttons that change with Style. Layout is a set of fixed pixel rectangles
 * worked out from Width by the Get...Rectangle methods, and both painting and mouse hit-testing
 * use them, so what is drawn and what is clickable stay in step. The mouse handlers move a
 * ControlState value for each button, and each state setter repaints only that button's area; a
 * click is raised when the left button is released inside a button. Callers set FileSize before
 * TotalTransfersSize, because the latter is clamped to FileSize. Start resets the speed clock and
 * arms a System.Threading.Timer whose thread-pool callback asks the UI thread to repaint the speed
 * strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 文件传输项
    /// </summary>
    public class SkinFileTransfersItem : Control
    {
        #region 字段
        private Image m_Image;
        private string m_FileName;
        private long m_FileSize;
        /// <summary>
        /// Bytes transferred so far. The TotalTransfersSize setter keeps it at or below m_FileSize
        /// when it is set; together with m_FileSize it gives the progress fraction used in OnPaint.
        /// </summary>
        private long m_TotalTransfersSize;
        private FileTransfersItemStyle m_FileTransfersItemStyle;
        private RoundStyle m_RoundStyle = RoundStyle.All;
        /// <summary>
        /// Corner radius for the background and the button highlights; the Radius setter never
        /// stores less than 4.
        /// </summary>
        private int _Radius = 8;
        private Color m_BaseColor = Color.FromArgb(191, 233, 255);
        private Color m_BorderColor = Color.FromArgb(118, 208, 225);
        private Color m_ProgressBarTrackColor = Color.Gainsboro;
        private Color m_ProgressBarBarColor = Color.FromArgb(191, 233, 255);
        private Color m_ProgressBarBorderColor = Color.FromArgb(118, 208, 225);
        private Color m_ProgressBarTextColor = Color.FromArgb(0, 95, 147);
        /// <summary>
        /// Timer period in milliseconds. It is read only by CreateTimer and Start, so a new
        /// Interval takes effect on the next Start.
        /// </summary>
        private int timerInterval = 1000;
        /// <summary>
        /// Created on demand by the FileTransfersText getter and cleared in Dispose.
        /// </summary>
        private IFileTransfersItemText m_FileTransfersText;
        /// <summary>
        /// Reference point for the average speed: set at construction and reset by Start.
        /// </summary>
        private DateTime m_StartTime = DateTime.Now;
        /// <summary>
        /// Created once by CreateTimer and disposed with the control.
        /// </summary>
        private System.Threading.Timer m_Timer;
        /// <summary>
        /// Hover/pressed state of the four text buttons. OnPaint draws a highlight for any state
        /// other than Normal.
        /// </summary>
        private ControlState m_saveState;
        private ControlState m_saveToState;
        private ControlState m_refuseState;
        private ControlState m_cancelState;

        /// <summary>
        /// Static key objects for the Control.Events list, one per event, shared by all instances.
        /// </summary>
        private static readonly object m_EKeySaveButtonClick = new object();
        private static readonly object m_EKeySaveToButtonClick = new object();
        private static readonly object m_EKeyRefuseButtonClick = new object();
        private static readonly object m_EKeyCancelButtonClick = new object();
        #endregion

        #region 构造函数  
        /// <summary>
        /// 构造函数
        /// </summary>
        public SkinFileTransfersItem()
        {
            SetStyles();
        }
        #endregion  

        #region  自定义事件  

        /// <summary>
        /// 保存文件时触发
        /// </summary>
        public event EventHandler SaveButtonClick
        {
            // Handlers go into the control's Events list under a shared key rather than into a
            // delegate field.
            add { Events.AddHandler(m_EKeySaveButtonClick, value); }
            remove { Events.RemoveHandler(m_EKeySaveButtonClick, value); }
        }

        /// <summary>
        /// 尝试将文件保存到其他位置时触发
        /// </summary>
        public event EventHandler SaveToButtonClick
        {
            add { Events.AddHandler(m_EKeySaveToButtonClick, value); }
            remove { Events.RemoveHandler(m_EKeySaveToButtonClick, value); }
        }

        /// <summary>
        /// 拒绝接收文件时触发
        /// </summary>
        public event EventHandler RefuseButtonClick
        {
            add { Events.AddHandler(m_EKeyRefuseButtonClick, value); }
            remove { Events.RemoveHandler(m_EKeyRefuseButtonClick, value); }
        }

        /// <summary>
        /// 取消传送文件时触发
        /// </summary>
        public event EventHandler CancelButtonClick
        {
            add { Events.AddHandler(m_EKeyCancelButtonClick, value); }
            remove { Events.RemoveHandler(m_EKeyCancelButtonClick, value); }
        }
        #endregion

        #region  公共属性 
        /// <summary>
        /// 图标
        /// </summary>
        [DefaultValue(typeof(Icon), "null")]
        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 传送的文件名
        /// </summary>
        [DefaultValue("")]
        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 要传送的文件大小
        /// </summary>
        [DefaultValue(0)]
        public long FileSize
        {
            get { return m_FileSize; }
            set
            {
                m_FileSize = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 已传送的文件大小
        /// </summary>
        [DefaultValue(0)]
        public long TotalTransfersSize
        {
            get { return m_TotalTransfersSize; }
            set
            {
                // Setting the same value returns at once and repaints nothing.
                if (m_TotalTransfersSize == value)
                {
                    return;
                }
                else if (value <= m_FileSize)
                {
                    m_TotalTransfersSize = value;
                }
                else
                {
                    m_TotalTransfersSize = m_FileSize;
                }
                // Only the progress bar and the size strip are repainted here; the speed strip is
                // refreshed by the timer.
                this.Invalidate(GetProgressBarRectangle());
                this.Invalidate(GetSizeRectangle());
            }
        }

        /// <summary>
        /// 控件的样式
        /// </summary>
        [DefaultValue(typeof(FileTransfersItemStyle), "0")]
        public FileTransfersItemStyle Style
        {
            get { return m_FileTransfersItemStyle; }
            set
            {
                m_FileTransfersItemStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 圆角样式
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get { return m_RoundStyle; }
            set
            {
                // Only an actual change triggers a repaint.
                if (m_RoundStyle != value)
                {
                    this.m_RoundStyle = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 圆角半径
        /// </summary>
        [DefaultValue(8)]
        public int Radius
        {
            get { return _Radius; }
            set 
            {
                if (_Radius != value)
                {
                    // The comparison uses the raw value, but smaller values are stored as 4, e.g.
                    // setting 2 stores 4.
                    _Radius = (value < 4 ? 4 : value);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 基色
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color BaseColor
        {
            get { return m_BaseColor; }
            set
            {
                m_BaseColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 边框色
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                m_BorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 进度条的轨道色
        /// </summary>
        [DefaultValue(typeof(Color), "Gainsboro")]
        public Color ProgressBarTrackColor
        {
            get { return m_ProgressBarTrackColor; }
            set
            {
                m_ProgressBarTrackColor = value;
                // The progress-bar colour setters repaint only the bar rectangle.
                this.Invalidate(GetProgressBarRectangle());
            }
        }

        /// <summary>
        /// 进度条色
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color ProgressBarBarColor
        {
            get { return m_ProgressBarBarColor; }
            set
            {
                m_ProgressBarBarColor = value;
                this.Invalidate(GetProgressBarRectangle());
            }
        }

        /// <summary>
        /// 进度条边框色
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color ProgressBarBorderColor
        {
            get { return m_ProgressBarBorderColor; }
            set
            {
                m_ProgressBarBorderColor = value;
                this.Invalidate(GetProgressBarRectangle());
            }
        }

        /// <summary>
        /// 进度条文本色
        /// </summary>
        [DefaultValue(typeof(Color), "0, 95, 147")]
        public Color ProgressBarTextColor
        {
            get { return m_ProgressBarTextColor; }
            set
            {
                m_ProgressBarTextColor = value;
                this.Invalidate(GetProgressBarRectangle());
            }
        }

        /// <summary>
        /// 界面文本
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IFileTransfersItemText FileTransfersText
        {
            get
            {
                // A default text object is created on first read, and again after Dispose has
                // cleared it.
                if (m_FileTransfersText == null)
                {
                    m_FileTransfersText = new FileTransferText.FileTransferItemText();
                }
                return m_FileTransfersText;
            }
            set
            {
                m_FileTransfersText = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 时间间隔
        /// </summary>
        [DefaultValue(1000)]
        public int Interval
        {
            get { return timerInterval; }
            // The running timer is not touched; call Start again to apply a new period.
            set { timerInterval = value; }
        }
        #endregion

        #region 方法属性
        /// <summary>
        /// Returns the existing timer if one exists. A new one is created with dueTime -1, so it
        /// does not fire until Start calls Change.
        /// </summary>
        internal System.Threading.Timer CreateTimer()
        {
            if (m_Timer != null) return m_Timer;
            m_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(_Timer_Callback_Local), null, -1, timerInterval);
            return m_Timer;
        }

        /// <summary>
        /// Fixed layout for the default 200x97 size: with Width 200 the title and file name start
        /// at x 43 and are 151 wide, the bar is 188 wide at x 6, the speed strip is 92 wide at x 6,
        /// and the size strip is 94 wide at x 100.
        /// </summary>
        internal Rectangle GetImageRectangle()
        {
            return new Rectangle(6, 6, 32, 32);
        }

        internal Rectangle GetTitleRectangle()
        {
            return new Rectangle(43, 6, this.Width - 49, 16);
        }

        internal Rectangle GetFileNameRectangle()
        {
            return new Rectangle(43, 22, this.Width - 49, 16);
        }

        internal Rectangle GetProgressBarRectangle()
        {
            return new Rectangle(6, 41, this.Width - 12, 16);
        }

        internal Rectangle GetSpeedRectangle()
        {
            return new Rectangle(6, 60, this.Width / 2 - 8, 16);
        }

        internal Rectangle GetSizeRectangle()
        {
            return new Rectangle(this.Width / 2, 60, this.Width / 2 - 6, 16);
        }

        /// <summary>
        /// The width and height come from measuring the text in the current Font, and the button is
        /// right-aligned 7px from the edge. Refuse and cancel share this spot because only one of
        /// them is shown for a given Style.
        /// </summary>
        internal Rectangle GetRefuseButtonRectangle()
        {
            Size textSize = TextRenderer.MeasureText(FileTransfersText.RefuseReceive, this.Font);
            return new Rectangle(this.Width - textSize.Width - 7, 79, textSize.Width, textSize.Height);
        }

        internal Rectangle GetCancelButtonRectangle()
        {
            Size textSize = TextRenderer.MeasureText(FileTransfersText.CancelTransfers, this.Font);
            return new Rectangle(this.Width - textSize.Width - 7, 79, textSize.Width, textSize.Height);
        }

        /// <summary>
        /// Chained to the left of the refuse button with a 20px gap. The save button chains off
        /// this one, so each X depends on the text widths to its right. Example with Width 200 and
        /// text widths 50/40/30: refuse X 143, save-to X 83, save X 33.
        /// </summary>
        internal Rectangle GetSaveToButtonRectangle()
        {
            Size textSize = TextRenderer.MeasureText(FileTransfersText.SaveTo, this.Font);
            return new Rectangle(GetRefuseButtonRectangle().X - textSize.Width - 20, 79, textSize.Width, textSize.Height);
        }

        internal Rectangle GetSaveButtonRectangle()
        {
            Size textSize = TextRenderer.MeasureText(FileTransfersText.Save, this.Font);
            return new Rectangle(GetSaveToButtonRectangle().X - textSize.Width - 20, 79, textSize.Width, textSize.Height);
        }
        #endregion

        /// <summary>
        /// A height of 97 leaves room for the button row, which starts at y 79.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(200, 97); }
        }

        #region 字段属性

        /// <summary>
        /// Each state setter repaints its button rectangle grown by 2px, the same inflation OnPaint
        /// uses for the highlight. A move that leaves the state unchanged causes no repaint.
        /// </summary>
        ControlState saveState
        {
            get { return m_saveState; }
            set
            {
                if (m_saveState != value)
                {
                    m_saveState = value;
                    this.Invalidate(InflateRectangle(GetSaveButtonRectangle()));
                }
            }
        }

        ControlState saveToState
        {
            get { return m_saveToState; }
            set
            {
                if (m_saveToState != value)
                {
                    m_saveToState = value;
                    this.Invalidate(InflateRectangle(GetSaveToButtonRectangle()));
                }
            }
        }

        ControlState refuseState
        {
            get { return m_refuseState; }
            set
            {
                if (m_refuseState != value)
                {
                    m_refuseState = value;
                    this.Invalidate(InflateRectangle(GetRefuseButtonRectangle()));
                }
            }
        }

        ControlState cancelState
        {
            get { return m_cancelState; }
            set
            {
                if (m_cancelState != value)
                {
                    m_cancelState = value;
                    this.Invalidate(InflateRectangle(GetCancelButtonRectangle()));
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 开始计时并定时刷新传输速度
        /// </summary>
        public void Start()
        {
            // Resetting the clock makes the speed an average over the time since this call. Change
            // fires the first tick after one interval and then repeats; calling Start again
            // restarts both the clock and the timer.
            m_StartTime = DateTime.Now;
            CreateTimer().Change(timerInterval, timerInterval);
        }
        /// <summary>
        /// 保存文件时时触发
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSaveButtonClick(EventArgs e)
        {
            // The Events lookup gives null when no handler is attached; handlers run synchronously
            // on the calling (UI) thread.
            EventHandler eventHandler = Events[m_EKeySaveButtonClick] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// 尝试将文件保存到其他位置时触发
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSaveToButtonClick(EventArgs e)
        {
            EventHandler eventHandler = Events[m_EKeySaveToButtonClick] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// 拒绝接收文件时触发
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRefuseButtonClick(EventArgs e)
        {
            EventHandler eventHandler = Events[m_EKeyRefuseButtonClick] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        ///  取消传送文件时触发
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCancelButtonClick(EventArgs e)
        {
            EventHandler eventHandler = Events[m_EKeyCancelButtonClick] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }
        #endregion

        #region 重写方法  

        /// <summary>
        /// Tracks hover only for the buttons shown in the current Style; other styles ignore the
        /// mouse.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point point = e.Location;
            switch (m_FileTransfersItemStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    Rectangle cancelRect = GetCancelButtonRectangle();
                    if (cancelRect.Contains(point))
                    {
                        cancelState = ControlState.Hover;
                    }
                    else
                    {
                        cancelState = ControlState.Normal;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    Rectangle saveRect = GetSaveButtonRectangle();
                    if (saveRect.Contains(point))
                    {
                        saveState = ControlState.Hover;
                    }
                    else
                    {
                        saveState = ControlState.Normal;
                    }

                    Rectangle saveToRect = GetSaveToButtonRectangle();
                    if (saveToRect.Contains(point))
                    {
                        saveToState = ControlState.Hover;
                    }
                    else
                    {
                        saveToState = ControlState.Normal;
                    }

                    Rectangle refuseRect = GetRefuseButtonRectangle();
                    if (refuseRect.Contains(point))
                    {
                        refuseState = ControlState.Hover;
                    }
                    else
                    {
                        refuseState = ControlState.Normal;
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button marks a button as pressed.
            if (e.Button != MouseButtons.Left) return;

            Point point = e.Location;
            switch (m_FileTransfersItemStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    // Pressed is drawn the same as Hover, because OnPaint only checks for a state
                    // other than Normal.
                    if (GetCancelButtonRectangle().Contains(point))
                    {
                        cancelState = ControlState.Pressed;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    if (GetSaveButtonRectangle().Contains(point))
                    {
                        saveState = ControlState.Pressed;
                    }
                    if (GetSaveToButtonRectangle().Contains(point))
                    {
                        saveToState = ControlState.Pressed;
                    }
                    if (GetRefuseButtonRectangle().Contains(point))
                    {
                        refuseState = ControlState.Pressed;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A click is raised whenever the left button is released over a button, wherever the press
        /// began. The state goes back to Hover before the event is raised, and the MouseEventArgs
        /// is passed on as the event arguments.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Left) return;

            Point point = e.Location;
            switch (m_FileTransfersItemStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    Rectangle cancelRect = GetCancelButtonRectangle();
                    if (cancelRect.Contains(point))
                    {
                        cancelState = ControlState.Hover;
                        OnCancelButtonClick(e);
                    }
                    else
                    {
                        cancelState = ControlState.Normal;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    Rectangle saveRect = GetSaveButtonRectangle();
                    if (saveRect.Contains(point))
                    {
                        saveState = ControlState.Hover;
                        OnSaveButtonClick(e);
                    }
                    else
                    {
                        saveState = ControlState.Normal;
                    }

                    Rectangle saveToRect = GetSaveToButtonRectangle();
                    if (saveToRect.Contains(point))
                    {
                        saveToState = ControlState.Hover;
                        OnSaveToButtonClick(e);
                    }
                    else
                    {
                        saveToState = ControlState.Normal;
                    }

                    Rectangle refuseRect = GetRefuseButtonRectangle();
                    if (refuseRect.Contains(point))
                    {
                        refuseState = ControlState.Hover;
                        OnRefuseButtonClick(e);
                    }
                    else
                    {
                        refuseState = ControlState.Normal;
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Leaving the control clears every visible button's highlight, so none stays lit after the
        /// pointer exits.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            switch (m_FileTransfersItemStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    cancelState = ControlState.Normal;
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    saveState = ControlState.Normal;
                    saveToState = ControlState.Normal;
                    refuseState = ControlState.Normal;
                    break;
                default:
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g;
            TextFormatFlags tff;
            Rectangle rect;
            Color innerEdgeColor;
            int barWidth;
            float scale;
            Rectangle barRect;
            string text;
            bool hasHighlight;

            base.OnPaint(e);

            g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;

            // 文字抗锯齿
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // The whole source image is scaled into the fixed 32x32 icon box.
            if (this.Image != null)
                g.DrawImage(this.Image, GetImageRectangle(), new Rectangle(Point.Empty, this.Image.Size), GraphicsUnit.Pixel);

            tff = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            // The control's Text is the title line; both lines are cut with an ellipsis when too
            // long.
            TextRenderer.DrawText(g, this.Text, this.Font, GetTitleRectangle(), this.ForeColor, tff);
            TextRenderer.DrawText(g, FileName, this.Font, GetFileNameRectangle(), this.ForeColor, tff);

            rect = GetProgressBarRectangle();
            // A semi-transparent white used as the inner edge line of the track, the bar and the
            // button highlights.
            innerEdgeColor = Color.FromArgb(200, 255, 255, 255);
            // The track always uses radius 8 and all-round corners, whatever Radius and RoundStyle
            // are set to.
            DrawGradientBackground(g, rect, m_ProgressBarTrackColor, m_ProgressBarBorderColor, innerEdgeColor, RoundStyle.All, 8, 0.45F, true, false, LinearGradientMode.Vertical);

            // With FileSize 0 nothing about progress is drawn: no bar, no percentage, no sizes and
            // no speed.
            if (m_FileSize != 0)
            {
                // Example: 512 of 2048 bytes gives scale 0.25; on a 188-wide track the bar is
                // 47px. The cap of Width-2 keeps a full bar inside the 1px inset.
                scale = (float)m_TotalTransfersSize / m_FileSize;
                barWidth = Math.Min((int)(rect.Width * scale), rect.Width - 2);

                // 进度过小时不绘制进度块
                if (barWidth > 5)
                {
                    barRect = new Rectangle(rect.X + 1, rect.Y + 1, barWidth, rect.Height - 2);
                    DrawGradientBackground(g, barRect, m_ProgressBarBarColor, m_ProgressBarBarColor, innerEdgeColor, RoundStyle.All, 8, 0.45F, true, false, LinearGradientMode.Vertical);
                }

                // The percent format multiplies by 100: 0.25 shows "25.00%". Because the leading
                // digit is optional, 0.005 shows ".50%".
                TextRenderer.DrawText(g, scale.ToString("#.00#%"), this.Font, rect, m_ProgressBarTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

                // Both sides are formatted by FormatSize, e.g. "KB: 1/MB: 5".
                text = FormatSize(m_TotalTransfersSize) + ("/") + FormatSize(m_FileSize);
                TextRenderer.DrawText(g, text, this.Font, GetSizeRectangle(), this.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

                // 当进度为零或处于设计模式时不绘制传输速度
                if (m_TotalTransfersSize != 0 && !this.DesignMode)
                {
                    TextRenderer.DrawText(g, GetSpeedText(), this.Font, GetSpeedRectangle(), this.ForeColor, TextFormatFlags.VerticalCenter);
                }
            }

            // Button captions are centred in their measured rectangles, with an ellipsis if they
            // do not fit.
            tff = TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine;

            // 按样式绘制按钮
            switch (m_FileTransfersItemStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    // Hover or Pressed draws a highlight 2px larger than the caption rectangle,
                    // including the lower glow ellipse.
                    if (cancelState != ControlState.Normal)
                    {
                        rect = GetCancelButtonRectangle();
                        rect.Inflate(2, 2);
                        DrawGradientBackground(g, rect, m_BaseColor, m_BorderColor, innerEdgeColor, RoundStyle.All, this._Radius, 0.45F, true, true, LinearGradientMode.Vertical);
                    }
                    TextRenderer.DrawText(g, FileTransfersText.CancelTransfers, this.Font, GetCancelButtonRectangle(), this.ForeColor, tff);
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    // At most one highlight is drawn. If several states are not Normal, the last
                    // one checked wins (refuse over save-to over save), since rect is overwritten.
                    hasHighlight = false;
                    if (saveState != ControlState.Normal)
                    {
                        rect = GetSaveButtonRectangle();
                        rect.Inflate(2, 2);
                        hasHighlight = true;
                    }
                    if (saveToState != ControlState.Normal)
                    {
                        rect = GetSaveToButtonRectangle();
                        rect.Inflate(2, 2);
                        hasHighlight = true;
                    }
                    if (refuseState != ControlState.Normal)
                    {
                        rect = GetRefuseButtonRectangle();
                        rect.Inflate(2, 2);
                        hasHighlight = true;
                    }
                    if (hasHighlight)
                    {
                        DrawGradientBackground(g, rect, m_BaseColor, m_BorderColor, innerEdgeColor, RoundStyle.All, this._Radius, 0.45F, true, true, LinearGradientMode.Vertical);
                    }
                    TextRenderer.DrawText(g, FileTransfersText.RefuseReceive, this.Font, GetRefuseButtonRectangle(), this.ForeColor, tff);
                    TextRenderer.DrawText(g, FileTransfersText.SaveTo, this.Font, GetSaveToButtonRectangle(), this.ForeColor, tff);
                    TextRenderer.DrawText(g, FileTransfersText.Save, this.Font, GetSaveButtonRectangle(), this.ForeColor, tff);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the client area inset by 1px, using the configured RoundStyle and Radius, with a
        /// gloss band but no glow ellipse.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g;
            Rectangle rect;

            base.OnPaintBackground(e);
            g = e.Graphics;
            rect = this.ClientRectangle;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            rect.Inflate(-1, -1);
            DrawGradientBackground(g, rect, m_BaseColor, m_BorderColor, Color.FromArgb(200, 255, 255, 255), m_RoundStyle, this._Radius, 0.45F, true, false, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Base disposal runs first, then the timer is released. A callback already in flight sees
        /// IsDisposed and does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (m_Timer != null)
                {
                    m_Timer.Dispose();
                }
                m_FileTransfersText = null;
            }
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// Enables user painting with double buffering, so the background and OnPaint draw to one
        /// buffer and avoid flicker.
        /// </summary>
        void SetStyles()
        {
            this.SetStyle(ControlStyles.UserPaint |                    //控件将会自行绘制，而不是由操作系统绘制 
                          ControlStyles.ResizeRedraw |                    //该控件在调整时重绘自身 
                          ControlStyles.FixedHeight |                    //该控件的高度是固定的，不能被修改的。 
                          ControlStyles.AllPaintingInWmPaint |            //指示控件忽略windows消息WM_ERASEBKGND以减少闪烁(OnPaintBackground()) 
                          ControlStyles.OptimizedDoubleBuffer, true);     //默认情况下要重绘的控件的每个像素缓冲 
            // Opaque stays off so OnPaintBackground still draws the rounded background.
            this.SetStyle(ControlStyles.Opaque, false);     //该控件是否具有透明度               
            this.UpdateStyles();
        }

        /// <summary>
        /// 画渐变背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="baseColor"></param>
        /// <param name="borderColor"></param>
        /// <param name="highLightColor"></param>
        /// <param name="style"></param>
        /// <param name="radius"></param>
        /// <param name="highLightSize"></param>
        /// <param name="drawHighLight"></param>
        /// <param name="drawVLine"></param>
        /// <param name="mode"></param>
        internal void DrawGradientBackground(Graphics g,
            Rectangle rect,
            Color baseColor,
            Color borderColor,
            Color highLightColor,
            RoundStyle style,
            int radius,
            float highLightSize,
            bool drawHighLight,
            bool drawVLine,
            LinearGradientMode mode)
        {
            // When a border is drawn, the rectangle shrinks by one, because DrawRectangle/DrawPath
            // with a 1px pen covers width+1 pixels.
            if (drawHighLight)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            // Empty rectangles return early; LinearGradientBrush throws for a zero width or
            // height.
            if (rect.Width <= 0) return;
            if (rect.Height <= 0) return;
            // The two transparent colours are placeholders, replaced by InterpolationColors below.
            LinearGradientBrush br = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode);
            try
            {
                ColorBlend cb = new ColorBlend();
                // Four stops: a lighter top band up to highLightSize (0.45), a sharp 5% step to
                // baseColor, then lightening toward the bottom. Example with base (191,233,255):
                // the stops are (226,255,255), (204,241,255), the base, then (255,255,255), after
                // GetColor clamps each channel.
                cb.Positions = new float[] { 0, highLightSize, highLightSize + 0.05F, 1 };
                cb.Colors = new Color[] { 
                    GetColor(baseColor, 0, 35, 24, 9),
                    GetColor(baseColor, 0, 13, 8, 3),
                    baseColor,
                    GetColor(baseColor, 0, 68, 69, 54) };
                br.InterpolationColors = cb;
                if (style != RoundStyle.None)
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                    {
                        g.FillPath(br, path);
                    }
                    // The white gloss over the top band is drawn only when baseColor alpha is
                    // above 80. Its height is truncated, e.g. 16*0.45 = 7.2 gives 7px, and only
                    // its top corners are rounded.
                    if (baseColor.A > 80)
                    {
                        Rectangle hightLightRect = rect;

                        if (mode == LinearGradientMode.Vertical)
                            hightLightRect.Height = (int)(hightLightRect.Height * highLightSize);
                        else
                            hightLightRect.Width = (int)(rect.Width * highLightSize);

                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(hightLightRect, radius, RoundStyle.Top, false))
                        using (Brush brush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                        {
                            g.FillPath(brush, path);
                        }
                    }
                    // The glow ellipse starts at the highlight line and is twice the remaining
                    // height, so its centre sits on the bottom edge and its lower half is clipped
                    // by nothing here. Example with height 16: it starts at y+7.2, is 17.6 tall,
                    // and centres at y+16.
                    if (drawVLine)
                    {
                        RectangleF vLineRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            vLineRect.Y = rect.Y + rect.Height * highLightSize;
                            vLineRect.Height = (rect.Height - rect.Height * highLightSize) * 2;
                        }
                        else
                        {
                            vLineRect.X = rect.X + rect.Width * highLightSize;
                            vLineRect.Width = (rect.Width - rect.Width * highLightSize) * 2;
                        }
                        DrawVLine(g, vLineRect, 170, 0);
                    }
                    if (drawHighLight)
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        using (Pen pen = new Pen(borderColor))
                        {
                            g.DrawPath(pen, path);
                        }
                        rect.Inflate(-1, -1);
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        using (Pen pen = new Pen(highLightColor))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }
                else
                {
                    // Square-corner branch: the same steps with rectangles instead of paths, and a
                    // slightly stronger glow (alpha 200).
                    g.FillRectangle(br, rect);
                    if (baseColor.A > 80)
                    {
                        Rectangle hightLightRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                            hightLightRect.Height = (int)(hightLightRect.Height * highLightSize);
                        else
                            hightLightRect.Width = (int)(rect.Width * highLightSize);
                        using (Brush brush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                        {
                            g.FillRectangle(brush, hightLightRect);
                        }
                    }
                    if (drawVLine)
                    {
                        RectangleF vLineRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            vLineRect.Y = rect.Y + rect.Height * highLightSize;
                            vLineRect.Height = (rect.Height - rect.Height * highLightSize) * 2;
                        }
                        else
                        {
                            vLineRect.X = rect.X + rect.Width * highLightSize;
                            vLineRect.Width = (rect.Width - rect.Width * highLightSize) * 2;
                        }
                        DrawVLine(g, vLineRect, 200, 0);
                    }
                    if (drawHighLight)
                    {
                        using (Pen pen = new Pen(borderColor))
                        {
                            g.DrawRectangle(pen, rect);
                        }
                        rect.Inflate(-1, -1);
                        using (Pen pen = new Pen(highLightColor))
                        {
                            g.DrawRectangle(pen, rect);
                        }
                    }
                }
            }
            finally
            {
                // The brush is released even if a drawing call throws.
                br.Dispose();
            }
        }
        /// <summary>
        /// White glow overload.
        /// </summary>
        void DrawVLine(Graphics g, RectangleF rect, int centerAlpha, int sideAlpha)
        {
            DrawVLine(g, rect, Color.White, centerAlpha, sideAlpha);
        }
        /// <summary>
        /// Fills the ellipse with a radial gradient whose alpha fades from centreAlpha at the
        /// middle to sideAlpha at the rim.
        /// </summary>
        void DrawVLine(Graphics g, RectangleF rect, Color c, int centerAlpha, int sideAlpha)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.FromArgb(centerAlpha, c);
                    brush.SurroundColors = new Color[] { Color.FromArgb(sideAlpha, c) };
                    brush.CenterPoint = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    g.FillPath(brush, path);
                }
            }
        }
        /// <summary>
        /// Adds the offsets to each ARGB channel and clamps the sums to 0..255, e.g. G 233 + 24 =
        /// 257 becomes 255, and a negative sum becomes 0.
        /// </summary>
        Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            int a0 = colorBase.A;
            int r0 = colorBase.R;
            int g0 = colorBase.G;
            int b0 = colorBase.B;

            if (a + a0 > 255)
            {
                a = 255;
            }
            else
            {
                a = Math.Max((a + a0), 0);
            }

            if (r + r0 > 255)
            {
                r = 255;
            }
            else
            {
                r = Math.Max((r + r0), 0);
            }

            if (g + g0 > 255)
            {
                g = 255;
            }
            else
            {
                g = Math.Max((g + g0), 0);
            }

            if (b + b0 > 255)
            {
                b = 255;
            }
            else
            {
                b = Math.Max((b + b0), 0);
            }

            return Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// 取传输速度
        /// </summary>
        /// <returns></returns>
        private string GetSpeedText()
        {
            string Speed;
            // Average over the whole run, not an instantaneous rate. Example: 5,242,880 bytes
            // after 10 s gives 524,288 per second, shown as "KB: 512/秒". Without Start, the time
            // is counted from construction.
            TimeSpan elapsed = DateTime.Now - m_StartTime;
            double nSpeed = m_TotalTransfersSize / elapsed.TotalSeconds;
            Speed = FormatSize(nSpeed);
            return Speed + ("/秒");
        }

        /// <summary>
        /// 转换文本内容
        /// </summary>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        private string FormatSize(double Bytes)
        {
            // Units switch at 1024 and 1048576, and the number is rounded to an integer after the
            // unit label, e.g. 1500 gives "KB: 1". MB is the largest unit, so 5 GB shows "MB:
            // 5120".
            string NewSize;

            if (Bytes < 1024)
            {
                NewSize = ("Bytes: ") + Bytes.ToString("0");
            }
            else if (Bytes >= 1024 && Bytes < 1048576)
            {
                NewSize = ("KB: ") + (Bytes / 1024).ToString("0");
            }
            else
            {
                NewSize = ("MB: ") + (Bytes / 1024 / 1024).ToString("0");
            }
            return NewSize;
        }

        /// <summary>
        /// 处理区域以方便绘制
        /// </summary>
        /// <param name="myrect"></param>
        /// <returns></returns>
        Rectangle InflateRectangle(Rectangle myrect)
        {
            // Rectangle is a struct, so only the local copy grows; the 2px matches the highlight
            // inflation in OnPaint.
            myrect.Inflate(2, 2);
            return myrect;
        }
        private void _Timer_Callback_Local(object state)
        {
            // Runs on a thread-pool thread. Ticks before the window handle exists or after
            // disposal are ignored.
            if (!IsHandleCreated || IsDisposed) return;
            // Invalidate is marshalled to the UI thread, and only the speed strip is repainted on
            // each tick. The UI thread can destroy the handle between the check above and this
            // call; that tick is dropped too, since a throw here would end the process.
            try
            {
                BeginInvoke(new MethodInvoker(InvalidateSpeedRectangle));
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. The progress bar and size strip are repainted
        /// by the TotalTransfersSize setter instead.
        /// </summary>
        private void InvalidateSpeedRectangle()
        {
            this.Invalidate(GetSpeedRectangle());
        }


        #endregion
    }
}
