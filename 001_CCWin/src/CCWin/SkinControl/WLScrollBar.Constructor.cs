using System;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class WLScrollBar
    {
        /// <summary>
        /// 创建新的滚动条。
        /// </summary>
        /// <param name="owner">宿主容器。</param>
        /// <param name="orientation">滚动条的方向。</param>
        public WLScrollBar(Control owner, Orientation orientation)
            : base(owner)
        {
            barOrientation = orientation;
            minimum = 0;
            maximum = 100;
            smallChange = 1;
            largeChange = 10;
            middleBtnLengthPercent = 30;

            CPVPresenter = new CutePointAndValuePresenter();

            autoScrollTimer = new Timer();
            autoScrollTimer.Interval = 400;
            autoScrollTimer.Tick += new EventHandler(AutoScrollTimerTick);

            CreateButtons();
            IsDrawMiddleBorder = true;
        }
    }
}
