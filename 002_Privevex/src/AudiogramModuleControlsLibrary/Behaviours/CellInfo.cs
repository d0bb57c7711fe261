namespace AudiogramModuleControlsLibrary.Behaviours
{
    /// <summary>
    /// A cell a navigator moves to.
    /// </summary>
    public class CellInfo
    {
    }
}
