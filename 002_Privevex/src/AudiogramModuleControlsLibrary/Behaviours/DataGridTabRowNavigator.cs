/*
 * Derives from DataGridNavigatorBase and overrides only Next, Previous, End and Home. Next and
 * Previous report true for any grid, including null, without moving the current cell, and End and
 * Home return without touching the grid. The private helpers are not called from this class:
 * MoveNext and MovePrevious leave their row and column arguments unchanged, and the two CellInfo
 * lookups return null with isValid set to true.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;


namespace AudiogramModuleControlsLibrary.Behaviours
{
    public class DataGridTabRowNavigator : DataGridNavigatorBase
    {
        /// <summary>
        /// NoInlining makes each member a separate call in stack traces and profiles instead of
        /// being merged into its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridTabRowNavigator()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Next(DataGrid dataGrid)
        {
            // Returns true whatever the current cell, so the result says nothing about the
            // position.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Previous(DataGrid dataGrid)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void End(DataGrid dataGrid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Home(DataGrid dataGrid)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MoveNext(DataGrid grid, ref int row, ref int column)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MovePrevious(DataGrid grid, ref int row, ref int column)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CellInfo GetNextCellInfo(DataGrid dataGrid, out bool isValid)
        {
            isValid = true;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CellInfo GetPreviousCellInfo(DataGrid dataGrid, out bool isValid)
        {
            isValid = true;
            return null;
        }
    }
}
