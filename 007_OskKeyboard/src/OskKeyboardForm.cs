/*
 * Static helpers that each perform a single cast plus one member access, property write, event
 * subscription or library call, so callers can work with WinForms controls, KeyButton keys,
 * strings, enumerators and interop values passed as plain object. Several groups only make sense
 * in sequence: a Controls collection is enumerated with GetControlsEnumerator, then MoveNext, then
 * GetCurrent; a layout pass is wrapped in SuspendControlLayout and ResumeControlLayout; a token
 * goes through ResolveTypeHandle and then GetTypeFromHandle. None of the helpers keeps state; each
 * works only on its arguments or on static library values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OskHook;

namespace OskKeyboard
{
    public partial class OskKeyboardForm : FormBase
    {
        /// <summary>
        /// NoInlining on this and every helper below stops the JIT from inlining the body into the
        /// caller, so each helper stays a real method call. This one forwards to
        /// OskKeyboardProtector.Runtime.Initialize and has no other effect of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            // Any exception thrown by Initialize reaches the caller unchanged, because nothing
            // here catches it.
            OskKeyboardProtector.Runtime.Initialize();
        }

        /// <summary>
        /// Returns the entry for the numeric id from OskKeyboardProtector.StringTable, typed as
        /// object. Callers must cast the result back to string or pass it to a helper such as
        /// SetText or LogInfo, which does that cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DecodeString(int id)
        {
            return OskKeyboardProtector.StringTable.GetString(id);
        }

        /// <summary>
        /// Returns the constant true behind a call, so a condition built on it cannot be folded by
        /// the JIT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Returns the constant false behind a call, matching AlwaysTrue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Sets Form.TopMost on target. When true, the window stays above every window that is not
        /// topmost. target must be a Form, or the cast throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTopMost(object target, bool value)
        {
            ((System.Windows.Forms.Form)target).TopMost = value;
        }

        /// <summary>
        /// Returns the child collection of target. It is a Control.ControlCollection, which is the
        /// type that AddControl casts to and that GetControlsEnumerator accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControls(object target)
        {
            return ((System.Windows.Forms.Control)target).Controls;
        }

        /// <summary>
        /// Control.ControlCollection derives from ArrangedElementCollection, so the value from
        /// GetControls can be passed here directly. The enumerator starts before the first element:
        /// call MoveNext before GetCurrent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlsEnumerator(object target)
        {
            return ((System.Windows.Forms.Layout.ArrangedElementCollection)target).GetEnumerator();
        }

        /// <summary>
        /// Reads IEnumerator.Current. The result is defined only after MoveNext has returned true;
        /// before that, or after the last element, the underlying enumerator decides what happens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrent(object target)
        {
            return ((System.Collections.IEnumerator)target).Current;
        }

        /// <summary>
        /// Returns Control.Name as object. Callers compare it, or pass it to GetCharAt and
        /// GetLength, which cast it back to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlName(object target)
        {
            return ((System.Windows.Forms.Control)target).Name;
        }

        /// <summary>
        /// Indexes into a string. The index must be in the range 0 to Length-1, or
        /// IndexOutOfRangeException is thrown. For "ab", index 1 gives 'b'.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object target, int index)
        {
            return ((string)target)[index];
        }

        /// <summary>
        /// Writes a 16-bit key code into a KeyButton. GetKeyCode reads the same property back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyCode(object target, short value)
        {
            ((KeyButton)target).KeyCode = value;
        }

        /// <summary>
        /// Subscribes handler to the control's Click event. Adding the same delegate twice makes it
        /// run twice per click. A null handler casts without error and the += leaves the event
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object target, object handler)
        {
            ((System.Windows.Forms.Control)target).Click += (System.EventHandler)handler;
        }

        /// <summary>
        /// Advances the enumerator and returns false once it has passed the last element. A loop
        /// must check this result before every GetCurrent call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object target)
        {
            return ((System.Collections.IEnumerator)target).MoveNext();
        }

        /// <summary>
        /// Calls Dispose through IDisposable. An object that does not implement IDisposable throws
        /// InvalidCastException here instead of being skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object target)
        {
            ((System.IDisposable)target).Dispose();
        }

        /// <summary>
        /// Screen.GetWorkingArea returns the desktop area of the monitor that holds the largest
        /// part of the control, minus taskbars and docked bars. Pairs with GetWidth and GetHeight
        /// to keep a window inside the visible desktop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Rectangle GetWorkingArea(object target)
        {
            return System.Windows.Forms.Screen.GetWorkingArea((System.Windows.Forms.Control)target);
        }

        /// <summary>
        /// Outer width in pixels, including any border, unlike the client size set by
        /// SetClientSize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetWidth(object target)
        {
            return ((System.Windows.Forms.Control)target).Width;
        }

        /// <summary>
        /// Outer height in pixels, including the caption bar when the form has one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetHeight(object target)
        {
            return ((System.Windows.Forms.Control)target).Height;
        }

        /// <summary>
        /// Moves a Form to a screen position. When SetStartPosition has chosen Manual, this
        /// location is the one used when the form first appears.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormLocation(object target, System.Drawing.Point value)
        {
            ((System.Windows.Forms.Form)target).Location = value;
        }

        /// <summary>
        /// Reads the KeyButton pressed flag written by SetKeyPressed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetKeyPressed(object target)
        {
            return ((KeyButton)target).Pressed;
        }

        /// <summary>
        /// OnClosing is protected. This helper is a member of OskKeyboardForm, so it may call it on
        /// another OskKeyboardForm instance. That only works because target is cast to
        /// OskKeyboardForm and not to Form. The args object must be a CancelEventArgs; handlers can
        /// set Cancel on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RaiseClosing(object target, object args)
        {
            ((OskKeyboardForm)target).OnClosing((System.ComponentModel.CancelEventArgs)args);
        }

        /// <summary>
        /// Calls Stop on a UserActivityHook from the OskHook namespace. What Stop does depends on
        /// that class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopHook(object target)
        {
            ((OskHook.UserActivityHook)target).Stop();
        }

        /// <summary>
        /// Returns the 16-bit key code stored on a KeyButton by SetKeyCode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static short GetKeyCode(object target)
        {
            return ((KeyButton)target).KeyCode;
        }

        /// <summary>
        /// Blocks the calling thread for the given number of milliseconds. On the UI thread no
        /// messages are pumped meanwhile, so the window neither repaints nor responds. A value of 0
        /// only gives up the rest of the time slice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SleepFor(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size in bytes of the value's layout. This is the
        /// value usually written into a size field of a struct before passing it to a Win32 call. A
        /// null value throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetMarshalSize(object value)
        {
            return System.Runtime.InteropServices.Marshal.SizeOf(value);
        }

        /// <summary>
        /// Marshal.GetLastWin32Error returns a meaningful error code only right after a P/Invoke
        /// call declared with SetLastError = true. Any other interop call made in between can
        /// overwrite it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetLastWin32Error()
        {
            return System.Runtime.InteropServices.Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// string.Concat(object, object) treats null as an empty string. For example, "Key: " and
        /// null give "Key: ". The result is a new string, returned as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat(first, second);
        }

        /// <summary>
        /// Casts the message to string and passes it to Log.LogInfo. A non-string message throws
        /// InvalidCastException before anything is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LogInfo(object message)
        {
            Log.LogInfo((string)message);
        }

        /// <summary>
        /// Cursor position taken from MouseEventArgs, in client coordinates of the control that
        /// raised the event, not screen coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Point GetMouseLocation(object args)
        {
            return ((System.Windows.Forms.MouseEventArgs)args).Location;
        }

        /// <summary>
        /// Returns which mouse button triggered the event. For a move event with no button held
        /// down, this is MouseButtons.None.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.MouseButtons GetMouseButton(object args)
        {
            return ((System.Windows.Forms.MouseEventArgs)args).Button;
        }

        /// <summary>
        /// Reads the form's top-left corner in screen coordinates. Subtracting GetMouseLocation
        /// from a later cursor position gives the offset needed to drag the window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Point GetFormLocation(object target)
        {
            return ((System.Windows.Forms.Form)target).Location;
        }

        /// <summary>
        /// SystemInformation.CaptionHeight is the height in pixels of a standard window title bar,
        /// taken from current system settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCaptionHeight()
        {
            return System.Windows.Forms.SystemInformation.CaptionHeight;
        }

        /// <summary>
        /// Reading Control.Handle creates the native window if it does not exist yet, so the first
        /// call can have that side effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.IntPtr GetHandle(object target)
        {
            return ((System.Windows.Forms.Control)target).Handle;
        }

        /// <summary>
        /// The explicit IntPtr to int conversion throws OverflowException in a 64-bit process when
        /// the value does not fit in 32 bits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int HandleToInt(System.IntPtr handle)
        {
            return (int)handle;
        }

        /// <summary>
        /// Count of a KeyButton collection, reached through ICollection&lt;KeyButton&gt;. A list or
        /// other collection of KeyButton works here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetKeyCount(object keys)
        {
            return ((System.Collections.Generic.ICollection<KeyButton>)keys).Count;
        }

        /// <summary>
        /// KeyEventArgs.KeyValue is the integer form of the pressed key's KeyCode, without modifier
        /// bits. The comparison with a KeyButton code from GetKeyCode is left to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetKeyValue(object args)
        {
            return ((System.Windows.Forms.KeyEventArgs)args).KeyValue;
        }

        /// <summary>
        /// Sets the KeyButton pressed flag. GetKeyPressed reads it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyPressed(object target, bool value)
        {
            ((KeyButton)target).Pressed = value;
        }

        /// <summary>
        /// Length of a string in UTF-16 code units. A null text throws NullReferenceException after
        /// the cast succeeds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// char.IsDigit returns true for any Unicode decimal digit, not only the ASCII characters 0
        /// to 9.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDigit(char value)
        {
            return char.IsDigit(value);
        }

        /// <summary>
        /// Casts value to string before writing Control.Text. Any non-string value throws
        /// InvalidCastException, including a boxed number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetText(object target, object value)
        {
            ((System.Windows.Forms.Control)target).Text = (string)value;
        }

        /// <summary>
        /// String.ToLower with no arguments uses the current culture's casing rules, so the result
        /// can differ between locales.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToLower(object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// Dispose(bool) is protected. It is reachable here only because target is cast to
        /// OskKeyboardForm. Passing true also releases managed components. Passing false is the
        /// finalizer path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object target, bool disposing)
        {
            ((OskKeyboardForm)target).Dispose(disposing);
        }

        /// <summary>
        /// Forwards the int token to OskKeyboardProtector.TypeHandleResolver and returns its
        /// RuntimeTypeHandle. Pass the result to GetTypeFromHandle to get a Type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return OskKeyboardProtector.TypeHandleResolver.ResolveTypeHandle(token);
        }

        /// <summary>
        /// Type.GetTypeFromHandle turns the handle from ResolveTypeHandle into a Type. A default
        /// handle yields null instead of an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// SuspendLayout calls nest. Layout logic runs again only once every call has been matched
        /// by ResumeControlLayout, so a missing resume leaves child controls unarranged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object target)
        {
            ((System.Windows.Forms.Control)target).SuspendLayout();
        }

        /// <summary>
        /// Marks a KeyButton as a modifier key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyIsModifier(object target, bool value)
        {
            ((KeyButton)target).IsModifier = value;
        }

        /// <summary>
        /// SystemColors.Control is the current system face color for controls, so it follows the
        /// user's theme.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetControlColor()
        {
            return System.Drawing.SystemColors.Control;
        }

        /// <summary>
        /// Sets a control's background color. While UseVisualStyleBackColor is true on a button,
        /// visual styles can override this color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object target, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)target).BackColor = value;
        }

        /// <summary>
        /// ResourceManager.GetObject returns null when no resource has that name. A null result
        /// then clears the image or icon it is passed to, with no exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resources, object name)
        {
            return ((System.Resources.ResourceManager)resources).GetObject((string)name);
        }

        /// <summary>
        /// Casts the resource object to Image. A resource of any other type throws
        /// InvalidCastException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object target, object image)
        {
            ((System.Windows.Forms.Control)target).BackgroundImage = (System.Drawing.Image)image;
        }

        /// <summary>
        /// ImageLayout controls how BackgroundImage is placed. For example, Stretch fits it to the
        /// client area and Tile repeats it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object target, System.Windows.Forms.ImageLayout value)
        {
            ((System.Windows.Forms.Control)target).BackgroundImageLayout = value;
        }

        /// <summary>
        /// Color.FromArgb with three arguments produces a fully opaque color. Each component must
        /// be 0 to 255, or ArgumentException is thrown. For example, 255, 0, 0 gives opaque red.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color ColorFromRgb(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Border color of a KeyButton in its normal state. SetKeyHasBorder decides whether a
        /// border is used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyBorderColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).BorderColor = value;
        }

        /// <summary>
        /// Background color of a KeyButton while its pressed flag is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyPressedBackColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).PressedBackColor = value;
        }

        /// <summary>
        /// Text color of a KeyButton while its pressed flag is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyPressedForeColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).PressedForeColor = value;
        }

        /// <summary>
        /// Assigns a Font. Child controls that have no font of their own inherit it from their
        /// parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFont(object target, object font)
        {
            ((System.Windows.Forms.Control)target).Font = (System.Drawing.Font)font;
        }

        /// <summary>
        /// Sets a child control's position, relative to its parent's client area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object target, System.Drawing.Point value)
        {
            ((System.Windows.Forms.Control)target).Location = value;
        }

        /// <summary>
        /// Background color of a KeyButton while a mouse button is held down over it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyMouseDownBackColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).MouseDownBackColor = value;
        }

        /// <summary>
        /// Text color of a KeyButton while a mouse button is held down over it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyMouseDownForeColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).MouseDownForeColor = value;
        }

        /// <summary>
        /// Background color of a KeyButton while the cursor hovers over it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyMouseOverBackColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).MouseOverBackColor = value;
        }

        /// <summary>
        /// Border color of a KeyButton while the cursor hovers over it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyMouseOverBorderColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).MouseOverBorderColor = value;
        }

        /// <summary>
        /// Text color of a KeyButton while the cursor hovers over it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyMouseOverForeColor(object target, System.Drawing.Color value)
        {
            ((KeyButton)target).MouseOverForeColor = value;
        }

        /// <summary>
        /// Sets Control.Name, the value GetControlName returns later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object target, object name)
        {
            ((System.Windows.Forms.Control)target).Name = (string)name;
        }

        /// <summary>
        /// Turns the KeyButton border on or off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetKeyHasBorder(object target, bool value)
        {
            ((KeyButton)target).HasBorder = value;
        }

        /// <summary>
        /// Sets the outer size of a control, including any border.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSize(object target, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Control)target).Size = value;
        }

        /// <summary>
        /// Position of the control in keyboard focus order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object target, int value)
        {
            ((System.Windows.Forms.Control)target).TabIndex = value;
        }

        /// <summary>
        /// When false, the Tab key skips the control, even though it keeps its TabIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTabStop(object target, bool value)
        {
            ((System.Windows.Forms.Control)target).TabStop = value;
        }

        /// <summary>
        /// When true, button text is drawn with GDI+ instead of GDI, which can change its width and
        /// spacing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseCompatibleTextRendering(object target, bool value)
        {
            ((System.Windows.Forms.ButtonBase)target).UseCompatibleTextRendering = value;
        }

        /// <summary>
        /// When true, an ampersand in the button text marks the next character as an access key
        /// instead of being shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseMnemonic(object target, bool value)
        {
            ((System.Windows.Forms.ButtonBase)target).UseMnemonic = value;
        }

        /// <summary>
        /// When true, visual styles draw the button background instead of the color set by
        /// SetBackColor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object target, bool value)
        {
            ((System.Windows.Forms.ButtonBase)target).UseVisualStyleBackColor = value;
        }

        /// <summary>
        /// Sets the color used to draw a control's text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object target, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)target).ForeColor = value;
        }

        /// <summary>
        /// Returns opaque white (255, 255, 255) as a Color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhite()
        {
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// AutoScaleMode is defined on ContainerControl, which Form derives from. That is why the
        /// cast is to ContainerControl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object target, System.Windows.Forms.AutoScaleMode value)
        {
            ((System.Windows.Forms.ContainerControl)target).AutoScaleMode = value;
        }

        /// <summary>
        /// Client size excludes the border and caption bar. The outer size reported by GetWidth and
        /// GetHeight is therefore larger when the form has a frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object target, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Form)target).ClientSize = value;
        }

        /// <summary>
        /// Adds a child to the collection from GetControls. Adding a control that already has a
        /// different parent moves it to this collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// DoubleBuffered is protected. The cast to OskKeyboardForm, not Form, is what lets this
        /// static member set it. When true, painting goes through an off-screen buffer, which
        /// reduces flicker.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDoubleBuffered(object target, bool value)
        {
            ((OskKeyboardForm)target).DoubleBuffered = value;
        }

        /// <summary>
        /// Border style decides whether the form has a frame, caption and resize edges.
        /// FormBorderStyle.None removes all of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object target, System.Windows.Forms.FormBorderStyle value)
        {
            ((System.Windows.Forms.Form)target).FormBorderStyle = value;
        }

        /// <summary>
        /// Casts the resource object to Icon. An Image or other type throws InvalidCastException
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIcon(object target, object icon)
        {
            ((System.Windows.Forms.Form)target).Icon = (System.Drawing.Icon)icon;
        }

        /// <summary>
        /// Shows or hides the maximize button. It has no effect for border styles that have no
        /// caption buttons.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object target, bool value)
        {
            ((System.Windows.Forms.Form)target).MaximizeBox = value;
        }

        /// <summary>
        /// Shows or hides the minimize button, with the same dependence on border style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMinimizeBox(object target, bool value)
        {
            ((System.Windows.Forms.Form)target).MinimizeBox = value;
        }

        /// <summary>
        /// Writes Control.Name on the form, the same property SetControlName writes on a child.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormName(object target, object name)
        {
            ((System.Windows.Forms.Control)target).Name = (string)name;
        }

        /// <summary>
        /// StartPosition is applied only when the form is first shown. Manual makes the Location
        /// set through SetFormLocation take effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object target, System.Windows.Forms.FormStartPosition value)
        {
            ((System.Windows.Forms.Form)target).StartPosition = value;
        }

        /// <summary>
        /// Load fires once, before the form is first shown. This is where code that needs the
        /// handle but not the visible window can run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object target, object handler)
        {
            ((System.Windows.Forms.Form)target).Load += (System.EventHandler)handler;
        }

        /// <summary>
        /// Shown fires once, after the form first becomes visible, following Load.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddShownHandler(object target, object handler)
        {
            ((System.Windows.Forms.Form)target).Shown += (System.EventHandler)handler;
        }

        /// <summary>
        /// Ends one SuspendControlLayout. Passing true also runs any layout requests that were held
        /// back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object target, bool performLayout)
        {
            ((System.Windows.Forms.Control)target).ResumeLayout(performLayout);
        }
    }
}
