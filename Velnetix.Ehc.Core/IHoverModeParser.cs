/*
 * Renders an RS dictionary result to a string for default, mini or hover display, using a list of
 * relevance phrases. GetLoadingContent supplies the loading string.
 */
using System.Collections.Generic;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public interface IHoverModeParser
    {
        string ParseDictEntry(RS rs, IList<string> relenvancePhrase);

        string ParseDictEntry_Mini(RS rs, IList<string> relevancePhrase);

        string ParseDictEntry_Hover(RS rs, IList<string> relevancePhrase);

        string GetLoadingContent();
    }
}
