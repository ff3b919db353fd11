using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 让Gif能够显示的控件
    /// </summary>
    public class GifBox : Control
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GifBox()
        {
            borderColor = Color.Transparent;
            InitializeComponent();
            SetStyle(ControlStyles.Opaque, false);
            //反闪动
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            this.Cursor = Cursors.Arrow;
        }
         Image image;
       /// <summary>
       /// 获取或设置图片
       /// </summary>
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                  // Stop the old image's animation before the field changes, while animate still
                  // describes the old image; done later, it would target the new image instead.
                  StopAnimate();
                image = value;
                // Clears the cached layout so the rectangle is worked out again for the new image.
                drawingRect = Rectangle.Empty;
                if (value != null)
                    animate = ImageAnimator.CanAnimate(image);
                else
                    animate = false;
                // The whole control is repainted, so nothing of a larger previous image stays.
                Invalidate();
                // Animation does not run in the designer.
                if (DesignMode == false)
                    StartAnimate();
            }
        }
    Rectangle drawingRect = Rectangle.Empty;
    Color borderColor;
    /// <summary>
    /// 获取或设置从边界线颜色
    /// </summary>
     public Color BorderColor
     {
         get
         {
             return borderColor;
         }
         set
         {
             borderColor = value;
             Invalidate();
         }
     }
        /// <summary>
        /// 计算Gif坐标
        /// </summary>
        private Rectangle CalcDrawingRect()
        {
            // Rectangle.Empty means no layout has been worked out yet; any other value is reused
            // until the image or size changes.
            if (drawingRect != Rectangle.Empty || image == null)
                return drawingRect;

            if (Image.Width > Width && Width * Image.Height / Image.Width <= Height)
            {
                // Scales to the control width and keeps the aspect ratio. For a 400x300 image in a
                // 200-wide control, height = 200*300/400 = 150, which gives 200x150. Multiplying
                // before dividing keeps integer precision.
                int height = Width * Image.Height / Image.Width;
                drawingRect = new Rectangle(0, 0, Width, height);
            }
            else if (Image.Height > Height)
            {
                // Reached when the width fits, or when the picture scaled to the width would still
                // be too high. For a 50x200 image in a 100-high control, width = 100*50/200 = 25.
                int width = Height * Image.Width / Image.Height;
                drawingRect = new Rectangle(0, 0, width, Height);
            }
            else
            {
                // A smaller image is centred. A 60-wide image in a 100-wide control starts at x =
                // 20.
                drawingRect.X = (Width - Image.Width) / 2;
                drawingRect.Y = (Height - Image.Height) / 2;
                drawingRect.Width = Image.Width;
                drawingRect.Height = Image.Height;
            }

            return drawingRect;
        }
        bool animate = false;
        /// <summary>
        /// 大小改变时触发该事件
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The cached layout depends on Width and Height, so it is reset here.
            drawingRect = Rectangle.Empty;
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// 重绘控件
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Moves the image to its current frame before it is drawn.
            UpdateFrames();
            if (image != null)
            {
                e.Graphics.DrawImage(image, CalcDrawingRect(), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
            }
            // The border is always drawn; the default Transparent colour leaves it invisible.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }
        /// <summary>
        /// 释放控件资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // A box disposed without ever having a handle gets no OnHandleDestroyed, so the
                // animation is stopped here too.
                StopAnimate();
                onFrameChangedHandler = null;
                animate = false ;
                if (image != null)
                    image = null;
            }

        }

       /// <summary>
       /// 当句柄已释放时触发该。
       /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Stops the frame callbacks once there is no handle left to invalidate.
            StopAnimate();
        }
        /// <summary>
        /// 开始Gif动画
        /// </summary>
        private void StartAnimate()
        {
            if (animate)
                ImageAnimator.Animate(image, FrameChangedHandler);
        }
        /// <summary>
        /// 停止Gif动画
        /// </summary>
        private void StopAnimate()
        {
            if (animate)
                ImageAnimator.StopAnimate(image, FrameChangedHandler);
        }

        private EventHandler onFrameChangedHandler = null;

        /// <summary>
        /// The same handler instance goes to both Animate and StopAnimate.
        /// </summary>
        private EventHandler FrameChangedHandler
        {
            get
            {
                if (onFrameChangedHandler == null)
                    onFrameChangedHandler = new EventHandler(OnFrameChoangedHandler);
                return onFrameChangedHandler;
            }
        }
       /// <summary>
       /// 更新Gif每次播放的帧数
       /// </summary>
        private void UpdateFrames()
        {
            if (animate)
                ImageAnimator.UpdateFrames(image);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }

        private void OnFrameChoangedHandler(object sender, EventArgs e)
        {
            // Repaints only the image area on each frame.
            Invalidate(CalcDrawingRect());
        }
       
    }
}
