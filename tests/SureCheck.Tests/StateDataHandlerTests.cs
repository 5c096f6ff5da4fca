using System;
using System.IO;
using HP.OCF.StateData;
using Newtonsoft.Json.Linq;
using ToolFrameworkPackage;
using Xunit;

namespace SureCheck.Tests
{
    public class StateDataHandlerTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EnabledStateDataIsWrittenToTheSessionFileOnEveryPost(bool enabled)
        {
            string folder = SystemInfo.Instance.Platform.AppDataPath;
            bool folderExisted = Directory.Exists(folder);
            string session = Guid.NewGuid().ToString();
            string path = Path.Combine(folder, session + ".json");
            var handler = new StateDataHandler(session, enabled, false, "caller", "US", "en", "1.0", "ctx");
            try
            {
                handler.AddAction(0, "Battery Check", StateData_ActionType.Default, null);
                handler.PostInitialStateData();
                handler.PostUpdateActionStatus(0, StateData_ActionStatus.Completed, null, 100, 99);
                handler.AddActionResult(0, "-", "Primary battery is OK.", StateData_ResultId.NoIssuesFound, null);
                handler.PostCondensedActionResults(0, StateData_StatusResult.Success, null, 99);
                handler.PostOverallStatusResult(StateData_StatusResult.Fail, "Server timeout.", 100);

                Assert.Equal(enabled, File.Exists(path));
                if (enabled)
                {
                    JObject state = JObject.Parse(File.ReadAllText(path));
                    Assert.Equal(session, (string)state["SessionId"]);
                    Assert.Equal("caller", (string)state["Source"]);
                    Assert.Equal("Fail", (string)state["Result"]);
                    Assert.Equal(100, (int)state["Percent"]);
                    JToken action = state["Actions"][0];
                    Assert.Equal("Battery Check", (string)action["Name"]);
                    Assert.Equal("Completed", (string)action["Status"]);
                    Assert.Equal("Success", (string)action["Result"]);
                    Assert.Equal("NoIssuesFound", (string)action["Results"][0]["ResultId"]);
                }
            }
            finally
            {
                File.Delete(path);
                if (!folderExisted && Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
                {
                    Directory.Delete(folder);
                }
            }
        }
    }
}
