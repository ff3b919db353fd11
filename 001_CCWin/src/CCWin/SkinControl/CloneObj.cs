using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Every helper receives the target as object and casts it to the type that declares the
    /// property. Passing a control of another type throws InvalidCastException inside that helper.
    /// A null target throws NullReferenceException as soon as the property is touched.
    /// Reference-typed values travel as object and are cast back to their concrete type by the
    /// setter.
    /// </summary>
    public static class CloneObj
    {
        #region tabpage控件复制
        /// <summary>
        /// This is an extension method, callable as page.Clone(). It builds a fresh TabPage and
        /// copies each listed property by reading it from p and writing it to np through the paired
        /// helpers below. Anything not listed, including the page's child controls, stays at the
        /// new page's defaults. p itself is only read and never changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabPage Clone(this TabPage p)
        {
            // np is created without a parent, and nothing here inserts it into p's TabControl, so
            // placing it is left to the caller.
            TabPage np = new TabPage();
            // np gets the same Name as p, so if both end up in one collection, lookups by name
            // cannot tell them apart.
            SetName(np, GetName(p));
            SetAutoScroll(np, GetAutoScroll(p));
            SetAutoScrollMargin(np, GetAutoScrollMargin(p));
            // AutoScroll, AutoScrollMargin and AutoScrollMinSize are read and written through
            // ScrollableControl, which TabPage derives from. That is why these casts succeed for
            // any TabPage.
            SetAutoScrollMinSize(np, GetAutoScrollMinSize(p));
            SetPadding(np, GetPadding(p));
            // Padding and Size values are structs. np receives its own copy, so later changes to
            // p's margin or size do not reach np.
            SetMargin(np, GetMargin(p));
            SetSize(np, GetSize(p));
            // The Image object read from p is handed over as is and no new Image is made here, so
            // both pages end up referring to the same object. Cursor, Font and Tag below are
            // passed the same way.
            SetBackgroundImage(np, GetBackgroundImage(p));
            SetBackgroundImageLayout(np, GetBackgroundImageLayout(p));
            // BorderStyle and AutoSizeMode go through a cast to Panel, the class TabPage derives
            // from.
            SetBorderStyle(np, GetBorderStyle(p));
            SetCursor(np, GetCursor(p));
            SetFont(np, GetFont(p));
            SetForeColor(np, GetForeColor(p));
            SetRightToLeft(np, GetRightToLeft(p));
            SetAnchor(np, GetAnchor(p));
            SetAutoSize(np, GetAutoSize(p));
            SetAutoSizeMode(np, GetAutoSizeMode(p));
            SetBackColor(np, GetBackColor(p));
            SetDock(np, GetDock(p));
            // Enabled is one of several helpers that cast to TabPage rather than Control.
            SetEnabled(np, GetEnabled(p));
            // ImageIndex and ImageKey exclude each other: setting one resets the other. Only the
            // one the source uses is copied, so the clone keeps the same image reference.
            if (GetImageIndex(p) != -1)
            {
                // For example, a source page at index 2 makes GetImageIndex return 2, not -1, so 2
                // is written and np's key is left alone.
                SetImageIndex(np, GetImageIndex(p));
            }
            else
            {
                // This branch runs only when p reports -1. It copies p's key as it stands,
                // whatever that key holds.
                SetImageKey(np, GetImageKey(p));
            }
            SetLocation(np, GetLocation(p));
            SetMaximumSize(np, GetMaximumSize(p));
            SetMinimumSize(np, GetMinimumSize(p));
            // TabIndex is copied unchanged, so source and clone carry the same tab order number if
            // they share a container.
            SetTabIndex(np, GetTabIndex(p));
            SetTabStop(np, GetTabStop(p));
            SetText(np, GetText(p));
            SetToolTipText(np, GetToolTipText(p));
            SetUseVisualStyleBackColor(np, GetUseVisualStyleBackColor(p));
            // Visible and Tag are the last values copied before np is handed back.
            SetVisible(np, GetVisible(p));
            SetTag(np, GetTag(p));
            // np is returned without being added to any container. The caller decides where it
            // goes.
            return np;
        }
        /// <summary>
        /// Each getter's return type matches its setter's value type, which lets Clone feed one
        /// straight into the other. The object-typed pairs depend on the setter casting the value
        /// back to the concrete type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetName(object control)
        {
            // Name comes back boxed as object, and SetName casts it back to string.
            return ((Control)control).Name;
        }
        /// <summary>
        /// MethodImplOptions.NoInlining keeps each helper as its own call frame. A failing cast
        /// therefore shows up in the stack trace under the helper named after the property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetName(object control, object value)
        {
            ((Control)control).Name = (System.String)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoScroll(object control)
        {
            return ((ScrollableControl)control).AutoScroll;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScroll(object control, bool value)
        {
            ((ScrollableControl)control).AutoScroll = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetAutoScrollMargin(object control)
        {
            return ((ScrollableControl)control).AutoScrollMargin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScrollMargin(object control, Size value)
        {
            ((ScrollableControl)control).AutoScrollMargin = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetAutoScrollMinSize(object control)
        {
            return ((ScrollableControl)control).AutoScrollMinSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScrollMinSize(object control, Size value)
        {
            ((ScrollableControl)control).AutoScrollMinSize = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Padding GetPadding(object control)
        {
            return ((Control)control).Padding;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPadding(object control, Padding value)
        {
            ((Control)control).Padding = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Padding GetMargin(object control)
        {
            return ((Control)control).Margin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMargin(object control, Padding value)
        {
            ((Control)control).Margin = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetSize(object control)
        {
            return ((Control)control).Size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object control, Size value)
        {
            ((Control)control).Size = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBackgroundImage(object control)
        {
            return ((Control)control).BackgroundImage;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object control, object value)
        {
            ((Control)control).BackgroundImage = (System.Drawing.Image)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ImageLayout GetBackgroundImageLayout(object control)
        {
            return ((Control)control).BackgroundImageLayout;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object control, ImageLayout value)
        {
            ((Control)control).BackgroundImageLayout = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BorderStyle GetBorderStyle(object control)
        {
            // This cast succeeds for any TabPage because Panel is its base class. Any control that
            // is not a Panel throws InvalidCastException here.
            return ((Panel)control).BorderStyle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderStyle(object control, BorderStyle value)
        {
            ((Panel)control).BorderStyle = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCursor(object control)
        {
            return ((Control)control).Cursor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCursor(object control, object value)
        {
            ((Control)control).Cursor = (System.Windows.Forms.Cursor)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFont(object control)
        {
            return ((Control)control).Font;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFont(object control, object value)
        {
            ((Control)control).Font = (System.Drawing.Font)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetForeColor(object control)
        {
            return ((Control)control).ForeColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color value)
        {
            ((Control)control).ForeColor = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RightToLeft GetRightToLeft(object control)
        {
            return ((Control)control).RightToLeft;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRightToLeft(object control, RightToLeft value)
        {
            ((Control)control).RightToLeft = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AnchorStyles GetAnchor(object control)
        {
            return ((Control)control).Anchor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object control, AnchorStyles value)
        {
            ((Control)control).Anchor = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoSize(object control)
        {
            return ((Control)control).AutoSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object control, bool value)
        {
            ((Control)control).AutoSize = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AutoSizeMode GetAutoSizeMode(object control)
        {
            // AutoSizeMode is declared on Panel here, so the cast targets Panel just as the
            // BorderStyle pair does.
            return ((Panel)control).AutoSizeMode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSizeMode(object control, AutoSizeMode value)
        {
            ((Panel)control).AutoSizeMode = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBackColor(object control)
        {
            return ((Control)control).BackColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color value)
        {
            ((Control)control).BackColor = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DockStyle GetDock(object control)
        {
            return ((Control)control).Dock;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDock(object control, DockStyle value)
        {
            ((Control)control).Dock = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEnabled(object control)
        {
            // The cast type decides, at compile time, which member with this name is used. Any
            // member that TabPage redeclares is the one read and written here, and the same holds
            // for every other TabPage cast below.
            return ((TabPage)control).Enabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnabled(object control, bool value)
        {
            ((TabPage)control).Enabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageIndex(object control)
        {
            // This returns -1 when the page has no index, which is the value Clone tests to choose
            // between the index and the key.
            return ((TabPage)control).ImageIndex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageIndex(object control, int value)
        {
            ((TabPage)control).ImageIndex = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImageKey(object control)
        {
            // The key leaves as object, and SetImageKey casts it back to string, so a value of any
            // other type would throw InvalidCastException there.
            return ((TabPage)control).ImageKey;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageKey(object control, object value)
        {
            ((TabPage)control).ImageKey = (System.String)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetLocation(object control)
        {
            // Location is a Point struct, so np gets a separate copy of p's coordinates.
            return ((TabPage)control).Location;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object control, Point value)
        {
            ((TabPage)control).Location = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetMaximumSize(object control)
        {
            return ((Control)control).MaximumSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximumSize(object control, Size value)
        {
            ((Control)control).MaximumSize = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetMinimumSize(object control)
        {
            return ((Control)control).MinimumSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimumSize(object control, Size value)
        {
            ((Control)control).MinimumSize = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTabIndex(object control)
        {
            // TabIndex goes through TabPage, as Enabled, Location, TabStop, ToolTipText,
            // UseVisualStyleBackColor and Visible do.
            return ((TabPage)control).TabIndex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int value)
        {
            ((TabPage)control).TabIndex = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTabStop(object control)
        {
            return ((TabPage)control).TabStop;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabStop(object control, bool value)
        {
            ((TabPage)control).TabStop = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetText(object control)
        {
            // On a TabPage, Text is the caption shown on its tab, so the clone shows the same
            // caption as p.
            return ((Control)control).Text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object control, object value)
        {
            ((Control)control).Text = (System.String)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolTipText(object control)
        {
            // ToolTipText is copied as the same string and cast back to string by the setter.
            return ((TabPage)control).ToolTipText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolTipText(object control, object value)
        {
            ((TabPage)control).ToolTipText = (System.String)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseVisualStyleBackColor(object control)
        {
            // BackColor is copied earlier through Control. This flag is copied separately, so np
            // ends up with both values exactly as p had them.
            return ((TabPage)control).UseVisualStyleBackColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object control, bool value)
        {
            ((TabPage)control).UseVisualStyleBackColor = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetVisible(object control)
        {
            // This reads Visible through the TabPage cast, so it uses TabPage's member of that
            // name.
            return ((TabPage)control).Visible;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisible(object control, bool value)
        {
            ((TabPage)control).Visible = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTag(object control)
        {
            // Tag is returned as the very object p holds, so clone and source share one tag
            // instance. Changes made to that object through one page are seen through the other.
            return ((Control)control).Tag;
        }
        /// <summary>
        /// The cast to System.Object is an identity conversion, so any value, including null,
        /// passes straight through to Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTag(object control, object value)
        {
            ((Control)control).Tag = (System.Object)value;
        }
        #endregion
    }
}
