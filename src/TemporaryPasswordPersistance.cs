/*
 * ADO.NET data access for the TemporaryPassword table in the "profile" database, used by
 * TemporaryPassword.Save and by lookups keyed on user id. Insert, update and delete go through
 * stored procedures, while reads and existence checks use parameterized text queries. Each method
 * opens its own connection, so the methods share no state. GetOldPassword asks the ASP.NET
 * membership provider instead of the table, and IsAduanTempPassExist checks a separate
 * TempAduanPassword table by user name and password together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Security;

namespace PRIROVEL.ValriLix.Domain
{
    public class TemporaryPasswordPersistance : ITemporaryPasswordPersistance
    {
        #region Connection
        /// <summary>
        /// Looked up on each access; a missing "profile" entry throws NullReferenceException here.
        /// </summary>
        protected string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["profile"].ConnectionString; }
        }
        #endregion

        #region TemporaryPassword

        public int AddNew(TemporaryPassword tempPass)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TemporaryPassword_AddNew";
                conn.Open();

                #region Parameter

                // The procedure has to set this output, because its Value is cast to int after
                // execution and a DBNull would make that cast throw.
                cmd.Parameters.Add("@TemporaryPasswordId", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = tempPass.GenericUserId;
                cmd.Parameters.Add("@Password", SqlDbType.VarChar).Value = tempPass.Password;
                cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = tempPass.Email;
                // SmallDateTime keeps minutes only, so seconds are rounded away, and values
                // outside its range fail; an object from the parameterless constructor still holds
                // DateTime.MinValue, which is outside that range.
                cmd.Parameters.Add("@CreatedDate", SqlDbType.SmallDateTime).Value = tempPass.CreatedDate;
                cmd.Parameters.Add("@IsTemporary", SqlDbType.Bit).Value = tempPass.IsTemporary;

                #endregion

                cmd.ExecuteNonQuery();

                return (int)cmd.Parameters["@TemporaryPasswordId"].Value;
            }
        }


        /// <summary>
        /// Update 
        /// </summary>
        /// <param name="tempPass">The temporary password to update.</param>
        public bool Update(TemporaryPassword tempPass)
        {

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TemporaryPassword_Update";

                #region Parameter

                // Identifies the row to change; Save sets it from the stored row before calling
                // this. CreatedDate is not sent.
                cmd.Parameters.Add("@TemporaryPasswordId", SqlDbType.Int).Value = tempPass.TemporaryPasswordId;
                cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = tempPass.GenericUserId;
                cmd.Parameters.Add("@Password", SqlDbType.VarChar).Value = tempPass.Password;
                cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = tempPass.Email;
                cmd.Parameters.Add("@IsTemporary", SqlDbType.Bit).Value = tempPass.IsTemporary;
                #endregion

                conn.Open();

                cmd.ExecuteNonQuery();
                conn.Close();

                // Returns true whenever no exception is thrown, regardless of how many rows the
                // procedure changed.
                return true;
            }

        }

        /// <summary>
        /// Delete 
        /// </summary>
        /// <param name="tempPassId">The id of the temporary password to delete.</param>
        public bool Delete(int tempPassId)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TemporaryPassword_Delete";
                conn.Open();


                // AddWithValue infers an Int parameter from the int argument.
                cmd.Parameters.AddWithValue("@TemporaryPasswordId", tempPassId);

                // Any nonzero row count counts as success; the using block also closes the
                // connection on this early return.
                if (cmd.ExecuteNonQuery() != 0)
                {
                    return true;
                }

                conn.Close();
                return false;
            }

        }

        public TemporaryPassword GetIsTemporary(string genericUserId)
        {
            // Not in a using block; the connection is closed by the reader's CloseConnection
            // behaviour when the reader is disposed.
            SqlConnection conn = new SqlConnection(ConnectionString);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "Select * FROM [dbo].[TemporaryPassword] WHERE [UserId]=@UserId";
            cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = genericUserId ?? string.Empty;

            conn.Open();

            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                // Returns on the first row, so with several rows per user only the first returned
                // is mapped; no row gives null.
                while (reader.Read())
                {
                    TemporaryPassword tempPassword = new TemporaryPassword();

                    int result;
                    // TryParse leaves result at 0 when the column does not parse, so the id
                    // becomes 0 instead of throwing.
                    int.TryParse(reader["TemporaryPasswordId"].ToString(),out result);
                    tempPassword.TemporaryPasswordId = result;
                    // Direct casts require non-NULL columns; a DBNull value throws
                    // InvalidCastException.
                    tempPassword.GenericUserId = (string)reader["UserId"];
                    tempPassword.Password = (string)reader["Password"];
                    tempPassword.IsTemporary = (bool)reader["IsTemporary"];
                    tempPassword.CreatedDate = (DateTime)reader["CreatedDate"];
                    tempPassword.Email = (string)reader["Email"];
                    return tempPassword;
                }
            }
            return null;
        }

        internal string GetOldPassword(string genericUserId)
        {
            // Membership.GetUser returns null for an unknown user name, which maps to an empty
            // string; whether GetPassword succeeds depends on the provider's password-retrieval
            // settings.
            MembershipUser userProfile = Membership.GetUser(genericUserId);

            if (userProfile != null)
                return userProfile.GetPassword();
            else
                return string.Empty;
        }

        internal bool IsExist(string genericUserId)
        {
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            // COUNT(*) always yields one int row, so the loop body runs once.
            cmd.CommandText = "SELECT Count(*) AS \"Count\" FROM [dbo].[TemporaryPassword] WHERE [UserId]= @UserId";
            cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = genericUserId ?? string.Empty;

            conn.Open();

            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    // Any count above zero, including duplicates, means the user already has a
                    // row.
                    if ((int)reader["Count"] > 0)
                        return true;
                }
            }

           // Reached when the count is zero.
           return false;
        }

        #endregion

        /// <summary>
        /// Semak password Aduan Kilat
        /// </summary>
        public bool IsAduanTempPassExist(string userName, string password)
        {
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            // Queries TempAduanPassword, not TemporaryPassword, and needs user name and password
            // to match in the same row.
            cmd.CommandText = "SELECT Count(*) AS \"Count\" FROM [dbo].[TempAduanPassword] WHERE [UserName]= @UserName" +
                              " AND [Password] =@Password";
            cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = userName ?? string.Empty;
            // Null inputs become empty strings, so they only match rows holding empty values.
            cmd.Parameters.Add("@Password", SqlDbType.VarChar).Value = password ?? string.Empty;

            conn.Open();

            using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    if ((int)reader["Count"] > 0)
                        return true;
                }
            }

            return false;
        }

    }
}
