/*
 * Renders an RS entry, or add-word content for a query, to a string. DefinitionPos selects All,
 * Left or Right.
 */
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public interface IParser
    {
        string ParseDictEntry(RS rs,bool isNetWorkConnected,bool isEE);

        string ParseAddWord(string query, DefinitionPos pos);
    }

    public enum DefinitionPos
    {
        All,
        Left,
        Right
    }
}
