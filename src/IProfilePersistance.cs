namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Interface of Profile
    /// </summary>
    public interface IProfilePersistance
    {
        int AddNew(Profile profile);
        bool Update(Profile profile);
        /// <summary>
        /// Takes the whole Profile, not a numeric id like the other Delete methods.
        /// </summary>
        bool Delete(Profile profile);
    }
}
