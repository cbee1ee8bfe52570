/*
 * Stores and fetches binary content, with an optional file extension, in a SQL Server BinaryStore
 * table keyed by a string id. Each call reads the "profile" connection string from configuration,
 * opens its own connection and runs one parameterized statement, so calls share no state and may
 * come in any order. Add writes a new row and Get reads a row's content and extension back.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Represent persistance of binary store (ie images, documents)
    /// </summary>
    /// <remarks>Binary store here is VERY simple, no access control at all - KISS now</remarks>
    public class BinaryStorePersistance : IBinaryStore
    {
        /// <summary>
        /// Read from configuration on every access rather than cached, so a changed config value
        /// applies to the next call; a missing "profile" entry fails here on each call.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["profile"].ConnectionString;
            }
        }

        /// <summary>
        /// Rejects a null or empty id before touching the database, then returns the Content column
        /// of a matching row and sets extension from that same row.
        /// </summary>
        public byte[] Get(string storeID, out string extension)
        {
            if (String.IsNullOrEmpty(storeID)) throw new ArgumentNullException("storeID cannot be null");

            using (SqlConnection cxn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cxn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT [Content], [Extension] FROM [dbo].[BinaryStore] WHERE [StoreId] = @StoreId";
                cmd.Parameters.Add("@StoreId", SqlDbType.VarChar).Value = storeID;
                cxn.Open();

                // CloseConnection ties the connection to the reader, and leaving the using block
                // on return also closes the connection.
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // The loop returns inside its first pass, so if several rows share an id only the
                // first row the server sends is used.
                while (dr.Read())
                {
                    // A NULL Extension column comes back as an empty string, never as null.
                    extension = Convert.IsDBNull(dr["Extension"]) ? string.Empty : (string)dr["Extension"];
                    // The cast needs a non-NULL Content column; a DBNull value here throws
                    // InvalidCastException.
                    return (byte[])dr["Content"];
                }
            }

            // An id that is not in the store gives a null array and an empty extension.
            extension = string.Empty;
            return null;
        }

        /// <summary>
        /// Content must be a non-empty array and storeID a non-empty string, while extension may be
        /// null. Nothing here checks for an existing id, so whether a second Add with the same id
        /// is refused is up to the table's constraints.
        /// </summary>
        public void Add(byte[] content, string extension, string storeID)
        {
            if (content == null) throw new ArgumentNullException("content cannot be null");
            if (content.Length == 0) throw new ArgumentNullException("content cannot be 0");
            if (String.IsNullOrEmpty(storeID)) throw new ArgumentNullException("storeID cannot be null");

            using (SqlConnection cxn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cxn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "INSERT INTO [dbo].[BinaryStore] ([StoreId], [Content], [Extension]) VALUES (@StoreId, @Content, @Extension)";
                cmd.Parameters.Add("@StoreId", SqlDbType.VarChar).Value = storeID;
                cmd.Parameters.Add("@Content", SqlDbType.VarBinary).Value = content;
                // A null Value would leave the parameter unsupplied, so a null extension is sent
                // as DBNull.Value and stored as SQL NULL.
                cmd.Parameters.Add("@Extension", SqlDbType.VarChar).Value = (object)extension ?? DBNull.Value;
                cxn.Open();

                cmd.ExecuteNonQuery();
            }
        }
    }
}
