using System;

namespace WelroLia
{
    /// <summary>
    /// The AC power state an AC adapter test saw: whether the adapter is connected, after how many
    /// of the allowed attempts, and whether the test was cancelled.
    /// </summary>
    public class ACPowerEventArgs : EventArgs
    {
        public bool IsCancelled { get; set; }
        public bool IsConnected { get; set; }
        public int TriedAttempts { get; set; }
        public int MaximumAttempts { get; set; }
    }
}
