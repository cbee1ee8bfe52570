/*
 * Loads user profiles from the [dbo].[Profile] table of a SQL Server database and copies each row
 * onto a Profile object, one column at a time. The three single-profile lookups, by numeric id, by
 * GenericUserId and by NoKP, keep only the first matching row. They then attach that profile's
 * services, fetched through the shared psPersis helper with the GenericUserId just read. The list
 * methods return every matching row without services, and GetMaxProfileID returns the number one
 * above the highest stored id. Each method opens its own connection from the "profile"
 * configuration entry inside a using block, so no connection is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlClient;

using System.Configuration;

namespace PRIROVEL.ValriLix.Domain
{
    public class ProfileRepository : IProfileRepository
    {
        /// <summary>
        /// Created once per repository and reused on every call, this is the only state the methods
        /// share. Only GetUserProfile(int), GetUserProfileByGenUID and GetUserProfile(string) use
        /// it, which is why profiles returned in lists carry no services.
        /// </summary>
        private ProfileServicesPersistance psPersis = new ProfileServicesPersistance();

        /// <summary>
        /// Read on each call, before any connection is opened. If the configuration has no
        /// connection string named "profile", the ConnectionStrings indexer returns null, and
        /// reading ConnectionString from it throws a NullReferenceException before the database is
        /// reached.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["profile"].ConnectionString;
            }
        }

        /// <summary>
        /// Get Profile User
        /// </summary>
        public Profile GetUserProfile(int profileId)
        {
            // Built before the query so the read loop can fill it. If no row matches, it is
            // dropped and the method returns null, so callers must test for null rather than for
            // an empty Profile.
            Profile profileUser = new Profile();
            // Holds the services fetched for this profile until they are copied into
            // ServiceCollection. It is a new list on each call, so services from an earlier lookup
            // cannot carry over.
            List<ProfileServices> ps = new List<ProfileServices>();

            // The using block disposes the connection on every way out of the method: the early
            // return inside the read loop, the fall-through return of null, and any exception
            // thrown by the query or by a column conversion.
            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();

                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                // The column list is the same in every query of this class and must stay in step
                // with the mapping below. Each dr["..."] lookup reads by name, so a column removed
                // here makes that lookup throw an IndexOutOfRangeException naming the missing
                // column.
                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                // The id is an int, so the appended text holds only digits and an optional leading
                // minus sign. An id of 42 gives "... From [dbo].[Profile] WHERE [ProfileId] = 42".
                sbSql.Append(" From [dbo].[Profile] WHERE [ProfileId] = " + profileId.ToString());
                sqlComm.CommandText = sbSql.ToString();

                // The connection is opened only after the command text is complete. It must be
                // open before ExecuteReader, or that call throws an InvalidOperationException.
                sqlConn.Open();

                // CommandBehavior.CloseConnection ties the connection to the reader, so closing
                // the reader closes the connection too. The using block around the connection also
                // closes it when the method exits.
                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                // Although written as a loop, the body returns on the first row, so it acts as an
                // if. When several rows match, only the first one the server sends is mapped, and
                // with no ORDER BY the server decides which row comes first.
                while (dr.Read())
                {
                    // Convert.ToInt32 accepts any numeric column value that fits in an int. It has
                    // no DBNull check, so the mapping relies on ProfileId never being NULL.
                    profileUser.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    // A NULL column skips the assignment and leaves the property at whatever the
                    // Profile constructor set. The (string) cast requires a character column and
                    // throws an InvalidCastException for any other type. Every text column below
                    // follows the same pattern.
                    if (!Convert.IsDBNull(dr["UserId"])) profileUser.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) profileUser.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) profileUser.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) profileUser.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) profileUser.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) profileUser.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) profileUser.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) profileUser.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) profileUser.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) profileUser.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) profileUser.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) profileUser.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) profileUser.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) profileUser.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) profileUser.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    // GenericUserId must be assigned before the service lookup below, which uses
                    // it as the key. If this column is NULL, the lookup receives whatever default
                    // the Profile constructor gave the property.
                    if (!Convert.IsDBNull(dr["GenericUserId"])) profileUser.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    // The flag columns are converted without a DBNull check. Convert.ToBoolean
                    // throws an InvalidCastException on DBNull, so a NULL in any flag aborts the
                    // whole lookup. A bit column converts to true or false, and an integer column
                    // converts to true for any non-zero value.
                    profileUser.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    profileUser.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    profileUser.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    profileUser.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    profileUser.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    profileUser.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    profileUser.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    profileUser.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    profileUser.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    profileUser.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    profileUser.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    profileUser.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    profileUser.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    // Like the earlier text columns, a NULL UserName or VerificationCode keeps the
                    // Profile default instead of becoming an empty string.
                    if (!Convert.IsDBNull(dr["UserName"])) profileUser.UserName = (string)dr["UserName"] ?? string.Empty;
                    if (!Convert.IsDBNull(dr["VerificationCode"])) profileUser.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    // Services are fetched through psPersis using the GenericUserId read from this
                    // row, not the id passed in. The call runs while this method's reader is still
                    // open.
                    ps.AddRange(psPersis.GetAllProfileServices(profileUser.GenericUserId));

                    // Each fetched service is appended to the profile's ServiceCollection, which
                    // must already exist once the Profile is constructed. Duplicates returned by
                    // the lookup are kept as they are.
                    foreach (ProfileServices thisps in ps)
                    {
                        profileUser.ServiceCollection.Add(thisps);
                    }

                    // Returning here leaves both the loop and the using block, so Dispose closes
                    // the connection. The Close call below runs only when the reader produced no
                    // row.
                    return profileUser;
                }

                sqlConn.Close();
            }

            // Null means no profile has this id.
            return null;
        }

        /// <summary>
        /// Get Profile User
        /// </summary>
        public Profile GetUserProfileByGenUID(string genericUserId)
        {
            // Fills the profile the same way as GetUserProfile(int). Here the key is the
            // GenericUserId text, sent as a command parameter rather than written into the SQL.
            Profile profileUser = new Profile();
            List<ProfileServices> ps = new List<ProfileServices>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();

                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName], [VerificationCode]");
                sbSql.Append(" From [dbo].[Profile] WHERE [GenericUserId]= @GenericUserId");
                // A null genericUserId is sent as an empty string, so it matches only rows whose
                // GenericUserId is empty, and otherwise the method returns null. AddWithValue
                // infers an nvarchar parameter from the .NET string.
                sqlComm.Parameters.AddWithValue("@GenericUserId", genericUserId ?? string.Empty);
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                // Only the first matching row is mapped and returned. If several profiles share
                // one GenericUserId, the row order the server sends decides which one comes back.
                while (dr.Read())
                {
                    profileUser.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) profileUser.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) profileUser.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) profileUser.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) profileUser.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) profileUser.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) profileUser.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) profileUser.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) profileUser.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) profileUser.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) profileUser.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) profileUser.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) profileUser.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) profileUser.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) profileUser.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) profileUser.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) profileUser.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    profileUser.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    profileUser.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    profileUser.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    profileUser.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    profileUser.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    profileUser.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    profileUser.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    profileUser.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    profileUser.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    profileUser.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    profileUser.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    profileUser.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    profileUser.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) profileUser.UserName = (string)dr["UserName"] ?? string.Empty;
                      if (!Convert.IsDBNull(dr["VerificationCode"])) profileUser.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    // The services are looked up with the GenericUserId read from the row rather
                    // than with the argument.
                    ps.AddRange(psPersis.GetAllProfileServices(profileUser.GenericUserId));

                    foreach (ProfileServices thisps in ps)
                    {
                        profileUser.ServiceCollection.Add(thisps);
                    }


                    return profileUser;
                }

                sqlConn.Close();
            }

            // Null means no profile carries this GenericUserId, which includes the case of a null
            // argument.
            return null;
        }
        /// <summary>
        /// Method to get the newest Profile 
        /// </summary>
        public int GetMaxProfileID()
        {
            // The value 0 is returned only if the reader yields no row. A MAX query always
            // yields one row.
            int newProfile = 0;
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                // Opening the connection before the command text is set is harmless, because only
                // ExecuteReader needs the connection open.
                conn.Open();
                comm.CommandType = CommandType.Text;
                // This takes the highest id, so after a delete or a gap the number still comes
                // after that of every stored profile. With 42 as the highest id the method returns
                // 43, and with an empty table it returns 1.
                comm.CommandText = "SELECT ISNULL(MAX(ProfileId), 0) AS 'TopProfileId' FROM [dbo].[Profile]";
                comm.ExecuteNonQuery();
                SqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // MAX of the int column returns an int, so the direct cast matches the column type.
                    newProfile = (int)dr["TopProfileId"] + 1;
                }
            }

            // The value is one above the highest ProfileId at the moment of the query. Nothing in
            // this method inserts a row with it.
            return newProfile;
        }

        /// <summary>
        /// Get Profile User
        /// </summary>
        public Profile GetUserProfile(string icNo)
        {
            // Finds a profile by NoKP and fills it exactly like the other single-profile lookups,
            // including the attached services. It returns null when nothing matches.
            Profile profileUser = new Profile();
            List<ProfileServices> ps = new List<ProfileServices>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();

                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                // LIKE is given the argument unchanged, and no wildcards are added. "900101"
                // therefore matches only NoKP values equal to it, while "9001%" matches any NoKP
                // starting with 9001, and an underscore in the argument matches any single
                // character. A null icNo becomes an empty pattern, which matches only empty NoKP
                // values.
                sbSql.Append(" From [dbo].[Profile] WHERE [NoKP] LIKE @NoKP");
                sqlComm.Parameters.AddWithValue("@NoKP", icNo ?? string.Empty);
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                // With a wildcard pattern several rows can match. Only the first is mapped and
                // returned, and the rest are ignored.
                while (dr.Read())
                {
                    profileUser.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) profileUser.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) profileUser.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) profileUser.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) profileUser.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) profileUser.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) profileUser.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) profileUser.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) profileUser.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) profileUser.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) profileUser.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) profileUser.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) profileUser.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) profileUser.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) profileUser.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) profileUser.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) profileUser.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    profileUser.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    profileUser.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    profileUser.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    profileUser.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    profileUser.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    profileUser.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    profileUser.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    profileUser.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    profileUser.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    profileUser.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    profileUser.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    profileUser.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    profileUser.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) profileUser.UserName = (string)dr["UserName"] ?? string.Empty;
                      if (!Convert.IsDBNull(dr["VerificationCode"])) profileUser.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    // Services are keyed by the GenericUserId of the matched row, not by the NoKP
                    // that was searched.
                    ps.AddRange(psPersis.GetAllProfileServices(profileUser.GenericUserId));

                    foreach (ProfileServices thisps in ps)
                    {
                        profileUser.ServiceCollection.Add(thisps);
                    }


                    return profileUser;
                }

                sqlConn.Close();
            }

            // Null means no NoKP matched the pattern.
            return null;
        }

        /// <summary>
        /// Get All Profile
        /// </summary>
        public IList<Profile> GetAllUserProfile()
        {
            // Starts empty and is returned as is when the table has no rows, so the caller gets an
            // empty list and not null.
            List<Profile> profileUser = new List<Profile>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                // With no WHERE and no ORDER BY, every profile in the table is read, in whatever
                // order the server returns the rows.
                sbSql.Append(" From [dbo].[Profile]");
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // A new Profile is made for each row, so every list entry is a separate
                    // object. Unlike the single lookups, no services are loaded, so
                    // ServiceCollection stays as the constructor left it.
                    Profile objPro = new Profile();

                    objPro.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) objPro.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) objPro.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) objPro.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) objPro.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) objPro.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) objPro.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) objPro.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) objPro.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) objPro.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) objPro.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) objPro.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) objPro.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) objPro.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) objPro.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) objPro.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) objPro.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    // As in the single lookups, a NULL in any flag column makes Convert.ToBoolean
                    // throw. One such row ends the method, and no partial list is returned.
                    objPro.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    objPro.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    objPro.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    objPro.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    objPro.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    objPro.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    objPro.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    objPro.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    objPro.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    objPro.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    objPro.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    objPro.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    objPro.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) objPro.UserName = (string)dr["UserName"] ?? string.Empty;
                    if (!Convert.IsDBNull(dr["VerificationCode"])) objPro.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    profileUser.Add(objPro);
                }

                // Reached after the last row. It closes the connection held by the reader before
                // the using block disposes it.
                sqlConn.Close();
            }

            return profileUser;
        }

        /// <summary>
        /// Get All Profile True By Aduan
        /// </summary>
        public IList<Profile> GetAllUserProfile(bool isAduan)
        {
            // Splits the profiles on the IseAduan flag. Both branches write the comparison value
            // into the SQL text, so this command has no parameters.
            List<Profile> profileUser = new List<Profile>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                sbSql.Append(" From [dbo].[Profile]");
                // true selects rows with IseAduan = 1, and false selects rows where IseAduan != 1.
                // A row with a NULL IseAduan satisfies neither comparison under SQL's three-valued
                // logic, so it appears in neither list.
                if (isAduan)
                {
                    sbSql.Append(" WHERE [IseAduan] = 1");
                }
                else
                {
                    // If IseAduan is an integer column rather than a bit, a stored value of 2
                    // lands in this false list, even though Convert.ToBoolean below maps it to
                    // true on the Profile.
                    sbSql.Append(" WHERE [IseAduan] != 1");
                }
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    Profile objPro = new Profile();

                    objPro.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) objPro.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) objPro.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) objPro.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) objPro.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) objPro.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) objPro.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) objPro.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) objPro.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) objPro.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) objPro.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) objPro.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) objPro.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) objPro.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) objPro.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) objPro.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) objPro.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    objPro.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    objPro.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    objPro.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    objPro.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    objPro.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    objPro.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    objPro.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    objPro.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    objPro.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    objPro.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    objPro.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    objPro.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    objPro.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) objPro.UserName = (string)dr["UserName"] ?? string.Empty;
                    if (!Convert.IsDBNull(dr["VerificationCode"])) objPro.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    profileUser.Add(objPro);
                }

                sqlConn.Close();
            }

            return profileUser;
        }

        /// <summary>
        /// Get All Profile By IC
        /// </summary>
        public IList<Profile> GetAllUserProfileByIC(string icNo, string fullName)
        {
            // Searches profiles by NoKP, by Name, or by both. A filter that is null or empty is
            // left out of the query.
            List<Profile> profileUser = new List<Profile>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                sbSql.Append(" From [dbo].[Profile]");
                // whereSql holds the keyword for the next condition. It starts as " WHERE " and
                // becomes " AND " once a condition has been added, so the clauses join correctly
                // in any combination of filters.
                string whereSql = " WHERE ";
                // The emptiness test uses the untrimmed text, but the parameter gets the trimmed
                // text. An argument of only spaces passes the test and becomes an empty pattern,
                // which matches only empty NoKP values.
                if (!string.IsNullOrEmpty(icNo))
                {
                    sbSql.Append(whereSql + "[NoKP] LIKE @NoKP");
                    // Trimming strips leading and trailing spaces, so " 900101 " searches for
                    // "900101". Any wildcards must come from the caller.
                    sqlComm.Parameters.AddWithValue("@NoKP", icNo.Trim());
                    whereSql = " AND ";
                }

                if (!string.IsNullOrEmpty(fullName))
                {
                    // Name is the last possible condition, so whereSql does not need updating
                    // after it.
                    sbSql.Append(whereSql + "[Name] LIKE @Name");
                    sqlComm.Parameters.AddWithValue("@Name", fullName.Trim());
                }
                // With icNo "8501%" and fullName "%AB%", the text ends "From [dbo].[Profile] WHERE
                // [NoKP] LIKE @NoKP AND [Name] LIKE @Name". With only fullName it ends " WHERE
                // [Name] LIKE @Name". With neither, no WHERE is added and every profile is
                // returned.
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    Profile objPro = new Profile();

                    objPro.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) objPro.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) objPro.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) objPro.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) objPro.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) objPro.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) objPro.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) objPro.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) objPro.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) objPro.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) objPro.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) objPro.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) objPro.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) objPro.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) objPro.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) objPro.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) objPro.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    objPro.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    objPro.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    objPro.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    objPro.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    objPro.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    objPro.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    objPro.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    objPro.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    objPro.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    objPro.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    objPro.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    objPro.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    objPro.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) objPro.UserName = (string)dr["UserName"] ?? string.Empty;
                    if (!Convert.IsDBNull(dr["VerificationCode"])) objPro.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    // No services are attached to profiles found by this search. When nothing
                    // matches, the list is returned empty.
                    profileUser.Add(objPro);
                }

                sqlConn.Close();
            }

            return profileUser;
        }

        /// <summary>
        /// Get All Profile By IC
        /// </summary>
        public IList<Profile> GetAllUserProfile(string fullName, string icNo, string email)
        {
            // Runs the same optional-filter search as GetAllUserProfileByIC, with an extra Email
            // filter. The parameter order here starts with fullName, while GetAllUserProfileByIC
            // takes icNo first, so positional arguments must match the overload being called.
            List<Profile> profileUser = new List<Profile>();

            using (SqlConnection sqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConn;

                StringBuilder sbSql = new StringBuilder("Select [ProfileId],[UserId],[Name],[NoKP],[Address],[City],[Country],[State],");
                sbSql.Append("[Postcode],[FaxNo],[PhoneNo],[MobileNo],[Email],[Title],[PembekalNo],[CukaiNo],[GenericUserId], ");
                sbSql.Append("[IseCukai],[IseAduan],[IseKompaun],[IsePembekal],");
                sbSql.Append("[IseRancang],[IseLandskap],[IseBangunan],[IseKejuruteraan],");
                sbSql.Append("[IsRancangVerified],[IsLandskapVerified],[IsKejuruteraanVerified],");
                sbSql.Append("[IsBangunanVerified],[IsTaxVerified],[UserName],[VerificationCode]");
                sbSql.Append(" From [dbo].[Profile]");
                // Conditions are appended in the order NoKP, Name, Email, whatever the parameter
                // order. With only fullName and email set, the clause is " WHERE [Name] LIKE @Name
                // AND [Email] LIKE @Email".
                string whereSql = " WHERE ";
                if (!string.IsNullOrEmpty(icNo))
                {
                    sbSql.Append(whereSql + "[NoKP] LIKE @NoKP");
                    sqlComm.Parameters.AddWithValue("@NoKP", icNo.Trim());
                    whereSql = " AND ";
                }

                if (!string.IsNullOrEmpty(fullName))
                {
                    sbSql.Append(whereSql + "[Name] LIKE @Name");
                    sqlComm.Parameters.AddWithValue("@Name", fullName.Trim());
                    // whereSql must switch to " AND " here, because an Email condition may still
                    // follow.
                    whereSql = " AND ";
                }

                if (!string.IsNullOrEmpty(email))
                {
                    sbSql.Append(whereSql + "[Email] LIKE @Email");
                    // The email is trimmed like the other filters. Without wildcards it matches
                    // only Email values equal to the trimmed text.
                    sqlComm.Parameters.AddWithValue("@Email", email.Trim());
                }
                // When all three filters are null or empty, no WHERE is added and the whole table
                // is read.
                sqlComm.CommandText = sbSql.ToString();

                sqlConn.Open();

                SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    Profile objPro = new Profile();

                    objPro.ProfileId = Convert.ToInt32(dr["ProfileId"]);

                    if (!Convert.IsDBNull(dr["UserId"])) objPro.UserID = (string)dr["UserId"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Name"])) objPro.Name = (string)dr["Name"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["NoKP"])) objPro.NoKP = (string)dr["NoKP"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Address"])) objPro.Address = (string)dr["Address"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["City"])) objPro.City = (string)dr["City"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Country"])) objPro.Country = (string)dr["Country"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["State"])) objPro.State = (string)dr["State"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Postcode"])) objPro.Postcode = (string)dr["Postcode"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["FaxNo"])) objPro.FaxNo = (string)dr["FaxNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PhoneNo"])) objPro.PhoneNo = (string)dr["PhoneNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["MobileNo"])) objPro.MobileNo = (string)dr["MobileNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Email"])) objPro.Email = (string)dr["Email"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["Title"])) objPro.Title = (string)dr["Title"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["PembekalNo"])) objPro.PembekalNo = (string)dr["PembekalNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["CukaiNo"])) objPro.CukaiNo = (string)dr["CukaiNo"] ?? string.Empty;

                    if (!Convert.IsDBNull(dr["GenericUserId"])) objPro.GenericUserId = (string)dr["GenericUserId"] ?? string.Empty;

                    objPro.IseCukai = Convert.ToBoolean(dr["IseCukai"]);
                    objPro.IseAduan = Convert.ToBoolean(dr["IseAduan"]);
                    objPro.IseKompaun = Convert.ToBoolean(dr["IseKompaun"]);
                    objPro.IsePembekal = Convert.ToBoolean(dr["IsePembekal"]);
                    objPro.IseRancang = Convert.ToBoolean(dr["IseRancang"]);
                    objPro.IseLandskap = Convert.ToBoolean(dr["IseLandskap"]);
                    objPro.IseBangunan = Convert.ToBoolean(dr["IseBangunan"]);
                    objPro.IseKejuruteraan = Convert.ToBoolean(dr["IseKejuruteraan"]);
                    objPro.IsRancangVerified = Convert.ToBoolean(dr["IsRancangVerified"]);
                    objPro.IsLandskapVerified = Convert.ToBoolean(dr["IsLandskapVerified"]);
                    objPro.IsKejuruteraanVerified = Convert.ToBoolean(dr["IsKejuruteraanVerified"]);
                    objPro.IsBangunanVerified = Convert.ToBoolean(dr["IsBangunanVerified"]);
                    objPro.IsTaxVerified = Convert.ToBoolean(dr["IsTaxVerified"]);
                    if (!Convert.IsDBNull(dr["UserName"])) objPro.UserName = (string)dr["UserName"] ?? string.Empty;
                    if (!Convert.IsDBNull(dr["VerificationCode"])) objPro.VerificationCode = (string)dr["VerificationCode"] ?? string.Empty;

                    // Each matching row becomes its own Profile without services. The list stays
                    // empty, not null, when no row matches.
                    profileUser.Add(objPro);
                }

                sqlConn.Close();
            }

            return profileUser;
        }
    }
}
