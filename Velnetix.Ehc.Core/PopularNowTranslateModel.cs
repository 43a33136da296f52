/*
 * Members have explicit values 10 through 14, so the value 0 is not a defined member.
 */
namespace Velnetix.Ehc.Core
{
    public enum PopularNowTranslateModel
    {
        NA = 10,
        SS = 11,
        TB = 12,
        SP = 13,
        TP = 14
    }
}
