/*
 * Counts the rows of the TemporaryGuid table in the database named by the "profile" connection
 * string, opening a new connection for each call.
 */
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace PRIROVEL.ValriLix.Domain
{
    public class TemporaryGuidRepository
    {
        protected string ConnectionString
        {
            get
            {
                // Looked up on every access; if there is no "profile" entry, the indexer returns
                // null and reading ConnectionString throws NullReferenceException.
                return System.Configuration.ConfigurationManager.ConnectionStrings["profile"].ConnectionString;
            }
        }

        public int GetCountGuidUserId()
        {
            int total = 0;
         
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT COUNT(*) AS Total FROM [TemporaryGuid]";

                conn.Open();

                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                while (reader.Read())
                {
                    // COUNT(*) returns exactly one row, so the loop assigns once, and an empty
                    // table yields 0 through that row.
                    total = (int)reader["Total"];
                }

                conn.Close();
            }

            return total;
        }
    }
}
