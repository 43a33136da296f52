/*
 * Edit-mode view contract. The view raises definition, autocomplete and paged-sentence query
 * events, and the service answers by calling OnAutoComplete or OnDefinationReady with an RS.
 */
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    public delegate void EhcUIQueryHandler(object sender, EhcUIQUeryEvenArgs query);
    
    public delegate void EhcUIPagingQueryHandler(object sender, EhcUIPagingQueryEvenArgs query);

    public delegate void EhcHoverQueryHandler(object sender, EhcHoverQueryEventArgs query);

    /// <summary>
    /// Labels for the edit, left, right, mini and hover request paths. EditMode is 0.
    /// </summary>
    public enum EhcRequestSource
    {
        EditMode,
        EditLeft,
        EditRight,
        MiniMode,
        HoverMode
    }

    public interface IEditUI
    {
        void OnAutoComplete(RS rs);

        void OnDefinationReady(RS rs);

        event EhcUIQueryHandler QueryDef;

        event EhcUIQueryHandler QueryAC;

        event EhcUIPagingQueryHandler QuerySentences;
    }
}
