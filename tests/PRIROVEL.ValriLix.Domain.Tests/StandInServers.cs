using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using SqlServerStandIn;
using Xunit;

[assembly: AssemblyFixture(typeof(PRIROVEL.ValriLix.Domain.Tests.StandInServers))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIROVEL.ValriLix.Domain.Tests
{
    /// <summary>
    /// Hosts the SQL Server stand-in, with sql/schema.sql loaded, on the port that the "profile"
    /// connection string of App.config names, for the whole test run.
    /// </summary>
    public class StandInServers : IDisposable
    {
        private readonly TdsServer m_sqlServer;

        public StandInServers()
        {
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql");
            m_sqlServer = new TdsServer(Port, new SqlEngine(schema));
            m_sqlServer.Start();
        }

        /// <summary>The port of the "profile" connection string's data source.</summary>
        internal static int Port
        {
            get
            {
                string dataSource = new SqlConnectionStringBuilder(
                    ConfigurationManager.ConnectionStrings["profile"].ConnectionString).DataSource;
                return int.Parse(dataSource.Substring(dataSource.IndexOf(',') + 1));
            }
        }

        public void Dispose()
        {
            m_sqlServer.Stop();
        }
    }
}
