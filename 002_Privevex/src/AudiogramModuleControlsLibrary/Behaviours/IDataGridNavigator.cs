using System.Windows.Controls;


namespace AudiogramModuleControlsLibrary.Behaviours
{
    /// <summary>
    /// Provides navigation for a <see cref="DataGrid"/> with the keyboard.
    /// </summary>
    public interface IDataGridNavigator
    {
        /// <summary>
        /// Moves the current cell upwards if possible.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not on the first row; otherwise <c>False</c>.
        /// </returns>
        bool Up(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell downwards if possible.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not on the last row; otherwise <c>False</c>.
        /// </returns>
        bool Down(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the left if possible.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not on the first column; otherwise <c>False</c>.
        /// </returns>
        bool Left(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the right if possible.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not on the last column; otherwise <c>False</c>.
        /// </returns>
        bool Right(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the end (last cell of the last row).
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        void End(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the home (first cell of the first row).
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        void Home(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the next depending on the navigation type.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not the last cell as defined by the navigation type; otherwise <c>False</c>.
        /// </returns>
        bool Next(DataGrid dataGrid);


        /// <summary>
        /// Moves the current cell to the previous depending on the navigation type.
        /// </summary>
        /// <param name="dataGrid">The DataGrid.</param>
        /// <returns>
        /// <c>True</c> if the current cell is not the first cell as defined by the navigation type; otherwise <c>False</c>.
        /// </returns>
        bool Previous(DataGrid dataGrid);
    }
}
