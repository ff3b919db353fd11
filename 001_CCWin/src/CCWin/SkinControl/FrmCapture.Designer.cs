using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    public partial class FrmCapture
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region 组件设计器生成的代码
        /// <summary>
        /// imageBox is added to Controls last, so it sits at the back of the z-order and fills the
        /// form beneath the text box and both toolbar panels. Load runs OnLoadStartCapture, and the
        /// timer's Tick runs FollowCursor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolbarPanel = new System.Windows.Forms.Panel();
            this.rightSeparator = new System.Windows.Forms.PictureBox();
            this.leftSeparator = new System.Windows.Forms.PictureBox();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.textEditor = new System.Windows.Forms.TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.smallSizeButton = new CCWin.SkinControl.ToolButton();
            this.largeSizeButton = new CCWin.SkinControl.ToolButton();
            this.mediumSizeButton = new CCWin.SkinControl.ToolButton();
            this.colorPicker = new CCWin.SkinControl.ColorBox();
            this.toolPin = new CCWin.SkinControl.ToolButton();
            this.toolDone = new CCWin.SkinControl.ToolButton();
            this.toolCancel = new CCWin.SkinControl.ToolButton();
            this.toolSave = new CCWin.SkinControl.ToolButton();
            this.toolUndo = new CCWin.SkinControl.ToolButton();
            this.textButton = new CCWin.SkinControl.ToolButton();
            this.freeButton = new CCWin.SkinControl.ToolButton();
            this.arrowButton = new CCWin.SkinControl.ToolButton();
            this.ellipseButton = new CCWin.SkinControl.ToolButton();
            this.rectangleButton = new CCWin.SkinControl.ToolButton();
            this.imageBox = new CCWin.SkinControl.ImageProcessBox();
            this.toolbarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSeparator)).BeginInit();
            this.optionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbarPanel
            // 
            this.toolbarPanel.Controls.Add(this.toolPin);
            this.toolbarPanel.Controls.Add(this.rightSeparator);
            this.toolbarPanel.Controls.Add(this.leftSeparator);
            this.toolbarPanel.Controls.Add(this.toolDone);
            this.toolbarPanel.Controls.Add(this.toolCancel);
            this.toolbarPanel.Controls.Add(this.toolSave);
            this.toolbarPanel.Controls.Add(this.toolUndo);
            this.toolbarPanel.Controls.Add(this.textButton);
            this.toolbarPanel.Controls.Add(this.freeButton);
            this.toolbarPanel.Controls.Add(this.arrowButton);
            this.toolbarPanel.Controls.Add(this.ellipseButton);
            this.toolbarPanel.Controls.Add(this.rectangleButton);
            this.toolbarPanel.Location = new System.Drawing.Point(12, 83);
            this.toolbarPanel.Name = "toolbarPanel";
            this.toolbarPanel.Size = new System.Drawing.Size(321, 25);
            this.toolbarPanel.TabIndex = 1;
            // 
            // rightSeparator
            // 
            this.rightSeparator.Image = global::CCWin.Properties.Resources.cMDMj2IG2P;
            this.rightSeparator.Location = new System.Drawing.Point(226, 5);
            this.rightSeparator.Name = "rightSeparator";
            this.rightSeparator.Size = new System.Drawing.Size(1, 17);
            this.rightSeparator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.rightSeparator.TabIndex = 10;
            this.rightSeparator.TabStop = false;
            // 
            // leftSeparator
            // 
            this.leftSeparator.Image = global::CCWin.Properties.Resources.cMDMj2IG2P;
            this.leftSeparator.Location = new System.Drawing.Point(138, 6);
            this.leftSeparator.Name = "leftSeparator";
            this.leftSeparator.Size = new System.Drawing.Size(1, 17);
            this.leftSeparator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.leftSeparator.TabIndex = 9;
            this.leftSeparator.TabStop = false;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.smallSizeButton);
            this.optionsPanel.Controls.Add(this.largeSizeButton);
            this.optionsPanel.Controls.Add(this.mediumSizeButton);
            this.optionsPanel.Controls.Add(this.colorPicker);
            this.optionsPanel.Location = new System.Drawing.Point(12, 114);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new System.Drawing.Size(250, 32);
            this.optionsPanel.TabIndex = 2;
            // 
            // textEditor
            // 
            this.textEditor.Location = new System.Drawing.Point(12, 24);
            this.textEditor.Multiline = true;
            this.textEditor.Name = "textEditor";
            this.textEditor.Size = new System.Drawing.Size(100, 19);
            this.textEditor.TabIndex = 3;
            this.textEditor.TextChanged += new System.EventHandler(this.OnTextInputChanged);
            this.textEditor.Resize += new System.EventHandler(this.UpdateTextFontSize);
            this.textEditor.Validating += new System.ComponentModel.CancelEventHandler(this.CommitTextOnValidating);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.FollowCursor);
            // 
            // smallSizeButton
            // 
            this.smallSizeButton.ToolImage = global::CCWin.Properties.Resources.IHVMArjkaV;
            this.smallSizeButton.IsSelected = true;
            this.smallSizeButton.IsSelectedBtn = true;
            this.smallSizeButton.IsSingleSelectedBtn = true;
            this.smallSizeButton.Location = new System.Drawing.Point(3, 6);
            this.smallSizeButton.Name = "smallSizeButton";
            this.smallSizeButton.Size = new System.Drawing.Size(21, 21);
            this.smallSizeButton.TabIndex = 4;
            // 
            // largeSizeButton
            // 
            this.largeSizeButton.ToolImage = global::CCWin.Properties.Resources.ynwgH59HW8;
            this.largeSizeButton.IsSelected = false;
            this.largeSizeButton.IsSelectedBtn = true;
            this.largeSizeButton.IsSingleSelectedBtn = true;
            this.largeSizeButton.Location = new System.Drawing.Point(57, 6);
            this.largeSizeButton.Name = "largeSizeButton";
            this.largeSizeButton.Size = new System.Drawing.Size(21, 21);
            this.largeSizeButton.TabIndex = 3;
            // 
            // mediumSizeButton
            // 
            this.mediumSizeButton.ToolImage = global::CCWin.Properties.Resources.g30gBUxXCq;
            this.mediumSizeButton.IsSelected = false;
            this.mediumSizeButton.IsSelectedBtn = true;
            this.mediumSizeButton.IsSingleSelectedBtn = true;
            this.mediumSizeButton.Location = new System.Drawing.Point(30, 6);
            this.mediumSizeButton.Name = "mediumSizeButton";
            this.mediumSizeButton.Size = new System.Drawing.Size(21, 21);
            this.mediumSizeButton.TabIndex = 2;
            // 
            // colorPicker
            // 
            this.colorPicker.Location = new System.Drawing.Point(85, 0);
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.Size = new System.Drawing.Size(165, 35);
            this.colorPicker.TabIndex = 0;
            this.colorPicker.Text = "colorPicker";
            // 
            // toolPin
            // 
            this.toolPin.ToolImage = global::CCWin.Properties.Resources.piTY7g2YlA;
            this.toolPin.IsSelected = false;
            this.toolPin.IsSelectedBtn = false;
            this.toolPin.IsSingleSelectedBtn = false;
            this.toolPin.Location = new System.Drawing.Point(172, 3);
            this.toolPin.Name = "toolPin";
            this.toolPin.Size = new System.Drawing.Size(21, 21);
            this.toolPin.TabIndex = 11;
            this.toolPin.Click += new System.EventHandler(this.OnPinClick);
            // 
            // toolDone
            // 
            this.toolDone.ToolImage = global::CCWin.Properties.Resources.A4C1u9etZX;
            this.toolDone.IsSelected = false;
            this.toolDone.IsSelectedBtn = false;
            this.toolDone.IsSingleSelectedBtn = false;
            this.toolDone.Location = new System.Drawing.Point(260, 3);
            this.toolDone.Name = "toolDone";
            this.toolDone.Size = new System.Drawing.Size(68, 21);
            this.toolDone.TabIndex = 8;
            this.toolDone.Text = "完成";
            this.toolDone.Click += new System.EventHandler(this.ConfirmClick);
            // 
            // toolCancel
            // 
            this.toolCancel.ToolImage = global::CCWin.Properties.Resources.eWd56QjCl3;
            this.toolCancel.IsSelected = false;
            this.toolCancel.IsSelectedBtn = false;
            this.toolCancel.IsSingleSelectedBtn = false;
            this.toolCancel.Location = new System.Drawing.Point(233, 3);
            this.toolCancel.Name = "toolCancel";
            this.toolCancel.Size = new System.Drawing.Size(21, 21);
            this.toolCancel.TabIndex = 7;
            // 
            // toolSave
            // 
            this.toolSave.ToolImage = global::CCWin.Properties.Resources.OOK1nCH25C;
            this.toolSave.IsSelected = false;
            this.toolSave.IsSelectedBtn = false;
            this.toolSave.IsSingleSelectedBtn = false;
            this.toolSave.Location = new System.Drawing.Point(199, 3);
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(21, 21);
            this.toolSave.TabIndex = 6;
            this.toolSave.Click += new System.EventHandler(this.SaveClick);
            // 
            // toolUndo
            // 
            this.toolUndo.ToolImage = global::CCWin.Properties.Resources.XgI5lxIJvI;
            this.toolUndo.IsSelected = false;
            this.toolUndo.IsSelectedBtn = false;
            this.toolUndo.IsSingleSelectedBtn = false;
            this.toolUndo.Location = new System.Drawing.Point(145, 3);
            this.toolUndo.Name = "toolUndo";
            this.toolUndo.Size = new System.Drawing.Size(21, 21);
            this.toolUndo.TabIndex = 5;
            this.toolUndo.Click += new System.EventHandler(this.UndoLastCapture);
            // 
            // textButton
            // 
            this.textButton.ToolImage = global::CCWin.Properties.Resources.qHvMByep87;
            this.textButton.IsSelected = false;
            this.textButton.IsSelectedBtn = true;
            this.textButton.IsSingleSelectedBtn = false;
            this.textButton.Location = new System.Drawing.Point(111, 3);
            this.textButton.Name = "textButton";
            this.textButton.Size = new System.Drawing.Size(21, 21);
            this.textButton.TabIndex = 4;
            // 
            // freeButton
            // 
            this.freeButton.ToolImage = global::CCWin.Properties.Resources.Kd95KawEU1;
            this.freeButton.IsSelected = false;
            this.freeButton.IsSelectedBtn = true;
            this.freeButton.IsSingleSelectedBtn = false;
            this.freeButton.Location = new System.Drawing.Point(84, 3);
            this.freeButton.Name = "freeButton";
            this.freeButton.Size = new System.Drawing.Size(21, 21);
            this.freeButton.TabIndex = 3;
            // 
            // arrowButton
            // 
            this.arrowButton.ToolImage = global::CCWin.Properties.Resources.jR05uYwmeN;
            this.arrowButton.IsSelected = false;
            this.arrowButton.IsSelectedBtn = true;
            this.arrowButton.IsSingleSelectedBtn = false;
            this.arrowButton.Location = new System.Drawing.Point(57, 3);
            this.arrowButton.Name = "arrowButton";
            this.arrowButton.Size = new System.Drawing.Size(21, 21);
            this.arrowButton.TabIndex = 2;
            // 
            // ellipseButton
            // 
            this.ellipseButton.ToolImage = global::CCWin.Properties.Resources.IlI4WWH8rJ;
            this.ellipseButton.IsSelected = false;
            this.ellipseButton.IsSelectedBtn = true;
            this.ellipseButton.IsSingleSelectedBtn = false;
            this.ellipseButton.Location = new System.Drawing.Point(30, 3);
            this.ellipseButton.Name = "ellipseButton";
            this.ellipseButton.Size = new System.Drawing.Size(21, 21);
            this.ellipseButton.TabIndex = 1;
            // 
            // rectangleButton
            // 
            this.rectangleButton.ToolImage = global::CCWin.Properties.Resources.zLA1MtnZFK;
            this.rectangleButton.IsSelected = false;
            this.rectangleButton.IsSelectedBtn = true;
            this.rectangleButton.IsSingleSelectedBtn = false;
            this.rectangleButton.Location = new System.Drawing.Point(3, 3);
            this.rectangleButton.Name = "rectangleButton";
            this.rectangleButton.Size = new System.Drawing.Size(21, 21);
            this.rectangleButton.TabIndex = 0;
            // 
            // imageBox
            // 
            this.imageBox.BackColor = System.Drawing.Color.Black;
            this.imageBox.BaseImage = null;
            this.imageBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.imageBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageBox.DotColor = System.Drawing.Color.Yellow;
            this.imageBox.Location = new System.Drawing.Point(0, 0);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new System.Drawing.Size(363, 247);
            this.imageBox.TabIndex = 0;
            this.imageBox.Text = "imageBox";
            this.imageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.OnCanvasPaint);
            this.imageBox.DoubleClick += new System.EventHandler(this.OnOkClick);
            this.imageBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandleCanvasMouseUp);
            this.imageBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleCanvasMouseMove);
            this.imageBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleCanvasMouseDown);
            // 
            // FrmCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 247);
            this.Controls.Add(this.textEditor);
            this.Controls.Add(this.optionsPanel);
            this.Controls.Add(this.toolbarPanel);
            this.Controls.Add(this.imageBox);
            this.Name = "FrmCapture";
            // Manual, so the Location (0,0) that the constructors set is kept.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmCapture";
            this.Load += new System.EventHandler(this.OnLoadStartCapture);
            this.toolbarPanel.ResumeLayout(false);
            this.toolbarPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSeparator)).EndInit();
            this.optionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Panel toolbarPanel;
        private System.Windows.Forms.PictureBox leftSeparator;
        private System.Windows.Forms.TextBox textEditor;
        private ImageProcessBox imageBox;
        private System.Windows.Forms.PictureBox rightSeparator;
        private ToolButton toolPin;
        private ToolButton textButton;
        private ToolButton largeSizeButton;
        private ToolButton toolCancel;
        private ToolButton toolDone;
        private ToolButton arrowButton;
        private ToolButton mediumSizeButton;
        private System.Windows.Forms.Panel optionsPanel;
        private ToolButton smallSizeButton;
        private ColorBox colorPicker;
        private ToolButton toolSave;
        private ToolButton toolUndo;
        private ToolButton freeButton;
        private ToolButton ellipseButton;
        private ToolButton rectangleButton;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
