/*
 * Type with no state or behaviour beyond a public parameterless constructor.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public class ServicePembekal
    {
        public ServicePembekal()
        { }
    }
}
