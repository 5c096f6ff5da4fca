using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Program settings, read from the JSON file serial[_cso]Settings.json in the log folder.
    /// </summary>
    public class Settings
    {
        public bool RepairMode { get; set; }
        public List<string> SearchPaths { get; set; } = new List<string>();

        /// <summary>
        /// The settings of the file when it is there, plain defaults when not.
        /// </summary>
        public static Settings Create(IPlatform platform, string cso)
        {
            string path = platform.GetFullLogPath(cso, "Settings.json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText(path)) : new Settings();
        }
    }
}
