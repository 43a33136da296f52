namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Handler for FlashCall events from the embedded Flash player.
    /// </summary>
    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    /// <summary>
    /// Arguments of the FlashCall event from the embedded Flash player.
    /// </summary>
    public class _IShockwaveFlashEvents_FlashCallEvent
    {
    }
}
