/*
 * Manages GUID tokens tied to user ids in the TemporaryGuid table of the "profile" database.
 * CreateNewGUID generates a token for a user and passes it to a stored procedure, GetGuidUserId
 * maps a token back to its user, GetTemporaryGuid maps a user to a token, and DeleteGuid or
 * DeleteAllGuid remove them. Each method opens its own SqlConnection from a connection string read
 * on every call, so the methods share no state and impose no call order.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace PRIROVEL.ValriLix.Domain
{
    public class TemporaryGuid
    {
        #region Connection
        /// <summary>
        /// Read from configuration on every access; if no "profile" entry exists the indexer
        /// returns null and this throws NullReferenceException.
        /// </summary>
        protected string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["profile"].ConnectionString; }
        }
        #endregion

        public TemporaryGuid()
        {
        }

        /// <summary>
        /// Create New GUID
        /// </summary>
        public string CreateNewGUID(string userID)
        {
            // The using block disposes the connection even when the procedure throws.
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TemporaryGuid_AddNew";
                conn.Open();

                #region Parameter

                // A fresh GUID is generated per call in the default "D" format, 36 characters with
                // hyphens, so two calls for the same user send different tokens.
                cmd.Parameters.Add("@TemporaryGuid", SqlDbType.NVarChar).Value = Guid.NewGuid().ToString();
                cmd.Parameters.Add("@GuidUserId", SqlDbType.NVarChar).Value = userID;

                #endregion

                // The parameter is input-only, so reading its Value afterwards returns the GUID
                // string set above rather than anything produced by the procedure.
                cmd.ExecuteNonQuery();

                // Return Parameter 
                return (string)cmd.Parameters["@TemporaryGuid"].Value;
            }
        }

        /// <summary>
        /// Get Guid User Id
        /// </summary>
        public string GetGuidUserId(string tempGuid)
        {
            // Stays empty when no row matches, so callers get an empty string rather than null.
            string userGuid = string.Empty;

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT [GuidUserId] FROM [TemporaryGuid] WHERE [TemporaryGuid] = @TemporaryGuid";
                // A null token is sent as an empty string so the parameter always has a value; it
                // then matches only rows whose token is empty.
                cmd.Parameters.Add("@TemporaryGuid", SqlDbType.NVarChar).Value = tempGuid ?? string.Empty;
                conn.Open();

                // CloseConnection ties the connection's closing to the reader.
                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                // If several rows share the token, each overwrites userGuid, so the last row read
                // wins.
                while (reader.Read())
                {
                    userGuid = (string)reader["GuidUserId"];
                }
                conn.Close();
            }

            return userGuid;
        }

        /// <summary>
        /// Get Temporary Guid
        /// </summary>
        public string GetTemporaryGuid(string userId)
        {
            // Returned unchanged when the user has no token.
            string tempGuid = string.Empty;

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT [TemporaryGuid] FROM [TemporaryGuid] WHERE [GuidUserId] = @GuidUserId";
                cmd.Parameters.Add("@GuidUserId", SqlDbType.NVarChar).Value = userId ?? string.Empty;
                conn.Open();

                // SingleRow asks for at most one row, so when a user has several tokens only the
                // first returned is used, and the query sets no order.
                SqlDataReader rd = cmd.ExecuteReader(CommandBehavior.SingleRow);

                while (rd.Read())
                {
                    tempGuid = (string)rd["TemporaryGuid"];
                }
            }
            return tempGuid;
        }

        /// <summary>
        /// Clear Guid
        /// </summary>
        /// <param name="userGuid">The user id whose guid is cleared.</param>
        public bool DeleteGuid(string userGuid)
        {
            bool GuidClear = false;

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TemporaryGuid_Delete";
                conn.Open();


                cmd.Parameters.Add("@GuidUserID", SqlDbType.NVarChar).Value = userGuid;


                // True only when ExecuteNonQuery reports more than zero affected rows; a user with
                // no token gives false.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    GuidClear = true;
                }
            }
            return GuidClear;
        }

        /// <summary>
        /// Removes every token for every user in one unfiltered statement, after which no token
        /// resolves through GetGuidUserId.
        /// </summary>
        public bool DeleteAllGuid()
        {
            // Stays false when the table was already empty, even though the delete succeeded.
            bool GuidClear = false;

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "DELETE  FROM [dbo].[TemporaryGuid]";

                conn.Open();

                if (cmd.ExecuteNonQuery() > 0)
                {
                    GuidClear = true;
                }
            }
            return GuidClear;
        }
    }//eof:class
}
