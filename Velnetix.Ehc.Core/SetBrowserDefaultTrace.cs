using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Keeps the raw return codes of the last browser-default calls.
    /// </summary>
    internal struct SetBrowserDefaultTrace
    {
        /// <summary>
        /// 上一次直接调用    GetDefaultInfo 的返回值
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int dwGetDefaultInfo;
        /// <summary>
        /// 上一次直接调用    SetHomePage 的返回值
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int hrSetHomePage;
        /// <summary>
        /// 上一次直接调用    SetSearch 的返回值
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int hrSetSearch;
    }
}
