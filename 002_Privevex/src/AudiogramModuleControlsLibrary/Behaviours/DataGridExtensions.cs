using System.Windows.Controls;
using System.Windows.Media;


namespace AudiogramModuleControlsLibrary.Behaviours
{
	public static class DataGridExtensions
	{
		/// <summary>Finds a Child of a given item in the visual tree. 
		/// </summary> 
		/// <param name="parent">A direct parent of the queried item.</param> 
		/// <typeparam name="T">The type of the queried item.</typeparam> 
		public static T GetVisualChild<T>(Visual parent) where T : Visual
		{
			return null;
		}

		public static bool IsValidCell(this DataGrid dataGrid, int row, int column)
		{
			return true;
		}

		public static DataGridCell GetCell(this DataGrid dataGrid, DataGridCellInfo cellInfo)
		{
			return null;
		}

		/// <summary>
		/// Overloads locate a cell by cell info, by row index, or by an existing row, so pick the
		/// one matching what the caller holds.
		/// </summary>
		public static DataGridCell GetCell(this DataGrid grid, int row, int column)
		{
			return null;
		}

		public static DataGridRow GetRow(this DataGrid grid, int index)
		{
			return null;
		}

		public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column)
		{
			return null;
		}
	}
}
