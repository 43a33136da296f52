using System;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core.Text
{
    public class EhcLocalDict
    {
        public static readonly EhcLocalDict Instance = new EhcLocalDict();

        public RS GetEntry(string word)
        {
            throw new NotImplementedException();
        }
    }
}
