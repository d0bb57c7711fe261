/*
 * Holds one patient's details. The constructor sets all six properties, and their private setters
 * leave them read-only from outside the class.
 */
using System;

namespace Privevex.Noah.CommonControls
{
    public class NoahPatientModel
    {
        public NoahPatientModel(string firstname, string lastname, string title, DateTime birthdate, short gender, string ssnumber)
        {
            FirstName = firstname;
            LastName = lastname;
            Title = title;
            BirthDate = birthdate;
            Gender = gender;
            SSNumber = ssnumber;
        }

        public string FirstName { get; private set; }

        public string LastName { get; private set; }

        public string Title { get; private set; }

        public DateTime BirthDate { get; private set; }

        /// <summary>
        /// Gender is kept as a raw short, not as GenderEnum.
        /// </summary>
        public short Gender { get; private set; }

        public string SSNumber { get; private set; }
    }
}
