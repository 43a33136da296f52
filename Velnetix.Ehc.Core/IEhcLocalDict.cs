/*
 * Local dictionary that can also return an RS entry for a word at a given context index.
 */
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public interface IEhcLocalDict:IEhcBinaryDict
    {
        RS GetEntryWithContext(string word, int contextIndex);
    }
}
