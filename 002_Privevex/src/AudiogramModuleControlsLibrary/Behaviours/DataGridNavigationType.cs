namespace AudiogramModuleControlsLibrary.Behaviours
{
    /// <summary>
    /// Defines the navigation mode of a data grid navigator.
    /// </summary>
    public enum DataGridNavigationType
    {
        /// <summary>
        /// Navigating with the arrows cursor will sequentially select every column from left to right, and then move on to the next row below.
        /// </summary>
        ColumnsThenRows,


        /// <summary>
        /// Navigating with the arrows cursor will sequentially select every row first from top to bottom, and then move on to the next column to the right.
        /// </summary>
        RowsThenColumns
    }
}
