/*
 * Writes entries through ChangeLog.ChangeLogEvent and reads them back with ChangeLogPersistance.
 * The tests check per-user order, field mapping, the results of update and delete, and how a
 * missing user id is stored. Several of them also assert that TestData.OpenConnections() is zero
 * after the reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class ChangeLogTests
    {
        private readonly IChangeLogPersistance m_persistance = new ChangeLogPersistance();

        [Fact]
        public void LoggedEventsAreListedForTheirUserNewestFirst()
        {
            ChangeLog log = new ChangeLog("TestLog");
            log.ChangeLogEvent(ChangeLogType.Warning, 77, "first", "log-user-1");
            // The pause gives the two entries different created times, and the newest-first order
            // checked below depends on that.
            Thread.Sleep(20);
            log.ChangeLogEvent(ChangeLogType.Critical, 78, "second", "log-user-1");

            IList<ChangeLog> entries = m_persistance.GetAllChangeLog("log-user-1");
            Assert.Equal(0, TestData.OpenConnections());

            // Event 78 was logged last, so it is listed first, and GetChangeLog returns that same
            // newest entry.
            Assert.Equal(new[] { 78, 77 }, entries.Select(e => e.EventId));
            ChangeLog entry = entries[1];
            Assert.Equal("first", entry.Message);
            Assert.Equal("TestLog", entry.ChangeLogName);
            Assert.Equal("log-user-1", entry.UserId);
            Assert.Equal(ChangeLogType.Warning, entry.ChangeLogType);
            Assert.True(entry.ChangeLogId > 0);
            Assert.True((DateTime.Now - entry.CreatedDate).TotalMinutes < 1);
            Assert.Equal(78, m_persistance.GetChangeLog("log-user-1").EventId);
            Assert.Null(m_persistance.GetChangeLog("never-logged-user"));
        }

        [Fact]
        public void UpdateAndDeleteChangeTheEntry()
        {
            new ChangeLog("TestLog").ChangeLogEvent(ChangeLogType.Information, 79, "before", "log-user-2");
            ChangeLog entry = m_persistance.GetChangeLog("log-user-2");

            entry.Message = "after";
            Assert.True(m_persistance.Update(entry));
            Assert.Equal("after", m_persistance.GetChangeLog("log-user-2").Message);

            // Delete reports true when it removes the row and false on the second call, once the
            // id no longer exists.
            Assert.True(m_persistance.Delete(entry.ChangeLogId));
            Assert.Empty(m_persistance.GetAllChangeLog("log-user-2"));
            Assert.False(m_persistance.Delete(entry.ChangeLogId));
        }

        [Fact]
        public void EntriesWithoutUserStillListByType()
        {
            // A null user id is read back as an empty string.
            new ChangeLog("TestLog").ChangeLogEvent(ChangeLogType.Critical, 80, "no user here", null);
            // A GetUserProfile call for an id with no profile is expected to leave an Information
            // entry with event 1008 and no user, which the last assertion looks for.
            new Profile().GetUserProfile(123456);

            IList<ChangeLog> critical = m_persistance.GetAllChangeLog(ChangeLogType.Critical);
            IList<ChangeLog> information = m_persistance.GetAllChangeLog(ChangeLogType.Information);
            Assert.Equal(0, TestData.OpenConnections());

            Assert.Equal("", Assert.Single(critical, e => e.Message == "no user here").UserId);
            Assert.Contains(information, e => e.EventId == 1008 && e.UserId == "");
        }
    }
}
