/*
 * Online dictionary client. Edit and hover queries each take a userState object and complete later
 * by raising the matching Ready event with an RS. AutoComplete returns its RS directly, and
 * ConnectionChange reports a bool.
 */
using Velnetix.Ehc.Core.EhcAPI;
using System;

namespace Velnetix.Ehc.Core
{
    public interface IOnlineDictionary:IDisposable
    {
        void WaitNetworkStatusMonitorReady();

        void EditModeQuery(string query,object userState);

        void HoverQuery(string query,int index,object userState);

        RS AutoComplete(string query);

        event EventHandler<EhcAsyncEventArgs<RS>> EditModeQueryReady;

        event EventHandler<EhcAsyncEventArgs<RS>> HoverModeQueryReady;

        event EventHandler<EhcEventArgs<bool>> ConnectionChange;

        bool IsConnected { get; }
    }
}
