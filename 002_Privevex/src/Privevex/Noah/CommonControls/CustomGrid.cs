/*
 * Draws a light gray outline plus a line after every row and column of a grid, beneath its child
 * elements.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Privevex.Noah.CommonControls
{
    public class CustomGrid : Grid
    {
        readonly Pen line = new Pen(Brushes.LightGray, 0.5);

        protected override void OnRender(DrawingContext dc)
        {
            // Drawn after the base so the lines sit over the background.
            base.OnRender(dc);
            dc.DrawRectangle(null, line, new System.Windows.Rect(0, 0, ActualWidth, ActualHeight));

            double top = 0.0;
            foreach (RowDefinition row in RowDefinitions)
            {
                // Running sum marks each row's bottom edge: heights 20 and 30 give lines at 20 and
                // 50.
                top += row.ActualHeight;
                dc.DrawLine(line, new System.Windows.Point(0, top), new System.Windows.Point(ActualWidth, top));
            }
            {
                double left = 0.0;
                foreach (ColumnDefinition column in ColumnDefinitions)
                {
                    // Same running sum, for column right edges.
                    left += column.ActualWidth;
                    dc.DrawLine(line, new System.Windows.Point(left, ActualHeight), new System.Windows.Point(left, 0));
                }
            }
        }
    }
}
