using System;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// An exception that a part of the framework reports through ToolFramework.ExceptionRaised.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public string Source { get; }
        public string Message { get; }
        public Exception Exception { get; }

        public ExceptionEventArgs(string source, string message, Exception exception)
        {
            Source = source;
            Message = message;
            Exception = exception;
        }
    }
}
