/*
 * Complaint storage contract: AddNew returns an int, Update and Delete return bool, and reads list
 * all complaints or fetch by user id.
 */
using System.Collections.Generic;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Interface for Complaint persistance access
    /// </summary>
    public interface IComplaintPersistance
    {
        int AddNew(Complaint complaint);
        bool Update(Complaint complaint);
        bool Delete(int complaintId);
        IList<Complaint> GetAllComplaint();
        IList<Complaint> GetAllComplaint(string userId);
        Complaint GetComplaint(string userId);
    }//eof:class
}
