/*
 * One USER_T row as Helper.GetAllUsers maps it, with nullable properties where the column may be
 * NULL.
 */
using System;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance.Models
{
    public class User
    {
        public int ID { get; set; }

        public DateTime? CreateDate { get; set; }

        public string Initials { get; set; }

        public Guid? UserGuid { get; set; }
    }
}
