using System;
using System.Collections.Generic;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// A tool's place in a session: posted by the caller with Id (and Name), sent back with its
    /// State and the instances (drives, batteries) it ran on.
    /// </summary>
    public class ToolStatus
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public State State { get; set; }
        public List<string> Instances { get; set; }
    }
}
