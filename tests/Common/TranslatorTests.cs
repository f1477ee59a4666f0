/*
 * Checks that asking the shared translator for French of France selects Swiss French, and that an
 * unknown key reads back as itself.
 */
using System.Globalization;
using Wellatix.Klex.Common;
using Xunit;

namespace Wellatix.Klex.Tests.Common
{
    public class TranslatorTests
    {
        [Fact]
        public void ANearCultureFallsBackToItsSwissLanguage()
        {
            Assert.Equal(new CultureInfo("fr-CH"), Translator.Instance.TrySetLanguage(new CultureInfo("fr-FR")));
            Assert.Equal("someKey", Translator.Instance["someKey"]);
        }
    }
}
