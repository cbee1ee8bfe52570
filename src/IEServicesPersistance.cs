/*
 * Storage contract for EServices records, with delete and single lookup by int id and a list of
 * all records.
 */
using System.Collections.Generic;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Interface for EServices
    /// </summary>
    public interface IEServicesPersistance
    {
        int AddNew(EServices services);
        bool Update(EServices services);
        bool Delete(int servicesId);
        IList<EServices> GetAllServices();
        EServices GetServices(int serviceId);
    }//eof:clas
}
