/*
 * One SESSION_T row from Helper.GetSessions; a NULL PATIENT_ID arrives as -1.
 */
using System;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance.Models
{
    public class Session
    {
        public int ID { get; set; }

        public int PatientID { get; set; }

        public DateTime? CreateDate { get; set; }
    }
}
