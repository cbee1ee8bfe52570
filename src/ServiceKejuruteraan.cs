/*
 * Type with no state or behaviour beyond a public parameterless constructor.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public class ServiceKejuruteraan
    {
        public ServiceKejuruteraan()
        { }
    }
}
