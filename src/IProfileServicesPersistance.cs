/*
 * Storage contract for ProfileServices records: add, update, delete by int id, and a concrete List
 * of one user's entries.
 */
using System.Collections.Generic;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Interface of ProfileServices
    /// </summary>
    public interface IProfileServicesPersistance
    {
        int AddNew(ProfileServices pservices);
        bool Update(ProfileServices pservices);
        bool Delete(int pservicesId);
        List<ProfileServices> GetAllProfileServices(string userId);
    }

}
