namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// The corner that a decoration's distances are measured from.
    /// </summary>
    public enum PosReference
    {
        TopLeft
    }
}
