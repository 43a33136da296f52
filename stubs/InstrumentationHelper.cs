// Stand-in: the usage report goes to the client's instrumentation service, which is not part of
// these libraries and is not rebuilt here. This class only keeps the call (from
// EditModeParser.ParseApp) working: it sends nothing and never throws.
namespace Velnetix.Ehc.Core
{
    public static class InstrumentationHelper
    {
        /// <summary>
        /// Would record that the apps page was opened; does nothing here (see the note above).
        /// </summary>
        public static void AddPluginAppInstrumentation()
        {
        }
    }
}
