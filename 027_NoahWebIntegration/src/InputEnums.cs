namespace NoahWebIntegration
{
    /// <summary>
    /// WSI import source of received patient data.
    /// </summary>
    public enum WebInputEnum
    {
        Import,
        FileManager,
        DCDS,
    }

    /// <summary>
    /// Kind of a patient record transfer between the integration service and a client module.
    /// </summary>
    public enum PatientRecordTransferInputEnum
    {
        Export,
        CopyBack,
        IndexNotification,
    }
}
