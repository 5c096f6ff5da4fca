// SKELETON: to be written (issue 3)
using System;
using System.Collections.Generic;
using System.Threading;
using Interfaces;
using ToolFrameworkPackage;

namespace HPI.Wrappers.DriverTest
{
    public abstract class DriverTest : ITool
    {
        public Guid Id { get; protected set; }
        public string ToolName { get; protected set; }
        public bool StageRecommended { get; set; }
        public Roles Roles { get; } = new Roles();
        public IEnumerable<ITestResult> Run(CancellationToken cancellationToken) { throw new NotImplementedException(); }
    }
}

namespace DiskDiagnostics
{
    public abstract class DSTWrapper : HPI.Wrappers.DriverTest.DriverTest { }
}

namespace HPI.Wrappers.ACPowerCheckCentennial
{
    public class ACPowerCheckCentennial : HPI.Wrappers.DriverTest.DriverTest
    {
        public ACPowerCheckCentennial(SystemInfo systemInfo, List<BatteryDevice> batteries) { }
    }
}

namespace HPI.Wrappers.AudioInputOutputTest
{
    public class AudioInputOutputTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioInputOutputTest() { }
    }
}

namespace HPI.Wrappers.AudioToneTest
{
    public class AudioToneTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioToneTest(SystemInfo systemInfo) { }
    }
}

namespace HPI.Wrappers.BatteryDischargeTest
{
    public class BatteryDischargeTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryDischargeTest(SystemInfo systemInfo, List<BatteryDevice> batteries) { }
    }
}

namespace HPI.Wrappers.BatteryLogicTest
{
    public class BatteryLogicTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryLogicTest(List<BatteryDevice> batteries) { }
    }
}

namespace HPI.Wrappers.BatteryStatusTest
{
    public class BatteryStatusTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryStatusTest(List<BatteryDevice> batteries) { }
    }
}

namespace HPI.Wrappers.CPUStressComponentTest
{
    public class CPUStressComponentTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public CPUStressComponentTest() { }
    }
}

namespace HPI.Wrappers.CPUStressComponentTestFast
{
    public class CPUStressComponentTestFast : HPI.Wrappers.DriverTest.DriverTest
    {
        public CPUStressComponentTestFast() { }
    }
}

namespace HPI.Wrappers.DiskReadVerify
{
    public class DiskReadVerify : HPI.Wrappers.DriverTest.DriverTest
    {
        public DiskReadVerify(List<DiskDrive> drives) { }
    }
}

namespace HPI.Wrappers.DisplayTest
{
    public class DisplayTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public DisplayTest() { }
    }
}

namespace HPI.Wrappers.DragAndDropTest
{
    public class DragAndDropTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public DragAndDropTest() { }
    }
}

namespace HPI.Wrappers.ExtendedDSTWrapper
{
    public class ExtendedDSTWrapper : DiskDiagnostics.DSTWrapper
    {
        public ExtendedDSTWrapper(List<DiskDrive> drives) { }
    }
}

namespace HPI.Wrappers.IRQTest
{
    public class IRQTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public IRQTest() { }
    }
}

namespace HPI.Wrappers.LongKeyboardTest
{
    public class LongKeyboardTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public LongKeyboardTest(string productFamily, bool flag) { }
    }
}

namespace HPI.Wrappers.MediaStress
{
    public class MediaStressWrapper : HPI.Wrappers.DriverTest.DriverTest
    {
        public MediaStressWrapper() { }
    }
}

namespace HPI.Wrappers.PingTest
{
    public class PingTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public PingTest() { }
    }
}

namespace HPI.Wrappers.PointerTest
{
    public class PointerTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public PointerTest(string productFamily) { }
    }
}

namespace HPI.Wrappers.ROMTest
{
    public class ROMTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public ROMTest() { }
    }
}

namespace HPI.Wrappers.ShortDSTWrapper
{
    public class ShortDSTWrapper : DiskDiagnostics.DSTWrapper
    {
        public ShortDSTWrapper(List<DiskDrive> drives) { }
    }
}

namespace HPI.Wrappers.SmartCheckWrapper
{
    public class SmartCheckWrapper : HPI.Wrappers.DriverTest.DriverTest
    {
        public SmartCheckWrapper(List<DiskDrive> drives) { }
    }
}

namespace HPI.Wrappers.UefiMemoryTest
{
    public class UefiMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public UefiMemoryTest() { }
    }
}

namespace HPI.Wrappers.UefiThermalTest
{
    public class UefiThermalTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public UefiThermalTest() { }
    }
}

namespace HPI.Wrappers.VideoExtendedMemoryTest
{
    public class VideoExtendedMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoExtendedMemoryTest() { }
    }
}

namespace HPI.Wrappers.VideoPaletteTest
{
    public class VideoPaletteTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoPaletteTest() { }
    }
}

namespace HPI.Wrappers.VideoShortMemoryTest
{
    public class VideoShortMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoShortMemoryTest() { }
    }
}

namespace HPI.Wrappers.WebcamTest
{
    public class WebcamTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WebcamTest() { }
    }
}

namespace HPI.Wrappers.WifiIRQTest
{
    public class WifiIRQTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WifiIRQTest() { }
    }
}

namespace HPI.Wrappers.WifiROMTest
{
    public class WifiROMTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WifiROMTest() { }
    }
}

namespace HPI.Wrappers.WirelessStressTest
{
    public class WirelessStressTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessStressTest() { }
    }
}

namespace HPI.Wrappers.WirelessTest
{
    public class WirelessTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessTest() { }
    }
}

namespace HPI.Wrappers.WirelessDriverUpdate
{
    public class WirelessDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessDriverUpdate() { }
    }
}

namespace HPI.Wrappers.MediaDriverUpdate
{
    public class MediaDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public MediaDriverUpdate() { }
    }
}

namespace HPI.Wrappers.NetworkingDriverUpdate
{
    public class NetworkingDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public NetworkingDriverUpdate() { }
    }
}

namespace HPI.Wrappers.AudioDriverUpdate
{
    public class AudioDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioDriverUpdate() { }
    }
}

namespace HPI.Wrappers.VideoDriverUpdate
{
    public class VideoDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoDriverUpdate() { }
    }
}
