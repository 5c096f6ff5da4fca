/*
 * Public enum of seventeen tool groups, numbered implicitly from Generic at 0 to MonitoringTests
 * at 16.
 */
using System;

namespace WelroLia
{
    public enum ToolGroupEnumerator
    {
        Generic = 0,
        /// <summary>
        /// Inserting a member here renumbers every member after it.
        /// </summary>
        Audio,
        HardDriveSSD,
        VideoDisplay,
        PowerSource,
        InputDevices,
        WiredNetworking,
        WirelessNetworking,
        ProcessorMotherBoard,
        Stressors,
        Debug,
        FastSystemTests,
        ExtendedSystemTests,
        Multimedia,
        MediaStressWrapper,
        Memory,
        MonitoringTests,
    }
}
