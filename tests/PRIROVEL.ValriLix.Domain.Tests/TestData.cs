using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    /// <summary>
    /// What the tests share: a filled-in profile, the change log events of a user, and plain
    /// parameterised SQL for the rows the library writes but never reads, or reads but never writes,
    /// and the count of connections to the SQL Server stand-in still open.
    /// </summary>
    internal static class TestData
    {
        internal static Profile NewProfile(string genericUserId, string name, string noKP)
        {
            Profile profile = new Profile
            {
                GenericUserId = genericUserId,
                UserName = genericUserId,
                Name = name,
                NoKP = noKP,
                Email = genericUserId + "@mail.example",
                City = "Kuala Lumpur",
            };
            profile.ServiceCollection.Add(new ProfileServices { GenericUserId = genericUserId, Title = "eCukai" });
            return profile;
        }

        internal static List<int> Events(string userId)
        {
            return new ChangeLogPersistance().GetAllChangeLog(userId).Select(c => c.EventId).ToList();
        }

        /// <summary>
        /// This machine's established TCP connections to the stand-in's port, from the kernel's
        /// tables: a connection that the library closed is no longer among them.
        /// </summary>
        internal static int OpenConnections()
        {
            string remote = ":" + StandInServers.Port.ToString("X4");
            return File.ReadLines("/proc/net/tcp").Concat(File.ReadLines("/proc/net/tcp6"))
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(fields => fields[2].EndsWith(remote) && fields[3] == "01");
        }

        internal static object Scalar(string sql, params object[] namesAndValues)
        {
            using (SqlConnection cxn = new SqlConnection(ConfigurationManager.ConnectionStrings["profile"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(sql, cxn);
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                cxn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
