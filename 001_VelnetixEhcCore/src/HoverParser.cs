using System;
using System.Collections.Generic;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public class HoverParser : BaseParser, IHoverModeParser
    {
        public string ParseDictEntry(RS rs, IList<string> relenvancePhrase)
        {
            throw new NotImplementedException();
        }

        public string ParseDictEntry_Mini(RS rs, IList<string> relevancePhrase)
        {
            throw new NotImplementedException();
        }

        public string ParseDictEntry_Hover(RS rs, IList<string> relevancePhrase)
        {
            throw new NotImplementedException();
        }

        public string GetLoadingContent()
        {
            throw new NotImplementedException();
        }
    }
}
