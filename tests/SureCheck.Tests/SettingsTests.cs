using System;
using System.IO;
using ToolFrameworkPackage;
using Xunit;

namespace SureCheck.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WithoutAFileTheDefaultsHold()
        {
            var platform = new Platform(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            var settings = Settings.Create(platform, null);

            Assert.False(settings.RepairMode);
            Assert.Empty(settings.SearchPaths);
        }
    }
}
