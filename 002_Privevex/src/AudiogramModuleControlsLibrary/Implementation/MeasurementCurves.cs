namespace AudiogramModuleControlsLibrary.Implementation
{
    /// <summary>
    /// One measured curve as PureToneMeasurementCurves lists it.
    /// </summary>
    public class MeasurementCurves
    {
    }
}
