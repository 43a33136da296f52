/*
 * Builds strings from dictionary results and app pages. ParseCompare combines a left and a right
 * RS using the connection and mode flags.
 */
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public interface IEditModeParser:IParser
    {
        string ParseCompare(RS left, RS right, bool isNetWorkConnected, bool isEE);

        string ParseHomePage(string homeStr);

        string ParseSetting();

        string ParseApp();

        string ParseSkin();
    }
}
