namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// The binary dictionary that IEhcLocalDict builds on.
    /// </summary>
    public interface IEhcBinaryDict
    {
    }
}
