using System;

namespace Velnetix.Ehc.Core.Text
{
    public class DefaultWordBreaker : IWordBreaker
    {
        public DefaultWordBreaker(Predicate<string> hasWord)
        {
            throw new NotImplementedException();
        }
    }
}
