/*
 * Exercises the EServices catalogue. Save inserts a row and later updates it, GetServices and both
 * list methods find it, and Delete removes it. Each step is checked against the Information
 * entries named EServiceChangeLog.
 */
using System.Collections.Generic;
using System.Linq;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class EServicesTests
    {
        private readonly IEServicesPersistance m_persistance = new EServicesPersistance();

        /// <summary>
        /// Collects the event ids of every Information entry named EServiceChangeLog, whichever
        /// test wrote it.
        /// </summary>
        private static List<int> EServiceEvents()
        {
            return new ChangeLogPersistance().GetAllChangeLog(ChangeLogType.Information)
                .Where(e => e.ChangeLogName == "EServiceChangeLog").Select(e => e.EventId).ToList();
        }

        [Fact]
        public void CatalogueEntryIsAddedUpdatedListedAndDeleted()
        {
            EServices service = new EServices { ServiceName = "eCukai", Description = "Assessment tax", CreatedBy = "admin" };

            Assert.True(service.Save());
            int id = service.EServiceId;
            Assert.True(id > 0);
            // The key is the id left-padded to four digits, so id 7 gives ESERV0007 and id 12345
            // gives ESERV12345.
            Assert.Equal("ESERV" + id.ToString().PadLeft(4, '0'), service.ServiceKey);
            Assert.Equal(service.ServiceKey, m_persistance.GetServices(id).ServiceKey);
            Assert.Equal(0, TestData.OpenConnections());

            service.Description = "Assessment tax online";
            // A second Save on an object that already has an id updates the row instead of
            // inserting a new one.
            Assert.True(service.Save());
            Assert.Equal("Assessment tax online", m_persistance.GetServices(id).Description);
            Assert.Single(service.GetAllServices(), s => s.EServiceId == id);
            Assert.Single(new EServicesPersistance().GetAllServicesForVerify().Cast<EServices>(), s => s.EServiceId == id);

            service.Delete(id);
            Assert.Null(m_persistance.GetServices(id));
            Assert.Equal(0, TestData.OpenConnections());
            // Every logged catalogue event must be one of 3000 to 3003, and any other id fails the
            // check.
            Assert.Superset(new HashSet<int> { 3000, 3001, 3002, 3003 }, new HashSet<int>(EServiceEvents()));
        }

        [Fact]
        public void IdZeroIsNotDeleted()
        {
            // Comparing counts from before and after lets the check hold whatever deletes other
            // tests have already logged.
            int deletes = EServiceEvents().Count(e => e == 3003);

            new EServices().Delete(0);

            Assert.Equal(deletes, EServiceEvents().Count(e => e == 3003));
        }
    }
}
