// Stand-in for the cloud API client's models (Noah.Cloud.App.Public.Model). The cloud service is outside: these are
// the types 017's wrapper passes and returns, with the members the stand-in API needs to keep what it is given.
using System;
using System.Collections.Generic;

namespace Noah.Cloud.App.Public.Model
{
    public class Metadata { public Guid Id; public string Context; public string Name; public string Value; public int? LegacyPatientId; public int? LegacySessionId; public int? LegacyActionId; public int? ModuleId; }
    public class CreateMetadataRequest { public string Context; public string Name; public string Value; }
    public class UpdateMetadataRequest { public string Value; }
    public class Action { public Guid Id; public int LegacyId; public int ModuleId; }
    public class ActionPreviewInfo { public int LegacyId; }
    public class UnBoundAction { public Guid Id; public int LegacyId; public int ModuleId; public string Description; }
    public class CreateUnBoundActionLegacyRequest { public int LegacyId; public int ModuleId; public string Description; }
    public class UpdateUnBoundActionLegacyRequest { public string Description; }
    public class Patient { public Guid Id; public int LegacyId; }
    public class PatientIdentification { public Guid Id; public Guid PatientId; public int ManufacturerCode; public string Identification; }
    public class CreatePatientIdentificationRequest { public int ManufacturerCode; public string Identification; }
    public class Manufacturer { public Guid Id; public int Code; }
    public class UserAccount { public Guid Id; public string UserName; }
    public class CreateUserAccountRequest { public string UserName; }
    public class PasswordResetRequest { public string UserName; }
    public class PasswordResetResponse { public bool Reset; }

    public class PagedCollection<T> { public int Skip; public int Take; public int Total; public List<T> Items = new List<T>(); }
    public class PagedCollectionOfAction : PagedCollection<Action> { }
    public class PagedCollectionOfActionPreviewInfo : PagedCollection<ActionPreviewInfo> { }
    public class PagedCollectionOfUnBoundAction : PagedCollection<UnBoundAction> { }
    public class PagedCollectionOfPatient : PagedCollection<Patient> { }
}
