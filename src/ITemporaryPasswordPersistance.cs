/*
 * Storage contract for TemporaryPassword records, looked up by user id and deleted by int.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public interface ITemporaryPasswordPersistance
    {
        int AddNew(TemporaryPassword tempPass);
        bool Update(TemporaryPassword tempPass);
        bool Delete(int tempPass);
        TemporaryPassword GetIsTemporary(string userId);
    }
}
