/*
 * Contract for the edit-mode service, which keeps a list of virtual tabs addressed by Guid and
 * reports most results through events rather than return values. Definition and sentence queries
 * start asynchronously for a given tab, and their outcome arrives later through
 * TabContentReadyCallback or EditDefQueryError. Autocomplete, by contrast, returns its RS
 * directly. Creating, closing, comparing and splitting tabs each have a matching event.
 */
using System;
using System.Collections.Generic;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public interface IEditBiz
    {
        /// <summary>
        /// Looks up a single tab by its Guid, while Tabs exposes the whole list.
        /// </summary>
        VirtualTab this[Guid key] { get; }
         List<VirtualTab> Tabs { get; }

        void CreateTab(bool showHomePage);

        void CloseTab(Guid tabID);

        void CompareTabs(Guid leftTab, Guid rightTab);

        void ShowTabContent(Guid tabID);

        RS QueryAC(string query);

        void QueryDefAsync(Guid tab,string query);

        void QuerySentencesAsync(Guid tab, string query);

        void SplitTabs(Guid splitME);

        void Next(Guid tabID);

        void Back(Guid tabID);

        void SwitchFromMiniMode();

        Guid MiniTabID { get; set; }

        RS GetTabRS(Guid tabID, string query);

        void RunProxyTest(ProxyTestPrama prama);

        event EventHandler<EhcAsynTabReadyEventArgs> TabContentReadyCallback;
        event EventHandler<EhcAsynTabReadyEventArgs> TabHistoryChanged;
        event EventHandler<EhcAsynTabReadyEventArgs> TabTitleChanged;
        event EventHandler<EhcAsynTabReadyEventArgs> TabClosed;
        event EventHandler<EhcAsynTabReadyEventArgs> TabCreated;
        event EventHandler<EhcAsynTabReadyEventArgs> TabCompared;
        event EventHandler<EhcAsynTabReadyEventArgs> TabSplited;
        event EventHandler<EhcQueryErrorArgs> EditDefQueryError;
        event EventHandler<EhcNotificationEventArgs> NetworkStatusChange;

        event EventHandler<EhcProxyTestResultEventArgs> ProxyTestCallback;

        string HomePage { get; }

        bool IsNetworkConnected { get; }

        void WaitUntillNetworkStatusClear();

        /// <summary>
        /// Each of these three methods builds a status string from a tab, and the two compare
        /// variants work on one side of a CompareVirtualTab.
        /// </summary>
        string UpdateTabQueryStatus(VirtualTab tab);

        string UpdateTabLeftQueryStatus(CompareVirtualTab ctab);

        string UpdateTabRightQueryStatus(CompareVirtualTab ctab);

        bool ProxySettingChanged { get; set; }
    }
}
