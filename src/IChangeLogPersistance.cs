/*
 * Storage contract for change logs: AddNew returns an int, Update and Delete return bool, and
 * reads filter by user id or by ChangeLogType.
 */
using System.Collections.Generic;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Interface for ChangeLog Persistance
    /// </summary>
    public interface IChangeLogPersistance
    {
        int AddNew(ChangeLog changeLog);
        bool Update(ChangeLog changeLog);
        bool Delete(int changeLogId);
        ChangeLog GetChangeLog(string userId);
        IList<ChangeLog> GetAllChangeLog(string userId);
        IList<ChangeLog> GetAllChangeLog(ChangeLogType changeLogType);
    }//eof:interface
}
