/*
 * Bit-flag enums for browser kinds and browser settings, meant to be combined with bitwise OR.
 */
using System;

namespace Velnetix.Ehc.Core
{
    [Flags]
    internal enum BrowserType:byte
    {
        Default = 0,
        IE = 1,
        FireFox = 2,
        None = Default,
        /// <summary>
        /// All is 3, the IE and FireFox bits together, while None is another name for Default,
        /// which is 0.
        /// </summary>
        All = IE | FireFox
    }

    [Flags]
    internal enum BrowserSetting:byte
    {
        None = 0,
        HomePageIsNotMicrosoft = 1,
        DefaultSearchIsNotMicrosoft = 2
    }
}
