/*
 * Holds one ACTION_T row as Helper.GetActions maps it, with nullable properties for columns that
 * may be NULL.
 */
using System;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance.Models
{
    public class Action
    {
        public int ID { get; set; }

        public DateTime? CreateDate { get; set; }

        public DateTime? LastModifiedDate { get; set; }

        public int? UserID { get; set; }

        public Guid? UserGUID { get; set; }

        public DateTime? ActionGroup { get; set; }

        public Guid? ActionGroupGUID { get; set; }
    }
}
