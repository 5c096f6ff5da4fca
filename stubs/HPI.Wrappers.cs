// Stands in for the maker's hardware-test wrappers. The hardware tests are devices, so these
// classes stay plain: each tool has its fixed id and name, runs once per drive or battery it was
// given (once when it was given none), passes or fails from the status the hardware scan found for
// that device, and hands in the metadata that the program's OCF reader and history read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interfaces;
using ToolFrameworkPackage;
using WelroLia;

namespace HPI.Wrappers.DriverTest
{
    /// <summary>
    /// The common base of the tools. Run gives one result per drive, then per battery, that the
    /// tool was given, or one result with an empty instance when it was given none. A run is
    /// Cancelled when the token was cancelled before it; otherwise it passes when its device's
    /// scanned Status is "OK" (a run without a device passes) and fails when it is not. A failed
    /// run's metadata carries the tool's failure code as ToolError, any other run's 0.
    /// </summary>
    public abstract class DriverTest : ITool
    {
        private readonly uint failureCode;

        protected DriverTest(string id, string toolName, uint failureCode = 0)
        {
            Id = new Guid(id);
            ToolName = toolName;
            this.failureCode = failureCode;
        }

        public Guid Id { get; }
        public string ToolName { get; }
        public bool StageRecommended { get; set; }
        public Roles Roles { get; } = new Roles();

        protected List<DiskDrive> Drives { get; set; } = new List<DiskDrive>();
        protected List<BatteryDevice> Batteries { get; set; } = new List<BatteryDevice>();

        public IEnumerable<ITestResult> Run(CancellationToken cancellationToken)
        {
            var devices = Devices().DefaultIfEmpty(Tuple.Create(string.Empty, true)).ToList();
            var results = new List<ITestResult>();
            for (int index = 0; index < devices.Count; index++)
            {
                DateTime start = DateTime.Now;
                State state = cancellationToken.IsCancellationRequested ? State.Cancelled
                    : devices[index].Item2 ? State.ExecutionPassed : State.ExecutionFailed;
                results.Add(new TestResult
                {
                    ToolName = ToolName,
                    Id = Id,
                    ToolVersion = "1.0.0.0",
                    StartTime = start,
                    EndTime = DateTime.Now,
                    ExecutionState = state,
                    Instance = devices[index].Item1,
                    MetaData = CreateMetaData(index, state, state == State.ExecutionFailed ? failureCode : 0)
                });
            }
            return results;
        }

        /// <summary>
        /// Each device's instance text and whether its scanned Status is "OK". A drive is written
        /// "C: (Model)", as the OCF reader finds drives by model; a battery by its name, or its
        /// device id when it has none.
        /// </summary>
        protected virtual IEnumerable<Tuple<string, bool>> Devices()
        {
            return Drives.Select(d => Tuple.Create(DriveInstance(d), d.Status == "OK"))
                .Concat(Batteries.Select(b => Tuple.Create(b.Name ?? b.DeviceId, b.Status == "OK")));
        }

        protected static string DriveInstance(DiskDrive drive)
        {
            return drive.DriveLetter + " (" + drive.Model + ")";
        }

        /// <summary>
        /// The metadata of the run on the device at this index (0 for a run without a device);
        /// none unless the tool hands one in.
        /// </summary>
        protected virtual object CreateMetaData(int index, State state, uint toolError)
        {
            return null;
        }

        protected WinDSTMetaData CreateDriveMetaData(uint toolError)
        {
            return new WinDSTMetaData { TestName = ToolName, AvailableHdds = Drives, ToolError = toolError };
        }

        /// <summary>
        /// Battery metadata with the first three batteries in the Primary, Second and Third slots.
        /// </summary>
        protected BatteryMetaData CreateBatteryMetaData(State state, uint toolError)
        {
            Func<int, string> result = i => i < Batteries.Count ? (Batteries[i].Status == "OK" ? "OK" : "Failed") : null;
            Func<int, string> status = i => i < Batteries.Count ? Batteries[i].Status : null;
            return new BatteryMetaData
            {
                TestName = ToolName,
                DeviceCount = Batteries.Count,
                DevicesSupported = 3,
                IsTestPassed = state == State.ExecutionPassed,
                Primary_TestresultString = result(0),
                Primary_Status = status(0),
                Second_TestresultString = result(1),
                Second_Status = status(1),
                Third_TestresultString = result(2),
                Third_Status = status(2),
                ToolError = toolError
            };
        }
    }
}

namespace DiskDiagnostics
{
    /// <summary>
    /// The base of the drive self-tests, which hand in the drives they were given.
    /// </summary>
    public abstract class DSTWrapper : HPI.Wrappers.DriverTest.DriverTest
    {
        protected DSTWrapper(string id, string toolName, uint failureCode, List<DiskDrive> drives)
            : base(id, toolName, failureCode)
        {
            Drives = drives;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return CreateDriveMetaData(toolError);
        }
    }
}

namespace HPI.Wrappers.ACPowerCheckCentennial
{
    public class ACPowerCheckCentennial : HPI.Wrappers.DriverTest.DriverTest
    {
        public ACPowerCheckCentennial(SystemInfo systemInfo, List<BatteryDevice> batteries)
            : base("CE813C65-BFBE-4A52-9007-D8D9BE06C35D", "AC Adapter Test", 8)
        {
            Batteries = batteries;
        }

        /// <summary>
        /// The adapter counts as connected when the run passed.
        /// </summary>
        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            bool connected = state == State.ExecutionPassed;
            return new ACPowerResultMetadata
            {
                ACAdapterStatus = connected ? "Connected" : "Not connected",
                ACPowerState = new ACPowerEventArgs
                {
                    IsCancelled = state == State.Cancelled,
                    IsConnected = connected,
                    TriedAttempts = state == State.Cancelled ? 0 : 1,
                    MaximumAttempts = 1
                },
                ToolError = toolError
            };
        }
    }
}

namespace HPI.Wrappers.AudioInputOutputTest
{
    public class AudioInputOutputTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioInputOutputTest()
            : base("CF7D4AFC-BD89-486D-92B8-FFA8F74FFC8E", "AudioInputOutputTest")
        {
        }
    }
}

namespace HPI.Wrappers.AudioToneTest
{
    public class AudioToneTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioToneTest(SystemInfo systemInfo)
            : base("8E2374D3-9406-41DE-A634-B9D0FA7803BD", "AudioToneTest")
        {
        }
    }
}

namespace HPI.Wrappers.BatteryDischargeTest
{
    public class BatteryDischargeTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryDischargeTest(SystemInfo systemInfo, List<BatteryDevice> batteries)
            : base("ba584305-755c-4eba-8f93-391610b67aec", "BatteryDischargeTest", 7)
        {
            Batteries = batteries;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return CreateBatteryMetaData(state, toolError);
        }
    }
}

namespace HPI.Wrappers.BatteryLogicTest
{
    public class BatteryLogicTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryLogicTest(List<BatteryDevice> batteries)
            : base("A088469F-B159-4D7E-B4F9-0F1ED77A95AF", "Battery Check", 5)
        {
            Batteries = batteries;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return CreateBatteryMetaData(state, toolError);
        }
    }
}

namespace HPI.Wrappers.BatteryStatusTest
{
    public class BatteryStatusTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public BatteryStatusTest(List<BatteryDevice> batteries)
            : base("B088469F-B159-4D7E-B4F9-0F1ED77A95AA", "Battery Health Monitor", 6)
        {
            Batteries = batteries;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return CreateBatteryMetaData(state, toolError);
        }
    }
}

namespace HPI.Wrappers.CPUStressComponentTest
{
    public class CPUStressComponentTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public CPUStressComponentTest()
            : base("855CAF66-B69F-46E8-B9D1-4C1582494D19", "CPU Stress Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CpuStressResultMetaData { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.CPUStressComponentTestFast
{
    public class CPUStressComponentTestFast : HPI.Wrappers.DriverTest.DriverTest
    {
        public CPUStressComponentTestFast()
            : base("BC48B07E-3DFF-4256-9FBC-8A4E74BD503C", "Fast CPU Stress Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CpuStressResultMetaData { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.DiskReadVerify
{
    public class DiskReadVerify : HPI.Wrappers.DriverTest.DriverTest
    {
        public DiskReadVerify(List<DiskDrive> drives)
            : base("9F8E8EE1-02F7-414F-87E0-24FC8798E6B7", "Disk Read Verify", 3)
        {
            Drives = drives;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new DiskReadMetaData { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError, DriveIndex = index };
        }
    }
}

namespace HPI.Wrappers.DisplayTest
{
    public class DisplayTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public DisplayTest()
            : base("9AE304C8-AC29-41F2-B3FC-A19882D5683C", "DisplayTest")
        {
        }
    }
}

namespace HPI.Wrappers.DragAndDropTest
{
    public class DragAndDropTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public DragAndDropTest()
            : base("C5EDD890-DECE-4615-AC77-5E41DD19B248", "DragAndDropTest")
        {
        }
    }
}

namespace HPI.Wrappers.ExtendedDSTWrapper
{
    public class ExtendedDSTWrapper : DiskDiagnostics.DSTWrapper
    {
        public ExtendedDSTWrapper(List<DiskDrive> drives)
            : base("50d4829e-e790-45af-a721-c944b7126928", "Long Drive Self-Test", 2, drives)
        {
        }
    }
}

namespace HPI.Wrappers.IRQTest
{
    public class IRQTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public IRQTest()
            : base("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc3", "IRQ Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmNetDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.LongKeyboardTest
{
    public class LongKeyboardTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public LongKeyboardTest(string productFamily, bool flag)
            : base("133336DB-AD99-4B4E-B4B3-C5BF376F510C", "LongKeyboardTest")
        {
        }
    }
}

namespace HPI.Wrappers.MediaStress
{
    public class MediaStressWrapper : HPI.Wrappers.DriverTest.DriverTest
    {
        public MediaStressWrapper()
            : base("AE9A0F31-A2F0-4F44-80AE-9153B908E611", "MediaStressWrapper")
        {
        }
    }
}

namespace HPI.Wrappers.PingTest
{
    public class PingTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public PingTest()
            : base("2b3bf394-b7b1-4143-9a60-fbece16eae81", "PingTest")
        {
        }
    }
}

namespace HPI.Wrappers.PointerTest
{
    public class PointerTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public PointerTest(string productFamily)
            : base("607B14C3-AAB0-4B48-8B3F-FB35B5F74662", "PointerTest")
        {
        }
    }
}

namespace HPI.Wrappers.ROMTest
{
    public class ROMTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public ROMTest()
            : base("3006e6d6-5ab9-414c-a53b-86e19e9ff4fd", "ROM Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmNetDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.ShortDSTWrapper
{
    public class ShortDSTWrapper : DiskDiagnostics.DSTWrapper
    {
        public ShortDSTWrapper(List<DiskDrive> drives)
            : base("53a826d5-9440-4b66-8cab-bf8a44956a7e", "Short Drive Self-Test", 1, drives)
        {
        }
    }
}

namespace HPI.Wrappers.SmartCheckWrapper
{
    public class SmartCheckWrapper : HPI.Wrappers.DriverTest.DriverTest
    {
        public SmartCheckWrapper(List<DiskDrive> drives)
            : base("94B6E0D7-9193-4478-95EE-63C68953E262", "Storage Health Monitor", 4)
        {
            Drives = drives;
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return CreateDriveMetaData(toolError);
        }
    }
}

namespace HPI.Wrappers.UefiMemoryTest
{
    public class UefiMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public UefiMemoryTest()
            : base("BD100CBE-68C7-4B6C-99D3-AAB60E3F780E", "UefiMemoryTest")
        {
        }
    }
}

namespace HPI.Wrappers.UefiThermalTest
{
    public class UefiThermalTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public UefiThermalTest()
            : base("96C45DB3-2717-4A1C-9308-279715F369DA", "UefiThermalTest")
        {
        }
    }
}

namespace HPI.Wrappers.VideoExtendedMemoryTest
{
    public class VideoExtendedMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoExtendedMemoryTest()
            : base("1B7B1766-3013-4C99-90C5-6AD8234988C8", "Video Extended Memory Check")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmVideoDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.VideoPaletteTest
{
    public class VideoPaletteTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoPaletteTest()
            : base("44AE378E-0FA4-456A-AE8F-F4A801202B79", "VideoPaletteTest")
        {
        }
    }
}

namespace HPI.Wrappers.VideoShortMemoryTest
{
    public class VideoShortMemoryTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoShortMemoryTest()
            : base("0699814C-9C5F-46AD-8C9D-A1C61A163F2B", "Video Memory Fast Check")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmVideoDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.WebcamTest
{
    public class WebcamTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WebcamTest()
            : base("9DFF918D-5180-4B7D-B2CD-E0D2B11D95E0", "WebcamTest")
        {
        }
    }
}

namespace HPI.Wrappers.WifiIRQTest
{
    public class WifiIRQTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WifiIRQTest()
            : base("4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc4", "IRQ Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmNetDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.WifiROMTest
{
    public class WifiROMTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WifiROMTest()
            : base("3006e6d6-5ab9-414c-a53b-86e19e9ff4fe", "ROM Test")
        {
        }

        protected override object CreateMetaData(int index, State state, uint toolError)
        {
            return new CdmNetDiagMetadata { TestName = ToolName, IsCancelled = state == State.Cancelled, ToolError = toolError };
        }
    }
}

namespace HPI.Wrappers.WirelessStressTest
{
    public class WirelessStressTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessStressTest()
            : base("43310157-2392-4173-A4E3-B6B184A7EDF7", "WirelessStressTest")
        {
        }
    }
}

namespace HPI.Wrappers.WirelessTest
{
    public class WirelessTest : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessTest()
            : base("D67DF325-4835-4766-B35E-F65D92D8474E", "WirelessTest")
        {
        }
    }
}

namespace HPI.Wrappers.WirelessDriverUpdate
{
    public class WirelessDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public WirelessDriverUpdate()
            : base("5bbafc7e-0a36-4c41-bdbc-493929e49bd9", "WirelessDriverUpdate")
        {
        }
    }
}

namespace HPI.Wrappers.MediaDriverUpdate
{
    public class MediaDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public MediaDriverUpdate()
            : base("b66b5870-e7d6-42b7-90f8-e1a805d0b31c", "MediaDriverUpdate")
        {
        }
    }
}

namespace HPI.Wrappers.NetworkingDriverUpdate
{
    public class NetworkingDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public NetworkingDriverUpdate()
            : base("2804dfb3-6927-44db-bfc5-4665b92f5fea", "NetworkingDriverUpdate")
        {
        }
    }
}

namespace HPI.Wrappers.AudioDriverUpdate
{
    public class AudioDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public AudioDriverUpdate()
            : base("d615b60c-f792-4150-9852-6d1b58f3cb04", "AudioDriverUpdate")
        {
        }
    }
}

namespace HPI.Wrappers.VideoDriverUpdate
{
    public class VideoDriverUpdate : HPI.Wrappers.DriverTest.DriverTest
    {
        public VideoDriverUpdate()
            : base("ceef0025-f03c-4d2a-9fca-7c197fe4d081", "VideoDriverUpdate")
        {
        }
    }
}
