using System;

namespace Velnetix.Ehc.Core
{
    public static class InstrumentationHelper
    {
        public static void AddPluginAppInstrumentation()
        {
            throw new NotImplementedException();
        }
    }
}
