/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public class Helper
    {
        public Helper()
        {

        }
    }

    
}
