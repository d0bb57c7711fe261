/*
 * Wraps calls to the cloud API clients for metadata, actions, unbound actions, patients, patient
 * identifications, manufacturers and user accounts, and each method forwards its own arguments
 * unchanged to exactly one client call. Before that call, every method fills the same set of
 * call-description values: a UTC timestamp taken at entry, a context string joined from two
 * constants with a dot, controller and action names taken with nameof, and null for module, user
 * and client. The write operations forward an optional correlation ID, while the read methods and
 * the identification check pass none. No method catches exceptions, so a failing client call
 * faults the task returned to the caller.
 */
using Noah.Cloud.App.ApiClient;
using Noah.Cloud.App.Public.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace NoahDatabaseCoreCloud
{
    partial class ApiClientWrapper
    {
        /// <summary>
        /// Creates a metadata entry from the given request and returns the client's Metadata result
        /// as received, with no null check or mapping.
        /// </summary>
        public async Task<Metadata> CreateMetadataAsync(CreateMetadataRequest data, string x_Correlation_ID = null)
        {
            // Taken at entry, before the request is sent, so each call gets its own timestamp. The
            // nullable type only matches the client parameter; this value is never null.
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            // Always the NAMESPACE constant, a dot, then the context constant. Every method in
            // this class builds the identical string, so changing either constant changes it for
            // all of them.
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            // Module, UserId and ClientId stay null in every method here, so the client always
            // receives nulls for these three.
            string Module = null;
            string Controller = nameof(MetadataController);
            // nameof resolves at compile time and yields only the simple member name, here
            // "CreateMetadataAsync" rather than a qualified name. Renaming the controller member
            // changes the string sent, and removing it breaks the build.
            string ActionName = nameof(MetadataController.CreateMetadataAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // The client takes these values by position. Controller, ActionName, UserId, ClientId
            // and the correlation ID are all strings, so a swapped pair would still compile and
            // would send wrong values without warning.
            Metadata result = await _metadataApi.CreateMetadataAsync(data, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Updates the metadata entry identified by id. The id and request go first, followed by
        /// the shared call-description values.
        /// </summary>
        public async Task<Metadata> UpdateMetadataAsync(Guid id, UpdateMetadataRequest data, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.UpdateMetadataAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // The caller's correlation ID goes last. When the caller omits it, null is forwarded.
            Metadata result = await _metadataApi.UpdateMetadataAsync(id, data, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Deletes by id. Nothing is returned, so success shows only as the task completing, and a
        /// client failure shows as the task faulting.
        /// </summary>
        public async Task DeleteMetadataAsync(Guid id, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.DeleteMetadataAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            await _metadataApi.DeleteMetadataAsync(id, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();
        }

        /// <summary>
        /// The parameter context (lower case) is lookup data sent as the first argument. The local
        /// Context (upper case) is the fixed call-description string. The two names differ only in
        /// case and must not be swapped.
        /// </summary>
        public async Task<Metadata> GetMetadataAsync(string context, string name)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.GetMetadataAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // No correlation ID parameter exists on this read, so none is passed.
            Metadata result = await _metadataApi.GetMetadataAsync(context, name, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Creates metadata for an implicit action, keyed by a legacy patient number and a module
        /// number rather than a Guid. Both ints pass through unchecked.
        /// </summary>
        public async Task CreateMetadataForImplicitActionAsync(int legacyPatientId, int moduleId, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.CreateMetadataForImplicitActionAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            await _metadataApi.CreateMetadataForImplicitActionAsync(legacyPatientId, moduleId, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();
        }

        /// <summary>
        /// Uses a legacy session number as its only key. Nothing is returned to the caller.
        /// </summary>
        public async Task UpdateMetadataForImplicitActionAsync(int legacySessionId, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.UpdateMetadataForImplicitActionAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            await _metadataApi.UpdateMetadataForImplicitActionAsync(legacySessionId, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();
        }

        /// <summary>
        /// Uses a legacy action number as its only key.
        /// </summary>
        public async Task DeleteMetadataForImplicitActionAsync(int legacyActionId, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(MetadataController);
            string ActionName = nameof(MetadataController.DeleteMetadataForImplicitActionAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            await _metadataApi.DeleteMetadataForImplicitActionAsync(legacyActionId, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();
        }

        /// <summary>
        /// Reads one page of actions for a module. skip and take go to the client as given, with no
        /// range check. For example, skip 20 and take 10 send 20 and 10 unchanged, and any paging
        /// rules are left to the client.
        /// </summary>
        public async Task<PagedCollectionOfAction> GetActionsAsync(int moduleId, int skip, int take)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(ActionController);
            string ActionName = nameof(ActionController.GetActionsAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            PagedCollectionOfAction result = await _actionApi.GetActionsAsync(moduleId, skip, take, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// The wrapper takes skip, take and legacyIds in that order, but the client call below
        /// expects legacyIds first.
        /// </summary>
        public async Task<PagedCollectionOfActionPreviewInfo> GetActionsPreviewInfoAsync(int skip, int take, IEnumerable<int> legacyIds)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(ActionController);
            string ActionName = nameof(ActionController.GetActionsPreviewInfoAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // The argument order is legacyIds, skip, take. Because skip and take are both int,
            // swapping them would compile and request the wrong page. The enumerable is handed on
            // as is, without materialising it.
            PagedCollectionOfActionPreviewInfo result = await _actionApi.GetActionPreviewInfoAsync(legacyIds, skip, take, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Reads one page of unbound actions across all modules. Only skip and take select the
        /// page.
        /// </summary>
        public async Task<PagedCollectionOfUnBoundAction> GetUnBoundActionsAsync(int skip, int take)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UnBoundActionController);
            string ActionName = nameof(UnBoundActionController.GetUnBoundActionsAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // Called on the unbound-action client. It returns the paged collection type, not
            // single items.
            PagedCollectionOfUnBoundAction result = await _unBoundActionApi.GetUnBoundActionsAsync(skip, take, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// The wrapper name is plural, but the result is a single UnBoundAction looked up by its
        /// legacy number.
        /// </summary>
        public async Task<UnBoundAction> GetUnBoundActionsByLegacyIdAsync(int legacyUnBoundActionId)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UnBoundActionController);
            string ActionName = nameof(UnBoundActionController.GetUnBoundActionsByLegacyIdAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // The client method here is GetUnBoundActionByLegacyIdAsync (singular), while
            // ActionName above records the controller's plural member name.
            UnBoundAction result = await _unBoundActionApi.GetUnBoundActionByLegacyIdAsync(legacyUnBoundActionId, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Creates an unbound action from a legacy-style request and returns the created entity as
        /// the client gives it back.
        /// </summary>
        public async Task<UnBoundAction> CreateUnBoundActionAsync(CreateUnBoundActionLegacyRequest request, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UnBoundActionController);
            string ActionName = nameof(UnBoundActionController.CreateUnBoundActionAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            UnBoundAction result = await _unBoundActionApi.CreateUnBoundActionAsync(request, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Updates the unbound action with this legacy number. Both the number and the request go
        /// ahead of the call-description values.
        /// </summary>
        public async Task<UnBoundAction> UpdateUnBoundActionByLegacyIdAsync(int legacyUnboundActionId, UpdateUnBoundActionLegacyRequest request, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UnBoundActionController);
            string ActionName = nameof(UnBoundActionController.UpdateUnBoundActionByLegacyIdAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            UnBoundAction result = await _unBoundActionApi.UpdateUnBoundActionByLegacyIdAsync(legacyUnboundActionId, request, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        public async Task DeleteUnBoundActionByLegacyIdAsync(int legacyUnBoundActionId, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UnBoundActionController);
            // The recorded action name is "DeleteUnBoundActionAsync", not this wrapper's own name,
            // because nameof names the controller member.
            string ActionName = nameof(UnBoundActionController.DeleteUnBoundActionAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // The legacy number is the first argument to the client's delete.
            await _unBoundActionApi.DeleteUnBoundActionAsync(legacyUnBoundActionId, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();
        }

        /// <summary>
        /// Returns a plain Task, so the caller only learns that the call completed or threw.
        /// Whatever the client returns is not passed on.
        /// </summary>
        public async Task HasPatientIdentificationAsync(int legacyPatientId, int manufacturerCode, string identification, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(PatientController);
            string ActionName = nameof(PatientController.HasPatientIdentificationAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            // All three lookup values go through unchecked, and no correlation ID is sent.
            await _patientApi.HasPatientIdentificationAsync(legacyPatientId, manufacturerCode, identification, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();
        }

        /// <summary>
        /// Finds patients by manufacturer code and identification, one page at a time.
        /// </summary>
        public async Task<PagedCollectionOfPatient> GetPatientsByIdentificationAsync(int manufacturerCode, string identification, int skip, int take)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(PatientController);
            // The recorded action name is the singular "GetPatientByIdentificationAsync", while
            // the client method below is the plural GetPatientsByIdentificationAsync.
            string ActionName = nameof(PatientController.GetPatientByIdentificationAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            PagedCollectionOfPatient result = await _patientApi.GetPatientsByIdentificationAsync(manufacturerCode, identification, skip, take, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Adds an identification to the patient with the given Guid and returns the created
        /// PatientIdentification.
        /// </summary>
        public async Task<PatientIdentification> CreatePatientIdentificationAsync(Guid patientId, CreatePatientIdentificationRequest data, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(PatientIdentificationController);
            string ActionName = nameof(PatientIdentificationController.CreatePatientIdentificationAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            PatientIdentification result = await _patientIdentificationApi.CreatePatientIdentificationAsync(patientId, data, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Looks up one manufacturer by its integer code. The value is forwarded unchanged,
        /// including zero or negative values.
        /// </summary>
        public async Task<Manufacturer> GetManufacturerByCodeAsync(int code)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(ManufacturerController);
            string ActionName = nameof(ManufacturerController.GetManufacturerByCodeAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            Manufacturer result = await _manufacturerApi.GetManufacturerByCodeAsync(code, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Looks up one manufacturer by Guid. Guid.Empty is forwarded like any other value.
        /// </summary>
        public async Task<Manufacturer> GetManufacturerByGuidAsync(Guid manufacturerGuid)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(ManufacturerController);
            string ActionName = nameof(ManufacturerController.GetManufacturerByGuidAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            Manufacturer result = await _manufacturerApi.GetManufacturerByGuidAsync(manufacturerGuid, Created, Context, Module, Controller, ActionName, UserId, ClientId);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Creates a user account. nameof yields just "CreateAsync", so the controller name is what
        /// tells this call apart in the recorded values.
        /// </summary>
        public async Task<UserAccount> CreateAsync(CreateUserAccountRequest createUser, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UserAccountController);
            string ActionName = nameof(UserAccountController.CreateAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            UserAccount result = await _userAccountApi.CreateAsync(createUser, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Sends a password-reset request and returns the client's PasswordResetResponse. The
        /// request object is passed through without inspection.
        /// </summary>
        public async Task<PasswordResetResponse> UpdatePasswordResetAsync(PasswordResetRequest resetRequest, string x_Correlation_ID = null)
        {
            DateTimeOffset? Created = DateTimeOffset.UtcNow;
            string Context = Constants.NAMESPACE + "." + Constants.CONTEXT_SUCHDIENSTEPATIENT;
            string Module = null;
            string Controller = nameof(UserAccountController);
            string ActionName = nameof(UserAccountController.UpdatePasswordResetAsync);
            string UserId = null;
            string ClientId = null;

            Stopwatch sw = Stopwatch.StartNew();
            PasswordResetResponse result = await _userAccountApi.UpdatePasswordResetAsync(resetRequest, Created, Context, Module, Controller, ActionName, UserId, ClientId, x_Correlation_ID);
            sw.Stop();

            return result;
        }
    }
}
