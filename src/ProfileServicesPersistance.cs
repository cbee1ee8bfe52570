/*
 * Performs the database work for ProfileServices rows, opening a new connection from the "profile"
 * connection string for each call. AddNew, Update and Delete go through stored procedures, while
 * the lookups and IsExist run parameterised SELECT text against dbo.ProfileServices. Every reader
 * maps a row the same way: ProfileServicesId is parsed from text, nullable text columns are copied
 * only when they are not DBNull, and the two flags are cast directly. Null string arguments are
 * sent as empty strings, so a lookup by null matches rows whose value is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PRIROVEL.ValriLix.Domain
{
    public class ProfileServicesPersistance : IProfileServicesPersistance
    {
        /// <summary>
        /// Works like ProfilePersistance's version: it is looked up on every access, and a missing
        /// entry makes it throw NullReferenceException.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["profile"].ConnectionString;
            }
        }

        #region Public Methods

        /// <summary>
        /// Inserts one service row and returns the ProfileServicesId that the procedure writes into
        /// the output parameter.
        /// </summary>
        public int AddNew(ProfileServices pservices)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ProfileServices_AddNew";

                sqlcon.Open();

                // The object's ProfileId and CreatedDate are not passed to the procedure.
                cmd.Parameters.Add("@ProfileServicesId", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Title", SqlDbType.VarChar).Value = pservices.Title;
                cmd.Parameters.Add("@GenericUserId", SqlDbType.VarChar).Value = pservices.GenericUserId;
                cmd.Parameters.Add("@IsApproved", SqlDbType.Bit).Value = pservices.IsApproved;
                cmd.Parameters.Add("@IsLocked", SqlDbType.Bit).Value = pservices.IsLocked;
                cmd.ExecuteNonQuery();

                // A NULL output would arrive as DBNull, and this cast would throw
                // InvalidCastException.
                return (int)cmd.Parameters["@ProfileServicesId"].Value;
            }
        }

        /// <summary>
        /// Updates the row keyed by ProfileServicesId with the title, user and flags. Returns true
        /// whenever no exception is thrown, even if no row matched.
        /// </summary>
        public bool Update(ProfileServices pservices)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ProfileServices_Update";

                sqlcon.Open();

                cmd.Parameters.Add("@ProfileServicesId", SqlDbType.Int).Value = pservices.ProfileServicesId;
                cmd.Parameters.Add("@Title", SqlDbType.VarChar).Value = pservices.Title;
                cmd.Parameters.Add("@GenericUserId", SqlDbType.VarChar).Value = pservices.GenericUserId;
                cmd.Parameters.Add("@IsApproved", SqlDbType.Bit).Value = pservices.IsApproved;
                cmd.Parameters.Add("@IsLocked", SqlDbType.Bit).Value = pservices.IsLocked;
                cmd.ExecuteNonQuery();
       
                return true;
            }
        }

        /// <summary>
        /// Returns true when the procedure reports a non-zero affected count. ExecuteNonQuery gives
        /// -1 when no count is returned, and that also yields true.
        /// </summary>
        public bool Delete(int pservicesId)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_ProfileServices_Delete";

                sqlcon.Open();

                cmd.Parameters.AddWithValue("@ProfileServicesId", pservicesId);

                // Returning here leaves the using block, which disposes the connection; the Close
                // below runs only when the count is zero.
                if (cmd.ExecuteNonQuery() != 0)
                    return true;
                
                sqlcon.Close();
            }

            return false;
        }

        /// <summary>
        /// Returns every service of one user, or an empty list when none match; it never returns
        /// null.
        /// </summary>
        public List<ProfileServices> GetAllProfileServices(string genericUserId)
        {
            List<ProfileServices> list = new List<ProfileServices>();

            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.Text;
                // CreatedDate is selected but never copied into the object.
                cmd.CommandText = "Select [ProfileServicesId],[ProfileId],[GenericUserId],[Title],[IsApproved],[IsLocked],[CreatedDate] FROM [dbo].[ProfileServices] WHERE [GenericUserId] = @GenericUserId";
                // Null becomes an empty string so the parameter always has a value; the query then
                // matches only rows whose GenericUserId is empty.
                cmd.Parameters.AddWithValue("@GenericUserId", genericUserId ?? string.Empty);

                sqlcon.Open();
                
                // CloseConnection ties closing the connection to the reader, and the using block
                // also disposes the connection when the method leaves.
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    ProfileServices pservices = new ProfileServices();
                    int id;
                    // TryParse on the text form tolerates a NULL id: DBNull prints as an empty
                    // string, the parse fails and id stays 0, which Save would later treat as a
                    // new row.
                    int.TryParse(dr["ProfileServicesId"].ToString(),out id);
                    pservices.ProfileServicesId = id;
                    // Only the three text columns are null-checked before copying.
                    if (!System.Convert.IsDBNull(dr["ProfileId"]))
                    {
                        pservices.ProfileId = (string)dr["ProfileId"];
                    }
                    if (!System.Convert.IsDBNull(dr["GenericUserId"]))
                    {
                        pservices.GenericUserId = (string)dr["GenericUserId"];
                    }
                    if (!System.Convert.IsDBNull(dr["Title"]))
                    {
                        pservices.Title = (string)dr["Title"];
                    }
                    // A NULL IsApproved or IsLocked makes these bool casts throw
                    // InvalidCastException.
                    pservices.IsApproved = (bool)dr["IsApproved"];
                    pservices.IsLocked = (bool)dr["IsLocked"];
                    list.Add(pservices);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the first row read for the user, or null when there is none. The query has no
        /// ORDER BY, so when a user has several services the database decides which row comes
        /// first.
        /// </summary>
        public ProfileServices GetProfileServices(string genericUserId)
        {
            // Created before the query and discarded when no row is read.
            ProfileServices pservices = new ProfileServices();

            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select [ProfileServicesId],[ProfileId],[GenericUserId],[Title],[IsApproved],[IsLocked],[CreatedDate] FROM [dbo].[ProfileServices] WHERE [GenericUserId] = @GenericUserId";
                cmd.Parameters.AddWithValue("@GenericUserId", genericUserId ?? string.Empty);

                sqlcon.Open();

                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    
                    int id;
                    int.TryParse(dr["ProfileServicesId"].ToString(), out id);
                    pservices.ProfileServicesId = id;
                    if (!System.Convert.IsDBNull(dr["ProfileId"]))
                    {
                        pservices.ProfileId = (string)dr["ProfileId"];
                    }
                    if (!System.Convert.IsDBNull(dr["GenericUserId"]))
                    {
                        pservices.GenericUserId = (string)dr["GenericUserId"];
                    }
                    if (!System.Convert.IsDBNull(dr["Title"]))
                    {
                        pservices.Title = (string)dr["Title"];
                    }
                    pservices.IsApproved = (bool)dr["IsApproved"];
                    pservices.IsLocked = (bool)dr["IsLocked"];
                    // Returning inside the loop stops after one row and disposes the connection on
                    // the way out.
                    return pservices;
                }
            }

            return null;
        }

 
        /// <summary>
        /// Works like the single-argument lookup, but the row must match both the user and the
        /// exact Title; a null for either argument is sent as an empty string.
        /// </summary>
        public ProfileServices GetProfileServices(string genericUserId, string serviceTitle)
        {
            ProfileServices pservices = new ProfileServices();

            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select [ProfileServicesId],[ProfileId],[GenericUserId],[Title],[IsApproved],[IsLocked],[CreatedDate] FROM [dbo].[ProfileServices] WHERE [GenericUserId] = @GenericUserId AND [Title] = @Title";
                cmd.Parameters.AddWithValue("@GenericUserId", genericUserId ?? string.Empty);
                cmd.Parameters.AddWithValue("@Title", serviceTitle ?? string.Empty);

                sqlcon.Open();

                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {

                    int id;
                    int.TryParse(dr["ProfileServicesId"].ToString(), out id);
                    pservices.ProfileServicesId = id;
                    if (!System.Convert.IsDBNull(dr["ProfileId"]))
                    {
                        pservices.ProfileId = (string)dr["ProfileId"];
                    }
                    if (!System.Convert.IsDBNull(dr["GenericUserId"]))
                    {
                        pservices.GenericUserId = (string)dr["GenericUserId"];
                    }
                    if (!System.Convert.IsDBNull(dr["Title"]))
                    {
                        pservices.Title = (string)dr["Title"];
                    }
                    pservices.IsApproved = (bool)dr["IsApproved"];
                    pservices.IsLocked = (bool)dr["IsLocked"];
                    return pservices;
                }
            }

            return null;
        }
        /// <summary>
        /// Loads every row of the table with no filter and maps each row the same way as the
        /// per-user list.
        /// </summary>
        public List<ProfileServices> GetAllProfileServices()
        {
            List<ProfileServices> list = new List<ProfileServices>();

            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select  [ProfileServicesId],[ProfileId],[GenericUserId],[Title],[IsApproved],[IsLocked],[CreatedDate]  FROM [dbo].[ProfileServices]";

                sqlcon.Open();

                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    ProfileServices pservices = new ProfileServices();

                    int id;
                    int.TryParse(dr["ProfileServicesId"].ToString(), out id);
                    pservices.ProfileServicesId = id;
                    if (!System.Convert.IsDBNull(dr["ProfileId"]))
                    {
                        pservices.ProfileId = (string)dr["ProfileId"];
                    }
                    if (!System.Convert.IsDBNull(dr["GenericUserId"]))
                    {
                        pservices.GenericUserId = (string)dr["GenericUserId"];
                    }
                    if (!System.Convert.IsDBNull(dr["Title"]))
                    {
                        pservices.Title = (string)dr["Title"];
                    }
                    pservices.IsApproved = (bool)dr["IsApproved"];
                    pservices.IsLocked = (bool)dr["IsLocked"];
                    list.Add(pservices);
                }
            }

            return list;
        }

        #endregion
        #region Internal Method

        /// <summary>
        /// Returns true when at least one row's Key column equals key; a null key is matched as an
        /// empty string. COUNT returns a single row, so the loop reads only once.
        /// </summary>
        internal bool IsExist(string key)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select Count(*) as \"Count\" FROM [dbo].[ProfileServices] WHERE [Key] = @Key";
                cmd.Parameters.AddWithValue("@Key", key ?? string.Empty);

                sqlcon.Open();
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // The cast to int fits because COUNT(*) yields an int column.
                    if ((int)dr["Count"] > 0)
                        return true;
                }
                return false;
            }
        }
        #endregion
    }
}
