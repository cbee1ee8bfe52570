/*
 * Reads and writes rows of the EService table through the "profile" connection string. Inserts and
 * updates go through stored procedures that take the same eleven EServices values; deletion takes
 * only the id. The three readers run inline SELECT statements and copy each row into a new
 * EServices object. Each method opens a connection of its own rather than sharing one, so no state
 * carries over between calls and they may be called in any order. The readers share one column
 * list and one mapping that tests for NULL by column position, so the SELECT text and those
 * positions must change together.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Collections;

namespace PRIROVEL.ValriLix.Domain
{
    public class EServicesPersistance : IEServicesPersistance
    {
        /// <summary>
        /// The "profile" entry is looked up again on every access. If the entry is missing,
        /// reading its ConnectionString throws NullReferenceException.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["profile"].ConnectionString;
            }
        }
        /// <summary>
        /// Inserts one service and returns the id that the procedure writes back. EServiceId on the
        /// argument is never sent; the new id comes only from the output parameter read after
        /// execution.
        /// </summary>
        public int AddNew(EServices services)
        {
            using (var sqlConn = new SqlConnection(ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                sqlComm.CommandText = "Sproc_EService_AddNew";
                sqlConn.Open();
                // Declared as Output so the procedure can hand back the new id. It carries no
                // input value.
                var param = sqlComm.Parameters.Add("@EServiceId", System.Data.SqlDbType.Int);
                param.Direction = System.Data.ParameterDirection.Output;

                // VarChar parameters have no size set, so each takes its length from the string
                // assigned. A null property leaves the parameter's Value null, which SQL Server
                // treats as not supplied: the procedure's default is used, or the call fails if
                // there is none.
                sqlComm.Parameters.Add("@ServiceName", System.Data.SqlDbType.VarChar).Value = services.ServiceName;
                sqlComm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar).Value = services.Description;
                sqlComm.Parameters.Add("@CreatedBy", System.Data.SqlDbType.VarChar).Value = services.CreatedBy;              
                sqlComm.Parameters.Add("@ServiceImagePath", System.Data.SqlDbType.VarChar).Value = services.ServiceImagePath;
                sqlComm.Parameters.Add("@ServiceKey", System.Data.SqlDbType.VarChar).Value = services.ServiceKey;
                sqlComm.Parameters.Add("@IsLocked", System.Data.SqlDbType.Bit).Value = services.IsLocked;
                sqlComm.Parameters.Add("@RequiredApproval", System.Data.SqlDbType.Bit).Value = services.RequiredApproval;
                sqlComm.Parameters.Add("@IsDefaultService", System.Data.SqlDbType.Bit).Value = services.IsDefaultService;


                sqlComm.Parameters.Add("@UserName", System.Data.SqlDbType.VarChar).Value = services.UserName;
                sqlComm.Parameters.Add("@Password", System.Data.SqlDbType.VarChar).Value = services.Password;
                sqlComm.Parameters.Add("@ServicesUrl", System.Data.SqlDbType.VarChar).Value = services.ServicesUrl;                

                sqlComm.ExecuteNonQuery();

                // The output value exists only after ExecuteNonQuery has run. The (int) cast
                // throws InvalidCastException if the procedure leaves it NULL.
                return (int)sqlComm.Parameters["@EServiceId"].Value;
            }
        }
        /// <summary>
        /// Overwrites the row whose id is services.EServiceId with all eleven values, CreatedBy
        /// included, and reports whether the procedure affected any row.
        /// </summary>
        public bool Update(EServices services)
        {
            using (var sqlConn = new SqlConnection(ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                sqlComm.CommandText = "Sproc_EService_Update";
                sqlConn.Open();

                sqlComm.Parameters.Add("@EServiceId", System.Data.SqlDbType.Int).Value = services.EServiceId;                
                sqlComm.Parameters.Add("@ServiceName", System.Data.SqlDbType.VarChar).Value = services.ServiceName;
                sqlComm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar).Value = services.Description;
                sqlComm.Parameters.Add("@CreatedBy", System.Data.SqlDbType.VarChar).Value = services.CreatedBy;              
                sqlComm.Parameters.Add("@ServiceImagePath", System.Data.SqlDbType.VarChar).Value = services.ServiceImagePath;
                sqlComm.Parameters.Add("@ServiceKey", System.Data.SqlDbType.VarChar).Value = services.ServiceKey;
                sqlComm.Parameters.Add("@IsLocked", System.Data.SqlDbType.Bit).Value = services.IsLocked;
                sqlComm.Parameters.Add("@RequiredApproval", System.Data.SqlDbType.Bit).Value = services.RequiredApproval;
                sqlComm.Parameters.Add("@IsDefaultService", System.Data.SqlDbType.Bit).Value = services.IsDefaultService;

                sqlComm.Parameters.Add("@UserName", System.Data.SqlDbType.VarChar).Value = services.UserName;
                sqlComm.Parameters.Add("@Password", System.Data.SqlDbType.VarChar).Value = services.Password;
                sqlComm.Parameters.Add("@ServicesUrl", System.Data.SqlDbType.VarChar).Value = services.ServicesUrl;

                // ExecuteNonQuery returns the affected-row count. A matched id gives 1 and so
                // true, and an unknown id gives 0 and so false. SQL Server reports -1 when the
                // procedure sets NOCOUNT ON, and that also gives true.
                if (sqlComm.ExecuteNonQuery() != 0)
                {
                    return true;
                }
                sqlConn.Close();

                return false;
            }
        }
       
        /// <summary>
        /// Removes the service with the given id through a stored procedure. Returns true when the
        /// row count is not zero, by the same rule as Update.
        /// </summary>
        public bool Delete(int servicesId)
        {
            using (var sqlConn = new SqlConnection(ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                sqlComm.CommandText = "Sproc_EServices_Delete";                
                sqlConn.Open();
                // AddWithValue infers the SQL type from the CLR int, so this parameter is sent as
                // Int, like the explicit Int used in AddNew and Update.
                sqlComm.Parameters.AddWithValue("@EServiceId", servicesId);

                if (sqlComm.ExecuteNonQuery() != 0)
                {
                    return true;
                }
                sqlConn.Close();

                return false;
            }
        }

        /// <summary>
        /// Returns every row of EService as a new list, unfiltered and in whatever order the server
        /// yields. An empty table gives an empty list, not null.
        /// </summary>
        public IList<EServices> GetAllServices()
        {
            var entity = new List<EServices>();
            using (var sqlConn = new SqlConnection(ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "Select EServiceId, ServiceName, Description, CreatedBy , CreatedDate, IsLocked , ServiceImagePath, ServicesUrl, UserName, ServiceKey, Password, RequiredApproval, IsDefaultService FROM [dbo].[EService]";
                
                sqlConn.Open();
                // CloseConnection ties the connection to the reader's lifetime. The surrounding
                // using still disposes the connection when the loop ends or throws.
                var r = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (r.Read())
                {
                    var eservices = new EServices();
                    int id = 0;
                    // The id is read through its text form. A NULL id becomes an empty string,
                    // TryParse fails and the id stays 0; a stored 42 parses to 42.
                    int.TryParse(r["EServiceId"].ToString(), out id);
                    eservices.EServiceId = id;
                    // Ordinals follow the SELECT list: 1 ServiceName, 2 Description, 3 CreatedBy,
                    // 6 ServiceImagePath, 7 ServicesUrl, 8 UserName, 9 ServiceKey and 10 Password.
                    // A NULL column is skipped, so that property keeps whatever a new EServices
                    // starts with. Reordering the column list without updating these numbers would
                    // test the wrong columns.
                    if (!r.IsDBNull(1))
                    {
                        eservices.ServiceName = (string)r["ServiceName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(2))
                    {
                        eservices.Description = (string)r["Description"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(3))
                    {
                        eservices.CreatedBy = (string)r["CreatedBy"] ?? String.Empty;
                    }
                    // CreatedDate, IsLocked, RequiredApproval and IsDefaultService are cast with
                    // no NULL check. A NULL in any of them throws InvalidCastException, and no
                    // list is returned.
                    eservices.CreatedDate = (DateTime)r["CreatedDate"];
                    eservices.IsLocked = (bool)r["IsLocked"];
                    if (!r.IsDBNull(6))
                    {
                        eservices.ServiceImagePath = (string)r["ServiceImagePath"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(7))
                    {
                        eservices.ServicesUrl = (string)r["ServicesUrl"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(8))
                    {
                        eservices.UserName = (string)r["UserName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(9))
                    {
                        eservices.ServiceKey = (string)r["ServiceKey"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(10))
                    {
                        eservices.Password = (string)r["Password"] ?? String.Empty;
                    }
                    eservices.RequiredApproval = (bool)r["RequiredApproval"] ;
                    eservices.IsDefaultService = (bool)r["IsDefaultService"];
                    entity.Add(eservices);
                }
 
            }
            return entity;
        }
                
        /// <summary>
        /// Looks up one service by id with a parameterized SELECT. It uses the same column list and
        /// row mapping as GetAllServices.
        /// </summary>
        public EServices GetServices(int serviceId)
        {                        
            // This connection sits outside any using block. It is closed through the reader below,
            // whose CloseConnection behavior shuts it when the reader is disposed.
            var sqlConn = new SqlConnection(ConnectionString);            
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            sqlComm.CommandType = System.Data.CommandType.Text;
            sqlComm.CommandText = "Select EServiceId, ServiceName, Description, CreatedBy , CreatedDate, IsLocked , ServiceImagePath, ServicesUrl, UserName, ServiceKey, Password, RequiredApproval, IsDefaultService FROM [dbo].[EService] WHERE [EServiceId]=@EServiceId";
            // An id that no row has gives null.
            sqlComm.Parameters.AddWithValue("@EServiceId", serviceId);

            sqlConn.Open();
            using (var r = sqlComm.ExecuteReader(CommandBehavior.CloseConnection))
            {
                // The loop returns on its first row, so at most one row is mapped. Leaving the
                // using block by that return disposes the reader, which closes the connection.
                while (r.Read())
                {
                    var eservices = new EServices();
                    int id = 0;
                    int.TryParse(r["EServiceId"].ToString(), out id);
                    eservices.EServiceId = id;
                    if (!r.IsDBNull(1))
                    {
                        eservices.ServiceName = (string)r["ServiceName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(2))
                    {
                        eservices.Description = (string)r["Description"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(3))
                    {
                        eservices.CreatedBy = (string)r["CreatedBy"] ?? String.Empty;
                    }
                    eservices.CreatedDate = (DateTime)r["CreatedDate"];
                    eservices.IsLocked = (bool)r["IsLocked"];
                    if (!r.IsDBNull(6))
                    {
                        eservices.ServiceImagePath = (string)r["ServiceImagePath"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(7))
                    {
                        eservices.ServicesUrl = (string)r["ServicesUrl"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(8))
                    {
                        eservices.UserName = (string)r["UserName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(9))
                    {
                        eservices.ServiceKey = (string)r["ServiceKey"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(10))
                    {
                        eservices.Password = (string)r["Password"] ?? String.Empty;
                    }
                    eservices.RequiredApproval = (bool)r["RequiredApproval"];
                    eservices.IsDefaultService = (bool)r["IsDefaultService"];
                    return eservices;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the rows whose IsApproved is 0, mapped as in GetAllServices. IsApproved is only
        /// filtered on and is not copied. A row with NULL IsApproved does not match "= 0" in SQL
        /// and is left out. The declared type is the non-generic IEnumerable, so callers must cast
        /// each item back to EServices.
        /// </summary>
        public IEnumerable GetAllServicesForVerify()
        {
            var entity = new List<EServices>();
            using (var sqlConn = new SqlConnection(ConnectionString))
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "Select EServiceId, ServiceName, Description, CreatedBy , CreatedDate, IsLocked , ServiceImagePath, ServicesUrl, UserName, ServiceKey, Password, RequiredApproval, IsDefaultService FROM [dbo].[EService] WHERE [IsApproved] = 0";
                
                sqlConn.Open();
                var r = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
                while (r.Read())
                {
                    var eservices = new EServices();
                    int id = 0;
                    int.TryParse(r["EServiceId"].ToString(), out id);
                    eservices.EServiceId = id;
                    if (!r.IsDBNull(1))
                    {
                        eservices.ServiceName = (string)r["ServiceName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(2))
                    {
                        eservices.Description = (string)r["Description"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(3))
                    {
                        eservices.CreatedBy = (string)r["CreatedBy"] ?? String.Empty;
                    }
                    // As in GetAllServices, a NULL in this or the other three unchecked columns
                    // throws InvalidCastException.
                    eservices.CreatedDate = (DateTime)r["CreatedDate"];
                    eservices.IsLocked = (bool)r["IsLocked"];
                    if (!r.IsDBNull(6))
                    {
                        eservices.ServiceImagePath = (string)r["ServiceImagePath"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(7))
                    {
                        eservices.ServicesUrl = (string)r["ServicesUrl"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(8))
                    {
                        eservices.UserName = (string)r["UserName"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(9))
                    {
                        eservices.ServiceKey = (string)r["ServiceKey"] ?? String.Empty;
                    }
                    if (!r.IsDBNull(10))
                    {
                        eservices.Password = (string)r["Password"] ?? String.Empty;
                    }
                    eservices.RequiredApproval = (bool)r["RequiredApproval"];
                    eservices.IsDefaultService = (bool)r["IsDefaultService"];
                    entity.Add(eservices);
                }
 
            }
            // When no row is waiting, this is an empty list, never null.
            return entity;
        }
    }
}
