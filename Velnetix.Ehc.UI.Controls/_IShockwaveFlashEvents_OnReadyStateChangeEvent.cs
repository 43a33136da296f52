namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Handler for OnReadyStateChange events from the embedded Flash player.
    /// </summary>
    public delegate void _IShockwaveFlashEvents_OnReadyStateChangeEventHandler(object sender, _IShockwaveFlashEvents_OnReadyStateChangeEvent e);

    /// <summary>
    /// Arguments of the OnReadyStateChange event from the embedded Flash player.
    /// </summary>
    public class _IShockwaveFlashEvents_OnReadyStateChangeEvent
    {
    }
}
