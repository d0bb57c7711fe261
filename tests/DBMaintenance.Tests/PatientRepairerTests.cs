/*
 * Tests of PatientRepairer against a temporary database file. Repair first creates the schema and
 * inserts the given rows through Mono.Data.Sqlite. It then opens the same file with CESQL and runs
 * PatientRepairer.Repair, which appends to the action and error lists it is given. The tests check
 * the action texts in order, then the table contents read back through Column. Dispose closes the
 * CESQL connection and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using PRIVEVEX.Noah.NoahSystemDBMaintenance;
using PRIVEVEX.Noah.NoahSystemDBMaintenance.Repairers;
using Xunit;

namespace DBMaintenance.Tests
{
    /// <summary>The repair job of NoahSystemDBMaintenance through CESQL on a database file made here.</summary>
    public class PatientRepairerTests : IDisposable
    {
        /// <summary>
        /// Minimal tables; Repair appends the INSERT rows to this text so one command creates and
        /// fills them.
        /// </summary>
        private const string Schema = @"
            CREATE TABLE Patient (ID INT, PATIENT_GUID UNIQUEIDENTIFIER, CREATE_DATETIME DATETIME, GENDER NVARCHAR(10), BIRTH_DATETIME DATETIME);
            CREATE TABLE PatientSetup (ID INT, PATIENT_ID INT);
            CREATE TABLE PatientComment (ID INT, PATIENT_ID INT);
            CREATE TABLE PatientCategory (ID INT, PATIENT_ID INT);
            CREATE TABLE PatientIdentification (ID INT, PATIENT_ID INT);
            CREATE TABLE PatientData (ID INT, PATIENT_GUID UNIQUEIDENTIFIER);";

        /// <summary>
        /// The only valid PATIENT_GUID; it links patient 3 to PatientData row 1.
        /// </summary>
        private const string Guid3 = "0b9e5c1e-2f4a-4c55-9d1f-6a0e2b7c8d93";

        /// <summary>
        /// A new file name per test class instance, so tests never share a database.
        /// </summary>
        private readonly string databasePath = Path.Combine(Path.GetTempPath(), "DBMaintenance-" + Guid.NewGuid() + ".sdf");
        private CESQL access;

        public void Dispose()
        {
            // Null-conditional because a test can fail before CESQL is created.
            access?.CloseConnection();
            // File.Delete does not throw for a missing file, which covers the test that never
            // creates one.
            File.Delete(databasePath);
        }

        private List<string> Repair(string rows, out List<string> errors)
        {
            // The SQLite connection is disposed before CESQL opens the same file.
            using (var connection = new SqliteConnection("Data Source=" + databasePath))
            {
                connection.Open();
                new SqliteCommand(Schema + rows, connection).ExecuteNonQuery();
            }

            access = new CESQL(databasePath);
            access.OpenConnection();
            var actions = new List<string>();
            errors = new List<string>();
            // Repair fills the lists it is given; errors is returned through the out parameter.
            new PatientRepairer(access).Repair(ref actions, ref errors);
            return actions;
        }

        private object[] Column(string sql)
        {
            // The first column of every row of the first result table.
            return access.ExecuteSqlCeAdapter(sql).Tables[0].Rows.Cast<DataRow>().Select(row => row[0]).ToArray();
        }

        [Fact]
        public void Repair_MendsBrokenPatientsAndDeletesOrphans()
        {
            // Patient 1 has no guid and no create time, is 'Male', and has birth 9999-12-31.
            // Patient 2 is 'Female', born 1890, created 2011. Patient 3 is valid apart from gender
            // 'X'. Row 2 of each child table points to patient 99, and PatientData rows 2 and 3
            // carry an unknown guid.
            var actions = Repair(@"
                INSERT INTO Patient VALUES (1, NULL, NULL, 'Male', '9999-12-31 00:00:00');
                INSERT INTO Patient VALUES (2, NULL, '2011-01-01 00:00:00', 'Female', '1890-12-31 00:00:00');
                INSERT INTO Patient VALUES (3, '" + Guid3 + @"', '2020-01-01 00:00:00', 'X', '1980-05-05 00:00:00');
                INSERT INTO PatientSetup VALUES (1, 3); INSERT INTO PatientSetup VALUES (2, 99);
                INSERT INTO PatientComment VALUES (1, 3); INSERT INTO PatientComment VALUES (2, 99);
                INSERT INTO PatientCategory VALUES (1, 3); INSERT INTO PatientCategory VALUES (2, 99);
                INSERT INTO PatientIdentification VALUES (1, 3); INSERT INTO PatientIdentification VALUES (2, 99);
                INSERT INTO PatientData VALUES (1, '" + Guid3 + @"');
                INSERT INTO PatientData VALUES (2, 'a1a1a1a1-0000-0000-0000-000000000000');
                INSERT INTO PatientData VALUES (3, 'a1a1a1a1-0000-0000-0000-000000000000');", out var errors);

            Assert.Empty(errors);
            // A sequence comparison, so the order of the actions is checked as well.
            Assert.Equal(new[]
            {
                "PATIENT_GUID in PATIENT.PATIENT updated",
                "CREATION_TIME in PATIENT.PATIENT updated",
                "GENDER in PATIENT.PATIENT updated [Male => M]",
                "GENDER in PATIENT.PATIENT updated [Female => F]",
                "GENDER in PATIENT.PATIENT updated [other => NULL",
                "BIRTH_DATETIME in PATIENT.PATIENT updated: More than latest valid SQL datetime!",
                "BIRTH_DATETIME in PATIENT.PATIENT updated: BIRTH_DATETIME - CREATE_DATETIME > 120 Y!",
                "Old PATIENT_SETUP entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: 99]",
                "Old patient comment entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: 99]",
                "Old PATIENT_CATEGORY entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: 99]",
                "Old Patient data entry (no link to Patient.ID) deleted [PATIENT.PATIENT_GUID: a1a1a1a1-0000-0000-0000-000000000000]",
                "Old Patient data entry (no link to Patient.ID) deleted [PATIENT.PATIENT_GUID: a1a1a1a1-0000-0000-0000-000000000000]",
                "Old PATIENT_IDENTIFICATION entry (no link to Patient.ID) deleted [PatientIdentification.ID: 2]",
            }, actions);

            // The null guids are filled with Guid values and all three are distinct.
            var guids = Column("SELECT PATIENT_GUID FROM Patient ORDER BY ID");
            Assert.All(guids, guid => Assert.IsType<Guid>(guid));
            Assert.Equal(3, guids.Distinct().Count());
            Assert.Equal(new object[] { "M", "F", DBNull.Value }, Column("SELECT GENDER FROM Patient ORDER BY ID"));
            // Patient 1 had no create time and gets 1899-12-30; the others keep theirs.
            Assert.Equal(new object[] { new DateTime(1899, 12, 30), new DateTime(2011, 1, 1), new DateTime(2020, 1, 1) },
                Column("SELECT CREATE_DATETIME FROM Patient ORDER BY ID"));
            // Patient 1's birth beyond the latest valid date becomes Helper.MaxSqlDate. Patient 2
            // is 121 years older than its record (2011 - 1890), over 120, so its birth becomes
            // 1899-12-30.
            Assert.Equal(new object[] { Helper.MaxSqlDate, new DateTime(1899, 12, 30), new DateTime(1980, 5, 5) },
                Column("SELECT BIRTH_DATETIME FROM Patient ORDER BY ID"));
            // In each child table only row 1, which links to patient 3, survives.
            foreach (var table in new[] { "PatientSetup", "PatientComment", "PatientCategory", "PatientIdentification", "PatientData" })
            {
                Assert.Equal(new object[] { 1 }, Column("SELECT ID FROM " + table));
            }
        }

        [Fact]
        public void Repair_CleanDatabase_ReportsNothing()
        {
            // All values valid and linked, so Repair must change nothing.
            var actions = Repair(@"
                INSERT INTO Patient VALUES (3, '" + Guid3 + @"', '2020-01-01 00:00:00', 'F', '1980-05-05 00:00:00');
                INSERT INTO PatientSetup VALUES (1, 3);
                INSERT INTO PatientData VALUES (1, '" + Guid3 + "');", out var errors);

            Assert.Empty(actions);
            Assert.Empty(errors);
            Assert.Equal(new object[] { 1 }, Column("SELECT ID FROM PatientData"));
        }

        [Fact]
        public void OpenConnection_MissingDatabaseFile_Fails()
        {
            // No Repair call, so no database file has been made.
            access = new CESQL(databasePath);

            Assert.ThrowsAny<Exception>(() => access.OpenConnection());
            // A failed open leaves no file behind.
            Assert.False(File.Exists(databasePath));
        }
    }
}
