/*
 * Writes profile records to SQL Server through stored procedures, and each method opens its own
 * connection from the "profile" connection string to run one command. AddNew, Update and Delete
 * also cascade to the profile's ProfileServices objects: AddNew and Update call each service's
 * Save, and Delete calls each service's Delete, before the profile command runs. Those calls open
 * separate connections of their own, so no transaction ties the service rows to the profile row.
 * AddNew, Update and AddTemporary normalise NoKP by stripping dashes and write the cleaned value
 * back into the caller's Profile. Integer results come back through output parameters that the
 * procedures fill.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Holds no fields, so every call works only from its arguments and the configuration.
    /// </summary>
    public class ProfilePersistance : IProfilePersistance
    {
        /// <summary>
        /// Read from configuration on every access, not cached. If the "profile" entry is missing,
        /// the indexer yields null and reading ConnectionString throws NullReferenceException.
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
        /// Inserts a profile and returns the new ProfileId from the procedure's output parameter.
        /// The steps run in this order: open the connection, bind the parameters, save each
        /// service, then execute. Services are therefore stored even if the profile insert throws
        /// afterwards.
        /// </summary>
        public int AddNew(Profile profile)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_Profile_AddNew";

                sqlcon.Open();

                // The procedure assigns the new id to this output parameter, which is read back
                // after ExecuteNonQuery.
                cmd.Parameters.Add("@ProfileID",SqlDbType.Int).Direction = ParameterDirection.Output;

                // AddWithValue infers each SQL type from the .NET value, unlike Update, which
                // gives explicit VarChar and Bit types.
                cmd.Parameters.AddWithValue("@UserId", profile.UserID);
                cmd.Parameters.AddWithValue("@GenericUserId", profile.GenericUserId);
                cmd.Parameters.AddWithValue("@Name", profile.Name);
                cmd.Parameters.AddWithValue("@Title", profile.Title);
                // NoKP must not be null, since Contains is called on it. Dashes are removed and
                // the result trimmed, so "12-34-56" becomes "123456"; a value with no dash is sent
                // as it is, untrimmed. The cleaned value is also written back into the caller's
                // Profile.
                if (profile.NoKP.Contains("-"))
                {
                    profile.NoKP = profile.NoKP.Replace("-", string.Empty).Trim();
                }
                cmd.Parameters.AddWithValue("@NoKP", profile.NoKP);
                cmd.Parameters.AddWithValue("@MobileNo", profile.MobileNo);
                cmd.Parameters.AddWithValue("@PhoneNo", profile.PhoneNo);
                cmd.Parameters.AddWithValue("@FaxNo", profile.FaxNo);
                cmd.Parameters.AddWithValue("@Address", profile.Address);
                cmd.Parameters.AddWithValue("@City", profile.City);
                cmd.Parameters.AddWithValue("@Postcode", profile.Postcode);
                cmd.Parameters.AddWithValue("@Country", profile.Country);
                cmd.Parameters.AddWithValue("@State", profile.State);
                cmd.Parameters.AddWithValue("@Email", profile.Email);
                cmd.Parameters.AddWithValue("@UserName", profile.UserName);
                cmd.Parameters.AddWithValue("@IseAduan", profile.IseAduan);
                cmd.Parameters.AddWithValue("@IseCukai", profile.IseCukai);
                cmd.Parameters.AddWithValue("@IseKompaun", profile.IseKompaun);
                cmd.Parameters.AddWithValue("@IsePembekal", profile.IsePembekal);
                cmd.Parameters.AddWithValue("@IseRancang", profile.IseRancang);
                cmd.Parameters.AddWithValue("@IseLandskap", profile.IseLandskap);
                cmd.Parameters.AddWithValue("@IseBangunan", profile.IseBangunan);
                cmd.Parameters.AddWithValue("@IseKejuruteraan", profile.IseKejuruteraan);
                cmd.Parameters.AddWithValue("@IsRancangVerified", profile.IsRancangVerified);
                cmd.Parameters.AddWithValue("@IsLandskapVerified", profile.IsLandskapVerified);
                cmd.Parameters.AddWithValue("@IsKejuruteraanVerified", profile.IsKejuruteraanVerified);
                cmd.Parameters.AddWithValue("@IsBangunanVerified", profile.IsBangunanVerified);
                cmd.Parameters.AddWithValue("@IsTaxVerified", profile.IsTaxVerified);
                cmd.Parameters.AddWithValue("@PembekalNo", profile.PembekalNo);
                cmd.Parameters.AddWithValue("@CukaiNo", profile.CukaiNo);
                cmd.Parameters.AddWithValue("@VerificationCode", profile.VerificationCode);

                // Each service's Save inserts when its ProfileServicesId is 0 and updates
                // otherwise, using its own connection.
                if (profile.ServiceCollection != null)
                {
                    foreach (ProfileServices prfService in profile.ServiceCollection)
                    {
                        prfService.Save();
                    }
                }
                
                // Runs only after every service is saved; if any Save throws, the profile row is
                // never inserted.
                cmd.ExecuteNonQuery();
            
                // The unboxing cast needs the procedure to set the output to an int; a NULL output
                // arrives as DBNull and the cast throws InvalidCastException.
                return (int)cmd.Parameters["@ProfileId"].Value;
            }
        }

        /// <summary>
        /// Rewrites every column of the profile identified by ProfileId and saves its services. It
        /// returns true whenever it finishes, and database errors surface as exceptions.
        /// </summary>
        public bool Update(Profile profile)
        {
            // The connection is disposed by the using block around Open, so it is closed even when
            // ExecuteNonQuery throws.
            SqlConnection sqlcon = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = sqlcon;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "Sproc_Profile_Update";
            // ProfileId is the key the procedure updates by; the remaining parameters carry the
            // new values.
            cmd.Parameters.Add("@ProfileId", SqlDbType.Int).Value = profile.ProfileId;
            // Types are set explicitly here: VarChar for text and Bit for the flags.
            cmd.Parameters.Add("@Name", SqlDbType.VarChar).Value = profile.Name;
            cmd.Parameters.Add("@UserId", SqlDbType.VarChar).Value = profile.UserID;
            cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = profile.UserName;
            cmd.Parameters.Add("@GenericUserId", SqlDbType.VarChar).Value = profile.GenericUserId;
            cmd.Parameters.Add("@Title", SqlDbType.VarChar).Value = profile.Title;
            // Uses the same dash stripping as AddNew and again writes the cleaned NoKP back into
            // the profile; NoKP must not be null.
            if (profile.NoKP.Contains("-"))
            {
                profile.NoKP = profile.NoKP.Replace("-", string.Empty).Trim();
            }
            cmd.Parameters.Add("@NoKP", SqlDbType.VarChar).Value = profile.NoKP;
            cmd.Parameters.Add("@MobileNo", SqlDbType.VarChar).Value = profile.MobileNo;
            cmd.Parameters.Add("@PhoneNo", SqlDbType.VarChar).Value = profile.PhoneNo;
            cmd.Parameters.Add("@FaxNo", SqlDbType.VarChar).Value = profile.FaxNo;
            cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = profile.Address;
            cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = profile.City;
            cmd.Parameters.Add("@Postcode", SqlDbType.VarChar).Value = profile.Postcode;
            cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = profile.State;
            cmd.Parameters.Add("@Country", SqlDbType.VarChar).Value = profile.Country;
            cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = profile.Email;
            cmd.Parameters.Add("@IseAduan", SqlDbType.Bit).Value = profile.IseAduan;
            cmd.Parameters.Add("@IseCukai", SqlDbType.Bit).Value = profile.IseCukai;
            cmd.Parameters.Add("@IseKompaun", SqlDbType.Bit).Value = profile.IseKompaun;
            cmd.Parameters.Add("@IsePembekal", SqlDbType.Bit).Value = profile.IsePembekal;
            cmd.Parameters.Add("@IseRancang", SqlDbType.Bit).Value = profile.IseRancang;
            cmd.Parameters.Add("@IseLandskap", SqlDbType.Bit).Value = profile.IseLandskap;
            cmd.Parameters.Add("@IseBangunan", SqlDbType.Bit).Value = profile.IseBangunan;
            cmd.Parameters.Add("@IseKejuruteraan", SqlDbType.Bit).Value = profile.IseKejuruteraan;
            cmd.Parameters.Add("@IsRancangVerified", SqlDbType.Bit).Value = profile.IsRancangVerified;
            cmd.Parameters.Add("@IsLandskapVerified", SqlDbType.Bit).Value = profile.IsLandskapVerified;
            cmd.Parameters.Add("@IsKejuruteraanVerified", SqlDbType.Bit).Value = profile.IsKejuruteraanVerified;
            cmd.Parameters.Add("@IsBangunanVerified", SqlDbType.Bit).Value = profile.IsBangunanVerified;
            cmd.Parameters.Add("@IsTaxVerified", SqlDbType.Bit).Value = profile.IsTaxVerified;
            cmd.Parameters.Add("@PembekalNo", SqlDbType.VarChar).Value = profile.PembekalNo;
            cmd.Parameters.Add("@CukaiNo", SqlDbType.VarChar).Value = profile.CukaiNo;
            cmd.Parameters.Add("@VerificationCode", SqlDbType.VarChar).Value = profile.VerificationCode;
            
            // Services are saved before the connection is even opened, each through its own
            // connection, so they are written even if the profile update then fails.
            if (profile.ServiceCollection != null)
            {
                foreach (ProfileServices prfService in profile.ServiceCollection)
                {
                    prfService.Save();
                }
            }
            using (sqlcon)
            {
                sqlcon.Open();
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Deletes the profile rows matching UserID, not ProfileId, after deleting each service by
        /// its ProfileServicesId. Returns true whenever no exception is thrown, whether or not any
        /// row matched.
        /// </summary>
        public bool Delete(Profile profile)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_Profile_Delete_By_UserId";

                sqlcon.Open();

                cmd.Parameters.AddWithValue("@UserId", profile.UserID);
                // As in AddNew and Update, a profile with no collection has no services to delete.
                if (profile.ServiceCollection != null)
                {
                    foreach (ProfileServices services in profile.ServiceCollection)
                    {
                        // Each service's Delete logs an event and then deletes on its own
                        // connection; its result is not checked here.
                        services.Delete();
                    }
                }
                cmd.ExecuteNonQuery();

                sqlcon.Close();
            }

            return true;
        }

        /// <summary>
        /// Asks the procedure for the highest ProfileId and returns it from the output parameter.
        /// If the procedure leaves the output NULL, the value is DBNull and the cast throws
        /// InvalidCastException.
        /// </summary>
        public int GetMaxId()
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_Profile_Get_MaxProfileId";

                sqlcon.Open();

                // This output is the only parameter; the procedure takes no input.
                cmd.Parameters.Add("@ProfileId", SqlDbType.Int).Direction = ParameterDirection.Output;

                cmd.ExecuteNonQuery();

                return (int)cmd.Parameters["@ProfileId"].Value;
            }
        }

        #endregion

        internal int AddTemporary(Profile profile)
        {
            using (SqlConnection sqlcon = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlcon;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "Sproc_TempUserProfile_AddNew";

                sqlcon.Open();

                cmd.Parameters.Add("@TempUserProfileID", SqlDbType.Int).Direction = ParameterDirection.Output;

                cmd.Parameters.AddWithValue("@UserId", profile.UserID);
                cmd.Parameters.AddWithValue("@GenericUserId", profile.GenericUserId);
                cmd.Parameters.AddWithValue("@Name", profile.Name);
                cmd.Parameters.AddWithValue("@Title", profile.Title);
                // Here dash removal and trimming are separate steps, so NoKP is trimmed even
                // without a dash: " 12 " becomes "12". NoKP must still be non-null.
                if (profile.NoKP.Contains("-"))
                {
                    profile.NoKP = profile.NoKP.Replace("-", "");
                }
                profile.NoKP = profile.NoKP.Trim();
                cmd.Parameters.AddWithValue("@NoKP", profile.NoKP);
                cmd.Parameters.AddWithValue("@MobileNo", profile.MobileNo);
                cmd.Parameters.AddWithValue("@PhoneNo", profile.PhoneNo);
                cmd.Parameters.AddWithValue("@FaxNo", profile.FaxNo);
                cmd.Parameters.AddWithValue("@Address", profile.Address);
                cmd.Parameters.AddWithValue("@City", profile.City);
                cmd.Parameters.AddWithValue("@Postcode", profile.Postcode);
                cmd.Parameters.AddWithValue("@Country", profile.Country);
                cmd.Parameters.AddWithValue("@State", profile.State);
                cmd.Parameters.AddWithValue("@Email", profile.Email);
                cmd.Parameters.AddWithValue("@UserName", profile.UserName);
                cmd.Parameters.AddWithValue("@IseAduan", profile.IseAduan);
                cmd.Parameters.AddWithValue("@IseCukai", profile.IseCukai);
                cmd.Parameters.AddWithValue("@IseKompaun", profile.IseKompaun);
                cmd.Parameters.AddWithValue("@IsePembekal", profile.IsePembekal);
                cmd.Parameters.AddWithValue("@IseRancang", profile.IseRancang);
                cmd.Parameters.AddWithValue("@IseLandskap", profile.IseLandskap);
                cmd.Parameters.AddWithValue("@IseBangunan", profile.IseBangunan);
                cmd.Parameters.AddWithValue("@IseKejuruteraan", profile.IseKejuruteraan);
                cmd.Parameters.AddWithValue("@IsRancangVerified", profile.IsRancangVerified);
                cmd.Parameters.AddWithValue("@IsLandskapVerified", profile.IsLandskapVerified);
                cmd.Parameters.AddWithValue("@IsKejuruteraanVerified", profile.IsKejuruteraanVerified);
                cmd.Parameters.AddWithValue("@IsBangunanVerified", profile.IsBangunanVerified);
                cmd.Parameters.AddWithValue("@IsTaxVerified", profile.IsTaxVerified);
                cmd.Parameters.AddWithValue("@PembekalNo", profile.PembekalNo);
                cmd.Parameters.AddWithValue("@CukaiNo", profile.CukaiNo);
                cmd.Parameters.AddWithValue("@VerificationCode", profile.VerificationCode);               

                cmd.ExecuteNonQuery();

                // As in AddNew, a NULL output would make this cast throw InvalidCastException.
                return (int)cmd.Parameters["@TempUserProfileId"].Value;
            }
        }
    }
}
