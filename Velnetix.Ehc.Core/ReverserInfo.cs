/*
 * Value type that pairs a name with a nested Direction and Target. A default instance has a null
 * name, ASC and CUSTOMER.
 */
namespace Velnetix.Ehc.Core
{
    public struct ReverserInfo
    {
        public string name;
        public ReverserInfo.Direction direction;
        public ReverserInfo.Target target;

        public enum Direction
        {
            ASC,
            DESC
        }

        public enum Target
        {
            CUSTOMER,
            FORM,
            FIELD,
            SERVER
        }
    }
}
