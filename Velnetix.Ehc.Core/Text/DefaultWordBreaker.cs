using System;

namespace Velnetix.Ehc.Core.Text
{
    /// <summary>
    /// Breaks text into words known to a dictionary, which hasWord asks (WordBreakerSingleton asks
    /// the local dictionary).
    /// </summary>
    public class DefaultWordBreaker : IWordBreaker
    {
        private readonly Predicate<string> _hasWord;

        public DefaultWordBreaker(Predicate<string> hasWord)
        {
            _hasWord = hasWord;
        }
    }
}
