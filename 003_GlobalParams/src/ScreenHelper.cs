/*
 * Keeps a point within the combined working area of all monitors; any coordinate outside that
 * bounding box is reset to zero.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GlobalParams
{

    public class ScreenHelper
    {

        public static Point GetScreenPoint(Point _point)
        {
            // Bounds start at zero, so the box always includes the origin, even when every monitor
            // lies at positive coordinates.
            int xmin = 0;
            int ymin = 0;
            int xmax = 0;
            int ymax = 0;
            foreach (Screen item in Screen.AllScreens)
            {
                Rectangle workingArea = item.WorkingArea;
                int x = workingArea.X;
                int y = workingArea.Y;
                int width = workingArea.Width;
                int height = workingArea.Height;
                if (x < xmin)
                {
                    xmin = x;
                }
                if (x + width > xmax)
                {
                    xmax = x + width;
                }
                if (y < ymin)
                {
                    ymin = y;
                }
                if (y + height > ymax)
                {
                    ymax = y + height;
                }
            }
            // Each axis is checked separately, and the edges count as inside: with one 1920x1040
            // working area, (2500, 300) becomes (0, 300).
            if (_point.Y > ymax || _point.Y < ymin)
            {
                _point.Y = 0;
            }
            if (_point.X > xmax || _point.X < xmin)
            {
                _point.X = 0;
            }
            return _point;
        }
    }
}
