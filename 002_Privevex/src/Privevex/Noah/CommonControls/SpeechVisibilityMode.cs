namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Chooses whether speech test data is shown as a table or as a graph.
    /// </summary>
    public enum SpeechVisibilityMode
    {
        /// <summary>
        /// Shows the test data in a DataGrid
        /// </summary>
        Table,

        /// <summary>
        /// Shows the test data on a graph
        /// </summary>
        Graph
    }
}
