/*
 * Outlines a rectangle on the window in SelectHandle and, outside selection mode, blinks it with a
 * 300 ms Windows Forms timer. Setting Target first draws the old rectangle again when it is shown,
 * then draws the new one and restarts the timer. Each tick draws the target again and counts the
 * draws. Changing SelectionMode clears the target, and Suspend keeps Target unchanged until
 * Resume.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonHelper
{
    public class HighlightingManager : IDisposable
    {
        System.Drawing.Rectangle  _Target;
        bool _SelectionMode;

        /// <summary>
        /// Counts draws of the current target in blink mode: set to 1 on the first draw and raised
        /// on each tick. After two ticks it is 3 and odd, so the frame counts as shown.
        /// </summary>
        int _ExecuteCount;
        Timer _Timer;
        bool Suspended;

        public HighlightingManager()
        {
            _Target = System.Drawing.Rectangle.Empty;
            _Timer = new Timer();
            _Timer.Interval = 300;
            _Timer.Tick += TimerTick;

            SelectHandle = IntPtr.Zero;
        }

        public void Suspend()
        {
            Suspended = true;
        }

        public void IsContinueHight(bool enbale)
        {
            _Timer.Enabled = false;
        }

        public void Resume()
        {
            Suspended = false;
        }
         
        public IntPtr SelectHandle { get; set; }

        public Rectangle Target
        {
            set
            {
                // An unchanged rectangle, or a suspended manager, leaves the screen and the timer
                // as they are.
                if (_Target == value)
                    return;

                if (Suspended == true)
                    return;

                _Timer.Enabled = false;

                // In selection mode the frame never blinks, so the old target is drawn again each
                // time. In blink mode it is drawn again only when the count is odd.
                if (SelectionMode == false)
                {
                    if (_Target != System.Drawing.Rectangle.Empty && _ExecuteCount % 2 != 0)
                        GdiHelper.DrawRegion(_Target, SelectHandle);
                }
                else if (_Target != System.Drawing.Rectangle.Empty)
                {
                    GdiHelper.DrawRegion(_Target, SelectHandle);
                }

                _Target = value;

                if (_Target != System.Drawing.Rectangle.Empty)
                {
                    GdiHelper.DrawRegion(_Target, SelectHandle);

                    if (SelectionMode == false)
                    {
                        _ExecuteCount = 1;
                        _Timer.Enabled = true;
                    }
                }
            }
        }

        public bool SelectionMode
        {
            get { return _SelectionMode; }
            set
            {
                if (_SelectionMode != value)
                {
                    _SelectionMode = value;

                    // The field is set before this call, so the Target setter branches on the new
                    // mode.
                    Target = System.Drawing.Rectangle.Empty;
                }
            }
        }
      
        public void Dispose()
        {
            if (_Timer != null)
            {
                _Timer.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        void TimerTick(object o, EventArgs e)
        {
            if (_Target != Rectangle.Empty)
            {
                GdiHelper.DrawRegion(_Target, SelectHandle);
                // An odd count means the frame is on the screen, so a new target erases it first.
                _ExecuteCount++;
            }
            else
            {
                _Timer.Enabled = false;
            }
        }
       

    }
}
