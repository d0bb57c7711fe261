// Stand-in for the cloud API client (Noah.Cloud.App.ApiClient) and the names of the service's controllers that 017
// stamps on its requests. The cloud service is outside: each API keeps what it is given in the store of its base
// address, so APIs made for one address see each other's data. Every call takes the request stamp (created, context,
// module, controller, action name, user id, client id) that the wrapper sends; calls that change data take the
// correlation id too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Noah.Cloud.App.Public.Model;

namespace Noah.Cloud.App.ApiClient
{
    public class ApiException : Exception
    {
        public int ErrorCode { get; }
        public ApiException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    public class ApiBase
    {
        protected class Store
        {
            public readonly List<Metadata> Metadata = new List<Metadata>();
            public readonly List<Public.Model.Action> Actions = new List<Public.Model.Action>();
            public readonly List<UnBoundAction> UnBoundActions = new List<UnBoundAction>();
            public readonly List<Patient> Patients = new List<Patient>();
            public readonly List<PatientIdentification> Identifications = new List<PatientIdentification>();
            public readonly List<Manufacturer> Manufacturers = new List<Manufacturer>();
            public readonly List<UserAccount> UserAccounts = new List<UserAccount>();
        }

        static readonly Dictionary<string, Store> stores = new Dictionary<string, Store>();
        protected readonly Store store;

        public ApiBase(string basePath)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(basePath, out store)) stores[basePath] = store = new Store();
            }
        }

        protected static T Found<T>(T item, object key) where T : class
        {
            if (item == null) throw new ApiException(404, "Not found: " + key);
            return item;
        }

        protected static TPage Page<TPage, T>(IEnumerable<T> items, int skip, int take) where TPage : PagedCollection<T>, new()
        {
            var all = items.ToList();
            var page = new TPage { Skip = skip, Take = take, Total = all.Count };
            page.Items.AddRange(all.Skip(skip).Take(take));
            return page;
        }
    }

    public class MetadataApi : ApiBase
    {
        public MetadataApi(string basePath) : base(basePath) { }

        public Task<Metadata> CreateMetadataAsync(CreateMetadataRequest data, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            var metadata = new Metadata { Id = Guid.NewGuid(), Context = data.Context, Name = data.Name, Value = data.Value };
            lock (store) store.Metadata.Add(metadata);
            return Task.FromResult(metadata);
        }

        public Task<Metadata> UpdateMetadataAsync(Guid id, UpdateMetadataRequest data, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store)
            {
                var metadata = Found(store.Metadata.FirstOrDefault(m => m.Id == id), id);
                metadata.Value = data.Value;
                return Task.FromResult(metadata);
            }
        }

        public Task DeleteMetadataAsync(Guid id, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) store.Metadata.Remove(Found(store.Metadata.FirstOrDefault(m => m.Id == id), id));
            return Task.FromResult(0);
        }

        public Task<Metadata> GetMetadataAsync(string metadataContext, string name, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Found(store.Metadata.FirstOrDefault(m => m.Context == metadataContext && m.Name == name), name));
        }

        public Task CreateMetadataForImplicitActionAsync(int legacyPatientId, int moduleId, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) store.Metadata.Add(new Metadata { Id = Guid.NewGuid(), LegacyPatientId = legacyPatientId, ModuleId = moduleId });
            return Task.FromResult(0);
        }

        public Task UpdateMetadataForImplicitActionAsync(int legacySessionId, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) store.Metadata.Add(new Metadata { Id = Guid.NewGuid(), LegacySessionId = legacySessionId });
            return Task.FromResult(0);
        }

        public Task DeleteMetadataForImplicitActionAsync(int legacyActionId, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) store.Metadata.RemoveAll(m => m.LegacyActionId == legacyActionId);
            return Task.FromResult(0);
        }
    }

    public class ActionApi : ApiBase
    {
        public ActionApi(string basePath) : base(basePath) { }

        public Task<PagedCollectionOfAction> GetActionsAsync(int moduleId, int skip, int take, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Page<PagedCollectionOfAction, Public.Model.Action>(store.Actions.Where(a => a.ModuleId == moduleId), skip, take));
        }

        public Task<PagedCollectionOfActionPreviewInfo> GetActionPreviewInfoAsync(IEnumerable<int> legacyIds, int skip, int take, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store)
                return Task.FromResult(Page<PagedCollectionOfActionPreviewInfo, ActionPreviewInfo>(
                    store.Actions.Where(a => legacyIds.Contains(a.LegacyId)).Select(a => new ActionPreviewInfo { LegacyId = a.LegacyId }), skip, take));
        }
    }

    public class UnBoundActionApi : ApiBase
    {
        public UnBoundActionApi(string basePath) : base(basePath) { }

        UnBoundAction ByLegacyId(int legacyId) => Found(store.UnBoundActions.FirstOrDefault(a => a.LegacyId == legacyId), legacyId);

        public Task<PagedCollectionOfUnBoundAction> GetUnBoundActionsAsync(int skip, int take, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Page<PagedCollectionOfUnBoundAction, UnBoundAction>(store.UnBoundActions, skip, take));
        }

        public Task<UnBoundAction> GetUnBoundActionByLegacyIdAsync(int legacyId, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(ByLegacyId(legacyId));
        }

        public Task<UnBoundAction> CreateUnBoundActionAsync(CreateUnBoundActionLegacyRequest request, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            var action = new UnBoundAction { Id = Guid.NewGuid(), LegacyId = request.LegacyId, ModuleId = request.ModuleId, Description = request.Description };
            lock (store) store.UnBoundActions.Add(action);
            return Task.FromResult(action);
        }

        public Task<UnBoundAction> UpdateUnBoundActionByLegacyIdAsync(int legacyId, UpdateUnBoundActionLegacyRequest request, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store)
            {
                var action = ByLegacyId(legacyId);
                action.Description = request.Description;
                return Task.FromResult(action);
            }
        }

        public Task DeleteUnBoundActionAsync(int legacyId, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) store.UnBoundActions.Remove(ByLegacyId(legacyId));
            return Task.FromResult(0);
        }
    }

    public class PatientApi : ApiBase
    {
        public PatientApi(string basePath) : base(basePath) { }

        IEnumerable<Patient> ByIdentification(int manufacturerCode, string identification) =>
            store.Patients.Where(p => store.Identifications.Any(i => i.PatientId == p.Id && i.ManufacturerCode == manufacturerCode && i.Identification == identification));

        public Task<bool> HasPatientIdentificationAsync(int legacyPatientId, int manufacturerCode, string identification, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(ByIdentification(manufacturerCode, identification).Any(p => p.LegacyId == legacyPatientId));
        }

        public Task<PagedCollectionOfPatient> GetPatientsByIdentificationAsync(int manufacturerCode, string identification, int skip, int take, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Page<PagedCollectionOfPatient, Patient>(ByIdentification(manufacturerCode, identification), skip, take));
        }
    }

    public class PatientIdentificationApi : ApiBase
    {
        public PatientIdentificationApi(string basePath) : base(basePath) { }

        public Task<PatientIdentification> CreatePatientIdentificationAsync(Guid patientId, CreatePatientIdentificationRequest data, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            var identification = new PatientIdentification { Id = Guid.NewGuid(), PatientId = patientId, ManufacturerCode = data.ManufacturerCode, Identification = data.Identification };
            lock (store)
            {
                Found(store.Patients.FirstOrDefault(p => p.Id == patientId), patientId);
                store.Identifications.Add(identification);
            }
            return Task.FromResult(identification);
        }
    }

    public class ManufacturerApi : ApiBase
    {
        public ManufacturerApi(string basePath) : base(basePath) { }

        public Task<Manufacturer> GetManufacturerByCodeAsync(int code, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Found(store.Manufacturers.FirstOrDefault(m => m.Code == code), code));
        }

        public Task<Manufacturer> GetManufacturerByGuidAsync(Guid id, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId)
        {
            lock (store) return Task.FromResult(Found(store.Manufacturers.FirstOrDefault(m => m.Id == id), id));
        }
    }

    public class UserAccountApi : ApiBase
    {
        public UserAccountApi(string basePath) : base(basePath) { }

        public Task<UserAccount> CreateAsync(CreateUserAccountRequest createUser, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            var account = new UserAccount { Id = Guid.NewGuid(), UserName = createUser.UserName };
            lock (store) store.UserAccounts.Add(account);
            return Task.FromResult(account);
        }

        public Task<PasswordResetResponse> UpdatePasswordResetAsync(PasswordResetRequest resetRequest, DateTimeOffset? created, string context, string module, string controller, string actionName, string userId, string clientId, string xCorrelationId)
        {
            lock (store) return Task.FromResult(new PasswordResetResponse { Reset = store.UserAccounts.Any(a => a.UserName == resetRequest.UserName) });
        }
    }

    // The service's controllers, whose names the wrapper stamps on each request (nameof).
    public abstract class MetadataController
    {
        public abstract void CreateMetadataAsync(); public abstract void UpdateMetadataAsync(); public abstract void DeleteMetadataAsync();
        public abstract void GetMetadataAsync(); public abstract void CreateMetadataForImplicitActionAsync();
        public abstract void UpdateMetadataForImplicitActionAsync(); public abstract void DeleteMetadataForImplicitActionAsync();
    }

    public abstract class ActionController { public abstract void GetActionsAsync(); public abstract void GetActionsPreviewInfoAsync(); }

    public abstract class UnBoundActionController
    {
        public abstract void GetUnBoundActionsAsync(); public abstract void GetUnBoundActionsByLegacyIdAsync(); public abstract void CreateUnBoundActionAsync();
        public abstract void UpdateUnBoundActionByLegacyIdAsync(); public abstract void DeleteUnBoundActionAsync();
    }

    public abstract class PatientController { public abstract void HasPatientIdentificationAsync(); public abstract void GetPatientByIdentificationAsync(); }

    public abstract class PatientIdentificationController { public abstract void CreatePatientIdentificationAsync(); }

    public abstract class ManufacturerController { public abstract void GetManufacturerByCodeAsync(); public abstract void GetManufacturerByGuidAsync(); }

    public abstract class UserAccountController { public abstract void CreateAsync(); public abstract void UpdatePasswordResetAsync(); }
}
