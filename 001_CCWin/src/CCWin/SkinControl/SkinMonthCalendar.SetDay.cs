using System;

namespace CCWin.SkinControl
{
    public partial class SkinMonthCalendar
    {
        /// <summary>
        /// 按年月填充日期矩阵：当月第一天落在其星期几所在的列，
        /// 当月以外的格子留空；有日期的格子在 Tag 中保存该日期，并可点击选中。
        /// </summary>
        private void SetDay(int year, int month)
        {
            StartDate = new DateTime(year, month, 1);
            EndDate = StartDate.AddMonths(1).AddDays(-1);
            lbMonth.Text = year + "-" + month;
            // DayOfWeek counts Sunday as 0, so column 0 is Sunday. A month starting on Wednesday
            // puts day 1 at index 3, and cells 0..2 hold the previous month's dates.
            int first = (int)StartDate.DayOfWeek;
            for (int i = 0; i < day.Length; i++)
            {
                day[i] = StartDate.AddDays(i - first);
                // A label named "label" plus the index must exist for every cell of day.
                SkinLabel lb = (SkinLabel)GetControl("label" + i);
                bool inMonth = day[i] >= StartDate && day[i] <= EndDate;
                lb.Text = inMonth ? day[i].Day.ToString() : "";
                lb.Tag = inMonth ? (object)day[i] : null;
                // Handlers are removed before being added, so calling SetDay again never attaches
                // them twice.
                lb.MouseEnter -= dayLabel_MouseEnter;
                lb.MouseEnter += dayLabel_MouseEnter;
                lb.MouseLeave -= dayLabel_MouseLeave;
                lb.MouseLeave += dayLabel_MouseLeave;
                lb.MouseClick -= dayLabel_MouseClick;
                // Only cells inside the month get the click handler. Empty cells stay unclickable
                // and their Tag is null.
                if (inMonth)
                {
                    lb.MouseClick += dayLabel_MouseClick;
                }
            }
        }
    }
}
