namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Handler for FSCommand events from the embedded Flash player.
    /// </summary>
    public delegate void _IShockwaveFlashEvents_FSCommandEventHandler(object sender, _IShockwaveFlashEvents_FSCommandEvent e);

    /// <summary>
    /// Arguments of the FSCommand event from the embedded Flash player.
    /// </summary>
    public class _IShockwaveFlashEvents_FSCommandEvent
    {
    }
}
