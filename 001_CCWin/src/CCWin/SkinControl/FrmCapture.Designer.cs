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
        /// form beneath the text box and both toolbar panels. Load runs OnTimerTick, and the
        /// timer's Tick runs FollowCursor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.canvasPanel = new System.Windows.Forms.Panel();
            this.pictureBoxBottom = new System.Windows.Forms.PictureBox();
            this.pictureBoxTop = new System.Windows.Forms.PictureBox();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.textEditor = new System.Windows.Forms.TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.toolFillColor = new CCWin.SkinControl.ToolButton();
            this.penButton = new CCWin.SkinControl.ToolButton();
            this.saveButton = new CCWin.SkinControl.ToolButton();
            this.colorPicker = new CCWin.SkinControl.ColorBox();
            this.toolCrop = new CCWin.SkinControl.ToolButton();
            this.toolBrushSize = new CCWin.SkinControl.ToolButton();
            this.toolZoom = new CCWin.SkinControl.ToolButton();
            this.toolUndo = new CCWin.SkinControl.ToolButton();
            this.toolSave = new CCWin.SkinControl.ToolButton();
            this.cursorButton = new CCWin.SkinControl.ToolButton();
            this.freeButton = new CCWin.SkinControl.ToolButton();
            this.lineButton = new CCWin.SkinControl.ToolButton();
            this.arrowButton = new CCWin.SkinControl.ToolButton();
            this.rectangleButton = new CCWin.SkinControl.ToolButton();
            this.imageBox = new CCWin.SkinControl.ImageProcessBox();
            this.canvasPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
            this.optionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // canvasPanel
            // 
            this.canvasPanel.Controls.Add(this.toolCrop);
            this.canvasPanel.Controls.Add(this.pictureBoxBottom);
            this.canvasPanel.Controls.Add(this.pictureBoxTop);
            this.canvasPanel.Controls.Add(this.toolBrushSize);
            this.canvasPanel.Controls.Add(this.toolZoom);
            this.canvasPanel.Controls.Add(this.toolUndo);
            this.canvasPanel.Controls.Add(this.toolSave);
            this.canvasPanel.Controls.Add(this.cursorButton);
            this.canvasPanel.Controls.Add(this.freeButton);
            this.canvasPanel.Controls.Add(this.lineButton);
            this.canvasPanel.Controls.Add(this.arrowButton);
            this.canvasPanel.Controls.Add(this.rectangleButton);
            this.canvasPanel.Location = new System.Drawing.Point(12, 83);
            this.canvasPanel.Name = "canvasPanel";
            this.canvasPanel.Size = new System.Drawing.Size(321, 25);
            this.canvasPanel.TabIndex = 1;
            // 
            // pictureBoxBottom
            // 
            this.pictureBoxBottom.Image = global::CCWin.Properties.Resources.cMDMj2IG2P;
            this.pictureBoxBottom.Location = new System.Drawing.Point(226, 5);
            this.pictureBoxBottom.Name = "pictureBoxBottom";
            this.pictureBoxBottom.Size = new System.Drawing.Size(1, 17);
            this.pictureBoxBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxBottom.TabIndex = 10;
            this.pictureBoxBottom.TabStop = false;
            // 
            // pictureBoxTop
            // 
            this.pictureBoxTop.Image = global::CCWin.Properties.Resources.cMDMj2IG2P;
            this.pictureBoxTop.Location = new System.Drawing.Point(138, 6);
            this.pictureBoxTop.Name = "pictureBoxTop";
            this.pictureBoxTop.Size = new System.Drawing.Size(1, 17);
            this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxTop.TabIndex = 9;
            this.pictureBoxTop.TabStop = false;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.toolFillColor);
            this.optionsPanel.Controls.Add(this.penButton);
            this.optionsPanel.Controls.Add(this.saveButton);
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
            this.textEditor.Validating += new System.ComponentModel.CancelEventHandler(this.HandleFormClosing);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.FollowCursor);
            // 
            // toolFillColor
            // 
            this.toolFillColor.ToolImage = global::CCWin.Properties.Resources.IHVMArjkaV;
            this.toolFillColor.IsSelected = true;
            this.toolFillColor.IsSelectedBtn = true;
            this.toolFillColor.IsSingleSelectedBtn = true;
            this.toolFillColor.Location = new System.Drawing.Point(3, 6);
            this.toolFillColor.Name = "toolFillColor";
            this.toolFillColor.Size = new System.Drawing.Size(21, 21);
            this.toolFillColor.TabIndex = 4;
            // 
            // penButton
            // 
            this.penButton.ToolImage = global::CCWin.Properties.Resources.ynwgH59HW8;
            this.penButton.IsSelected = false;
            this.penButton.IsSelectedBtn = true;
            this.penButton.IsSingleSelectedBtn = true;
            this.penButton.Location = new System.Drawing.Point(57, 6);
            this.penButton.Name = "penButton";
            this.penButton.Size = new System.Drawing.Size(21, 21);
            this.penButton.TabIndex = 3;
            // 
            // saveButton
            // 
            this.saveButton.ToolImage = global::CCWin.Properties.Resources.g30gBUxXCq;
            this.saveButton.IsSelected = false;
            this.saveButton.IsSelectedBtn = true;
            this.saveButton.IsSingleSelectedBtn = true;
            this.saveButton.Location = new System.Drawing.Point(30, 6);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(21, 21);
            this.saveButton.TabIndex = 2;
            // 
            // colorPicker
            // 
            this.colorPicker.Location = new System.Drawing.Point(85, 0);
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.Size = new System.Drawing.Size(165, 35);
            this.colorPicker.TabIndex = 0;
            this.colorPicker.Text = "colorPicker";
            // 
            // toolCrop
            // 
            this.toolCrop.ToolImage = global::CCWin.Properties.Resources.piTY7g2YlA;
            this.toolCrop.IsSelected = false;
            this.toolCrop.IsSelectedBtn = false;
            this.toolCrop.IsSingleSelectedBtn = false;
            this.toolCrop.Location = new System.Drawing.Point(172, 3);
            this.toolCrop.Name = "toolCrop";
            this.toolCrop.Size = new System.Drawing.Size(21, 21);
            this.toolCrop.TabIndex = 11;
            this.toolCrop.Click += new System.EventHandler(this.OnEditClick);
            // 
            // toolBrushSize
            // 
            this.toolBrushSize.ToolImage = global::CCWin.Properties.Resources.A4C1u9etZX;
            this.toolBrushSize.IsSelected = false;
            this.toolBrushSize.IsSelectedBtn = false;
            this.toolBrushSize.IsSingleSelectedBtn = false;
            this.toolBrushSize.Location = new System.Drawing.Point(260, 3);
            this.toolBrushSize.Name = "toolBrushSize";
            this.toolBrushSize.Size = new System.Drawing.Size(68, 21);
            this.toolBrushSize.TabIndex = 8;
            this.toolBrushSize.Text = "完成";
            this.toolBrushSize.Click += new System.EventHandler(this.ConfirmClick);
            // 
            // toolZoom
            // 
            this.toolZoom.ToolImage = global::CCWin.Properties.Resources.eWd56QjCl3;
            this.toolZoom.IsSelected = false;
            this.toolZoom.IsSelectedBtn = false;
            this.toolZoom.IsSingleSelectedBtn = false;
            this.toolZoom.Location = new System.Drawing.Point(233, 3);
            this.toolZoom.Name = "toolZoom";
            this.toolZoom.Size = new System.Drawing.Size(21, 21);
            this.toolZoom.TabIndex = 7;
            // 
            // toolUndo
            // 
            this.toolUndo.ToolImage = global::CCWin.Properties.Resources.OOK1nCH25C;
            this.toolUndo.IsSelected = false;
            this.toolUndo.IsSelectedBtn = false;
            this.toolUndo.IsSingleSelectedBtn = false;
            this.toolUndo.Location = new System.Drawing.Point(199, 3);
            this.toolUndo.Name = "toolUndo";
            this.toolUndo.Size = new System.Drawing.Size(21, 21);
            this.toolUndo.TabIndex = 6;
            this.toolUndo.Click += new System.EventHandler(this.SaveClick);
            // 
            // toolSave
            // 
            this.toolSave.ToolImage = global::CCWin.Properties.Resources.XgI5lxIJvI;
            this.toolSave.IsSelected = false;
            this.toolSave.IsSelectedBtn = false;
            this.toolSave.IsSingleSelectedBtn = false;
            this.toolSave.Location = new System.Drawing.Point(145, 3);
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(21, 21);
            this.toolSave.TabIndex = 5;
            this.toolSave.Click += new System.EventHandler(this.UndoLastCapture);
            // 
            // cursorButton
            // 
            this.cursorButton.ToolImage = global::CCWin.Properties.Resources.qHvMByep87;
            this.cursorButton.IsSelected = false;
            this.cursorButton.IsSelectedBtn = true;
            this.cursorButton.IsSingleSelectedBtn = false;
            this.cursorButton.Location = new System.Drawing.Point(111, 3);
            this.cursorButton.Name = "cursorButton";
            this.cursorButton.Size = new System.Drawing.Size(21, 21);
            this.cursorButton.TabIndex = 4;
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
            // lineButton
            // 
            this.lineButton.ToolImage = global::CCWin.Properties.Resources.jR05uYwmeN;
            this.lineButton.IsSelected = false;
            this.lineButton.IsSelectedBtn = true;
            this.lineButton.IsSingleSelectedBtn = false;
            this.lineButton.Location = new System.Drawing.Point(57, 3);
            this.lineButton.Name = "lineButton";
            this.lineButton.Size = new System.Drawing.Size(21, 21);
            this.lineButton.TabIndex = 2;
            // 
            // arrowButton
            // 
            this.arrowButton.ToolImage = global::CCWin.Properties.Resources.IlI4WWH8rJ;
            this.arrowButton.IsSelected = false;
            this.arrowButton.IsSelectedBtn = true;
            this.arrowButton.IsSingleSelectedBtn = false;
            this.arrowButton.Location = new System.Drawing.Point(30, 3);
            this.arrowButton.Name = "arrowButton";
            this.arrowButton.Size = new System.Drawing.Size(21, 21);
            this.arrowButton.TabIndex = 1;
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
            this.Controls.Add(this.canvasPanel);
            this.Controls.Add(this.imageBox);
            this.Name = "FrmCapture";
            // Manual, so the Location (0,0) that the constructors set is kept.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmCapture";
            this.Load += new System.EventHandler(this.OnTimerTick);
            this.canvasPanel.ResumeLayout(false);
            this.canvasPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
            this.optionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Panel canvasPanel;
        private System.Windows.Forms.PictureBox pictureBoxTop;
        private System.Windows.Forms.TextBox textEditor;
        private ImageProcessBox imageBox;
        private System.Windows.Forms.PictureBox pictureBoxBottom;
        /// <summary>
        /// What each button does comes from its Click wiring, not its field name: toolUndo runs
        /// SaveClick, toolSave runs UndoLastCapture, and toolBrushSize runs ConfirmClick.
        /// </summary>
        private ToolButton toolCrop;
        private ToolButton cursorButton;
        private ToolButton penButton;
        private ToolButton toolZoom;
        private ToolButton toolBrushSize;
        private ToolButton lineButton;
        private ToolButton saveButton;
        private System.Windows.Forms.Panel optionsPanel;
        private ToolButton toolFillColor;
        private ColorBox colorPicker;
        private ToolButton toolUndo;
        private ToolButton toolSave;
        private ToolButton freeButton;
        private ToolButton arrowButton;
        private ToolButton rectangleButton;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
