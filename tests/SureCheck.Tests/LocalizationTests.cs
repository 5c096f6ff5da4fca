/*
 * Checks Director.Instance's texts: a known key is found in any case, an unknown key comes back as
 * given, and every text property of Localized has non-blank English wording.
 */
using System.Linq;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    public class LocalizationTests
    {
        [Theory]
        [InlineData("FAILUREID", "Failure ID")]
        // A group name with no text of its own, as the main window asks for it.
        [InlineData("MonitoringTests", "MonitoringTests")]
        public void AKeyGivesItsTextInAnyCaseAndAnUnknownKeyComesBackUnchanged(string key, string text)
        {
            Assert.Equal(text, Director.Instance.GetLocalizedString(key));
        }

        [Fact]
        public void EveryTextHasItsEnglishWording()
        {
            var localized = Director.Instance.Localized;

            // Reading the value with "as string" makes a null, blank or non-string property count
            // as missing.
            var missing = localized.GetType().GetProperties()
                .Where(property => string.IsNullOrWhiteSpace(property.GetValue(localized) as string))
                .Select(property => property.Name)
                .ToList();

            // The count is pinned, so adding or removing a text makes this fail until the number
            // is updated.
            Assert.Equal(104, localized.GetType().GetProperties().Length);
            Assert.Empty(missing);
        }
    }
}
