using System.Windows.Controls;

namespace AudiogramModuleControlsLibrary.Behaviours
{
    /// <summary>
    /// Base of the data grid navigators: the moves a navigator defines for itself.
    /// </summary>
    public abstract class DataGridNavigatorBase
    {
        public abstract bool Next(DataGrid dataGrid);

        public abstract bool Previous(DataGrid dataGrid);

        public abstract void End(DataGrid dataGrid);

        public abstract void Home(DataGrid dataGrid);
    }
}
