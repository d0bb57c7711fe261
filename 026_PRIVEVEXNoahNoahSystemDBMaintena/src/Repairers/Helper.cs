/*
 * Static helpers shared by the repair code. They format dates and GUIDs as SQL literals, convert
 * ADO.NET cell values while mapping null and DBNull to defaults, and run small string and colour
 * checks. Paged readers turn USER_T, SESSION_T and ACTION_T rows into model objects. The readers
 * build their SELECT text, run it through ISQLAccess.ExecuteSqlCeAdapter, and return null rather
 * than an empty list when nothing comes back.
 */
using PRIVEVEX.Noah.NoahSystemDBMaintenance.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance.Repairers
{
    public static class Helper
    {
        /// <summary>
        /// 1753-01-01 is the earliest value SQL Server's datetime type accepts.
        /// </summary>
        public static readonly DateTime MinSqlDate = new DateTime(1753, 1, 1);
        /// <summary>
        /// This is one millisecond before 9999-12-31 00:00, which SQL(MaxSqlDate) writes as
        /// '9999-12-30 23:59:59.999'.
        /// </summary>
        public static readonly DateTime MaxSqlDate = new DateTime(9999, 12, 31).AddMilliseconds(-1);

        public static string Truncate(string s, int maxLen)
        {
            // A maxLen of 0 or a null string gives an empty string; for example,
            // Truncate("abcdef", 4) returns "abcd".
            if (s == null || maxLen == 0)
            {
                return string.Empty;
            }

            if (s.Length > maxLen)
            {
                return s.Substring(0, maxLen);
            }
            else
            {
                return "" + s;
            }
        }

        /// <summary>
        /// Returns false as soon as a row's column equals value exactly (ordinal string equality),
        /// and true when no row matches or the collection is null; DBNull cells are skipped. The
        /// column must hold strings, since any non-DBNull value is cast to string.
        /// </summary>
        public static bool NameExist(DataRowCollection dc, string columnName, string value)
        {
            if (dc == null)
            {
                return true;
            }

            for (int i = 0; i < dc.Count; i++)
            {
                if (dc[i][columnName] != DBNull.Value && (string)dc[i][columnName] == value)
                {
                    return false;
                }
            }

            return true;
        }

        public static string SQL(DateTime dt)
        {
            // "FFF" drops trailing zeros, for example 2020-05-01 10:00:00.500 gives '2020-05-01
            // 10:00:00.5'. The format uses the invariant culture's date and time separators.
            return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// Null becomes the unquoted keyword NULL, so the result can be placed straight into SET or
        /// VALUES clauses.
        /// </summary>
        public static string SQL(DateTime? dt)
        {
            if (dt == null)
            {
                return "NULL";
            }
            else
            {
                return "'" + ((DateTime)dt).ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture) + "'";
            }
        }

        public static string SQL(Guid guid)
        {
            // The GUID's default hyphenated form is wrapped in a CAST so that SQL Server compares
            // it as a uniqueidentifier, not as text.
            return @"CAST('" + guid.ToString() + @"' AS uniqueidentifier)";
        }

        public static string SQL(Guid? guid)
        {
            if (guid == null)
            {
                return "NULL";
            }
            else
            {
                return @"CAST('" + ((Guid)guid).ToString() + @"' AS uniqueidentifier)";
            }
        }

        public static bool? GetPatientNumbering(byte[] data)
        {
            if (data is null || data.Length == 0)
            {
                return null;
            }
            else
            {
                // Only the byte at index 43 is read and compared with the character code of '1'; a
                // non-empty array shorter than 44 bytes throws IndexOutOfRangeException.
                return data[43] == '1';
            }
        }

        public static bool IsHexadecimalNo(string hex)
        {
            // An empty string passes, since no character fails the check.
            foreach (char c in hex)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsValidColor(string s)
        {
            // The first-character test runs before the length test, so an empty string throws;
            // "#1A2b3C" passes and "#12345G" fails on the G.
            return string.Equals(s.Substring(0, 1), "#", StringComparison.Ordinal) && s.Length == 7 && IsHexadecimalNo(s.Replace("#", ""));
        }

        #region data reader

        public static int? GetDataAsNullableInt(object o, int? defaultValue = null)
        {
            int? value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                // These unboxing casts need the exact boxed type, so a long or decimal cell throws
                // InvalidCastException instead of being converted.
                value = (int?)o;
            }

            return value;
        }

        public static int GetDataAsInt(object o)
        {
            // -1 is returned for a null or DBNull cell.
            int value = -1;
            if (o != null && o != DBNull.Value)
            {
                value = (int)o;
            }

            return value;
        }

        public static byte[] GetDataAsByteArray(object o)
        {
            byte[] value = null;
            if (o != null && o != DBNull.Value)
            {
                value = (byte[])o;
            }

            return value;
        }

        public static string GetDataAsString(object o, string defaultValue = null)
        {
            string value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                // Non-null text is trimmed at both ends, so "  AB " comes back as "AB".
                value = ((string)o).Trim();
            }

            return value;
        }

        public static DateTime? GetDataAsNullableDateTime(object o, DateTime? defaultValue = null)
        {
            DateTime? value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                value = ((DateTime)o);
            }

            return value;
        }

        public static DateTime GetDataAsDateTime(object o, DateTime defaultValue)
        {
            // Value cannot throw here, since the variable starts from a non-null default.
            DateTime? value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                value = ((DateTime)o);
            }

            return value.Value;
        }

        public static Guid? GetDataAsNullableGuid(object o, Guid? defaultValue = null)
        {
            Guid? value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                value = (Guid)o;
            }

            return value;
        }

        public static Guid GetDataAsGuid(object o, Guid defaultValue)
        {
            Guid? value = defaultValue;
            if (o != null && o != DBNull.Value)
            {
                value = (Guid)o;
            }

            return value.Value;
        }

        #endregion

        #region user

        public static List<User> GetAllUsers(ISQLAccess sqlAccess)
        {
            string sql = "SELECT ID, CREATE_DATE, INITIALS, USER_GUID FROM USER_T ORDER BY ID";
            DataSet ds = sqlAccess.ExecuteSqlCeAdapter(sql);

            // No result, no table or no rows all return null, so callers must test for null before
            // iterating.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            return ds.Tables[0].Rows.Cast<DataRow>().Select(x =>
            {
                // ID is cast directly, so a NULL or non-int ID throws; the other columns go
                // through the tolerant converters.
                return new User()
                {
                    ID = (int)x["ID"],
                    CreateDate = GetDataAsNullableDateTime(x["CREATE_DATE"]),
                    Initials = GetDataAsString(x["INITIALS"]),
                    UserGuid = GetDataAsNullableGuid(x["USER_GUID"])
                };
            }).ToList();

        }
        #endregion

        #region session

        public static List<Session> GetSessions(ISQLAccess sqlAccess, int skip, int take)
        {
            // OFFSET/FETCH needs the ORDER BY; with skip 100 and take 50 this returns the 101st to
            // 150th sessions by ID.
            string sql = @"
                SELECT
                  ID,
                  PATIENT_ID,
                  CREATE_DATE
                FROM SESSION_T
                ORDER BY ID OFFSET " + skip + @" ROWS FETCH FIRST " + take + @" ROWS ONLY";

            DataSet ds = sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            return ds.Tables[0].Rows.Cast<DataRow>().Select(x =>
            {
                return new Session()
                {
                    ID = (int)x["ID"],
                    PatientID = GetDataAsInt(x["PATIENT_ID"]),
                    CreateDate = GetDataAsNullableDateTime(x["CREATE_DATE"])
                };
            }).ToList();
        }
        #endregion

        #region action

        /// <summary>
        /// Rows are ordered by ID, so the pages of one session do not overlap.
        /// </summary>
        public static List<Models.Action> GetActions(ISQLAccess sqlAccess, int sessionID, int skip, int take)
        {
            string sql = @"
                SELECT
                  SESSION_ID,
                  CREATE_DATE,
                  LAST_MODIFIED_DATE,
                  USER_ID,
                  USER_GUID,
                  ACTION_GROUP,
                  ACTION_GROUP_GUID
                FROM ACTION_T
                WHERE SESSION_ID = " + sessionID + @"
                ORDER BY ID OFFSET " + skip + @" ROWS FETCH FIRST " + take + @" ROWS ONLY";

            // ExecuteSqlCeAdapter returns null when no connection is open, which also ends up as a
            // null list here.
            DataSet ds = sqlAccess.ExecuteSqlCeAdapter(sql);

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            return ds.Tables[0].Rows.Cast<DataRow>().Select(x =>
            {
                return new Models.Action()
                {
                    ID = sessionID,
                    CreateDate = GetDataAsNullableDateTime(x["CREATE_DATE"]),
                    LastModifiedDate = GetDataAsNullableDateTime(x["LAST_MODIFIED_DATE"]),
                    UserID = GetDataAsNullableInt(x["USER_ID"]),
                    UserGUID = GetDataAsNullableGuid(x["USER_GUID"]),
                    ActionGroup = GetDataAsNullableDateTime(x["ACTION_GROUP"]),
                    ActionGroupGUID = GetDataAsNullableGuid(x["ACTION_GROUP_GUID"])
                };
            }).ToList();
        }
        #endregion
    }
}
