using PRIROVEL.ValriLix.Domain;
using System.Web.Security;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Summary description for IProfileRepository
    /// </summary>
    public interface IProfileRepository
    {
        /// <summary>
        /// Takes a numeric user id, whereas the other interfaces key users by string.
        /// </summary>
        Profile GetUserProfile(int userId);
    }
}
