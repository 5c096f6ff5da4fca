using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Interfaces;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Keeps the loaded tools by id. The dictionary itself is handed out, so a query over its
    /// values sees tools that are loaded later.
    /// </summary>
    public class ToolLoader
    {
        public Dictionary<Guid, ToolContext> ToolContextDictionary { get; } = new Dictionary<Guid, ToolContext>();

        /// <summary>
        /// A tool with an id that is already loaded replaces the earlier one.
        /// </summary>
        public Task Load(IEnumerable<ITool> tools)
        {
            return Task.Run(() =>
            {
                foreach (var tool in tools.ToList())
                {
                    lock (ToolContextDictionary)
                    {
                        ToolContextDictionary[tool.Id] = new ToolContext(tool);
                    }
                }
            });
        }

        /// <summary>
        /// Loads every public ITool class with a parameterless constructor from the assemblies in
        /// these folders. Missing folders are skipped.
        /// </summary>
        public Task Load(IEnumerable<string> searchPaths)
        {
            return Load(searchPaths
                .Where(Directory.Exists)
                .SelectMany(path => Directory.GetFiles(path, "*.dll"))
                .Select(Assembly.LoadFrom)
                .SelectMany(assembly => assembly.GetExportedTypes())
                .Where(type => typeof(ITool).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                .Select(type => (ITool)Activator.CreateInstance(type)));
        }
    }
}
