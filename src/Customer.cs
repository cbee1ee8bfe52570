/*
 * Declares Customer as an empty class with no fields, properties or methods.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public class Customer
    {
    }
}
