/*
 * Names the patient record fields, with None set to -1 ahead of them.
 */
using System;

namespace Privevex.Noah.CommonControls
{
    public enum PatientObjectMemberName
    {
        None = -1,
        /// <summary>
        /// Id follows None and so takes 0; the rest count up in listed order, ending with
        /// WorkTelephone at 29.
        /// </summary>
        Id,
        Address1,
        Address2,
        Address3,
        BirthDate,
        City,
        Country,
        CreateDate,
        CreatedBy,
        Email,
        FirstName,
        Gender,
        Guid,
        HomeTelephone,
        Insurance1,
        Insurance2,
        LastName,
        MiddleName,
        MobileTelephone,
        Number,
        Other1,
        Other2,
        Physician,
        PostalCode,
        Province,
        Referral,
        Salutation,
        SSNumber,
        Title,
        WorkTelephone
    };
}
