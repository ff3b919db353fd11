using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 无窗口控件的基类：在宿主控件上按自身边界（宿主坐标）绘制，
    /// 并接收宿主转来的鼠标消息。顶层元素挂接宿主的 Paint 和鼠标事件，
    /// 加入 WLControls 的子元素由父元素转交。
    /// </summary>
    public class WLContainerBase
    {
        private Control owner;
        private Rectangle bounds;
        private bool enabled = true;
        private bool visible = true;
        private bool mouseInside;
        private bool mouseCaptured;
        private EventHandlerList events;
        private WLControlCollection wlControls;

        /// <summary>
        /// 创建无窗口控件
        /// </summary>
        /// <param name="owner">宿主控件</param>
        public WLContainerBase(Control owner)
        {
            this.owner = owner;
            this.wlControls = new WLControlCollection();
            Attach();
        }

        /// <summary>
        /// 宿主控件
        /// </summary>
        public Control Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// 子元素集合
        /// </summary>
        public WLControlCollection WLControls
        {
            get { return wlControls; }
        }

        /// <summary>
        /// 在宿主坐标中的边界
        /// </summary>
        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                if (bounds == value)
                {
                    return;
                }
                Rectangle old = bounds;
                bounds = value;
                if (old.Location != value.Location)
                {
                    OnLocationChanged(System.EventArgs.Empty);
                }
                if (old.Size != value.Size)
                {
                    OnSizeChanged(System.EventArgs.Empty);
                }
                if (owner != null)
                {
                    owner.Invalidate(old);
                }
                Invalidate();
            }
        }

        public Size CtlSize
        {
            get { return bounds.Size; }
        }

        public int CtlLeft
        {
            get { return bounds.Left; }
        }

        public int CtlTop
        {
            get { return bounds.Top; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnEnabledChanged(System.EventArgs.Empty);
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (owner != null)
                    {
                        owner.Invalidate(bounds);
                    }
                }
            }
        }

        /// <summary>
        /// 事件列表
        /// </summary>
        protected EventHandlerList Events
        {
            get
            {
                if (events == null)
                {
                    events = new EventHandlerList();
                }
                return events;
            }
        }

        /// <summary>
        /// 鼠标是否在边界内
        /// </summary>
        protected bool MouseInside
        {
            get { return mouseInside; }
        }

        /// <summary>
        /// 左键是否在本元素上按下且尚未松开
        /// </summary>
        protected bool MouseCaptured
        {
            get { return mouseCaptured; }
        }

        /// <summary>
        /// 使宿主重绘本元素所在区域
        /// </summary>
        public void Invalidate()
        {
            if (owner != null)
            {
                owner.Invalidate(bounds);
            }
        }

        protected virtual void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintContent(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseEnter(System.EventArgs e)
        {
        }

        protected virtual void OnMouseLeave(System.EventArgs e)
        {
        }

        protected virtual void OnSizeChanged(System.EventArgs e)
        {
        }

        protected virtual void OnLocationChanged(System.EventArgs e)
        {
        }

        protected virtual void OnEnabledChanged(System.EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// 依次绘制背景、内容、子元素和边框
        /// </summary>
        private void PaintAll(Graphics g, Rectangle clipRect)
        {
            if (!visible || !bounds.IntersectsWith(clipRect))
            {
                return;
            }
            OnPaintBackground(g, clipRect);
            OnPaintContent(g, clipRect);
            foreach (WLContainerBase child in wlControls)
            {
                child.PaintAll(g, clipRect);
            }
            OnPaintBorder(g, clipRect);
        }

        private void RouteMouseDown(MouseEventArgs e)
        {
            if (!visible || !enabled || !bounds.Contains(e.Location))
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                mouseCaptured = true;
            }
            OnMouseDown(e);
            foreach (WLContainerBase child in wlControls)
            {
                child.RouteMouseDown(e);
            }
        }

        private void RouteMouseMove(MouseEventArgs e)
        {
            if (!visible || !enabled)
            {
                return;
            }
            bool inside = bounds.Contains(e.Location);
            if (inside != mouseInside)
            {
                mouseInside = inside;
                if (inside)
                {
                    OnMouseEnter(System.EventArgs.Empty);
                }
                else
                {
                    OnMouseLeave(System.EventArgs.Empty);
                }
            }
            if (inside || mouseCaptured)
            {
                OnMouseMove(e);
            }
            foreach (WLContainerBase child in wlControls)
            {
                child.RouteMouseMove(e);
            }
        }

        private void RouteMouseUp(MouseEventArgs e)
        {
            bool captured = mouseCaptured;
            if (e.Button == MouseButtons.Left)
            {
                mouseCaptured = false;
            }
            if (visible && enabled && (captured || bounds.Contains(e.Location)))
            {
                OnMouseUp(e);
            }
            foreach (WLContainerBase child in wlControls)
            {
                child.RouteMouseUp(e);
            }
        }

        private void RouteMouseLeave()
        {
            if (mouseInside)
            {
                mouseInside = false;
                OnMouseLeave(System.EventArgs.Empty);
            }
            foreach (WLContainerBase child in wlControls)
            {
                child.RouteMouseLeave();
            }
        }

        private void Attach()
        {
            if (owner == null)
            {
                return;
            }
            owner.Paint += Owner_Paint;
            owner.MouseDown += Owner_MouseDown;
            owner.MouseMove += Owner_MouseMove;
            owner.MouseUp += Owner_MouseUp;
            owner.MouseLeave += Owner_MouseLeave;
        }

        private void Detach()
        {
            if (owner == null)
            {
                return;
            }
            owner.Paint -= Owner_Paint;
            owner.MouseDown -= Owner_MouseDown;
            owner.MouseMove -= Owner_MouseMove;
            owner.MouseUp -= Owner_MouseUp;
            owner.MouseLeave -= Owner_MouseLeave;
        }

        private void Owner_Paint(object sender, PaintEventArgs e)
        {
            PaintAll(e.Graphics, e.ClipRectangle);
        }

        private void Owner_MouseDown(object sender, MouseEventArgs e)
        {
            RouteMouseDown(e);
        }

        private void Owner_MouseMove(object sender, MouseEventArgs e)
        {
            RouteMouseMove(e);
        }

        private void Owner_MouseUp(object sender, MouseEventArgs e)
        {
            RouteMouseUp(e);
        }

        private void Owner_MouseLeave(object sender, System.EventArgs e)
        {
            RouteMouseLeave();
        }

        /// <summary>
        /// 子元素集合：加入的元素不再直接挂接宿主事件，改由父元素转交。
        /// </summary>
        public class WLControlCollection : Collection<WLContainerBase>
        {
            protected override void InsertItem(int index, WLContainerBase item)
            {
                item.Detach();
                base.InsertItem(index, item);
            }
        }
    }
}
