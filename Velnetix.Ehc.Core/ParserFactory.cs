/*
 * Holds one shared instance of each HTML parser, created once with the class, and hands them out
 * through their interfaces, so every caller gets the same object.
 */
namespace Velnetix.Ehc.Core
{
    public static class ParserFactory
    {
        private static EditModeParser _htmlParser = new EditModeParser();
        private static HoverParser _hoverParser = new HoverParser();
        private static MiniParser _miniParser = new MiniParser();

        public static IEditModeParser HtmlEditModeParser { get { return _htmlParser; } }
        public static IHoverModeParser HtmlHoverParser { get { return _hoverParser; } }
        public static IParser HtmlMiniParser { get { return _miniParser; } }
    }
}
