namespace Privevex.Noah.CommonControls.Audiogram
{
    /// <summary>
    /// Saving of the settings through a dialog; the settings window only holds a reference to it.
    /// </summary>
    public class SaveDataViaDialog
    {
    }
}
