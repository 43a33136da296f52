using System;

namespace Velnetix.Ehc.Core
{
    public class SqlCeBase
    {
        public static bool IsInNWL(string word)
        {
            throw new NotImplementedException();
        }
    }
}
