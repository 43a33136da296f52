/*
 * Declares an empty internal class with no members.
 */
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    class GraphicHelper
    {
    }

}
