/*
 * A public view-model class that declares no fields, properties or methods.
 */
using Privevex.Noah.CommonControls;

namespace AudiogramModule.ViewModel
{
    public class ChartSettingsControlViewModel
    {
    }
}
