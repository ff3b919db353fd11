namespace CCWin.SkinControl
{
    #region CCWin.SkinControl.FrmCapture

    /// <summary> 截屏窗体 </summary>
    public partial class FrmCapture : System.Windows.Forms.Form
    {

        #region Fields (32) 

        // Private Fields (32) 

        /// <summary> RichTextBox对象 </summary>
        private System.Windows.Forms.RichTextBox notesBox;

        /// <summary> 是否捕获光标图标 </summary>
        private bool captureCursor = false;

        private bool fromClipBoard = false;

        /// <summary> 鼠标钩子类 </summary>
        private MouseHook mouseHook;

        private System.Collections.Generic.List<System.Drawing.Bitmap> capturedBitmaps;

        private bool isDragging = false;

        private System.Drawing.Point dragStart;

        private System.Drawing.Point dragEnd;

        /// <summary> 当前BMP状态</summary>
        private System.Drawing.Bitmap bmpLayerCurrent = null;

        private System.Drawing.Bitmap bmpSnapshot = null;

        /// <summary> 是否处于编辑状态（只被置为 false，没有读取） </summary>
        private bool IsEditing;

        #endregion Fields

        #region Constructors (2) 

        // Public Constructors (2) 

        /// <summary> 构造函数 </summary>
        public FrmCapture()
        {
            InitializeComponent();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; //设置窗体为无边框样式
            this.Location = new System.Drawing.Point(0, 0);
            // The form covers only the primary screen at its origin; other monitors are not
            // covered.
            this.Size = new System.Drawing.Size(
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);// 设置窗体长宽为当前屏幕大小
            this.DoubleBuffered = true;// 设置窗体为双缓冲
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();// 新建鼠标钩子
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingReleaseHook);
            this.imageBox.MouseLeave += new System.EventHandler(this.OnMouseLeaveResetCursor);
            this.capturedBitmaps = new System.Collections.Generic.List<System.Drawing.Bitmap>();
        }

        /// <summary> 构造函数 </summary>
        /// <param name="RCTxt">接受参数 RichTextBox</param>
        public FrmCapture(System.Windows.Forms.RichTextBox RCTxt)
        {
            InitializeComponent();
            // notesBox is set only by this constructor and stays null with the parameterless one.
            this.notesBox = RCTxt;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; //设置窗体为无边框样式
            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);// 设置窗体长宽为当前屏幕大小
            this.DoubleBuffered = true;// 设置窗体为双缓冲
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();// 新建鼠标钩子
            // The same closing and mouse-leave handlers as the other constructor; the result reaches
            // the RichTextBox through notesBox when Done or a double-click pastes it.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingCleanup);
            this.imageBox.MouseLeave += new System.EventHandler(this.OnMouseLeaveSetDefaultCursor);
            this.capturedBitmaps = new System.Collections.Generic.List<System.Drawing.Bitmap>();
        }

        #endregion Constructors

        #region Properties (6) 

        // Public Properties (6) 

        /// <summary> 内部鼠标是否捕获光标 </summary>
        public bool IsCaptureCursor
        {
            get { return captureCursor; }
            set { captureCursor = value; }
        }

        public bool IsFromClipBoard
        {
            get { return fromClipBoard; }
            set { this.fromClipBoard = value; }
        }

        /// <summary> 内部BOX是否显示INFO </summary>
        public bool ImgProcessBoxIsShowInfo
        {
            get { return this.imageBox.IsShowInfo; }
            set { this.imageBox.IsShowInfo = value; }
        }

        /// <summary> 内部BOX光点颜色 </summary>
        public System.Drawing.Color ImgProcessBoxDotColor
        {
            get { return this.imageBox.DotColor; }
            set { this.imageBox.DotColor = value; }
        }

        /// <summary> 内部BOX边框颜色 </summary>
        public System.Drawing.Color ImgProcessBoxLineColor
        {
            get { return this.imageBox.LineColor; }
            set { this.imageBox.LineColor = value; }
        }

        /// <summary> 存储当前状态的BMP </summary>
        public System.Drawing.Bitmap BmpLayerCurrent
        {
            get { return this.bmpLayerCurrent; }
            set { this.bmpLayerCurrent = value; }
        }

        #endregion Properties

        #region Methods (6) 

        // Private Methods (6) 

        /// <summary> 清除所有Bmp内存</summary>
        private void DisposeLayers()
        {
            // The result (bmpLayerCurrent) is kept: the caller reads it through BmpLayerCurrent
            // after the dialog closes, and the clipboard may hold it.
            if (this.bmpSnapshot != null)
            {
                this.bmpSnapshot.Dispose();
            }
            // Clear only empties the list; the bitmaps in it are not disposed here.
            this.capturedBitmaps.Clear();
            // Releases imageBox's screen image, its dimmed copy, pen and brush; runs only when the
            // form is closing.
            this.imageBox.DeleResource();
            System.GC.Collect();
        }

        /// <summary> 初始化工具栏控件 </summary>
        private void InitializeControls()
        {
            this.toolbarPanel.Visible = false;
            this.optionsPanel.Visible = false;
            this.toolbarPanel.BackColor = System.Drawing.Color.White;
            this.optionsPanel.BackColor = System.Drawing.Color.White;
            // The toolbar panel is sized from the Done button, the last of its buttons, with
            // a 3 px margin on the right and bottom.
            this.toolbarPanel.Width = this.toolDone.Right + 3;
            this.toolbarPanel.Height = this.toolDone.Bottom + 3;
            // The options panel is as wide as the colour picker reaches.
            this.optionsPanel.Width = this.colorPicker.Right;
            this.toolbarPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnToolbarPanelPaint);
            this.optionsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnOptionsPanelPaint);
            this.rectangleButton.Click += new System.EventHandler(this.OnToolClick);
            this.ellipseButton.Click += new System.EventHandler(this.OnToolClick);
            this.arrowButton.Click += new System.EventHandler(this.OnToolClick);
            this.freeButton.Click += new System.EventHandler(this.OnToolClick);
            this.textButton.Click += new System.EventHandler(this.OnToolClick);
            this.toolCancel.Click += new System.EventHandler(this.OnCancelAndClose);
            this.textEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textEditor.Visible = false;
            this.textEditor.ForeColor = System.Drawing.Color.Red;
            this.colorPicker.ColorChanged += new ColorBox.ColorChangedHandler(this.OnColorChangedUpdateText);
        }

        /// <summary> 开始截屏 </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnLoadStartCapture(object sender, System.EventArgs e)
        {
            this.InitializeControls();
            // The base image is grabbed here, on Load, before the form has painted itself.
            this.imageBox.BaseImage = ComposeImage(this.captureCursor, this.fromClipBoard);
            this.mouseHook.SetHook();
            // The handler is attached after SetHook, so hook events arriving before this line are
            // not handled.
            this.mouseHook.MHookEvent += new MouseHook.MHookEventHandler(this.OnMouseHook);
            this.imageBox.IsDrawOperationDot = false;
            // The form is disabled once it is shown, so the window walk skips it and picks the window
            // under the cursor, until the first button press (OnMouseHook) enables it again.
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.DisableInput));
            // The timer's Tick runs FollowCursor every 500 ms from now on.
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Enabled = true;
            this.FindWindowUnderCursor();
        }

        /// <summary> 鼠标钩子事件 </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">鼠标事件参数</param>
        private void OnMouseHook(object sender, MHookEventArgs e)
        {
            // Hook events can still arrive after the form is disposed, so the form's controls are
            // touched only while it is alive.
            if (!this.IsDisposed)
            {
                this.imageBox.SetInfoPoint(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
            if (e.MButton == ButtonStatus.LeftDown || e.MButton == ButtonStatus.RightDown)
            {
                // Any button press forces the form on top, ends the window picking by enabling the
                // form, and turns the handles back on (a drawing press turns them off again).
                this.TopMost = true;
                this.Enabled = true;
                this.imageBox.IsDrawOperationDot = true;
            }
            // A right-button release before any region is drawn goes to CancelAndCloseForm; once a
            // region exists the right release is ignored here.
            if (e.MButton == ButtonStatus.RightUp && !this.imageBox.IsDrawed)
            {
                // The hook event may be raised outside the UI thread, so the handler is marshalled
                // through Invoke.
                this.Invoke(new System.Windows.Forms.MethodInvoker(this.CancelAndCloseForm));
            }
            // The window under the cursor is picked only until the first press enables the form.
            if (!this.IsDisposed && !this.Enabled)
            {
                this.FindWindowUnderCursor();
            }
        }

        /// <summary> 工具按钮点击事件 </summary>
        /// <param name="sender">点击对象</param>
        /// <param name="e">事件参数</param>
        private void OnToolClick(object sender, System.EventArgs e)
        {
            // The options panel follows the state of the clicked tool, so deselecting a tool hides
            // it.
            this.optionsPanel.Visible = ((ToolButton)sender).IsSelected;
            this.LayoutToolbar();
        }

        /// <summary> 截取区域窗体MouseDown事件 </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">鼠标参数</param>
        private void HandleCanvasMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any cursor other than Default or Cross means the selection is being moved or
            // resized, so the tool panel is hidden until the drag finishes.
            if (this.imageBox.Cursor != System.Windows.Forms.Cursors.Default
                && this.imageBox.Cursor != System.Windows.Forms.Cursors.Cross)
            {
                this.toolbarPanel.Visible = false;
            }
            // Drawing starts only with the left button, once a region has been selected and some
            // tool button is checked; otherwise the press is left to the selection box.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && this.imageBox.IsDrawed && this.IsAnyButtonChecked())
            {
                // Presses outside the selected region never start a drawing operation.
                if (this.imageBox.SelectedRectangle.Contains(e.Location))
                {
                    // Without handles the selection can be neither moved nor resized, so the drag
                    // below draws and leaves the selection where it is.
                    this.imageBox.IsDrawOperationDot = false;
                    // With the text tool the press only places the editor, so the method returns
                    // before the drag state or dragStart is changed.
                    if (this.textButton.IsSelected)
                    {
                        this.textEditor.Location = e.Location;
                        this.textEditor.Visible = true;
                        this.textEditor.Focus(); //获得焦点
                        return;
                    }
                    this.isDragging = true;
                    // The cursor is clipped to the selected region so a stroke cannot leave the
                    // captured image while dragging.
                    System.Windows.Forms.Cursor.Clip = this.imageBox.SelectedRectangle;
                }
            }
            // Recorded on every press, including those that begin no drawing, so dragStart always
            // holds the latest press position.
            this.dragStart = e.Location;
        }

        #endregion Methods
    }

    #endregion
}
