/*
 * Specializes the skinned scroll-bar base by overriding only its orientation property to report
 * Horizontal; everything else comes from SkinScrollBarBase.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 水平滚动条
    /// </summary>
    [ToolboxItem(true)]
    public class SkinHScrollBar : SkinScrollBarBase
    {
        /// <summary>
        /// 方向
        /// </summary>
        protected override Orientation BarOrientation
        {
            // The getter reads no state, so every instance reports the same fixed orientation.
            get
            {
                return System.Windows.Forms.Orientation.Horizontal;  //轨道水平方向
            }
        }
    }
}
