/*
 * Maps between stop points and value indexes. Both methods read the counts stored by
 * SetPointAndValueCount, which must be called first, and they clamp out-of-range inputs into the
 * valid range.
 */
namespace CCWin.SkinControl
{
    /// <summary>
    /// 在中间按钮的可停靠点（从0计）与滚动条的值序号（从0计）之间换算。
    /// 两端对齐：第一点对应第一个值，最后一点对应最后一个值，其余按比例取最近的值；
    /// 点多于值时，每个值对应一段连续的点。
    /// </summary>
    public class CutePointAndValuePresenter
    {
        int pointCount;
        int valueCount;

        /// <summary>
        /// 可停靠点数
        /// </summary>
        public int PointCount
        {
            get { return pointCount; }
        }

        /// <summary>
        /// 值的个数
        /// </summary>
        public int ValueCount
        {
            get { return valueCount; }
        }

        /// <summary>
        /// 设置可停靠点数和值的个数
        /// </summary>
        public void SetPointAndValueCount(int points, int values)
        {
            pointCount = points;
            valueCount = values;
        }

        /// <summary>
        /// 返回给定点所代表的值序号
        /// </summary>
        public void GetExactValueIndexFromPointIndex(int point, out int valueIdx)
        {
            if (pointCount <= 1 || valueCount <= 1)
            {
                valueIdx = 0;
                return;
            }
            point = Clamp(point, pointCount - 1);
            // round(point * (values - 1) / (points - 1))
            long p1 = pointCount - 1;
            // Rounds half up using integer math: with 5 points and 3 values, points 0 to 4 map to
            // values 0, 1, 1, 2, 2.
            valueIdx = (int)((2L * point * (valueCount - 1) + p1) / (2 * p1));
        }

        /// <summary>
        /// 返回代表给定值序号的那一段点（首尾都包含）；
        /// 没有点恰好代表该值时，返回离它最近的一点。
        /// </summary>
        public void GetPointIndexFromValueIndex(int valueIdx, out int start, out int end)
        {
            if (pointCount <= 1 || valueCount <= 1)
            {
                start = 0;
                end = pointCount - 1 < 0 ? 0 : pointCount - 1;
                return;
            }
            valueIdx = Clamp(valueIdx, valueCount - 1);
            long p1 = pointCount - 1;
            long v2 = 2L * (valueCount - 1);
            // The first point whose value index reaches v is ceil((2v - 1)(P - 1) / (2(V - 1))).
            start = Clamp((int)CeilDiv((2L * valueIdx - 1) * p1, v2), pointCount - 1);
            end = valueIdx == valueCount - 1 ? pointCount - 1 : Clamp((int)CeilDiv((2L * valueIdx + 1) * p1, v2) - 1, pointCount - 1);
            // With fewer points than values, a value can own no point. For 3 points and 5 values,
            // value 1 gives start 1 and end 0, so the nearest point, 1, is used.
            if (start > end)
            {
                start = end = (int)((2L * valueIdx * p1 + (valueCount - 1)) / v2);
            }
        }

        private static long CeilDiv(long a, long b)
        {
            // Integer division truncates toward zero, which already equals the ceiling for
            // negative quotients, so only a non-negative a needs the added b - 1.
            return a >= 0 ? (a + b - 1) / b : -(-a / b);
        }

        private static int Clamp(int v, int max)
        {
            return v < 0 ? 0 : (v > max ? max : v);
        }
    }
}
