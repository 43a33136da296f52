using System;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Event arguments and parameters named by the business and UI contracts (IEditBiz, IHoverBiz,
    /// IMiniBiz, IEditUI, IOnlineDictionary); the program that implements them fills them in.
    /// </summary>
    public class EhcAsyncContentReadyEventArgs : EventArgs
    {
    }

    public class EhcQueryErrorArgs : EventArgs
    {
    }

    public class EhcNotificationEventArgs : EventArgs
    {
    }

    public class EhcProxyTestResultEventArgs : EventArgs
    {
    }

    public class EhcUIQUeryEvenArgs : EventArgs
    {
    }

    public class EhcUIPagingQueryEvenArgs : EventArgs
    {
    }

    public class EhcHoverQueryEventArgs : EventArgs
    {
    }

    public class EhcAsyncEventArgs<T> : EventArgs
    {
    }

    public class EhcEventArgs<T> : EventArgs
    {
    }

    public class ProxyTestPrama
    {
    }
}
