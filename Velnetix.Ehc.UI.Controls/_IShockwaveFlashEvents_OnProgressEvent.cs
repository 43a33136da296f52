namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Handler for OnProgress events from the embedded Flash player.
    /// </summary>
    public delegate void _IShockwaveFlashEvents_OnProgressEventHandler(object sender, _IShockwaveFlashEvents_OnProgressEvent e);

    /// <summary>
    /// Arguments of the OnProgress event from the embedded Flash player.
    /// </summary>
    public class _IShockwaveFlashEvents_OnProgressEvent
    {
    }
}
