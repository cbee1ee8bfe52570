using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    /// <summary>
    /// What the tests share: a filled-in profile, the change log events of a user, and plain
    /// parameterised SQL for the rows the library writes but never reads, or reads but never writes.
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
