/*
 * Builds a drop-down month calendar panel. It has year and month step buttons, a close button, a
 * row of weekday captions, a six-by-seven grid of day labels and a status line along the bottom.
 * Each constructor first runs InitializeComponent, then drawDateMatrix adds the grid, then
 * displayMonth is set and its year and month are passed to SetDay. Every step button moves
 * displayMonth and calls SetDay again. Hovering a day cell writes that day's date into the status
 * line, and clicking one writes a date string into the owning SkinDateTimePicker and closes its
 * drop-down.
 */
using CCWin.SkinClass;
using CCWin.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(MonthCalendar))]
    public partial class SkinMonthCalendar : UserControl
    {
        private Bitmap bgImg = Resources.DateBack;
        /// <summary>
        /// Indexed by (int)DayOfWeek, so entry 0 goes with DayOfWeek.Sunday and entry 6 with
        /// Saturday.
        /// </summary>
        private string[] weekDayName = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
        /// <summary>
        /// 42 slots, the same count as the six rows of seven cells that drawDateMatrix creates.
        /// </summary>
        private DateTime[] day = new DateTime[42];
        /// <summary>
        /// The picker that hosts this panel; when it is null, day clicks and the close button leave
        /// everything else unchanged.
        /// </summary>
        public SkinDateTimePicker SkinTimerPicker;
        /// <summary>
        /// Only the Year and Month of this value are read, so its day part may be any valid day.
        /// </summary>
        private DateTime displayMonth;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lb_Selectdate;
        private SkinButton SetUpButton;
        private System.Windows.Forms.Label lbMonth;
        private System.Windows.Forms.Label lb_LastYear;
        private System.Windows.Forms.Label lb_LastMonth;
        private System.Windows.Forms.Label lb_NextMonth;
        private System.Windows.Forms.Label lb_NextYear;

        private DateTime StartDate { get; set; }

        private DateTime EndDate { get; set; }

        public SkinMonthCalendar()
        {
            // Must run first, because it creates SetUpButton and lb_Selectdate, which the
            // following lines use.
            this.InitializeComponent();

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);

            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            // Applies the styles set above so double buffering and full-repaint-on-resize take
            // effect before the first paint.
            this.UpdateStyles();
            this.BackColor = Color.Transparent;

            SetUpButton.BackgroundImage = Resources.DateClose;

            this.BackgroundImage = bgImg;
            this.drawDateMatrix();

            // The parameterless constructor opens on a fixed month, which matches the designer's
            // initial lbMonth text.
            displayMonth = new DateTime(2010, 2, 1);
            this.SetDay(2010, 2);
        }

        public SkinMonthCalendar(SkinDateTimePicker AlPicker)
        {
            this.InitializeComponent();
            this.BackColor = Color.Transparent;
            this.SkinTimerPicker = AlPicker;
            SetUpButton.BackgroundImage = Resources.DateClose;
            this.BackgroundImage = bgImg;
            // The year and month buttons move the month on display, and a click on a day reads its
            // year and month.
            this.displayMonth = DateTime.Today;
            this.drawDateMatrix();
            this.SetDay(displayMonth.Year, displayMonth.Month);
            // Status line format is weekday name, comma, then year-month-day without zero padding,
            // for example a Monday in March 2024 shown as the Monday name followed by ",2024-3-4".
            lb_Selectdate.Text = weekDayName[(int)DateTime.Today.DayOfWeek] + "," + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
        }

        #region 绘制选择区域
        /// <summary>
        /// Adds seven weekday captions at y=25, spaced 25 pixels apart from x=3, and 42 day cells
        /// below them in seven columns.
        /// </summary>
        private void drawDateMatrix()             
        {   
            int tTop, tWidth, tColumns;   
            tWidth = 25;   
            tColumns = 7;   
            SkinLabel[] LabWeek = new SkinLabel[7];   
            string[] week = new string[] {"日", "一", "二", "三", "四", "五", "六" };
            {   
                tTop = 47;   
                for (int i = 0; i <= 6; i++)   
                {
                    LabWeek[i] = new SkinLabel();
                    LabWeek[i].ArtTextStyle = ArtTextStyle.None;
                    LabWeek[i].Text = week[i];
                    LabWeek[i].Width = 20;
                    LabWeek[i].Height = 16;
                    LabWeek[i].Font = new System.Drawing.Font("微软雅黑", 9.5f);
                    LabWeek[i].Location = new System.Drawing.Point(3 + i * tWidth, 25);
                    LabWeek[i].ForeColor = Color.FromArgb(44, 74, 137);
                }
                // Columns 0 and 6, the two ends of the row, are drawn in a lighter red than the
                // other five.
                LabWeek[0].ForeColor = Color.FromArgb(255, 128, 128);   
                LabWeek[6].ForeColor = Color.FromArgb(255, 128, 128);   
                this.Controls.AddRange(LabWeek);   

                SkinLabel[] LBDate = new SkinLabel[42];   
                for (int i = 0; i <= 41; i++)   
                {
                    int tDayOfWeek = i % tColumns;   
                    // Example: i = 9 gives column 2 (left 51) in the second row (top 65).
                    int tLeft = 1 + tDayOfWeek * tWidth;   
                    // The row advances only when a new row of seven starts; the i > 0 guard keeps
                    // the first row at top 47. Rows land at 47, 65, 83, 101, 119 and 137.
                    if (i > 0 && tDayOfWeek == 0)   
                    {
                        tTop = tTop + 18;
                    }   
                    SkinLabel lbday = new SkinLabel();   
                    lbday.ArtTextStyle = ArtTextStyle.None;   
                    // Names label0 to label41 are the keys GetControl can use to find a cell in
                    // this.Controls.
                    lbday.Name = "label" + i.ToString();
                    lbday.Width = 23;   
                    lbday.Height = 14;   
                    lbday.Font = new Font("微软雅黑", 8f);   
                    lbday.Location = new System.Drawing.Point(tLeft, tTop);   
                    lbday.TextAlign = System.Drawing.ContentAlignment.MiddleRight;   
                    LBDate[i] = lbday;   
                }   
                this.Controls.AddRange(LBDate);   
            }   
        }

        /// <summary>
        /// Looks up only direct children by Name through the ControlCollection string indexer,
        /// which gives null when nothing matches.
        /// </summary>
        private Control GetControl(string name)
        {
            return this.Controls[name];
        }

        /// <summary>
        /// Depth-first search that checks the control itself before its children, in collection
        /// order, and returns the first match or null.
        /// </summary>
        public static Control FindControl(Control p_Control, string p_ControlName)
        {
            Control rControl = null;
            if (p_Control.Name == p_ControlName)
            {
                return p_Control;
            }
            for (int k = 0; k < p_Control.Controls.Count; k++)
            {
                rControl = FindControl(p_Control.Controls[k], p_ControlName);
                if (rControl != null)
                {
                    return rControl;
                }
            }
            return null;
        }
        #endregion

        #region 选中日期
        private void dayLabel_MouseLeave(object sender, EventArgs e)
        {
            SkinLabel Lb = (SkinLabel)sender;
            Lb.BackColor = Color.Transparent;
        }

        void dayLabel_MouseEnter(object sender, EventArgs e)
        {
            SkinLabel Lb = (SkinLabel)sender;
            DateTime LbDate;
            Lb.BackColor = Color.FromArgb(168, 219, 255);
            if (Lb.Tag != null)
            {
                // Convert.ToDateTime accepts a DateTime or a parsable string; a Tag that cannot be
                // converted makes it throw.
                LbDate = Convert.ToDateTime(Lb.Tag);
                lb_Selectdate.Text = weekDayName[(int)LbDate.DayOfWeek] + "," + LbDate.Year + "-" + LbDate.Month + "-" + LbDate.Day;
            }
            else
            {
                // A cell without a Tag shows today's date in the same format.
                lb_Selectdate.Text = weekDayName[(int)DateTime.Today.DayOfWeek] + "," + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
            }
        }
        /// <summary>
        /// 选择日期，并确认
        /// </summary>      
        private void dayLabel_MouseClick(object sender, MouseEventArgs e)
        {
            SkinLabel Lb = (SkinLabel)sender;
            // With no picker the click is ignored.
            if (SkinTimerPicker != null)
            {
                // The picker text is built from the displayed year and month plus the cell's text.
                // For example, displayMonth 2010-2-x and a cell reading "14" give "2010-2-14".
                SkinTimerPicker.InnerText = displayMonth.Year + "-" + displayMonth.Month + "-" + Lb.Text;
                // Closed only after InnerText is set, so the picker holds the new value when its
                // drop-down goes away.
                SkinTimerPicker.SkinDropDownClose();
            }
        }
        #endregion


        #region 生成日期矩阵
        private void SetUpButton_Click(object sender, EventArgs e)
        {
            // Without a picker the button does nothing on click.
            if (SkinTimerPicker != null)
            {
                SkinTimerPicker.SkinDropDownClose();
            }
        }
        #endregion

        #region 下拉菜单

        private void SetUpButton_MouseEnter(object sender, EventArgs e)
        {
            // Only the hover hint changes here; leaving the button clears the status line to empty
            // instead of restoring a date.
            lb_Selectdate.Text = "返回当天";
        }

        private void SetUpButton_MouseLeave(object sender, EventArgs e)
        {
            lb_Selectdate.Text = "";
        }

        /// <summary>
        /// 上年
        /// </summary>     
        private void lb_LastYear_Click(object sender, EventArgs e)
        {
            // AddYears clamps the day as well, so 29 February minus one year gives 28 February and
            // the month stays February.
            displayMonth = displayMonth.AddYears(-1);
            // Every step handler ends with SetDay so the grid follows the new displayMonth.
            this.SetDay(displayMonth.Year, displayMonth.Month);
        }
        /// <summary>
        /// 上月
        /// </summary>     
        private void lb_LastMonth_Click(object sender, EventArgs e)
        {
            // AddMonths also clamps the day. For example, 1-31 plus one month gives 2-28 or 2-29,
            // so stepping keeps the right year and month even when displayMonth is not day 1.
            displayMonth = displayMonth.AddMonths(-1);
            this.SetDay(displayMonth.Year, displayMonth.Month);
        }
        /// <summary>
        /// 下月
        /// </summary>      
        private void lb_NextMonth_Click(object sender, EventArgs e)
        {
          
            displayMonth = displayMonth.AddMonths(+1);
            this.SetDay(displayMonth.Year, displayMonth.Month);  
        }
        /// <summary>
        /// 下年
        /// </summary>    
        private void lb_NextYear_Click(object sender, EventArgs e)
        {
            displayMonth = displayMonth.AddYears(+1);
            this.SetDay(displayMonth.Year, displayMonth.Month);  
        }

        private void lb_LastYear_MouseEnter(object sender, EventArgs e)
        {
            // The same highlight color as a hovered day cell, cleared back to Transparent on
            // leave.
            this.lb_LastYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lb_LastYear_MouseLeave(object sender, EventArgs e)
        {
            this.lb_LastYear.BackColor = Color.Transparent;
        }

        private void lb_LastMonth_MouseEnter(object sender, EventArgs e)
        {
            this.lb_LastMonth.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lb_LastMonth_MouseLeave(object sender, EventArgs e)
        {
            this.lb_LastMonth.BackColor = Color.Transparent;
        }

        private void lb_NextMonth_MouseEnter(object sender, EventArgs e)
        {
            this.lb_NextMonth.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lb_NextMonth_MouseLeave(object sender, EventArgs e)
        {
            this.lb_NextMonth.BackColor = Color.Transparent;
        }

        private void lb_NextYear_MouseEnter(object sender, EventArgs e)
        {
            this.lb_NextYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void lb_NextYear_MouseLeave(object sender, EventArgs e)
        {
            this.lb_NextYear.BackColor = Color.Transparent;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the four 13-pixel step buttons sit at x 5, 23, 124 and 141, the close
        /// button is 16 by 16 at x 159, and the status line is a 180-wide strip at y 157, below the
        /// last grid row, which ends at 151.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinMonthCalendar));
            this.lb_Selectdate = new System.Windows.Forms.Label();
            this.lbMonth = new System.Windows.Forms.Label();
            this.lb_LastYear = new System.Windows.Forms.Label();
            this.lb_LastMonth = new System.Windows.Forms.Label();
            this.lb_NextMonth = new System.Windows.Forms.Label();
            this.lb_NextYear = new System.Windows.Forms.Label();
            this.SetUpButton = new SkinButton();
            this.SuspendLayout();
            this.lb_Selectdate.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_Selectdate.Location = new System.Drawing.Point(0, 157);
            this.lb_Selectdate.Name = "lb_Selectdate";
            this.lb_Selectdate.Size = new System.Drawing.Size(180, 18);
            this.lb_Selectdate.TabIndex = 0;
            this.lb_Selectdate.Text = "";
            this.lb_Selectdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth.AutoSize = true;
            this.lbMonth.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMonth.Location = new System.Drawing.Point(44, 4);
            this.lbMonth.Name = "lbMonth";
            this.lbMonth.Size = new System.Drawing.Size(59, 12);
            this.lbMonth.TabIndex = 2;
            this.lbMonth.Text = "2010-2";
            this.lb_LastYear.BackColor = System.Drawing.Color.Transparent;
            this.lb_LastYear.Image = Resources.DateLastYear;
            this.lb_LastYear.Location = new System.Drawing.Point(5, 5);
            this.lb_LastYear.Name = "lb_LastYear";
            this.lb_LastYear.Size = new System.Drawing.Size(13, 13);
            this.lb_LastYear.TabIndex = 3;
            this.lb_LastYear.Click += new System.EventHandler(this.lb_LastYear_Click);
            this.lb_LastYear.MouseEnter += new System.EventHandler(this.lb_LastYear_MouseEnter);
            this.lb_LastYear.MouseLeave += new System.EventHandler(this.lb_LastYear_MouseLeave);
            this.lb_LastMonth.BackColor = System.Drawing.Color.Transparent;
            this.lb_LastMonth.Image = Resources.DateLastMonth;
            this.lb_LastMonth.Location = new System.Drawing.Point(23, 5);
            this.lb_LastMonth.Name = "lb_LastMonth";
            this.lb_LastMonth.Size = new System.Drawing.Size(13, 13);
            this.lb_LastMonth.TabIndex = 4;
            this.lb_LastMonth.Click += new System.EventHandler(this.lb_LastMonth_Click);
            this.lb_LastMonth.MouseEnter += new System.EventHandler(this.lb_LastMonth_MouseEnter);
            this.lb_LastMonth.MouseLeave += new System.EventHandler(this.lb_LastMonth_MouseLeave);
            this.lb_NextMonth.BackColor = System.Drawing.Color.Transparent;
            this.lb_NextMonth.Image = Resources.DateNextMonth;
            this.lb_NextMonth.Location = new System.Drawing.Point(124, 5);
            this.lb_NextMonth.Name = "lb_NextMonth";
            this.lb_NextMonth.Size = new System.Drawing.Size(13, 13);
            this.lb_NextMonth.TabIndex = 5;
            this.lb_NextMonth.Click += new System.EventHandler(this.lb_NextMonth_Click);
            this.lb_NextMonth.MouseEnter += new System.EventHandler(this.lb_NextMonth_MouseEnter);
            this.lb_NextMonth.MouseLeave += new System.EventHandler(this.lb_NextMonth_MouseLeave);
            this.lb_NextYear.BackColor = System.Drawing.Color.Transparent;
            this.lb_NextYear.Image = Resources.DateNextYear;
            this.lb_NextYear.Location = new System.Drawing.Point(141, 5);
            this.lb_NextYear.Name = "lb_NextYear";
            this.lb_NextYear.Size = new System.Drawing.Size(13, 13);
            this.lb_NextYear.TabIndex = 6;
            this.lb_NextYear.Click += new System.EventHandler(this.lb_NextYear_Click);
            this.lb_NextYear.MouseEnter += new System.EventHandler(this.lb_NextYear_MouseEnter);
            this.lb_NextYear.MouseLeave += new System.EventHandler(this.lb_NextYear_MouseLeave);
            this.SetUpButton.BackColor = System.Drawing.Color.Transparent;
            this.SetUpButton.CheckedImage = null;
            this.SetUpButton.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.SetUpButton.DownBack = ((System.Drawing.Image)(resources.GetObject("SetUpButton.DownBack")));
            this.SetUpButton.DrawType = DrawStyle.Img;
            this.SetUpButton.IsChecked = false;
            this.SetUpButton.Location = new System.Drawing.Point(159, 3);
            this.SetUpButton.MouseBack = ((System.Drawing.Image)(resources.GetObject("SetUpButton.MouseBack")));
            this.SetUpButton.Name = "SetUpButton";
            this.SetUpButton.NormlBack = ((System.Drawing.Image)(resources.GetObject("SetUpButton.NormlBack")));
            this.SetUpButton.Size = new System.Drawing.Size(16, 16);
            this.SetUpButton.TabIndex = 1;
            this.SetUpButton.UseVisualStyleBackColor = true;
            this.SetUpButton.Click += new System.EventHandler(this.SetUpButton_Click);
            this.SetUpButton.MouseEnter += new System.EventHandler(this.SetUpButton_MouseEnter);
            this.SetUpButton.MouseLeave += new System.EventHandler(this.SetUpButton_MouseLeave);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_NextYear);
            this.Controls.Add(this.lb_NextMonth);
            this.Controls.Add(this.lb_LastMonth);
            this.Controls.Add(this.lb_LastYear);
            this.Controls.Add(this.lbMonth);
            this.Controls.Add(this.SetUpButton);
            this.Controls.Add(this.lb_Selectdate);
            this.Name = "SkinMonthCalendar";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
