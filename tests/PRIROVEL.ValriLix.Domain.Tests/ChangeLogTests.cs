using System;
using System.Collections.Generic;
using System.Linq;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class ChangeLogTests
    {
        [Fact]
        public void LoggedEventIsListedForItsUser()
        {
            new ChangeLog("TestLog").ChangeLogEvent(ChangeLogType.Warning, 77, "hello", "log-user-1");

            IList<ChangeLog> entries = new ChangeLogPersistance().GetAllChangeLog("log-user-1");

            ChangeLog entry = Assert.Single(entries);
            Assert.Equal(77, entry.EventId);
            Assert.Equal("hello", entry.Message);
            Assert.Equal("TestLog", entry.ChangeLogName);
            Assert.Equal(ChangeLogType.Warning, entry.ChangeLogType);
            Assert.True(entry.ChangeLogId > 0);
            Assert.True((DateTime.Now - entry.CreatedDate).TotalMinutes < 1);
        }
    }
}
