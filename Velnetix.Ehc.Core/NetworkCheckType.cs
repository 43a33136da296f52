/*
 * Names five kinds of network check, with values running from 0 to 4.
 */
namespace Velnetix.Ehc.Core
{
    public enum NetworkCheckType
    {
        TEXT_AD,
        BOTTOM_AD,
        BDC_SETTINGS,
        HOT_NEWS_SEARCH,
        APP_RECOMMENDED
    }
}
