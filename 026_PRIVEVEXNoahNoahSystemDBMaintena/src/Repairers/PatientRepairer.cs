/*
 * Checks the Patient table and its dependent tables for inconsistent data and fixes what it finds
 * with direct SQL through ISQLAccess. Repair runs ten steps in a fixed order: filling GUIDs,
 * creation dates, gender codes and birth dates. It then deletes PatientSetup, PatientComment,
 * PatientCategory, PatientData and PatientIdentification rows whose patient no longer exists. Each
 * step queries for a problem first, runs its UPDATE or DELETE only when one is found, and appends
 * a text to actions for each change; MainWindow logs and shows these texts. A statement that fails
 * throws out of Repair and stops the remaining steps.
 */
using PRIVEVEX.Noah.NoahSystemDBMaintenance.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance.Repairers
{
    public class PatientRepairer
    {
        private ISQLAccess _sqlAccess;

        public PatientRepairer(ISQLAccess sqlAccess)
        {
            _sqlAccess = sqlAccess;
        }

        /// <summary>
        /// No step deletes from Patient, so each orphan check compares against the same set of
        /// patients.
        /// </summary>
        public void Repair(ref List<string> actions, ref List<string> errors)
        {
            this.ReapairPatientNoInPatientTable(ref actions, ref errors);
            this.RepairPatientGuidInPatientTable(ref actions, ref errors);
            this.RepairCreateDateInPatientTable(ref actions, ref errors);
            this.RepairGenderInPatientTable(ref actions, ref errors);        // 4. PATIENT.GENDER -> PATIENT.GENDER (NULL, M, F)
            this.RepairBirthDateInPatientTable(ref actions, ref errors);     // 5. PATIENT.BIRTH_DATETIME -> PATIENT.BIRTH_DATETIME
            this.RepairPatientSetupInPatientSetupTable(ref actions, ref errors);
            this.RepairPatientCommentTable(ref actions, ref errors);
            this.RepairPatientCategoryTable(ref actions, ref errors);
            this.RepairPatientDataTable(ref actions, ref errors);
            this.RepairPatientPatientIdentificationTable(ref actions, ref errors);
        }

        #region private
        private void ReapairPatientNoInPatientTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT COUNT(*) FROM Patient WHERE PATIENT_GUID IS NULL";

            object res = _sqlAccess.ExecuteScalar(sql);

            // COUNT(*) returns exactly one row, so only a count of 0 skips the script, or null
            // when no connection is open.
            if (res != null && res != DBNull.Value && Convert.ToInt32(res) > 0)
            {
                // The loop walks every ID from the smallest one lacking a GUID up to the largest
                // ID, giving each row that is still NULL its own NEWID(); missing IDs simply
                // update nothing. With NULL GUIDs at IDs 3 and 5 and a largest ID of 7, IDs 3 to 7
                // are visited and only 3 and 5 change. SET NOCOUNT ON keeps the row count of each
                // update from being sent back.
                sql = @"
              DECLARE @PID INT;
              DECLARE @GUID UNIQUEIDENTIFIER;

              SET @PID = (SELECT MIN(ID) from Patient where PATIENT_GUID is null);

              SET NOCOUNT ON;
              WHILE @PID <= (SELECT MAX(ID) from Patient)
                BEGIN
                  SET @GUID = NEWID()
                  UPDATE Patient SET PATIENT_GUID = @GUID where ID = @PID AND PATIENT_GUID is null;
                  SET @PID = @PID + 1;
                END;
              SET NOCOUNT OFF;";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("PATIENT_GUID in PATIENT.PATIENT updated");
            }
        }

        private void RepairPatientGuidInPatientTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT ID, PATIENT_GUID FROM Patient WHERE PATIENT_GUID IS NULL";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // NEWID() is evaluated per row, so each patient still lacking a GUID after the
                    // first step gets a distinct value.
                    sql = "UPDATE Patient SET PATIENT_GUID = NEWID() WHERE PATIENT_GUID IS NULL";
                    _sqlAccess.ExecuteNonQuery(sql);
                    actions.Add("PATIENT_GUID in PATIENT.PATIENT updated");
                }
            }
        }

        private void RepairCreateDateInPatientTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT CREATE_DATETIME FROM Patient WHERE CREATE_DATETIME IS NULL";
            object res = _sqlAccess.ExecuteScalar(sql);

            // The same 1899-12-30 date appears below as the literal replacement for implausible
            // birth dates.
            DateTime dt = new DateTime(1899, 12, 30);

            // ExecuteScalar returns null only when no row matches; a matching row yields DBNull,
            // which is not null, so the update runs whenever any patient lacks a creation date.
            if (res != null)
            {
                sql = @"UPDATE Patient SET CREATE_DATETIME=" + Helper.SQL(dt) + " WHERE CREATE_DATETIME is null;";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("CREATION_TIME in PATIENT.PATIENT updated");
            }
        }

        private void RepairGenderInPatientTable(ref List<string> actions, ref List<string> errors)
        {
            // ExecuteScalar returns the first ID found, or null when there is none, so it serves
            // only as an existence test.
            string sql = "SELECT ID FROM Patient WHERE GENDER = 'Male'";
            object res = _sqlAccess.ExecuteScalar(sql);
            if (res != null)
            {
                // Only the full words Male and Female are converted; every other value outside M
                // and F is cleared in the third pass.
                sql = "UPDATE Patient SET GENDER = 'M' WHERE GENDER = 'Male'";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("GENDER in PATIENT.PATIENT updated [Male => M]");
            }

            sql = "SELECT ID FROM Patient WHERE GENDER = 'Female'";
            res = _sqlAccess.ExecuteScalar(sql);
            if (res != null)
            {
                sql = "UPDATE Patient SET GENDER = 'F' WHERE GENDER = 'Female'";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("GENDER in PATIENT.PATIENT updated [Female => F]");
            }

            // Rows already NULL also match and give DBNull, so this pass runs and logs its message
            // whenever any patient has no gender, even when nothing else changes.
            sql = "SELECT GENDER FROM Patient WHERE GENDER IS NULL or (GENDER != 'F' AND GENDER != 'M')";
            res = _sqlAccess.ExecuteScalar(sql);

            if (res != null)
            {
                sql = "UPDATE Patient SET GENDER = NULL WHERE GENDER IS NULL or (GENDER != 'F' AND GENDER != 'M')";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("GENDER in PATIENT.PATIENT updated [other => NULL");
            }
        }

        private void RepairBirthDateInPatientTable(ref List<string> actions, ref List<string> errors)
        {
            // Helper.SQL(MaxSqlDate) writes '9999-12-30 23:59:59.999', so any birth date later
            // than that is clamped to it.
            string sql = "SELECT BIRTH_DATETIME FROM Patient WHERE BIRTH_DATETIME > " + Helper.SQL(Helper.MaxSqlDate);
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                sql = "UPDATE Patient SET BIRTH_DATETIME = " + Helper.SQL(Helper.MaxSqlDate)
                      + " WHERE BIRTH_DATETIME > " + Helper.SQL(Helper.MaxSqlDate);
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("BIRTH_DATETIME in PATIENT.PATIENT updated: More than latest valid SQL datetime!");
            }

            // DATEDIFF(yy, ...) counts year boundaries crossed, not full years: a birth on
            // 1900-12-31 and a creation on 2021-01-01 give 121 and are reset.
            sql = "SELECT BIRTH_DATETIME FROM Patient WHERE  DATEDIFF(yy,BIRTH_DATETIME, CREATE_DATETIME) > 120";
            ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The literal 1899-12-30 is itself more than 120 year boundaries before any
                // creation date from 2020 on, so such rows match this query again on later runs.
                sql = @" UPDATE Patient SET BIRTH_DATETIME = '1899-12-30 00:00:00' WHERE  DATEDIFF(yy,BIRTH_DATETIME, CREATE_DATETIME) > 120";
                _sqlAccess.ExecuteNonQuery(sql);
                actions.Add("BIRTH_DATETIME in PATIENT.PATIENT updated: BIRTH_DATETIME - CREATE_DATETIME > 120 Y!");
            }
        }

        private void RepairPatientSetupInPatientSetupTable(ref List<string> actions, ref List<string> errors)
        {
            // SELECT * is used, but only PATIENT_ID is read from each row.
            string sql = "SELECT * FROM PatientSetup";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // PATIENT_ID is cast directly, so a NULL value in it throws and stops the
                    // remaining steps.
                    sql = @"SELECT ID FROM Patient WHERE ID=" + (int)ds.Tables[0].Rows[i]["PATIENT_ID"];
                    int? nRes = Helper.GetDataAsNullableInt(_sqlAccess.ExecuteScalar(sql), null);
                    if (nRes == null)
                    {
                        // This deletes every setup row of that patient at once; if a second row
                        // carries the same PATIENT_ID, its turn deletes nothing more but logs the
                        // message again.
                        sql = "DELETE FROM PatientSetup WHERE PATIENT_ID = " + (int)ds.Tables[0].Rows[i]["PATIENT_ID"];
                        _sqlAccess.ExecuteNonQuery(sql);
                        actions.Add("Old PATIENT_SETUP entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: " + (int)ds.Tables[0].Rows[i]["PATIENT_ID"] + "]");
                    }
                }
            }
        }

        private void RepairPatientCommentTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT ID, PATIENT_ID FROM PatientComment";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sql = @"SELECT ID FROM Patient WHERE ID=" + (int)ds.Tables[0].Rows[i]["PATIENT_ID"];
                    int? nRes = Helper.GetDataAsNullableInt(_sqlAccess.ExecuteScalar(sql), null);
                    if (nRes == null)
                    {
                        // Rows are deleted by the comment's own ID, so each orphan row gives one
                        // delete and one message.
                        sql = "DELETE FROM PatientComment WHERE ID = " + (int)ds.Tables[0].Rows[i]["ID"];
                        _sqlAccess.ExecuteNonQuery(sql);
                        actions.Add("Old patient comment entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: " + (int)ds.Tables[0].Rows[i]["PATIENT_ID"] + "]");
                    }
                }
            }
        }

        private void RepairPatientCategoryTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT ID, PATIENT_ID FROM PatientCategory";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sql = @"SELECT ID FROM Patient WHERE ID=" + (int)ds.Tables[0].Rows[i]["PATIENT_ID"];
                    int? nRes = Helper.GetDataAsNullableInt(_sqlAccess.ExecuteScalar(sql), null);
                    if (nRes == null)
                    {
                        // This follows the same row-by-row pattern as the comment step, keyed by
                        // PatientCategory.ID.
                        sql = "DELETE FROM PatientCategory WHERE ID = " + (int)ds.Tables[0].Rows[i]["ID"];
                        _sqlAccess.ExecuteNonQuery(sql);
                        actions.Add("Old PATIENT_CATEGORY entry (no link to PATIENT.ID) deleted [PATIENT.PATIENT_ID: " + (int)ds.Tables[0].Rows[i]["PATIENT_ID"] + "]");
                    }
                }
            }
        }

        private void RepairPatientDataTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT ID, PATIENT_GUID FROM PatientData";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The GUID is concatenated as text. A NULL PATIENT_GUID would produce '' here,
                    // which fails to convert, so such rows are skipped.
                    if (ds.Tables[0].Rows[i]["PATIENT_GUID"] == DBNull.Value)
                        continue;
                    // The GUID is compared as quoted text, which SQL Server converts to
                    // uniqueidentifier; a Patient with that GUID makes res non-null and keeps the
                    // data.
                    sql = @"SELECT ID FROM Patient WHERE PATIENT_GUID='" + ds.Tables[0].Rows[i]["PATIENT_GUID"] + "'";
                    object res = _sqlAccess.ExecuteScalar(sql);
                    if (res == null)
                    {
                        // All PatientData rows with the orphan GUID are fetched and deleted here.
                        // When the outer loop later reaches those same rows in its in-memory copy,
                        // this query finds none, so nothing is deleted or logged twice.
                        sql = "SELECT ID FROM PatientData WHERE PATIENT_GUID = '" + ds.Tables[0].Rows[i]["PATIENT_GUID"] + "'";
                        DataSet ds2 = _sqlAccess.ExecuteSqlCeAdapter(sql);
                        if (ds2 != null && ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                            {
                                sql = "DELETE FROM PatientData WHERE ID = " + (int)ds2.Tables[0].Rows[j]["ID"];
                                _sqlAccess.ExecuteNonQuery(sql);
                                actions.Add("Old Patient data entry (no link to Patient.ID) deleted [PATIENT.PATIENT_GUID: " + ds.Tables[0].Rows[i]["PATIENT_GUID"] + "]");
                            }
                        }
                    }
                }
            }
        }

        private void RepairPatientPatientIdentificationTable(ref List<string> actions, ref List<string> errors)
        {
            string sql = "SELECT * FROM PatientIdentification";
            DataSet ds = _sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // This uses the same check by PATIENT_ID as PatientSetup, but the delete and
                    // the message use the identification row's own ID.
                    sql = @"SELECT ID FROM Patient WHERE ID=" + (int)ds.Tables[0].Rows[i]["PATIENT_ID"];
                    int? nRes = Helper.GetDataAsNullableInt(_sqlAccess.ExecuteScalar(sql), null);
                    if (nRes == null)
                    {
                        sql = "DELETE FROM PatientIdentification WHERE ID = " + (int)ds.Tables[0].Rows[i]["ID"];
                        _sqlAccess.ExecuteNonQuery(sql);
                        actions.Add("Old PATIENT_IDENTIFICATION entry (no link to Patient.ID) deleted [PatientIdentification.ID: " + (int)ds.Tables[0].Rows[i]["ID"] + "]");
                    }
                }
            }
        }
        #endregion
    }
}
