using System;

namespace Privevex.Noah.Modules
{
    /// <summary>The patient the host has selected, as a module reads it.</summary>
    [Serializable]
    public class Patient
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Number { get; set; }
        public string Salutation { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>1 male, 2 female, anything else unknown.</summary>
        public int Gender { get; set; }
        public DateTime BirthDate { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string HomeTelephone { get; set; }
        public string WorkTelephone { get; set; }
        public string MobileTelephone { get; set; }
        public string Email { get; set; }
        public string SSNumber { get; set; }
        public string Insurance1 { get; set; }
        public string Insurance2 { get; set; }
        public string Physician { get; set; }
        public string Referral { get; set; }
        public string Other1 { get; set; }
        public string Other2 { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreatedBy { get; set; }
    }

    /// <summary>The user signed on to the host.</summary>
    [Serializable]
    public class User
    {
        public string Name { get; set; }
        public string Initials { get; set; }
    }

    /// <summary>A data type of a manufacturer: the manufacturer's code and its own data type code.</summary>
    [Serializable]
    public class ManufacturerDataType
    {
        public int ManufacturerCode { get; set; }
        public int DataTypeCode { get; set; }
    }

    /// <summary>One action (a stored measurement) as a module handles it; PublicData holds the decoded data.</summary>
    public class NoahActionModel
    {
        public object PublicData { get; set; }
    }

    /// <summary>The host's environment properties as a module reads them.</summary>
    public class NoahProperties
    {
        public NoahProperties(Privevex.Noah.ClientIF.NoahProperties properties)
        {
            NoahVersion = properties.NoahVersion;
        }

        public Version NoahVersion { get; }
    }
}
