using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
    public static class CloneObj
    {
        #region tabpage控件复制
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabPage Clone(this TabPage p)
        {
            TabPage np = new TabPage();
            // The Name is copied unchanged. Two pages in one container then share a Name, and a
            // lookup by key finds only one of them.
            SetName(np, GetName(p));
            SetAutoScroll(np, GetAutoScroll(p));
            SetAutoScrollMargin(np, GetAutoScrollMargin(p));
            SetAutoScrollMinSize(np, GetAutoScrollMinSize(p));
            SetPadding(np, GetPadding(p));
            SetMargin(np, GetMargin(p));
            SetSize(np, GetSize(p));
            // Only the Image reference is copied, so both pages share one image. Disposing it
            // through either page affects the other.
            SetBackgroundImage(np, GetBackgroundImage(p));
            SetBackgroundImageLayout(np, GetBackgroundImageLayout(p));
            SetBorderStyle(np, GetBorderStyle(p));
            // The Cursor instance is shared, not duplicated.
            SetCursor(np, GetCursor(p));
            // Font, ForeColor, BackColor, Cursor and RightToLeft are ambient: the getter returns
            // the parent's value when none is set. Copying them makes the value explicit on the
            // clone, so it stops following a later parent's changes.
            SetFont(np, GetFont(p));
            SetForeColor(np, GetForeColor(p));
            SetRightToLeft(np, GetRightToLeft(p));
            SetAnchor(np, GetAnchor(p));
            SetAutoSize(np, GetAutoSize(p));
            SetAutoSizeMode(np, GetAutoSizeMode(p));
            // In WinForms, setting BackColor on a TabPage turns UseVisualStyleBackColor off. The
            // flag is therefore copied later, so the source's value is what remains.
            SetBackColor(np, GetBackColor(p));
            // When Dock is not None, WinForms ignores Anchor. Copying Dock after Anchor lets the
            // docking state win, as it does on the source.
            SetDock(np, GetDock(p));
            SetEnabled(np, GetEnabled(p));
            // ImageIndex and ImageKey exclude each other: setting one resets the other. Only the
            // one the source uses is copied, so the clone keeps the same image reference.
            if (GetImageIndex(p) != -1)
            {
                SetImageIndex(np, GetImageIndex(p));
            }
            else
            {
                SetImageKey(np, GetImageKey(p));
            }
            // For a page hosted in a TabControl, the container positions it itself, so the copied
            // Location matters mainly while the clone is unparented.
            SetLocation(np, GetLocation(p));
            // Changing MaximumSize or MinimumSize can clamp a Size that was set earlier. The
            // clone's final size may therefore differ from the source's if the source's limits
            // were changed after its size was set.
            SetMaximumSize(np, GetMaximumSize(p));
            SetMinimumSize(np, GetMinimumSize(p));
            // TabIndex is copied as is, so once the clone is added to the same container, two
            // pages can share the same index.
            SetTabIndex(np, GetTabIndex(p));
            SetTabStop(np, GetTabStop(p));
            SetText(np, GetText(p));
            SetToolTipText(np, GetToolTipText(p));
            // This must stay after SetBackColor, or the BackColor assignment would overwrite the
            // copied flag.
            SetUseVisualStyleBackColor(np, GetUseVisualStyleBackColor(p));
            SetVisible(np, GetVisible(p));
            // Tag is copied by reference. A mutable tag object is shared by both pages.
            SetTag(np, GetTag(p));
            return np;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetName(object a)
        {
            return ((Control)a).Name;
        }
        /// <summary>
        /// A null name converts to a null string without throwing. What the Name setter then stores
        /// is up to WinForms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetName(object a, object b)
        {
            ((Control)a).Name = (System.String)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoScroll(object a)
        {
            return ((ScrollableControl)a).AutoScroll;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScroll(object a, bool b)
        {
            ((ScrollableControl)a).AutoScroll = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetAutoScrollMargin(object a)
        {
            return ((ScrollableControl)a).AutoScrollMargin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScrollMargin(object a, Size b)
        {
            ((ScrollableControl)a).AutoScrollMargin = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetAutoScrollMinSize(object a)
        {
            return ((ScrollableControl)a).AutoScrollMinSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScrollMinSize(object a, Size b)
        {
            ((ScrollableControl)a).AutoScrollMinSize = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Padding GetPadding(object a)
        {
            return ((Control)a).Padding;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPadding(object a, Padding b)
        {
            ((Control)a).Padding = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Padding GetMargin(object a)
        {
            return ((Control)a).Margin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMargin(object a, Padding b)
        {
            ((Control)a).Margin = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetSize(object a)
        {
            return ((Control)a).Size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object a, Size b)
        {
            ((Control)a).Size = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBackgroundImage(object a)
        {
            return ((Control)a).BackgroundImage;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object a, object b)
        {
            ((Control)a).BackgroundImage = (System.Drawing.Image)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ImageLayout GetBackgroundImageLayout(object a)
        {
            return ((Control)a).BackgroundImageLayout;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object a, ImageLayout b)
        {
            ((Control)a).BackgroundImageLayout = b;
        }
        /// <summary>
        /// BorderStyle belongs to Panel, which TabPage derives from, so the cast succeeds for any
        /// TabPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BorderStyle GetBorderStyle(object a)
        {
            return ((Panel)a).BorderStyle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderStyle(object a, BorderStyle b)
        {
            ((Panel)a).BorderStyle = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCursor(object a)
        {
            return ((Control)a).Cursor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCursor(object a, object b)
        {
            ((Control)a).Cursor = (System.Windows.Forms.Cursor)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFont(object a)
        {
            return ((Control)a).Font;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFont(object a, object b)
        {
            ((Control)a).Font = (System.Drawing.Font)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetForeColor(object a)
        {
            return ((Control)a).ForeColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object a, Color b)
        {
            ((Control)a).ForeColor = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RightToLeft GetRightToLeft(object a)
        {
            return ((Control)a).RightToLeft;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRightToLeft(object a, RightToLeft b)
        {
            ((Control)a).RightToLeft = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AnchorStyles GetAnchor(object a)
        {
            return ((Control)a).Anchor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object a, AnchorStyles b)
        {
            ((Control)a).Anchor = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoSize(object a)
        {
            return ((Control)a).AutoSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object a, bool b)
        {
            ((Control)a).AutoSize = b;
        }
        /// <summary>
        /// AutoSizeMode is also reached through Panel, as it is not declared on Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AutoSizeMode GetAutoSizeMode(object a)
        {
            return ((Panel)a).AutoSizeMode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSizeMode(object a, AutoSizeMode b)
        {
            ((Panel)a).AutoSizeMode = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBackColor(object a)
        {
            return ((Control)a).BackColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DockStyle GetDock(object a)
        {
            return ((Control)a).Dock;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDock(object a, DockStyle b)
        {
            ((Control)a).Dock = b;
        }
        /// <summary>
        /// Enabled is declared on Control, but the cast here requires a TabPage, so any other
        /// control throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEnabled(object a)
        {
            return ((TabPage)a).Enabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnabled(object a, bool b)
        {
            ((TabPage)a).Enabled = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageIndex(object a)
        {
            return ((TabPage)a).ImageIndex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageIndex(object a, int b)
        {
            ((TabPage)a).ImageIndex = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImageKey(object a)
        {
            return ((TabPage)a).ImageKey;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageKey(object a, object b)
        {
            ((TabPage)a).ImageKey = (System.String)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetLocation(object a)
        {
            return ((TabPage)a).Location;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object a, Point b)
        {
            ((TabPage)a).Location = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetMaximumSize(object a)
        {
            return ((Control)a).MaximumSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximumSize(object a, Size b)
        {
            ((Control)a).MaximumSize = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetMinimumSize(object a)
        {
            return ((Control)a).MinimumSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimumSize(object a, Size b)
        {
            ((Control)a).MinimumSize = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTabIndex(object a)
        {
            return ((TabPage)a).TabIndex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object a, int b)
        {
            ((TabPage)a).TabIndex = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTabStop(object a)
        {
            return ((TabPage)a).TabStop;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabStop(object a, bool b)
        {
            ((TabPage)a).TabStop = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetText(object a)
        {
            return ((Control)a).Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object a, object b)
        {
            ((Control)a).Text = (System.String)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolTipText(object a)
        {
            return ((TabPage)a).ToolTipText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolTipText(object a, object b)
        {
            ((TabPage)a).ToolTipText = (System.String)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseVisualStyleBackColor(object a)
        {
            return ((TabPage)a).UseVisualStyleBackColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object a, bool b)
        {
            ((TabPage)a).UseVisualStyleBackColor = b;
        }
        /// <summary>
        /// The TabPage cast means this only accepts tab pages, as with the other TabPage-cast
        /// accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetVisible(object a)
        {
            return ((TabPage)a).Visible;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisible(object a, bool b)
        {
            ((TabPage)a).Visible = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTag(object a)
        {
            return ((Control)a).Tag;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTag(object a, object b)
        {
            ((Control)a).Tag = (System.Object)b;
        }
        #endregion
    }
}
