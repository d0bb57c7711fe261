/*
 * Declares three status enumerations, one each for batch jobs, connections and provisioning.
 */
namespace Privevex.Noah.Cloud.Model
{
    public enum BatchJobStatusType
    {
        /// <summary>
        /// Numbering starts at 1, so an unset zero value matches no named member here or below.
        /// </summary>
        NeverExecuted = 1,
        Initializing,
        Running,
        Successful,
        Failed

    }
    public enum ConnectionStatusType
    {
        Connected = 1,
        Disconnected
    }
    public enum ProvisionStatusType
    {
        Unknown = 1,
        Activating,
        Active,
        Expired,
    }
}
