namespace Velnetix.Ehc.Core.Text
{
    /// <summary>
    /// Splits text into dictionary words; WordBreakerSingleton.Instance is the one the client uses.
    /// </summary>
    public interface IWordBreaker
    {
    }
}
