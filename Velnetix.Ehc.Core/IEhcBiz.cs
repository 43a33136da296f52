/*
 * Combines the edit, hover and mini service contracts and adds Flush.
 */
using Velnetix.Ehc.Core.Text;

namespace Velnetix.Ehc.Core
{
    public interface IEhcBiz : IEditBiz, IHoverBiz, IMiniBiz
    {
        /// <summary>
        /// Redeclared so that reading HomePage through IEhcBiz is not ambiguous between IEditBiz
        /// and IMiniBiz.
        /// </summary>
        string HomePage { get; }

        void Flush();
    }
}
