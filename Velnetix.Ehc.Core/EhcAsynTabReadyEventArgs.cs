/*
 * Event data carrying a finished VirtualTab result and the Guid of its tab.
 */
using System;

namespace Velnetix.Ehc.Core
{
    public class EhcAsynTabReadyEventArgs : EventArgs
    {
        public VirtualTab Result { get; set; }
        public Guid TabID { get; set; }
    }
}
