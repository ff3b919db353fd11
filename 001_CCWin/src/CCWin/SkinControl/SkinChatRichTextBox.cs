/*
 * Extends the WinForms rich text box into a chat view that hosts embedded controls (animated image
 * boxes and other controls) as objects inside the text. Images and emotions go in through the
 * lazily created ControlHost, tagged with a user value: 10000 marks an inserted image, and any
 * other value is the emotion ID. GetContent reads those objects back into a ChatBoxContent with
 * their character positions, and AppendChatBoxContent rebuilds a message from one. Mouse handlers
 * hit-test the embedded objects to forward mouse events, pick a context menu and open an image
 * viewer. Character formatting for links goes through raw rich edit messages and a marshalled
 * CharFormat struct.
 */
namespace CCWin.SkinControl
{
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl.Internals;
using CCWin.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

[ToolboxBitmap(typeof(RichTextBox))]
public class SkinChatRichTextBox : RichTextBox
{
    /// <summary>
    /// Maps emotion IDs to their images; filled by Initialize and read by InsertDefaultEmotion, so
    /// IDs missing here cannot be inserted.
    /// </summary>
    private Dictionary<uint, Image> defaultEmotionDictionary = new Dictionary<uint, Image>();
    private ContextMenuStrip emotionImage_ContextMenuStrip;
    private IContainer components;
    private ToolStripMenuItem itemCopy;
    private ContextMenuStrip linkLable_ContextMenuStrip;
    private ToolStripMenuItem linkMenuItemClear;
    private ToolStripMenuItem linkMenuItemCopy;
    private ToolStripMenuItem linkMenuItemSaveAs;
    /// <summary>
    /// Image picked by the last right-click on an image box; the copy, save-as and single-view menu
    /// handlers act on it.
    /// </summary>
    private Image mImage;
    private ToolStripMenuItem menuItemSingle;
    private ContextMenuStrip mouseRight_ContextMenuStrip;
    private ToolStripMenuItem mouseRightMenuItemClear;
    /// <summary>
    /// Chooses which context menu a right-click on an image box assigns in
    /// SkinChatRichTextBox_MouseDown.
    /// </summary>
    private ChatBoxContextMenuMode pContextMenuMode = ChatBoxContextMenuMode.ForInput;
    private ContextMenuStrip richTexBox_ContextMenuStrip;
    private ToolStripMenuItem richTexBoxMenuCopyText;
    private ToolStripMenuItem richTexBoxMenuPaste;
    private ToolStripMenuItem richTexBoxMenuInsertImage;
    private bool popoutImageWhenDoubleClick = true;
    /// <summary>
    /// Read only by CreateParams, so a change takes effect the next time the window handle is
    /// created.
    /// </summary>
    private bool istrank = false;
    /// <summary>
    /// One list instance reused by ListControl; each read clears and refills it.
    /// </summary>
    private List<Control> controlList = new List<Control>();
    /// <summary>
    /// Created on first use by REOListInternal, and only once the handle exists.
    /// </summary>
    private ControlHost reoList;

    [Description("当文件（夹）拖放到控件内时，触发此事件。"), Category("Skin")]
    public event CbGeneric<string[]> FileOrFolderDragDrop;

    /// <summary>
    /// When IsTrank is set and msftedit.dll loads, the window is created as the RICHEDIT50W class
    /// with the WS_EX_TRANSPARENT extended style (0x20); otherwise the base rich text box
    /// parameters are kept.
    /// </summary>
    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            if (this.IsTrank && (NativeMethods.LoadLibrary("msftedit.dll") != IntPtr.Zero))
            {
                createParams.ExStyle |= 0x20;
                createParams.ClassName = "RICHEDIT50W";
            }
            return createParams;
        }
    }

    [DefaultValue(typeof(ChatBoxContextMenuMode), "ForInput"), Category("Skin"), Description("快捷菜单的模式。")]
    public ChatBoxContextMenuMode ContextMenuMode
    {
        get
        {
            return this.pContextMenuMode;
        }
        set
        {
            this.pContextMenuMode = value;
        }
    }

    [Category("Skin"), Description("双击图片时，是否弹出图片预览窗。"), DefaultValue(typeof(bool), "true")]
    public bool PopoutImageWhenDoubleClick
    {
        get { return this.popoutImageWhenDoubleClick; }
        set { this.popoutImageWhenDoubleClick = value; }
    }

    [DefaultValue(typeof(bool), "false"), Description("背景是否透明。"), Category("Skin")]
    public bool IsTrank
    {
        get { return istrank; }
        set { istrank = value; }
    }

    protected override void OnCreateControl()
    {
        // Hooks skinned scrollbar images onto the native window; reading Handle here means the
        // handle already exists.
        new ScrollBarHelper(this.Handle, CCWin.Properties.Resources.scroll_thumb_horiz, CCWin.Properties.Resources.scroll_thumb_top, CCWin.Properties.Resources.scroll_thumb_middle, CCWin.Properties.Resources.scroll_thumb_bottom, CCWin.Properties.Resources.scroll_arrow_up, CCWin.Properties.Resources.scroll_arrow_left, CCWin.Properties.Resources.scroll_arrow_down, CCWin.Properties.Resources.scroll_arrow_right);
        base.OnCreateControl();
    }

    public void InsertLink(string text)
    {
        this.InsertLink(text, this.SelectionStart);
    }

    /// <summary>
    /// Position must lie in 0..Text.Length or ArgumentOutOfRangeException is thrown; the text is
    /// put in at the caret, marked as a link, and the caret is left just after it.
    /// </summary>
    public void InsertLink(string text, int position)
    {
        if (position < 0)
        {
            throw new ArgumentOutOfRangeException("position");
        }
        if (position > this.Text.Length)
        {
            throw new ArgumentOutOfRangeException("position");
        }
        // Moving the caret first makes SelectedText insert at position.
        this.SelectionStart = position;
        this.SelectedText = text;
        this.Select(position, text.Length);
        this.SetSelectionLink(true);
        // Collapses the selection after the link so later typing does not extend it.
        this.Select(position + text.Length, 0);
        return;
    }

    public void InsertLink(string text, string hyperlink)
    {
        this.InsertLink(text, hyperlink, this.SelectionStart);
    }

    /// <summary>
    /// Writes the visible text followed by hidden RTF text "#" plus the hyperlink, then marks the
    /// whole run as one link.
    /// </summary>
    public void InsertLink(string text, string hyperlink, int position)
    {
        if (position < 0)
        {
            throw new ArgumentOutOfRangeException("position");
        }
        if (position > this.Text.Length)
        {
            throw new ArgumentOutOfRangeException("position");
        }
        this.SelectionStart = position;
        this.SelectedRtf = @"{\rtf1\ansi " + text + @"\v #" + hyperlink + @"\v0}";
        // Length covers the visible text, the '#' and the hyperlink; e.g. text "go" and hyperlink
        // "x.htm" give 2 + 5 + 1 = 8 characters.
        this.Select(position, text.Length + hyperlink.Length + 1);
        this.SetSelectionLink(true);
        this.Select(position + text.Length + hyperlink.Length + 1, 0);
    }

    /// <summary>
    /// 设置选中的部分为超链接状态。
    /// </summary>
    /// <param name="link">是否设置为超链接。</param>
    public void SetSelectionLink(bool link)
    {
        // 0x20 is the rich edit link bit, used both as the mask and the effect; passing 0 clears
        // the effect under the same mask.
        this.SetSelectionLink(0x20, link ? 0x20u : 0u);
    }

    /// <summary>
    /// Returns 1 when the whole selection is a link, 0 when it is not, and -1 when the control
    /// reports the link state as not uniform across the selection.
    /// </summary>
    public int GetSelectionLink()
    {
        return this.GetSelectionLink(0x20, 0x20);
    }

    /// <summary>
    /// Sends EM_SETCHARFORMAT (0x444) with wParam 1 (SCF_SELECTION), so only the mask bits change
    /// on the current selection.
    /// </summary>
    private void SetSelectionLink(uint mask, uint effects)
    {
        CharFormat structure = new CharFormat();
        // The rich edit control reads Size to know which format struct it was given, so it must be
        // set before marshalling.
        structure.Size = (uint)Marshal.SizeOf(structure);
        structure.Mask = mask;
        structure.Effects = effects;
        IntPtr wParam = new IntPtr(1);
        // The struct holds a by-value array, so it is copied to unmanaged memory and freed after
        // the synchronous SendMessage.
        IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(structure));
        Marshal.StructureToPtr(structure, lParam, false);
        NativeMethods.SendMessage(this.Handle, 0x444, wParam, lParam);
        Marshal.FreeCoTaskMem(lParam);
    }

    /// <summary>
    /// Sends EM_GETCHARFORMAT (0x43a) for the selection and reads the struct back from the same
    /// buffer.
    /// </summary>
    private int GetSelectionLink(uint mask, uint effects)
    {
        CharFormat structure = new CharFormat();
        structure.Size = (uint)Marshal.SizeOf(structure);
        // FaceName must be a 32-element array before StructureToPtr, matching its SizeConst.
        structure.FaceName = new char[32];
        IntPtr wParam = new IntPtr(1);
        IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(structure));
        Marshal.StructureToPtr(structure, lParam, false);
        NativeMethods.SendMessage(this.Handle, 0x43a, wParam, lParam);
        structure = (CharFormat) Marshal.PtrToStructure(lParam, typeof(CharFormat));
        int result = 0;
        // A mask bit cleared in the reply means the attribute differs within the selection, hence
        // -1 before the effect bit is checked.
        if ((structure.Mask & mask) != mask)
        {
            result = -1;
        }
        else if ((structure.Effects & effects) == effects)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        Marshal.FreeCoTaskMem(lParam);
        return result;
    }

    /// <summary>
    /// Builds the menus before wiring handlers; dropping is off by default, so the drag handlers
    /// fire only if a host sets AllowDrop.
    /// </summary>
    public SkinChatRichTextBox()
    {
        this.InitializeComponent();
        SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        AllowDrop = false;
        DragDrop += new DragEventHandler(this.SkinChatRichTextBox_DragDrop);
        DragEnter += new DragEventHandler(this.SkinChatRichTextBox_DragEnter);
        KeyDown += new KeyEventHandler(this.SkinChatRichTextBox_KeyDown);
        MouseDown += new MouseEventHandler(this.SkinChatRichTextBox_MouseDown);
        MouseMove += new MouseEventHandler(this.SkinChatRichTextBox_MouseMove);
        SizeChanged += new EventHandler(this.SkinChatRichTextBox_SizeChanged);
        DoubleClick += new EventHandler(this.SkinChatRichTextBox_DoubleClick);
        LinkClicked += new LinkClickedEventHandler(this.SkinChatRichTextBox_LinkClicked);
    }

    /// <summary>
    /// Set by GetControlAtPoint whenever the hit index matches an object, even if the point then
    /// falls outside it.
    /// </summary>
    public Control SelectControl { get; set; }

    /// <summary>
    /// Top-left of the matched object in client coordinates; mouse handlers subtract it to get
    /// control-local points.
    /// </summary>
    public Point SelectControlPoint { get; set; }

    public int SelectControlIndex { get; set; }

    /// <summary>
    /// ListControl 
    /// </summary>
    public List<Control> ListControl
    {
        get
        {
            // Rebuilt from the live object list on each read by turning every object's IUnknown
            // back into its Control.
            controlList.Clear();
            List<REOBJECT> posistionList = REOListInternal.GetPosistionList();
            for (int i = 0; i < posistionList.Count; i++)
            {
                Control objectForIUnknown = (Control)Marshal.GetObjectForIUnknown(posistionList[i].poleobj);
                controlList.Add(objectForIUnknown);
            }
            return controlList;
        }
    }

    /// <summary>
    /// Finds an embedded object whose character position equals the hit character index or is one
    /// before it. GetCharIndexFromPosition can return the index after an object when the click
    /// falls on its right half. When select is true, the object's single character is also
    /// selected.
    /// </summary>
    private Control GetControlAtPoint(Point point, bool select)
    {
        Control control = null;
        bool before = false;
        // The index is the nearest character, so a click on the right half of an object yields the
        // index after it.
        int charIndexFromPosition = GetCharIndexFromPosition(point);
        Point positionFromCharIndex = GetPositionFromCharIndex(charIndexFromPosition);
        List<REOBJECT> list = REOListInternal.GetPosistionList();
        for (int i = 0; i < list.Count; i++)
        {
            // Stops at the first object whose position is the hit index or one before it.
            if (list[i].posistion == charIndexFromPosition || list[i].posistion + 1 == charIndexFromPosition)
            {
                control = (Control)Marshal.GetObjectForIUnknown(list[i].poleobj);
                this.SelectControl = control;
                if (list[i].posistion + 1 == charIndexFromPosition)
                {
                    // Shifts the position left by the object's width. For example, with a 24-pixel
                    // box at char 5 and a hit index of 6, X is moved back 24 pixels and the stored
                    // index becomes 5.
                    positionFromCharIndex = new Point(positionFromCharIndex.X - control.Width, positionFromCharIndex.Y);
                    before = true;
                }
                this.SelectControlIndex = before ? (charIndexFromPosition - 1) : charIndexFromPosition;
                this.SelectControlPoint = positionFromCharIndex;
                break;
            }
        }
        if (control == null)
        {
            return null;
        }
        // The match is accepted only if the point lies inside the object's width and height from
        // its top-left.
        Rectangle rectangle = new Rectangle(positionFromCharIndex.X, positionFromCharIndex.Y, control.Width, control.Height);
        if (!rectangle.Contains(point))
        {
            return null;
        }
        if (select)
        {
            // Selects just the one character that stands for the object.
            this.Select(before ? (charIndexFromPosition - 1) : charIndexFromPosition, 1);
        }
        return control;
    }

    private void SkinChatRichTextBox_MouseDown(object sender, MouseEventArgs e)
    {
        // Hit-testing with select set also makes the clicked object the current selection.
        Control control = this.GetControlAtPoint(e.Location, true);
        if (control != null)
        {
            Point selectControlPoint = this.SelectControlPoint;
            // Converts the mouse point to coordinates relative to the object's top-left before
            // forwarding.
            int x = e.Location.X - selectControlPoint.X;
            int y = e.Location.Y - selectControlPoint.Y;
            Point newP = new Point(x, y);
            if (control is RichTxtControl)
            {
                ((RichTxtControl)control).CtrlMouseDown(this, newP, e);
            }
        }
        // Only a right-click goes on to choose a context menu.
        if (e.Button != MouseButtons.Right)
        {
            return;
        }
        if (this.ContextMenuMode == ChatBoxContextMenuMode.None)
        {
            // In None mode the menu is removed entirely.
            this.ContextMenuStrip = null;
            return;
        }
        // SelectControl may hold the object from this or an earlier hit-test; anything other than
        // an image box leaves the current menu unchanged.
        GifBox box = this.SelectControl as GifBox;
        if (box == null)
        {
            return;
        }
        if (this.ContextMenuMode == ChatBoxContextMenuMode.ForInput)
        {
            // The image is taken for copying only when the selection has no non-whitespace text;
            // the copy handler then prefers it to the text.
            this.mImage = string.IsNullOrEmpty(this.SelectedText.Trim()) ? box.Image : null;
            this.richTexBoxMenuCopyText.Visible = !string.IsNullOrEmpty(this.SelectedText);
            // Insert image is hidden for read-only boxes.
            this.richTexBoxMenuInsertImage.Visible = !this.ReadOnly;
            this.ContextMenuStrip = this.richTexBox_ContextMenuStrip;
        }
        else if (this.ContextMenuMode == ChatBoxContextMenuMode.ForOutput)
        {
            // Output mode always targets the image and shows copy, save-as, single-view and clear.
            this.mImage = box.Image;
            this.ContextMenuStrip = this.emotionImage_ContextMenuStrip;
        }
    }

    private void SkinChatRichTextBox_MouseMove(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.None)
        {
            return;
        }
        // Hit-testing here does not change the selection while a button is held.
        Control control = this.GetControlAtPoint(e.Location, false);
        if (control == null)
        {
            return;
        }
        Point selectControlPoint = this.SelectControlPoint;
        int x = e.Location.X - selectControlPoint.X;
        int y = e.Location.Y - selectControlPoint.Y;
        Point newP = new Point(x, y);
        if (control is RichTxtControl)
        {
            ((RichTxtControl)control).CtrlMouseMove(this, newP, e);
        }
    }

    /// <summary>
    /// 插入控件
    /// </summary>
    public void InsertControl(Control _oCtrl)
    {
        // Inserts at the caret through the host; throws if the handle and so the host do not exist
        // yet.
        this.REOListInternal.InsertREObjectService(_oCtrl);
    }

    /// <summary>
    /// 插入控件
    /// </summary>
    public void InsertControl(Control _oCtrl,int _nPostion,uint dwUser)
    {
        // dwUser is stored with the object and read back by GetContent; 10000 makes it count as an
        // image.
        this.REOListInternal.InsertREObjectService(_oCtrl, _nPostion,dwUser);
    }

    public void Initialize(Dictionary<uint, Image> defaultEmotions)
    {
        // A null dictionary is replaced with an empty one so lookups fail with a caught exception
        // instead of a null reference.
        this.defaultEmotionDictionary = defaultEmotions ?? new Dictionary<uint, Image>();
    }

    public void InsertDefaultEmotion(uint emotionID)
    {
        this.InsertDefaultEmotion(emotionID, this.TextLength);
    }

    /// <summary>
    /// Appends at the end by default; an unknown ID throws KeyNotFoundException, which is caught
    /// and shown in a message box.
    /// </summary>
    public void InsertDefaultEmotion(uint emotionID, int position)
    {
       try
        {
            Image emotionImage = this.defaultEmotionDictionary[emotionID];
            GifBox box = new GifBox();
            box.Cursor = Cursors.Hand;
            box.BackColor = this.BackColor;
            box.Size = GetImageDrawSize(emotionImage.Size);
            box.Image = emotionImage;
            // The emotion ID becomes the object's user value so GetContent can report it as an
            // emotion.
            this.REOListInternal.InsertREObjectService(box, position, emotionID);
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    /// <summary>
    /// 插入图片
    /// </summary>
    public GifBox InsertImage(Image image)
    {
        return InsertImage(image, this.TextLength);
    }

    /// <summary>
    /// 插入图片
    /// </summary>
    public GifBox InsertImage(Image image, int position)
    {
        // The box is returned even if insertion fails; the failure is shown in a message box.
        GifBox box = new GifBox();
        try
        {
            box.Cursor = Cursors.Hand;
            box.BackColor = this.BackColor;
            box.Size = GetImageDrawSize(image.Size);
            box.Image = image;
            // Tag keeps the requested position; the double-click viewer matches it against image
            // keys from GetContent.
            box.Tag = position;
            // User value 10000 marks this object as an image rather than an emotion.
            this.REOListInternal.InsertREObjectService(box, position, 10000);
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
        return box;
    }

    private Size GetImageDrawSize(Size size)
    {
        // Leaves a 20-pixel margin; narrower images keep their size. With Width 300 the limit is
        // 280, so a 560x400 image is drawn at 280x200 with its aspect ratio kept.
        int maxWidth = this.Width - 20;
        if (size.Width <= maxWidth)
        {
            return size;
        }
        return new Size(maxWidth, maxWidth * size.Height / size.Width);
    }

    public void AppendRtf(string _rtf)
    {
        try
        {
            // Places the caret at the end so the RTF is appended rather than replacing a
            // selection.
            Select(this.TextLength, 0);
            SelectedRtf = _rtf;
            Update();
            // Uses the RTF string length as a position past the end of the text, moving the caret
            // after the appended content.
            Select(Rtf.Length, 0);
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    /// <summary>
    /// 获取内容
    /// </summary>
    public ChatBoxContent GetContent()
    {
        int index = 0;
        // Text includes one placeholder character for each embedded object, so the recorded
        // positions index into this string.
        ChatBoxContent content = new ChatBoxContent(this.Text, this.Font, this.ForeColor);
        List<REOBJECT> posistionList = REOListInternal.GetPosistionList();
        for (index = 0; index < posistionList.Count; index++)
        {
            // Every object's position is recorded, whatever its kind.
            uint posistion = Convert.ToUInt32(posistionList[index].posistion);
            content.PicturePositions.Add(posistion);
            // The image marker sends the box's image to the foreign images; any other user value
            // is stored as an emotion ID.
            if (posistionList[index].dwUser == 10000UL)
            {
                GifBox box = (GifBox)Marshal.GetObjectForIUnknown(posistionList[index].poleobj);
                content.AddForeignImage(posistion, box.Image);
            }
            else
            {
                content.AddEmotion(posistion, posistionList[index].dwUser);
            }
        }
        return content;
    }

    public void AppendRichText(string textContent, Font font, Color color)
    {
        try
        {
            // The length is captured before appending so the selection covers only the new text.
            int textLength = this.Text.Length;
            this.AppendText(textContent);
            this.Select(textLength, textContent.Length);
            this.SelectionColor = color;
            // A null font keeps the current selection font; the color is always applied.
            if (font != null)
            {
                this.SelectionFont = font;
            }
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    public void AppendChatBoxContent(ChatBoxContent content)
    {
        try
        {
            // Null content or null text is ignored with nothing appended.
            if (content == null || content.Text == null)
            {
                return;
            }
            // Positions in the content are relative to its own text, so they are offset by the
            // current length.
            int position = this.Text.Length;
            if (content.EmotionDictionary != null || content.ForeignImageDictionary != null)
            {
                string text = content.Text;
                // Either dictionary may be null when the message holds none of its kind.
                var emotions = content.EmotionDictionary != null ? new List<uint>(content.EmotionDictionary.Keys) : new List<uint>();
                // Holds emotion and image positions together, sorted so both removal and insertion
                // can follow order.
                var positions = new List<uint>();
                positions.AddRange(emotions);
                if (content.ForeignImageDictionary != null)
                {
                    positions.AddRange(content.ForeignImageDictionary.Keys);
                }
                positions.Sort();
                // Removes each placeholder from last to first, so earlier indices stay valid. For
                // example, "ab?c?" with 2 and 4 becomes "ab?c", then "abc".
                for (int index = positions.Count - 1; index >= 0; index--)
                {
                    text = text.Remove((int)positions[index], 1);
                }
                this.AppendText(text);
                // Inserts in ascending order; each object adds one character back, so later
                // positions line up again: at base P, 2 gives "ab[o]c", then 4 gives "ab[o]c[o]".
                for (int i = 0; i < positions.Count; i++)
                {
                    var pos = positions[i];
                    if (emotions.Contains(pos))
                    {
                        this.InsertDefaultEmotion(content.EmotionDictionary[pos], (int)(position + pos));
                    }
                    else
                    {
                        this.InsertImage(content.ForeignImageDictionary[pos], (int)(position + pos));
                    }
                }
            }
            else
            {
                this.AppendText(content.Text);
            }
            // Colors the whole appended run, objects included, using the original text length.
            this.Select(position, content.Text.Length);
            this.SelectionColor = content.Color;
            if (content.Font != null)
            {
                this.SelectionFont = content.Font;
            }
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }


    /// <summary>
    /// Disposes the image boxes marked 10000 before the text is cleared; emotion boxes are left to
    /// the base clear.
    /// </summary>
    public new void Clear()
    {
        try
        {
            List<REOBJECT> posistionList = this.REOListInternal.GetPosistionList();
            for (int i = 0; i < posistionList.Count; i++)
            {
                if (posistionList[i].dwUser == 10000)
                {
                    GifBox box = (GifBox)Marshal.GetObjectForIUnknown(posistionList[i].poleobj); 
                    box.Dispose();
                }
            }
            base.Clear();
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }


    /// <summary>
    /// Builds four context menus and wires their item handlers; SkinChatRichTextBox_MouseDown
    /// assigns the input or output menu according to ContextMenuMode.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.richTexBox_ContextMenuStrip = new ContextMenuStrip(this.components);
        this.richTexBoxMenuCopyText = new ToolStripMenuItem();
        this.richTexBoxMenuPaste = new ToolStripMenuItem();
        this.richTexBoxMenuInsertImage = new ToolStripMenuItem();
        this.emotionImage_ContextMenuStrip = new ContextMenuStrip(this.components);
        this.itemCopy = new ToolStripMenuItem();
        this.linkMenuItemSaveAs = new ToolStripMenuItem();
        this.menuItemSingle = new ToolStripMenuItem();
        this.linkMenuItemClear = new ToolStripMenuItem();
        this.mouseRight_ContextMenuStrip = new ContextMenuStrip(this.components);
        this.mouseRightMenuItemClear = new ToolStripMenuItem();
        this.linkLable_ContextMenuStrip = new ContextMenuStrip(this.components);
        this.linkMenuItemCopy = new ToolStripMenuItem();
        this.richTexBox_ContextMenuStrip.SuspendLayout();
        this.emotionImage_ContextMenuStrip.SuspendLayout();
        this.mouseRight_ContextMenuStrip.SuspendLayout();
        this.linkLable_ContextMenuStrip.SuspendLayout();
        base.SuspendLayout();
        this.richTexBox_ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.richTexBoxMenuCopyText, this.richTexBoxMenuPaste, this.richTexBoxMenuInsertImage });
        this.richTexBox_ContextMenuStrip.Name = "richTexBox_ContextMenuStrip";
        this.richTexBox_ContextMenuStrip.Size = new Size(125, 70);
        this.richTexBoxMenuCopyText.Name = "richTexBoxMenuCopyText";
        this.richTexBoxMenuCopyText.Size = new Size(124, 22);
        this.richTexBoxMenuCopyText.Text = "复制";
        this.richTexBoxMenuCopyText.Click += new EventHandler(this.richTexBoxMenuCopyText_Click);
        this.richTexBoxMenuPaste.Name = "richTexBoxMenuPaste";
        this.richTexBoxMenuPaste.Size = new Size(124, 22);
        this.richTexBoxMenuPaste.Text = "粘贴";
        this.richTexBoxMenuPaste.Click += new EventHandler(this.richTexBoxMenuPaste_Click);
        this.richTexBoxMenuInsertImage.Name = "richTexBoxMenuInsertImage";
        this.richTexBoxMenuInsertImage.Size = new Size(124, 22);
        this.richTexBoxMenuInsertImage.Text = "插入图片";
        this.richTexBoxMenuInsertImage.Click += new EventHandler(this.richTexBoxMenuInsertImage_Click);
        this.emotionImage_ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.itemCopy, this.linkMenuItemSaveAs, this.menuItemSingle, this.linkMenuItemClear });
        this.emotionImage_ContextMenuStrip.Name = "emotionImage_ContextMenuStrip";
        this.emotionImage_ContextMenuStrip.Size = new Size(137, 92);
        this.itemCopy.Name = "itemCopy";
        this.itemCopy.Size = new Size(136, 22);
        this.itemCopy.Text = "复制";
        this.itemCopy.Click += new EventHandler(this.itemCopy_Click);
        this.linkMenuItemSaveAs.Name = "linkMenuItemSaveAs";
        this.linkMenuItemSaveAs.Size = new Size(136, 22);
        this.linkMenuItemSaveAs.Text = "另存为...";
        this.linkMenuItemSaveAs.Click += new EventHandler(this.linkMenuItemSaveAs_Click);
        this.menuItemSingle.Name = "menuItemSingle";
        this.menuItemSingle.Size = new Size(136, 22);
        this.menuItemSingle.Text = "单张播放";
        this.menuItemSingle.Click += new EventHandler(this.menuItemSingle_Click);
        this.linkMenuItemClear.Name = "linkMenuItemClear";
        this.linkMenuItemClear.Size = new Size(136, 22);
        this.linkMenuItemClear.Text = "清屏";
        this.linkMenuItemClear.Click += new EventHandler(this.linkMenuItemClear_Click);
        this.mouseRight_ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.mouseRightMenuItemClear });
        this.mouseRight_ContextMenuStrip.Name = "contextMenuStripClear";
        this.mouseRight_ContextMenuStrip.Size = new Size(101, 26);
        this.mouseRightMenuItemClear.Name = "toolStripMenuItemClear";
        this.mouseRightMenuItemClear.Size = new Size(100, 22);
        this.mouseRightMenuItemClear.Text = "清屏";
        this.mouseRightMenuItemClear.Click += new EventHandler(this.mouseRightMenuItemClear_Click);
        this.linkLable_ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.linkMenuItemCopy });
        this.linkLable_ContextMenuStrip.Name = "linkLable_ContextMenuStrip";
        this.linkLable_ContextMenuStrip.Size = new Size(101, 26);
        this.linkMenuItemCopy.Name = "linkMenuItemCopy";
        this.linkMenuItemCopy.Size = new Size(100, 22);
        this.linkMenuItemCopy.Text = "复制";
        this.linkMenuItemCopy.Click += new EventHandler(this.linkMenuItemCopy_Click);
        this.richTexBox_ContextMenuStrip.ResumeLayout(false);
        this.emotionImage_ContextMenuStrip.ResumeLayout(false);
        this.mouseRight_ContextMenuStrip.ResumeLayout(false);
        this.linkLable_ContextMenuStrip.ResumeLayout(false);
        base.ResumeLayout(false);
    }

    private void SkinChatRichTextBox_DoubleClick(object sender, EventArgs e)
    {
        try
        {
            if (!this.popoutImageWhenDoubleClick)
            {
                return;
            }
            // The viewer needs a point; without mouse data the double-click is ignored.
            MouseEventArgs ee = e as MouseEventArgs;
            if (ee == null)
            {
                return;
            }

            // Hit-testing with select set also selects the clicked image.
            Control ctrl = this.GetControlAtPoint(ee.Location, true);
            if (ctrl is GifBox)
            {
                    GifBox box = (GifBox)ctrl;
                    if (box == null)
                    {
                        return;
                    }

                    // A non-null Tag means the box came from InsertImage, so the viewer is given
                    // every foreign image in the box.
                    if (box.Tag != null)
                    { 
                        int index = 0;
                        List<Image> imglist = new List<Image>();
                        // Index ends at the slot of the image whose key equals the Tag, in
                        // dictionary order; it stays 0 if none matches.
                        foreach (KeyValuePair<uint, Image> keyValuePair in GetContent().ForeignImageDictionary)
                        {
                            if (uint.Parse(box.Tag.ToString()) == keyValuePair.Key)
                            {
                                index = imglist.Count;
                            }
                            imglist.Add(keyValuePair.Value);
                        }
                        // Finds an open viewer window by its title so it is reused instead of
                        // opening another.
                        IntPtr viewerHandle = NativeMethods.FindWindow(null, "图片查看");
                        if (viewerHandle != IntPtr.Zero)
                        {
                            // Assumes the found window belongs to this process and is a
                            // FrmPrintscreen; the list and index are replaced and it is brought
                            // forward.
                            FrmPrintscreen screen = (FrmPrintscreen)Control.FromHandle(viewerHandle);
                            screen.ListImg = imglist;
                            screen.Index = index;
                            screen.Activate();
                        }
                        else
                        {
                            FrmPrintscreen screen2 = new FrmPrintscreen(imglist, index);
                            screen2.Show(this);
                        }
                        return;
                    }
                  
                    // Boxes without a Tag (emotions) open a viewer with just their own image.
                    FrmPrintscreen form = new FrmPrintscreen(new List<Image> { box.Image }, 0);
                    form.Show();
            }
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    /// <summary>
    /// Filters on the suggested file's extension and returns the chosen path, or null on cancel; no
    /// overwrite confirmation is shown.
    /// </summary>
    private string ShowSaveFileDialog(string title, string fileName, string initialDirectory)
    {
        string extension = Path.GetExtension(fileName);
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = string.Format("图片文件(*{0})|*{0}", extension);
        dialog.FileName = fileName;
        dialog.InitialDirectory = initialDirectory;
        dialog.OverwritePrompt = false;
        if (title != null)
        {
            dialog.Title = title;
        }
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            return dialog.FileName;
        }
        return null;
    }

    /// <summary>
    /// Builds one filter from the extensions, e.g. {"jpg","gif"} gives
    /// "图片文件(*.jpg;*.gif)|*.jpg;*.gif"; returns null on cancel.
    /// </summary>
    private string ShowOpenFileDialog(string title, string initialDirectory, params string[] extendNames)
    {
        StringBuilder filter = new StringBuilder("图片文件(");
        int index = 0;
        for (index = 0; index < extendNames.Length; index++)
        {
            filter.Append("*.");
            filter.Append(extendNames[index]);
            filter.Append((index < (extendNames.Length - 1)) ? ";" : ")");
        }
        filter.Append("|");
        for (index = 0; index < extendNames.Length; index++)
        {
            filter.Append("*.");
            filter.Append(extendNames[index]);
            if (index < (extendNames.Length - 1))
            {
                filter.Append(";");
            }
        }
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Filter = filter.ToString();
        dialog.FileName = "";
        dialog.InitialDirectory = initialDirectory;
        if (title != null)
        {
            dialog.Title = title;
        }
        // The dialog accepts only files and folders that exist.
        dialog.CheckFileExists = true;
        dialog.CheckPathExists = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            return dialog.FileName;
        }
        return null;
    }

    private void richTexBoxMenuCopyText_Click(object sender, EventArgs e)
    {
        // An image picked by the last right-click wins over the selected text.
        if (this.mImage != null)
        {
            Clipboard.SetImage(this.mImage);
            return;
        }
        Clipboard.SetText(this.SelectedText);
    }

    private void linkMenuItemCopy_Click(object sender, EventArgs e)
    {
        Clipboard.SetText(this.SelectedText);
    }

    private void mouseRightMenuItemClear_Click(object sender, EventArgs e)
    {
        this.Clear();
    }

    private void linkMenuItemClear_Click(object sender, EventArgs e)
    {
        this.Clear();
    }

    /// <summary>
    /// Shows only the right-clicked image in a new viewer window.
    /// </summary>
    private void menuItemSingle_Click(object sender, EventArgs e)
    {
        try
        {
            FrmPrintscreen form = new FrmPrintscreen(new List<Image> { this.mImage }, 0);
            form.Show();
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    private void linkMenuItemSaveAs_Click(object sender, EventArgs e)
    {
        try
        {
            // Saves GIFs as GIF to keep their frames and everything else as JPEG, with a matching
            // suggested name.
            bool isGif = ImageHelper.IsGif(this.mImage);
            string extension = isGif ? ".gif" : ".jpg";
            string fileName = this.ShowSaveFileDialog("另存为", "image" + extension, null);
            if (fileName == null)
            {
                return;
            }
            ImageFormat format = isGif ? ImageFormat.Gif : ImageFormat.Jpeg;
            ImageHelper.Save(this.mImage, fileName, format);
            MessageBox.Show("保存成功");
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    private void itemCopy_Click(object sender, EventArgs e)
    {
        try
        {
            Clipboard.SetImage(this.mImage);
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.Message);
        }
    }

    private void richTexBoxMenuPaste_Click(object sender, EventArgs e)
    {
        if (!this.ReadOnly)
        {
            try
            {
                // A clipboard image is appended as an image box at the end of the text; other data
                // uses the normal paste.
                if (Clipboard.ContainsImage())
                {
                    Image clipboardImage = Clipboard.GetImage();
                    if (clipboardImage != null)
                    {
                        this.InsertImage(clipboardImage);
                    }
                    return;
                }
                this.Paste(); 
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
    }

    private void richTexBoxMenuInsertImage_Click(object sender, EventArgs e)
    {
        if (!this.ReadOnly)
        {
            try
            {
                // Only the listed formats are offered; Image.FromFile errors are caught and shown.
                string fileName = this.ShowOpenFileDialog("选择图片", null, new string[] { "jpg", "gif", "png", "bmp" });
                if (fileName == null)
                {
                    return;
                }
                Image image = Image.FromFile(fileName);
                this.InsertImage(image);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
    }

    private void SkinChatRichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
    {
        if (e.LinkText.StartsWith("http") || e.LinkText.StartsWith("www."))
        {
            Process.Start(e.LinkText);
        }
    }

    private void SkinChatRichTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Ctrl+V with an image on the clipboard appends it as an image box at the end instead of
        // at the caret.
        if ((e.Control && (e.KeyCode == Keys.V)) && Clipboard.ContainsImage())
        {
            Image clipboardImage = Clipboard.GetImage();
            if (clipboardImage != null)
            {
                this.InsertImage(clipboardImage);
            }
            // Marking it handled stops the default paste from also inserting the clipboard data.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Only file lists are accepted; other dragged data shows the no-drop cursor.
    /// </summary>
    private void SkinChatRichTextBox_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Copy;
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Raises FileOrFolderDragDrop with the dropped paths only when at least one path arrived and a
    /// handler is attached.
    /// </summary>
    private void SkinChatRichTextBox_DragDrop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            return;
        }
        string[] data = (string[])e.Data.GetData(DataFormats.FileDrop);
        if (data != null && data.Length > 0)
        {
            if (this.FileOrFolderDragDrop != null)
            {
                this.FileOrFolderDragDrop(data);
            }
        }
    }

    private void SkinChatRichTextBox_SizeChanged(object sender, EventArgs e)
    {
        // Before the handle exists there is no host and so nothing to resize.
        if (this.REOListInternal == null)
        {
            return;
        }
        List<REOBJECT> posistionList = this.REOListInternal.GetPosistionList();
        for (int i = 0; i < posistionList.Count; i++)
        {
            Control control = (Control)Marshal.GetObjectForIUnknown(posistionList[i].poleobj);
            if (control is GifBox)
            {
                GifBox box = (GifBox)control;
                // Always resizes from the image's own size, so boxes shrink when the control
                // narrows and grow back up to natural width when it widens.
                box.Size = this.GetImageDrawSize(box.Image.Size);
            }
        }
    }


    /// <summary>
    ///  内部REOListService
    /// </summary>
    private ControlHost REOListInternal
    {
        get
        {
            // Returns null until the handle is created, since the host needs a live window.
            if (this.reoList == null && this.IsHandleCreated)
            {
                this.reoList = new ControlHost(this);
            }
            return this.reoList;
        }
    }

    /// <summary>
    /// Mirrors the rich edit CHARFORMAT2 layout field for field; marshalling depends on this order
    /// and on the FaceName size.
    /// </summary>
    private struct CharFormat
    {
        public uint Size;
        public uint Mask;
        public uint Effects;
        public int Height;
        public int Offset;
        public int TextColor;
        public byte CharSet;
        public byte PitchAndFamily;
        /// <summary>
        /// Fixed at 32 characters so the struct's marshalled size matches what the control expects.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
        public char[] FaceName;
        public ushort Weight;
        public ushort Spacing;
        public int BackColor;
        public int Lcid;
        public int Reserved;
        public short Style;
        public short Kerning;
        public byte UnderlineType;
        public byte Animation;
        public byte RevAuthor;
        public byte Reserved1;
    }
}
}
