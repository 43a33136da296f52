/*
 * Hover lookup contract. A query with a cursor index starts a lookup, and its result or error
 * arrives later through one of the two events.
 */
using System;

namespace Velnetix.Ehc.Core
{
    public interface IHoverBiz
    {
        void HoverQueryDefination(string query, int cursorIndex);

        event EventHandler<EhcAsyncContentReadyEventArgs> HoverDefinitionReady;
        event EventHandler<EhcQueryErrorArgs> HoverDefQueryError;

        bool IsNetworkConnected { get; }
    }
}
