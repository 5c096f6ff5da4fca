using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// This machine as the framework sees it: the folder that holds everything the program keeps,
    /// and the discovery tools registered for each kind of item.
    /// </summary>
    public class Platform : IPlatform, ILoadableToolManager
    {
        private readonly Dictionary<string, ILoadableTool> discoveryTools = new Dictionary<string, ILoadableTool>();

        public string AppDataPath { get; }

        public Platform(string appDataPath)
        {
            AppDataPath = appDataPath;
        }

        /// <summary>
        /// The log file AppDataPath\serial[_cso]\serial[_cso]suffix, the folder that
        /// RecordLogger.GetRecordsPath also uses.
        /// </summary>
        public string GetFullLogPath(string cso, string suffix)
        {
            string folder = SystemInfo.Instance.SerialNumber + (string.IsNullOrEmpty(cso) ? "" : "_" + cso);
            return Path.Combine(AppDataPath, folder, folder + suffix);
        }

        /// <summary>
        /// Writes the log file with this extension, replacing an older one, and returns its path.
        /// </summary>
        public string WriteLogFile(string content, string cso, string extension)
        {
            string path = GetFullLogPath(cso, extension);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        public Task RegisterDiscoveryTool(string itemType, ILoadableTool tool)
        {
            lock (discoveryTools)
            {
                discoveryTools[itemType] = tool;
            }
            return Task.CompletedTask;
        }
    }
}
