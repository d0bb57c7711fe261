using Noah.Cloud.App.ApiClient;

namespace NoahDatabaseCoreCloud
{
    /// <summary>
    /// The cloud API clients the wrapper calls, all made for one service address.
    /// </summary>
    partial class ApiClientWrapper
    {
        private readonly MetadataApi _metadataApi;
        private readonly ActionApi _actionApi;
        private readonly UnBoundActionApi _unBoundActionApi;
        private readonly PatientApi _patientApi;
        private readonly PatientIdentificationApi _patientIdentificationApi;
        private readonly ManufacturerApi _manufacturerApi;
        private readonly UserAccountApi _userAccountApi;

        public ApiClientWrapper(string basePath)
        {
            _metadataApi = new MetadataApi(basePath);
            _actionApi = new ActionApi(basePath);
            _unBoundActionApi = new UnBoundActionApi(basePath);
            _patientApi = new PatientApi(basePath);
            _patientIdentificationApi = new PatientIdentificationApi(basePath);
            _manufacturerApi = new ManufacturerApi(basePath);
            _userAccountApi = new UserAccountApi(basePath);
        }
    }

    /// <summary>
    /// Labels every request the wrapper sends with the context NAMESPACE + "." + CONTEXT_SUCHDIENSTEPATIENT.
    /// </summary>
    internal static class Constants
    {
        public const string NAMESPACE = "NoahDatabaseCoreCloud";
        public const string CONTEXT_SUCHDIENSTEPATIENT = "SuchdienstePatient";
    }
}
