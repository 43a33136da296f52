/*
 * General callback that takes one object argument and returns nothing.
 */
namespace Velnetix.Ehc.Core
{
    public delegate void ObjectDelegate(object obj);
}
