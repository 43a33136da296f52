using Velnetix.Ehc.Core;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class MouseGestureTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.Equal(TextHelper.LANG_ZHCHS, TextHelper.GetLanguageFromString("中文"));
        }
    }
}
