namespace Velnetix.Ehc.Core.Text
{
    public interface IWordBreaker
    {
    }
}
