/*
 * Provides static helpers in the form class that each take their arguments as object, cast them to
 * a Windows Forms, GDI+ or string type and make one framework call, returning the result as object
 * or as a value type. The helpers share no state and need no call order among themselves, apart
 * from the Suspend/Resume layout and BeginInit/EndInit pairs. Together they cover control
 * properties and events, drawing onto a Graphics, text measuring, file dialogs and image saving,
 * clipboard access, screen and cursor copying, layout setup and images from the resource class.
 * Because every parameter is object, a wrong argument type fails only at run time with
 * InvalidCastException. Each helper is marked NoInlining, so the JIT always keeps it as a separate
 * call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CCWin.SkinControl;
namespace CCWin.SkinControl
{
	/// <summary>
	/// 一个纯屏幕截取品.
	/// </summary>
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Draws with the image's top-left at the point and no target size. With this DrawImage
        /// overload, GDI+ scales by the image's own resolution against the device's. A bitmap whose
        /// DPI differs from the screen's can therefore come out larger or smaller than its pixel
        /// size. DrawImageInRectangle avoids that by giving the width and height.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageAtPoint(object graphics, object image, Point point)
        {
            ((Graphics)graphics).DrawImage((Image)image, point);
        }

        /// <summary>
        /// Returns Text boxed as object. A non-Control argument throws InvalidCastException in the
        /// cast, and a null argument throws NullReferenceException on the property read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// Returns the control's effective Font, which is inherited from the parent when the
        /// control has none of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        /// <summary>
        /// Measures with TextRenderer, which uses GDI, while DrawTextAtPosition draws with
        /// Graphics.DrawString, which uses GDI+. The two can differ by a few pixels, so a box sized
        /// from this result may not fit the drawn text exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Size MeasureTextSize(object text, object font)
        {
            return TextRenderer.MeasureText((string)text, (Font)font);
        }

        /// <summary>
        /// Font.Height is the line spacing in pixels, not the em size in points. Use it for
        /// vertical spacing between lines of drawn text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFontHeight(object font)
        {
            return ((Font)font).Height;
        }

        /// <summary>
        /// Setting Size raises Resize synchronously, so handlers attached through AddResizeHandler
        /// run inside this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        /// <summary>
        /// A null text passes the string cast but throws NullReferenceException in Trim. Check with
        /// IsStringNullOrEmpty first if null is possible.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// Unlike TrimString, this accepts null and returns true for it. A whitespace-only string
        /// such as "  " returns false, so trim first when blanks should count as empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsStringNullOrEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// Assigning a changed value raises TextChanged, so a handler attached with
        /// AddTextChangedHandler runs within this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// Left and Top are in the parent's client coordinates, not in screen coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetControlLeft(object control)
        {
            return ((Control)control).Left;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetControlTop(object control)
        {
            return ((Control)control).Top;
        }

        /// <summary>
        /// Draws with GDI+ at a float position that is the top-left of the text layout. The font
        /// and brush stay owned by the caller and are not disposed here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawTextAtPosition(object graphics, object text, object font, object brush, float x, float y)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, x, y);
        }

        /// <summary>
        /// Releases the brush's GDI+ resources. The brush must not be used for drawing after this
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeBrush(object brush)
        {
            ((Brush)brush).Dispose();
        }

        /// <summary>
        /// Returns the family object of the font, for building a new Font of another size or style
        /// in the same face.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFontFamily(object font)
        {
            return ((Font)font).FontFamily;
        }

        /// <summary>
        /// Font is an ambient property: children that have not set their own font take this one.
        /// One call on a container can therefore change the text of all its plain children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        /// <summary>
        /// Removes the entry and shifts later entries down by one. The removed Bitmap is not
        /// disposed here, so whoever still holds it must dispose it. An index outside 0 to Count-1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveBitmapAt(object list, int index)
        {
            ((System.Collections.Generic.List<Bitmap>)list).RemoveAt(index);
        }

        /// <summary>
        /// Image.Clone returns a separate image that the caller owns and must dispose. Drawing on
        /// one afterwards does not change the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneImage(object image)
        {
            return ((Image)image).Clone();
        }

        /// <summary>
        /// Forwards the integer id to ResourceHost.StringResources.GetMessage and returns its
        /// result unchanged as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMessage(int id)
        {
            return ResourceHost.StringResources.GetMessage(id);
        }

        /// <summary>
        /// The filter pairs descriptions with patterns, all separated by '|', such as
        /// "Bitmap|*.bmp|JPEG|*.jpg". A string with an odd number of parts throws
        /// ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDialogFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }

        /// <summary>
        /// FilterIndex is one-based. With the filter example above, 1 selects the bitmap entry and
        /// 2 selects the JPEG entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDialogFilterIndex(object dialog, int index)
        {
            ((FileDialog)dialog).FilterIndex = index;
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so ("shot", null) gives "shot".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Sets the name shown in the dialog when it opens. Set it before ShowCommonDialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDialogFileName(object dialog, object fileName)
        {
            ((FileDialog)dialog).FileName = (string)fileName;
        }

        /// <summary>
        /// Blocks until the user closes the dialog. FileName and FilterIndex reflect the user's
        /// choice only after this returns OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DialogResult ShowCommonDialog(object dialog)
        {
            return ((CommonDialog)dialog).ShowDialog();
        }

        /// <summary>
        /// After the dialog closes, this holds the one-based entry the user left selected, which
        /// can differ from the one set with SetDialogFilterIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetDialogFilterIndex(object dialog)
        {
            return ((FileDialog)dialog).FilterIndex;
        }
        /// <summary>
        /// Copies the given rectangle into a new bitmap in the requested pixel format. A rectangle
        /// reaching outside the source bounds makes GDI+ throw OutOfMemoryException rather than an
        /// argument exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneBitmapRegion(object bitmap, Rectangle rect, PixelFormat format)
        {
            return ((Bitmap)bitmap).Clone(rect, format);
        }
        /// <summary>
        /// Holds the full path the user chose once ShowCommonDialog has returned OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDialogFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }
        
        /// <summary>
        /// Returns the static BMP ImageFormat instance boxed as object, for passing back into
        /// SaveImageToFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBmpImageFormat()
        {
            return ImageFormat.Bmp;
        }
        
        /// <summary>
        /// Image.Save picks the encoder from the format argument, not from the file extension. A
        /// failure inside GDI+, such as an unwritable path, surfaces as ExternalException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveImageToFile(object image, object fileName, object format)
        {
            ((Image)image).Save((string)fileName, (ImageFormat)format);
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting any value other than None hides the form, ends
        /// the modal loop and makes this value the return of ShowDialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// Close raises FormClosing, where a handler can cancel it. A modeless form is also
        /// disposed, while a modal one is only hidden.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// Returns the static JPEG ImageFormat instance. JPEG encoding is lossy, unlike BMP, so
        /// saved pixels can differ from the bitmap.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetJpegImageFormat()
        {
            return ImageFormat.Jpeg;
        }

        /// <summary>
        /// Clipboard calls need the calling thread to be in single-threaded apartment mode,
        /// otherwise they throw ThreadStateException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetClipboardImage(object image)
        {
            Clipboard.SetImage((Image)image);
        }

        /// <summary>
        /// Inserts the clipboard's text at the caret, replacing any selected text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PasteTextBoxContent(object textBox)
        {
            ((TextBoxBase)textBox).Paste();
        }
        /// <summary>
        /// Makes the control visible, the same as setting Visible to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }

        /// <summary>
        /// Compares the two handle values numerically; no window is looked up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsHandleNotEqual(IntPtr first, IntPtr second)
        {
            return first != second;
        }

        /// <summary>
        /// Returns the opposite of IsHandleNotEqual for the same pair of handles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsHandleEqual(IntPtr first, IntPtr second)
        {
            return first == second;
        }

        /// <summary>
        /// Passes the rectangle unchanged to ImageProcessBox.SetSelectRect. The cast requires that
        /// control type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetImageSelectRect(object box, Rectangle rect)
        {
            ((ImageProcessBox)box).SetSelectRect(rect);
        }

        /// <summary>
        /// Calls DrawCurToScreen and returns its rectangle as it stands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Rectangle DrawCursorToScreen()
        {
            return DrawCurToScreen();
        }
        /// <summary>
        /// Returns the size in pixels, not adjusted for the image's resolution.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Size GetImageSize(object image)
        {
            return ((Image)image).Size;
        }

        /// <summary>
        /// Copies a block from screen coordinates into the Graphics. For example, source (100, 50),
        /// destination (0, 0) and size 200×80 fill the top-left 200×80 area with the screen pixels
        /// from x 100 to 299 and y 50 to 129.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyScreenToGraphics(object graphics, int sourceX, int sourceY, int destinationX, int destinationY, Size size)
        {
            ((Graphics)graphics).CopyFromScreen(sourceX, sourceY, destinationX, destinationY, size);
        }
        
        /// <summary>
        /// Returns null when the clipboard holds no image. Like SetClipboardImage, it needs an STA
        /// thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetClipboardImage()
        {
            return Clipboard.GetImage();
        }
        
        /// <summary>
        /// Each component must be between 0 and 255, otherwise ArgumentException is thrown. For
        /// example, (128, 0, 0, 0) gives half-transparent black.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color CreateColorFromArgb(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Fills width by height pixels starting at (x, y). A width or height of zero or less draws
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillGraphicsRectangle(object graphics, object brush, int x, int y, int width, int height)
        {
            ((Graphics)graphics).FillRectangle((Brush)brush, x, y, width, height);
        }

        /// <summary>
        /// Stretches the whole image to exactly width by height at (x, y), ignoring its resolution.
        /// For example, a 100×50 image drawn with 200 and 100 is doubled in both directions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageInRectangle(object graphics, object image, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawImage((Image)image, x, y, width, height);
        }
        /// <summary>
        /// The returned Graphics wraps a device context for the window and must be disposed by the
        /// caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GraphicsFromHandle(IntPtr handle)
        {
            return Graphics.FromHwnd(handle);
        }

        /// <summary>
        /// Forwards the integer token to TypeResolverHost.TypeHandleResolver.GetTypeHandle and
        /// returns the handle it gives back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return TypeResolverHost.TypeHandleResolver.GetTypeHandle(token);
        }

        /// <summary>
        /// Converts the runtime handle from ResolveTypeHandle into a Type object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size in bytes of the type's marshaled layout, which
        /// can differ from its managed size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetTypeMarshalSize(Type type)
        {
            return Marshal.SizeOf(type);

        }

        /// <summary>
        /// HotSpot is the pixel inside the cursor image that marks the pointer position. Subtract
        /// it from the pointer location to get the top-left corner for drawing the image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Point GetCursorHotSpot(object cursor)
        {
            return ((Cursor)cursor).HotSpot;
        }

        /// <summary>
        /// Returns the size of the cursor image, which sets the rectangle's width and height for
        /// DrawCursorOnGraphics.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Size GetCursorSize(object cursor)
        {
            return ((Cursor)cursor).Size;
        }

        /// <summary>
        /// Draws the cursor image into the rectangle on the Graphics. Placing that rectangle by the
        /// hot spot puts the drawn cursor where the pointer was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawCursorOnGraphics(object cursor, object graphics, Rectangle rect)
        {
            ((Cursor)cursor).Draw((Graphics)graphics, rect);
        }

        /// <summary>
        /// Height includes borders and any non-client area, not only the client area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetControlHeight2(object control)
        {
            return ((Control)control).Height;
        }

        /// <summary>
        /// Width includes borders, like GetControlHeight2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        /// <summary>
        /// Same body as GetControlWidth; either gives the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        /// <summary>
        /// Moves the control within its parent's client coordinates and raises Move.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlLeft(object control, int left)
        {
            ((Control)control).Left = left;
        }

        /// <summary>
        /// Sets the vertical position in the parent's client coordinates. Setting Left and Top
        /// separately moves the control twice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlTop(object control, int top)
        {
            ((Control)control).Top = top;
        }

        /// <summary>
        /// Forwards the flag to ToolButton.IsSelected. The cast requires that control type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolButtonSelected(object button, bool value)
        {
            ((ToolButton)button).IsSelected = value;
        }

        /// <summary>
        /// Same resolution-based scaling as DrawImageAtPoint, but with integer coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageAtCoordinates(object graphics, object image, int x, int y)
        {
            ((Graphics)graphics).DrawImage((Image)image, x, y);
        }
        /// <summary>
        /// DateTime.Now is local time, so the value follows the machine's time zone and
        /// daylight-saving changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Replaces every case-sensitive occurrence; for example, ("12:30:05", ":", "-") gives
        /// "12-30-05". A null oldValue throws ArgumentNullException and an empty one throws
        /// ArgumentException. A null newValue removes the matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Same null rule as ConcatStrings, so ("a", null, "b") gives "ab".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// Calls the protected Dispose(bool) overload, which this helper can reach because it sits
        /// inside FrmCapture. Passing true releases managed resources as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReleaseForm(object form, bool disposing)
        {
            ((FrmCapture)form).Dispose(disposing);
        }

        /// <summary>
        /// Calls nest: layout stays deferred until each SuspendLayout has a matching ResumeLayout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// Starts an initialization batch that the component finishes on EndInitComponent. The cast
        /// requires ISupportInitialize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BeginInitComponent(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).BeginInit();
        }

        /// <summary>
        /// Same body as SuspendControlLayout and follows the same pairing rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendLayoutOfControl(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// Returns the live child collection, not a copy, so adding to it parents the control at
        /// once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlChildren(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// Adding sets the control's Parent to the collection's owner. A control already held by
        /// another collection is moved from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddControlToCollection(object collection, object control)
        {
            ((Control.ControlCollection)collection).Add((Control)control);
        }

        /// <summary>
        /// Name is the key that ControlCollection searches by, not text shown to the user.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        /// <summary>
        /// Sets the position in the Tab key order among siblings; lower values receive focus first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object control, int index)
        {
            ((Control)control).TabIndex = index;
        }

        /// <summary>
        /// Returns an image property of Properties.Resources as object, like the other resource
        /// getters below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSeparatorImage()
        {
            return Properties.Resources.cMDMj2IG2P;
        }

        /// <summary>
        /// Shows the image according to the mode set with SetPictureBoxSizeMode; passing null
        /// clears the box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxImage(object pictureBox, object image)
        {
            ((PictureBox)pictureBox).Image = (Image)image;
        }

        /// <summary>
        /// SizeMode decides how the image fits: Zoom keeps the aspect ratio, StretchImage fills the
        /// box, and Normal draws at the top-left unscaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxSizeMode(object pictureBox, PictureBoxSizeMode mode)
        {
            ((PictureBox)pictureBox).SizeMode = mode;
        }

        /// <summary>
        /// Same as SetControlTabIndex, but the cast requires a PictureBox.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxTabIndex(object pictureBox, int index)
        {
            ((PictureBox)pictureBox).TabIndex = index;
        }

        /// <summary>
        /// When false, the Tab key skips the picture box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPictureBoxTabStop(object pictureBox, bool tabStop)
        {
            ((PictureBox)pictureBox).TabStop = tabStop;
        }

        /// <summary>
        /// When true, the box can be taller than one line and hold line breaks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTextBoxMultiline(object textBox, bool multiline)
        {
            ((TextBoxBase)textBox).Multiline = multiline;
        }

        /// <summary>
        /// The handler object must be an EventHandler. Attaching the same handler twice makes it
        /// run twice per event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddTextChangedHandler(object control, object handler)
        {
            ((Control)control).TextChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Resize fires after the size changes, including changes made through SetControlSize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddResizeHandler(object control, object handler)
        {
            ((Control)control).Resize += (EventHandler)handler;
        }

        /// <summary>
        /// Validating fires when focus leaves a control whose CausesValidation is set. Setting
        /// Cancel in the handler keeps the focus there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddValidatingHandler(object control, object handler)
        {
            ((Control)control).Validating += (System.ComponentModel.CancelEventHandler)handler;
        }

        /// <summary>
        /// Tick fires on the UI thread once per Interval while the timer is enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddTimerTickHandler(object timer, object handler)
        {
            ((System.Windows.Forms.Timer)timer).Tick += (EventHandler)handler;
        }

        /// <summary>
        /// Returns a bitmap from the resource class boxed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSmallSizeImage()
        {
            return Properties.Resources.IHVMArjkaV;
        }

        /// <summary>
        /// Forwards the image to ToolButton.ToolImage.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolButtonImage(object button, object image)
        {
            ((ToolButton)button).ToolImage = (Image)image;
        }

        /// <summary>
        /// Forwards the flag to ToolButton.IsSelectedBtn, a separate property from the one
        /// SetToolButtonSelected writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolButtonSelectedState(object button, bool value)
        {
            ((ToolButton)button).IsSelectedBtn = value;
        }

        /// <summary>
        /// Forwards the flag to ToolButton.IsSingleSelectedBtn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolButtonSingleSelected(object button, bool value)
        {
            ((ToolButton)button).IsSingleSelectedBtn = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLargeSizeImage()
        {
            return Properties.Resources.ynwgH59HW8;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMediumSizeImage()
        {
            return Properties.Resources.g30gBUxXCq;
        }

        /// <summary>
        /// Each getter in this run returns one resource image through its own property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPinImage()
        {
            return Properties.Resources.piTY7g2YlA;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDoneImage()
        {
            return Properties.Resources.A4C1u9etZX;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCancelImage()
        {
            return Properties.Resources.eWd56QjCl3;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSaveImage()
        {
            return Properties.Resources.OOK1nCH25C;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUndoImage()
        {
            return Properties.Resources.XgI5lxIJvI;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTextImage()
        {
            return Properties.Resources.qHvMByep87;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFreehandImage()
        {
            return Properties.Resources.Kd95KawEU1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetArrowImage()
        {
            return Properties.Resources.jR05uYwmeN;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEllipseImage()
        {
            return Properties.Resources.IlI4WWH8rJ;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRectangleImage()
        {
            return Properties.Resources.zLA1MtnZFK;
        }

        /// <summary>
        /// Returns the named system color Black.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Docked children are laid out in reverse z-order, and Fill takes whatever space the
        /// others leave.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlDock(object control, DockStyle dock)
        {
            ((Control)control).Dock = dock;
        }

        /// <summary>
        /// DoubleClick passes plain EventArgs, so there is no mouse position in the arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddDoubleClickHandler(object control, object handler)
        {
            ((Control)control).DoubleClick += (EventHandler)handler;
        }

        /// <summary>
        /// MouseEventArgs carries the button and a position in the control's client coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddMouseDownHandler(object control, object handler)
        {
            ((Control)control).MouseDown += (MouseEventHandler)handler;
        }

        /// <summary>
        /// MouseMove fires repeatedly while the pointer moves, also while no button is pressed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddMouseMoveHandler(object control, object handler)
        {
            ((Control)control).MouseMove += (MouseEventHandler)handler;
        }

        /// <summary>
        /// MouseUp is delivered to the control that received MouseDown, even if the pointer has
        /// left it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddMouseUpHandler(object control, object handler)
        {
            ((Control)control).MouseUp += (MouseEventHandler)handler;
        }

        /// <summary>
        /// AutoScaleDimensions is the base size that current font or DPI dimensions are compared
        /// against to compute the scale factor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleDimensions(object container, SizeF dimensions)
        {
            ((ContainerControl)container).AutoScaleDimensions = dimensions;
        }

        /// <summary>
        /// The mode chooses the basis of the scale factor, such as Font or Dpi.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleMode(object container, AutoScaleMode mode)
        {
            ((ContainerControl)container).AutoScaleMode = mode;
        }

        /// <summary>
        /// ClientSize excludes the border and title bar, so the outer Size grows by the non-client
        /// area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormClientSize(object form, Size size)
        {
            ((Form)form).ClientSize = size;
        }

        /// <summary>
        /// Same body as GetControlChildren, so it returns the same live collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlChildrenList(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// Same body as SetControlName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlIdentifier(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        /// <summary>
        /// Load fires once, before the form is first shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddFormLoadHandler(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// With true, pending layout runs at once; with false, only the suspension is lifted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout2(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Forces an immediate layout pass, even if no layout is pending.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout2(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Ends the batch started by BeginInitComponent, after which the component applies the
        /// properties set in between.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EndInitComponent(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).EndInit();
        }
    }
}
