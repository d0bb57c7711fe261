/*
 * Decides from a data grid row's position whether that row should be read-only.
 */
using System.Windows.Controls;



namespace Privevex.Noah.CommonControls

{
    class ControlSupport

    {

        public static bool GetIsReadOnly(DataGridRow row)

        {

            // Rows at index 0 and 1 stay read-only, while index 2 and later rows are editable.
            if (row.GetIndex() > 1)
            {

                return false;

            }

            return true;

        }

    }

}
