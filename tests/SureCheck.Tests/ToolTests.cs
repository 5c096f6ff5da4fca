/*
 * Runs each wrapper tool through a real ToolFramework and takes the metadata of its last result.
 * The metadata is serialized with type names and checked in two ways: only its own marker appears,
 * and deserializing into the matching model keeps every value. MetaDataKinds pairs each tool with
 * its model type and marker, and AssertHolds compares the written and the read JSON recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HP.OCF.StateData;
using HPI.Wrappers.ACPowerCheckCentennial;
using HPI.Wrappers.BatteryLogicTest;
using HPI.Wrappers.CPUStressComponentTest;
using HPI.Wrappers.DiskReadVerify;
using HPI.Wrappers.IRQTest;
using HPI.Wrappers.ShortDSTWrapper;
using HPI.Wrappers.VideoShortMemoryTest;
using Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToolFrameworkPackage;
using Xunit;

namespace SureCheck.Tests
{
    public class ToolTests
    {
        private readonly ToolFramework framework = new ToolFramework(new Platform(Path.GetTempPath()), null, SystemInfo.Instance);

        /// <summary>
        /// A new list on each call, so no two tools share a drive or battery list.
        /// </summary>
        private static List<DiskDrive> Drives() => new List<DiskDrive>
        {
            new DiskDrive { DeviceId = @"\\.\PHYSICALDRIVE0", DriveLetter = "C:", VolumeLabel = "System", Model = "Disk A", Status = "OK" },
            new DiskDrive { DeviceId = @"\\.\PHYSICALDRIVE1", DriveLetter = "D:", VolumeLabel = "Data", Model = "Disk B", Status = "Pred Fail" }
        };

        private static List<BatteryDevice> Batteries() => new List<BatteryDevice>
        {
            new BatteryDevice { DeviceId = "1", Name = "Primary", Status = "OK" },
            new BatteryDevice { DeviceId = "2", Name = "Second", Status = "Degraded" }
        };

        /// <summary>
        /// Type-name strings for the metadata kinds. Each MetaDataKinds row picks the one at its
        /// own index.
        /// </summary>
        private static readonly string[] Markers =
        {
            "WelroLia.WinDSTMetaData", "WelroLia.BatteryMetaData", "WelroLia.CpuStressResultMetaData", "WelroLia.CdmNetDiagMetadata",
            "WelroLia.DiskReadMetaData", "WelroLia.CdmVideoDiagMetadata", "WelroLia.ACPowerResultMetadata"
        };

        public static IEnumerable<object[]> MetaDataKinds()
        {
            yield return new object[] { new ShortDSTWrapper(Drives()), typeof(WinDSTMetaDataModel), Markers[0] };
            yield return new object[] { new BatteryLogicTest(Batteries()), typeof(BatteryMetaDataModel), Markers[1] };
            yield return new object[] { new CPUStressComponentTest(), typeof(CpuStressResultMetaDataModel), Markers[2] };
            yield return new object[] { new IRQTest(), typeof(CdmNetDiagMetadataModel), Markers[3] };
            yield return new object[] { new DiskReadVerify(Drives()), typeof(DiskReadMetaDataModel), Markers[4] };
            yield return new object[] { new VideoShortMemoryTest(), typeof(CdmVideoDiagMetadataModel), Markers[5] };
            yield return new object[] { new ACPowerCheckCentennial(SystemInfo.Instance, Batteries()), typeof(ACPowerResultMetadataModel), Markers[6] };
        }

        /// <summary>
        /// The last run's metadata, written as History2 writes it, holds only its own marker and
        /// reads back into the model with every member the model has.
        /// </summary>
        [Theory]
        [MemberData(nameof(MetaDataKinds))]
        public void MetaDataReadsBackIntoItsModel(ITool tool, Type model, string marker)
        {
            object metaData = framework.Run(tool, framework.CancellationToken).Last().MetaData;
            // TypeNameHandling.Objects adds a "$type" to every object, and the Simple format names
            // each assembly without its version.
            string json = JObject.FromObject(metaData, new JsonSerializer { TypeNameHandling = TypeNameHandling.Objects, TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple })
                .ToString(Formatting.None);

            // Where(json.Contains) keeps every marker found in the text. Exactly the row's marker
            // must appear, so no other metadata type is nested inside.
            Assert.Equal(new[] { marker }, Markers.Where(json.Contains));
            // The written side is the parsed JSON. The read side is the model serialized again, so
            // only members the model has are compared.
            AssertHolds(JObject.Parse(json), JToken.FromObject(JsonConvert.DeserializeObject(json, model)));
        }

        /// <summary>
        /// Walks the read token. Written members the model lacks, such as "$type", are never
        /// visited, while every member the model has must match what was written.
        /// </summary>
        private static void AssertHolds(JToken written, JToken read)
        {
            if (read is JObject readObject)
            {
                Assert.All(readObject.Properties(), p => AssertHolds(written?[p.Name], p.Value));
            }
            else if (read is JArray readArray)
            {
                // Array lengths must match before the items are compared by position.
                Assert.Equal(((JArray)written).Count, readArray.Count);
                for (int i = 0; i < readArray.Count; i++)
                {
                    AssertHolds(written[i], readArray[i]);
                }
            }
            else
            {
                // Leaf values must be deeply equal, and the message gives the path and both
                // values.
                Assert.True(JToken.DeepEquals(written, read), $"{read.Path}: written {written}, read {read}");
            }
        }
    }
}
