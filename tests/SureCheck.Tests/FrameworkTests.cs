/*
 * Tests the tool framework against a Platform rooted in a fresh temporary folder. The tests cover
 * discovery of the tool groups, cancellation of runs, replay of stored results into the history,
 * loading of settings, and loading of tools from search paths. xUnit builds a new instance for
 * each test, so each test gets its own folder, which Dispose deletes. Director.Instance and
 * SystemInfo.Instance are shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HPI.Wrappers.IRQTest;
using Interfaces;
using Newtonsoft.Json;
using ToolFrameworkPackage;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    public class FrameworkTests : IDisposable
    {
        /// <summary>
        /// This only names a new folder and does not create it. Tests that write create it
        /// themselves, which is why Dispose checks that it exists first.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Platform platform;

        public FrameworkTests()
        {
            platform = new Platform(folder);
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task DiscoveryBuildsTheGroupsAndTheViewsReuseTheirTools()
        {
            var framework = new ToolFramework(platform, Director.Instance, SystemInfo.Instance);

            await Director.Instance.InitializeDiscovery(framework);

            var groups = Director.Instance.ToolGroups().ToList();
            var real = groups.Where(g => !g.IsView).ToList();
            var views = groups.Where(g => g.IsView).ToList();
            // The two view groups come back in this order, next to 12 real groups.
            Assert.Equal(new[] { "FastSystemTests", "ExtendedSystemTests" }, views.Select(g => g.InvariantName));
            Assert.Equal(12, real.Count);
            Assert.True(Director.Instance.HasSystemTests);

            var tools = ((IDirector)Director.Instance).Tools.ToList();
            // The director's tool list holds exactly the tools of the real groups, with no
            // repeated id. Assert.Contains uses the tools' default equality, so each tool in a
            // view must be one of those same instances rather than a copy.
            Assert.Equal(real.Sum(g => g.Tools.Count()), tools.Count);
            Assert.Equal(tools.Count, tools.Select(t => t.Id).Distinct().Count());
            Assert.All(views.SelectMany(g => g.Tools), t => Assert.Contains(t, tools));
            // The StorageDiscovery id must be in the loader's contexts after discovery.
            Assert.True(framework.ToolLoader.ToolContextDictionary.ContainsKey(new Guid("64819556-07A0-42C4-A925-BBA17AF6DB61")));
        }

        [Fact]
        public void CancelStopsTheRunsStartedBeforeItOnly()
        {
            var framework = new ToolFramework(platform, null, SystemInfo.Instance);
            // This token is taken before Cancel. The framework's CancellationToken read after
            // Cancel is a different token, not cancelled, so only runs given the old token become
            // Cancelled.
            var before = framework.CancellationToken;

            framework.Cancel(null);

            // IRQTest is given no devices, so each run gives a single result.
            Assert.Equal(State.Cancelled, framework.Run(new IRQTest(), before).Single().ExecutionState);
            Assert.Equal(State.ExecutionPassed, framework.Run(new IRQTest(), framework.CancellationToken).Single().ExecutionState);
        }

        [Fact]
        public void StoredResultsAreLoggedOnceAndTheStorageCleared()
        {
            var history = new RecordingHistory();
            var framework = new ToolFramework(platform, null, SystemInfo.Instance) { History = history };
            Directory.CreateDirectory(folder);
            // One failed result is written as JSON to the platform folder as
            // NonVolatileStorage.json.
            var stored = new[] { new TestResult { Id = Guid.NewGuid(), ToolName = "Memory", ExecutionState = State.ExecutionFailed } };
            File.WriteAllText(Path.Combine(folder, "NonVolatileStorage.json"), JsonConvert.SerializeObject(stored));

            Assert.True(framework.NonVolatileStorageExists);
            // Restoring must log the stored results to the history in a single LogReading call and
            // remove the file. The Single calls below fail on a second call or an extra result.
            framework.RestoreNonVolatileStorage();

            Assert.False(framework.NonVolatileStorageExists);
            var logged = history.Logged.Single().Item1.Single();
            Assert.Equal(stored[0].Id, logged.Id);
            Assert.Equal(State.ExecutionFailed, logged.ExecutionState);
        }

        [Fact]
        public void SettingsComeFromTheFileOrTheDefaults()
        {
            var defaults = Settings.Create(platform, "42");
            Assert.False(defaults.RepairMode);
            Assert.Empty(defaults.SearchPaths);

            // The C# text "C:\\\\Tools" is the JSON text C:\\Tools, which reads back as C:\Tools,
            // as the assertion expects.
            platform.WriteLogFile("{ \"RepairMode\": true, \"SearchPaths\": [ \"C:\\\\Tools\" ] }", "42", "Settings.json");
            var read = Settings.Create(platform, "42");

            Assert.True(read.RepairMode);
            Assert.Equal(new[] { "C:\\Tools" }, read.SearchPaths);
        }

        [Fact]
        public async Task SearchPathsLoadTheToolClassesOfTheirAssemblies()
        {
            var loader = new ToolLoader();
            Directory.CreateDirectory(folder);
            // The test assembly is copied in under another name, so the loader scans a real
            // assembly that contains RecordingTool.
            File.Copy(typeof(RecordingTool).Assembly.Location, Path.Combine(folder, "Extra.dll"));

            // A search path that does not exist is included; the test only passes if Load gets
            // past it without throwing.
            await loader.Load(new[] { folder, Path.Combine(folder, "missing") });

            // The only tool id expected from the scanned assembly is RecordingTool's.
            Assert.Equal(new[] { RecordingTool.ToolId }, loader.ToolContextDictionary.Keys);
        }
    }
}
