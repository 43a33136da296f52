/*
 * Hover view contract: it receives a result, is positioned between two points, and exposes its
 * window and browser handles.
 */
using Velnetix.Ehc.Core.EhcAPI;
using System;
using System.Drawing;


namespace Velnetix.Ehc.Core
{
    public interface IHoverUI
    {
        void OnDefinationReady(RS rs);

        void SetUIPosition(Point start, Point end);

        bool IsVisible();

        IntPtr getBrowserHandle();

        IntPtr getWindowHandle();
    }
}
