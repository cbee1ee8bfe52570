/*
 * Reads and writes change-log entries in SQL Server. Writes go through stored procedures and reads
 * through text queries, each method opening its own connection from the "profile" connection
 * string. AddNew returns the new id through an output parameter, Update and Delete act by id, the
 * GetAllChangeLog overloads fetch by user (newest first) or by type, and GetChangeLog takes the
 * head of the user list. Types are stored as enum member names and parsed back by name, so
 * renaming a ChangeLogType member stops older rows from loading.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PRIROVEL.ValriLix.Domain
{
    public class ChangeLogPersistance : IChangeLogPersistance
    {
        public string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["profile"].ConnectionString; }
        }

        public int AddNew(ChangeLog changeLog)
        {
            using (SqlConnection cxn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cxn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ChangeLog_AddNew";
                cxn.Open();


                // Output direction means no value is sent in, and the procedure's value is
                // readable only after ExecuteNonQuery finishes.
                cmd.Parameters.Add("@ChangeLogId", SqlDbType.Int).Direction = ParameterDirection.Output;

                cmd.Parameters.Add("@ChangeLogName", SqlDbType.VarChar).Value = changeLog.ChangeLogName;
                cmd.Parameters.Add("@EventId", SqlDbType.VarChar).Value = changeLog.EventId;
                // ToString gives the member's name, not its number, which is the form
                // GetAllChangeLog later parses.
                cmd.Parameters.Add("@ChangeLogType", SqlDbType.VarChar).Value = changeLog.ChangeLogType.ToString();
                cmd.Parameters.Add("@Message", SqlDbType.VarChar).Value = changeLog.Message;
                // SQL datetime cannot hold dates before 1753, so an entry whose CreatedDate was
                // never set (DateTime.MinValue) fails here; ChangeLogEvent always sets it first.
                cmd.Parameters.Add("@CreatedDate", SqlDbType.DateTime).Value = changeLog.CreatedDate;
                cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = changeLog.UserId;

                cmd.ExecuteNonQuery();

                return (int)cmd.Parameters["@ChangeLogId"].Value;
            }
        }

        /// <summary>
        /// Returns true whenever the procedure runs without error, even if no row has the given id.
        /// </summary>
        public bool Update(ChangeLog changeLog)
        {
            using (SqlConnection cxn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cxn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ChangeLog_Update";
                cxn.Open();

                cmd.Parameters.Add("@ChangeLogId", SqlDbType.Int).Value = changeLog.ChangeLogId;

                cmd.Parameters.Add("@ChangeLogName", SqlDbType.VarChar).Value = changeLog.ChangeLogName;
                cmd.Parameters.Add("@EventId", SqlDbType.VarChar).Value = changeLog.EventId;
                cmd.Parameters.Add("@ChangeLogType", SqlDbType.VarChar).Value = changeLog.ChangeLogType.ToString();
                cmd.Parameters.Add("@Message", SqlDbType.VarChar).Value = changeLog.Message;
                cmd.Parameters.Add("@CreatedDate", SqlDbType.DateTime).Value = changeLog.CreatedDate;
                cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = changeLog.UserId;

                cmd.ExecuteNonQuery();

                return true;
            }
        }

        /// <summary>
        /// Returns true when ExecuteNonQuery reports a nonzero row count; if the procedure turns
        /// off row counts it reports -1, which also counts as true.
        /// </summary>
        public bool Delete(int changeLogId)
        {
            using (SqlConnection cxn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cxn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ChangeLog_Delete";
                cxn.Open();

                // AddWithValue infers an Int parameter from the int argument.
                cmd.Parameters.AddWithValue("@ChangeLogId", changeLogId);

                if (cmd.ExecuteNonQuery() != 0)
                {
                    return true;
                }

                cxn.Close();
                return false;
            }
        }

        /// <summary>
        /// Returns one user's newest entry, or null when the user has none.
        /// </summary>
        public ChangeLog GetChangeLog(string userId)
        {
            // Taking index 0 relies on the DESC order in GetAllChangeLog, so the first item is the
            // newest entry.
            IList<ChangeLog> listClog = GetAllChangeLog(userId);

            return listClog.Count > 0 ? listClog[0] : null;
        }

        /// <summary>
        /// Builds the list from every row for one user, newest first. A null id is sent as SQL
        /// NULL, and under the default ANSI_NULLS setting the equality test then matches no rows,
        /// so the result is an empty list.
        /// </summary>
        public IList<ChangeLog> GetAllChangeLog(String genericUserId)
        {
            List<ChangeLog> listClog = new List<ChangeLog>();

            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            // Columns are read by name below, so SELECT * keeps working if the table's column
            // order changes.
            cmd.CommandText = "Select * FROM [dbo].[ChangeLog] WHERE [UserId]=@UserId Order By [CreatedDate] DESC";
            cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = (object)genericUserId ?? DBNull.Value;

            conn.Open();

            // CloseConnection ties the connection to the reader, so disposing the reader closes
            // the connection too.
            using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (dr.Read())
                {
                    // Only the seven stored columns are filled; MessageObject stays null on every
                    // loaded entry.
                    ChangeLog clog = new ChangeLog();

                    // Every cast assumes a non-NULL column; a NULL in any of these, such as
                    // Message, throws InvalidCastException and drops the whole read.
                    clog.ChangeLogId = (int)dr["ChangeLogId"];
                    clog.EventId = (int)dr["EventId"];
                    clog.UserId = (string)dr["UserId"];
                    clog.ChangeLogName = (string)dr["ChangeLogName"];
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not a ChangeLogType member.
                    clog.ChangeLogType = (ChangeLogType)Enum.Parse(typeof(ChangeLogType), (string)dr["ChangeLogType"]);
                    clog.CreatedDate = (DateTime)dr["CreatedDate"];
                    clog.Message = (string)dr["Message"];

                    listClog.Add(clog);

                }
            }

            return listClog;
        }

        /// <summary>
        /// The query has no ORDER BY, so the list comes back in whatever order the server returns,
        /// unlike the per-user overload.
        /// </summary>
        public IList<ChangeLog> GetAllChangeLog(ChangeLogType changeLogType)
        {
            List<ChangeLog> listClog = new List<ChangeLog>();

            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "Select * FROM [dbo].[ChangeLog] WHERE [ChangeLogType]=@ChangeLogType";
            cmd.Parameters.Add("@ChangeLogType", SqlDbType.VarChar).Value = changeLogType.ToString();

            conn.Open();

            using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (dr.Read())
                {
                    ChangeLog clog = new ChangeLog();

                    clog.ChangeLogId = (int)dr["ChangeLogId"];
                    clog.EventId = (int)dr["EventId"];
                    clog.UserId = (string)dr["UserId"];
                    clog.ChangeLogName = (string)dr["ChangeLogName"];
                    clog.ChangeLogType = (ChangeLogType)Enum.Parse(typeof(ChangeLogType), (string)dr["ChangeLogType"]);
                    clog.CreatedDate = (DateTime)dr["CreatedDate"];
                    clog.Message = (string)dr["Message"];

                    listClog.Add(clog);

                }
            }

            return listClog;
        }
    }
}
