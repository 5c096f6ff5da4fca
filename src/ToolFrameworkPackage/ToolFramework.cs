using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Interfaces;
using Newtonsoft.Json;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// Holds the loaded tools, runs them and hands their results to the history.
    /// </summary>
    public class ToolFramework : IToolFramework
    {
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        public IPlatform Platform { get; }
        public IDirector Director { get; }
        public ToolLoader ToolLoader { get; } = new ToolLoader();
        public IHistory History { get; set; }
        public string CSOSession { get; } = string.Empty;
        public ExceptionSource ExceptionRaised { get; } = new ExceptionSource();

        /// <summary>
        /// The token of the runs started from now on, until the next Cancel.
        /// </summary>
        public CancellationToken CancellationToken => cancellation.Token;

        public ToolFramework(IPlatform platform, IDirector director, ISystemInfo systemInfo)
        {
            Platform = platform;
            Director = director;
        }

        /// <summary>
        /// Results that a tool left for the next start, as a JSON list of TestResult.
        /// </summary>
        private string NonVolatileStoragePath => Path.Combine(Platform.AppDataPath, "NonVolatileStorage.json");

        public bool NonVolatileStorageExists => File.Exists(NonVolatileStoragePath);

        /// <summary>
        /// Logs the stored results into History and clears the storage.
        /// </summary>
        public void RestoreNonVolatileStorage()
        {
            var results = JsonConvert.DeserializeObject<List<TestResult>>(File.ReadAllText(NonVolatileStoragePath));
            if (results != null)
            {
                History.LogReading(results);
            }
            File.Delete(NonVolatileStoragePath);
        }

        /// <summary>
        /// Runs a tool with the given token. A tool that throws is reported through
        /// ExceptionRaised and gives no results.
        /// </summary>
        public List<ITestResult> Run(ITool tool, CancellationToken cancellationToken)
        {
            try
            {
                return tool.Run(cancellationToken).ToList();
            }
            catch (Exception e)
            {
                FireExceptionRaised(tool.ToolName, e.Message, e);
                return new List<ITestResult>();
            }
        }

        /// <summary>
        /// Cancels every run started before this call; later runs get a new token.
        /// </summary>
        public void Cancel(string message)
        {
            Interlocked.Exchange(ref cancellation, new CancellationTokenSource()).Cancel();
        }

        public void FireExceptionRaised(string source, string message, Exception exception)
        {
            ExceptionRaised.Raise(new ExceptionEventArgs(source, message, exception));
        }

        public class ExceptionSource
        {
            private event Action<ExceptionEventArgs> Raised;

            public void Subscribe(Action<ExceptionEventArgs> handler)
            {
                Raised += handler;
            }

            internal void Raise(ExceptionEventArgs e)
            {
                Raised?.Invoke(e);
            }
        }
    }
}
