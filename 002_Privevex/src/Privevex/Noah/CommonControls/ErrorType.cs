/*
 * Error categories: generic exceptions, configuration saving, image loading, printing, duplicate
 * modules, measurement limits.
 */
namespace Privevex.Noah.CommonControls
{
    public enum ErrorType
    {
        GenericException,
        ErrorSaveConfiguration,
        ErrorLoadingImage,
        ErrorPrinting,
        ModuleOfSameTypeRunning,
        TooManyMeasurements
    }
}
