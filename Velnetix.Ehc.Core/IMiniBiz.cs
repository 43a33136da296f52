/*
 * Mini-mode service contract built around a single tab, MiniTab. Definition queries start
 * asynchronously and finish through MiniTabContentReadyCallback or MiniDefQueryError, while
 * QueryAC returns its RS directly. MiniNext and MiniBack take a tab Guid, and their changes are
 * announced through MiniTabHistoryChanged.
 */
using Velnetix.Ehc.Core.EhcAPI;
using System;
namespace Velnetix.Ehc.Core
{
    public interface IMiniBiz
    {
        RS QueryAC(string query);

        void MiniQueryDefAsync(string query);

        void MiniNext(Guid tabID);

        void MiniBack(Guid tabID);

        void SwitchFromEditMode();

        VirtualTab MiniTab { get; }

        RS GetTabRS(Guid tabID, string query);

        string UpdateTabQueryStatus(VirtualTab tab);

        string HomePage { get; }

        bool IsNetworkConnected { get; }

        event EventHandler<EhcAsynTabReadyEventArgs> MiniTabContentReadyCallback;
        event EventHandler<EhcAsynTabReadyEventArgs> MiniTabHistoryChanged;
        event EventHandler<EhcNotificationEventArgs> NetworkStatusChange;
        event EventHandler<EhcQueryErrorArgs> MiniDefQueryError;
    }
}
