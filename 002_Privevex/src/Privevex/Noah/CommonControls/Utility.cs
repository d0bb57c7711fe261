/*
 * Turns a PatientObjectMemberName value into the text of the matching Patient property, so callers
 * can read a patient field chosen by an enum value. Text properties are returned as they are, and
 * other values are turned into text by ToString or Convert.ToString. The numeric gender code is
 * mapped to a word. Enum values with no case give an empty string. Any exception, including one
 * from a null patient, is logged at debug level and also gives an empty string.
 */
using System;
using Privevex.Noah.Modules;
using log4net;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// This holds only static members and keeps no state apart from the logger.
    /// </summary>
    internal class Utility
    {
        /// <summary>
        /// There is one logger for the class, and it is used only by the catch block below.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Utility));

        /// <summary>
        /// Get the patient property value from the patient object member name.
        /// </summary>
        /// <param name="pn"></param>
        /// <param name="patient"></param>
        /// <returns></returns>
        public static string GetPatientPropertyValueFromPatientObjectMemberName(PatientObjectMemberName pn, Patient patient)
        {
            // The catch covers the whole switch, so a null patient or a throwing property getter
            // gives an empty string instead of an exception.
            try
            {
                switch (pn)
                {
                    case PatientObjectMemberName.Id:
                        return Convert.ToString(patient.Id);

                    case PatientObjectMemberName.Address1:
                        // Text fields are returned with no null check, so a missing value can come
                        // back as null rather than an empty string.
                        return patient.Address1;

                    case PatientObjectMemberName.Address2:
                        return patient.Address2;

                    case PatientObjectMemberName.Address3:
                        return patient.Address3;

                    case PatientObjectMemberName.BirthDate:
                        // These values are formatted by their own ToString with no format string,
                        // so the output follows that type's default text form.
                        return patient.BirthDate.ToString();

                    case PatientObjectMemberName.City:
                        return patient.City;

                    case PatientObjectMemberName.Country:
                        return patient.Country;

                    case PatientObjectMemberName.CreateDate:
                        return patient.CreateDate.ToString();

                    case PatientObjectMemberName.CreatedBy:
                        return patient.CreatedBy;

                    case PatientObjectMemberName.Email:
                        return patient.Email;

                    case PatientObjectMemberName.FirstName:
                        return patient.FirstName;

                    case PatientObjectMemberName.Gender:
                        // Gender code 1 maps to "Male" and 2 maps to "Female". Any other code,
                        // such as 0, gives an empty string.
                        if (patient.Gender == 1)
                            return "Male";
                        else if (patient.Gender == 2)
                            return "Female";
                        else
                            return "";

                    case PatientObjectMemberName.Guid:
                        return patient.Guid.ToString();

                    case PatientObjectMemberName.HomeTelephone:
                        return patient.HomeTelephone;

                    case PatientObjectMemberName.Insurance1:
                        return patient.Insurance1;

                    case PatientObjectMemberName.Insurance2:
                        return patient.Insurance2;

                    case PatientObjectMemberName.LastName:
                        return patient.LastName;

                    case PatientObjectMemberName.MiddleName:
                        return patient.MiddleName;

                    case PatientObjectMemberName.MobileTelephone:
                        return patient.MobileTelephone;

                    case PatientObjectMemberName.Number:
                        return patient.Number;

                    case PatientObjectMemberName.Other1:
                        return patient.Other1;

                    case PatientObjectMemberName.Other2:
                        return patient.Other2;

                    case PatientObjectMemberName.Physician:
                        return patient.Physician;

                    case PatientObjectMemberName.PostalCode:
                        return patient.PostalCode;

                    case PatientObjectMemberName.Province:
                        return patient.Province;

                    case PatientObjectMemberName.Referral:
                        return patient.Referral;

                    case PatientObjectMemberName.Salutation:
                        return patient.Salutation;

                    case PatientObjectMemberName.SSNumber:
                        return patient.SSNumber;

                    case PatientObjectMemberName.Title:
                        return patient.Title;

                    case PatientObjectMemberName.WorkTelephone:
                        return patient.WorkTelephone;

                    // This handles enum values that have no case above, including values cast from
                    // integers outside the defined members.
                    default:
                        return "";
                }
            }
            catch (Exception ex)
            {
                // The exception text is written only when debug logging is enabled. Otherwise the
                // failure is silently dropped.
                if (log.IsDebugEnabled) log.DebugFormat("Utility.GetPatientPropertyValueFromPatioentObjectMemberName: " + ex.ToString());
            }
            // Every switch branch returns, so this line is reached only after an exception is
            // caught.
            return "";
        }
    }
}
