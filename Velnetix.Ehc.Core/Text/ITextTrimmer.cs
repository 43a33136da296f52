/*
 * Produces a trimmed string from a headword and its quick definition.
 */
namespace Velnetix.Ehc.Core.Text
{
    public interface ITextTrimmer
    {
        string Trim(string headword, string quickDefinition);
    }
}
