using System;
using System.Windows.Media;

namespace PRIVEVEX.PRIVEVEX.PieChart
{
    /// <summary>
    /// Interface for selecting colors for items at runtime (instead of the static palette set).
    /// Implementers will be expected to return a color for each value provided.
    /// </summary>
    public interface IColorSelector
    {
        /// <summary>
        /// Select a brush for provided item.
        /// </summary>
        /// <param name="item">Element for which a color should be selected.</param>
        /// <param name="index">Index of this element in the source collection.</param>
        Brush SelectBrush(object item, int index);
    }
}
