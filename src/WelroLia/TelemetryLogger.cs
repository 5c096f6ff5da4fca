/*
 * Turns test history records into telemetry events. WriteLog walks the records and hands each one
 * to the private RaiseEvent. That method builds a string dictionary from the command line, the
 * entry assembly's name and version, and the record's id, times, result and failure details, then
 * passes it to Telemetry.TelemetryLogsWriteEvent as a TestResult event. A static RaiseEvent
 * overload sends a Started event carrying only the process fields, and only when the user is an
 * administrator. Two helpers derive the test name and pass id, falling back to "-" and an empty
 * string respectively.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using ToolFrameworkPackage;

namespace WelroLia
{
	public class TelemetryLogger : ILogWriter
	{
		private IPlatform platform;
		private ISystemInfo systemInfo;
		private ICeementSystem ceementSystem;
		private string cso;

		/// <summary>
		/// Maps test id strings to short names for the TestName field. The comparer ignores case,
		/// so the lowercase text of Guid.ToString() still matches the uppercase keys. Two different
		/// keys both map to "Keyboard", so a name alone does not identify a single id.
		/// </summary>
		private static readonly IDictionary<string, string> TestNames = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
		{
			{ "9AE304C8-AC29-41F2-B3FC-A19882D5683C", "DisplayTest" },
			{ "50d4829e-e790-45af-a721-c944b7126928", "ExtendedDST" },
			{ "53A826D5-9440-4B66-8CAB-BF8A44956A7E", "ShortDST" },
			{ "1B7B1766-3013-4C99-90C5-6AD8234988C8", "VideoExtendedMemoryTest" },
			{ "0699814C-9C5F-46AD-8C9D-A1C61A163F2B", "VideoShortMemoryTest" },
			{ "133336DB-AD99-4B4E-B4B3-C5BF376F510C", "Keyboard" },
			{ "004E5668-AC98-4AC8-BD66-4E660CC06FC0", "Keyboard" },
			{ "A427D36B-CBD7-43F7-9A97-75F45E387983", "CpuStressTest" },
			{ "9EB104B7-BBFA-4297-A8C1-68BD0749A5BA", "LoopbackTest" },
			{ "2b3bf394-b7b1-4143-9a60-fbece16eae81", "PingTest" },
			{ "4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc3", "IRQTest" },
			{ "3006e6d6-5ab9-414c-a53b-86e19e9ff4fd", "ROMTest" },
			{ "D67DF325-4835-4766-B35E-F65D92D8474E", "WirelessTest" },
			{ "855CAF66-B69F-46E8-B9D1-4C1582494D19", "CPUStressComponentTest" },
			{ "9F8E8EE1-02F7-414F-87E0-24FC8798E6B7", "DiskReadVerify" },
			{ "44AE378E-0FA4-456A-AE8F-F4A801202B79", "VideoPaletteTest" },
			{ "8E2374D3-9406-41DE-A634-B9D0FA7803BD", "AudioToneTest" },
			{ "CF7D4AFC-BD89-486D-92B8-FFA8F74FFC8E", "AudioRecordTest" },
			{ "C5EDD890-DECE-4615-AC77-5E41DD19B248", "DragAndDropTest" },
			{ "607B14C3-AAB0-4B48-8B3F-FB35B5F74662", "PointerTest" },
			{ "94B6E0D7-9193-4478-95EE-63C68953E262", "SmartCheckTest" },
			{ "CE813C65-BFBE-4A52-9007-D8D9BE06C35D", "ACPowerCheckCentennial" },
			{ "A088469F-B159-4D7E-B4F9-0F1ED77A95AF", "BatteryLogicTest" },
			{ "B088469F-B159-4D7E-B4F9-0F1ED77A95AA", "BatteryStatusTest" },
			{ "BC48B07E-3DFF-4256-9FBC-8A4E74BD503C", "CPUStressComponentTestFast" },
			{ "64819556-07A0-42C4-A925-BBA17AF6DB61", "StorageDiscovery" },
			{ "67623CAE-0B7C-4B51-8773-355CF3514B89", "CsvParsing" },
			{ "4e9e1ce2-4e01-4cf0-bb65-5ccd4b82edc4", "WifiIRQTest" },
			{ "3006e6d6-5ab9-414c-a53b-86e19e9ff4fe", "WifiROMTest" },
			{ "9DFF918D-5180-4B7D-B2CD-E0D2B11D95E0", "WebcamTest" },
			{ "BD100CBE-68C7-4B6C-99D3-AAB60E3F780E", "UefiMemoryTest" },
			{ "AE9A0F31-A2F0-4F44-80AE-9153B908E611", "MediaStressWrapper" },
			{ "43310157-2392-4173-A4E3-B6B184A7EDF7", "WirelessStressTest" },
			{ "96C45DB3-2717-4A1C-9308-279715F369DA", "UefiThermalTest" },
		};

		/// <summary>
		/// Private, so outside code must supply all four dependencies through the public
		/// constructor.
		/// </summary>
		private TelemetryLogger()
		{
		}

		public TelemetryLogger(IPlatform platform, ISystemInfo systemInfo, ICeementSystem ceementSystem, string cso)
		{
			this.platform = platform;
			this.systemInfo = systemInfo;
			this.ceementSystem = ceementSystem;
			this.cso = cso;
		}

		/// <summary>
		/// Sends one TestResult event per record, in enumeration order; an empty sequence writes
		/// nothing.
		/// </summary>
		public void WriteLog(IEnumerable<HistoryRecord> records)
		{
			foreach (var record in records)
				RaiseEvent(record);
		}

		/// <summary>
		/// Static, so it needs no instance. For a non-administrator it returns before building any
		/// data, so no Started event is written.
		/// </summary>
		public static void RaiseEvent()
		{
			if (!UserInterface.UserIsAdministrator())
			{
				return;
			}

			var telemetryData = new Dictionary<string, string>
			{
				{ "Command", string.Join(" ", System.Environment.GetCommandLineArgs()) },
				{ "Application", System.Reflection.Assembly.GetEntryAssembly().GetName().Name },
				{ "Version", System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() },
			};

			Telemetry.TelemetryLogsWriteEvent(telemetryData, EventLogEntryType.Information, EventLoggerInstanceId.Started);
		}

		private void RaiseEvent(HistoryRecord record)
		{
			// The "o" round-trip format keeps StartTime and StopTime with whatever kind the
			// record's values carry, while the Universal fields hold the same instants converted
			// by ToUniversalTime. FailureId and ErrorCode are copied from the record without
			// change.
			var telemetryData = new Dictionary<string, string>
			{
				{ "Command", string.Join(" ", System.Environment.GetCommandLineArgs()) },
				{ "Application", System.Reflection.Assembly.GetEntryAssembly().GetName().Name },
				{ "Version", System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() },
				{ "TestName", GetTestName(record) },
				{ "TestId", record.Id.ToString() },
				{ "TestVersion", record.ToolVersion },
				{ "StartTime", record.StartTime.ToString("o") },
				{ "StopTime", record.StopTime.ToString("o") },
				{ "UniversalStartTime", record.StartTime.ToUniversalTime().ToString("o") },
				{ "UniversalStopTime", record.StopTime.ToUniversalTime().ToString("o") },
				{ "Result", record.Result.ToString() },
				{ "PassId", GetPassId(record) },
				{ "FailureId", record.FailureId },
				{ "ErrorCode", record.ErrorCode },
			};

			Telemetry.TelemetryLogsWriteEvent(telemetryData, EventLogEntryType.Information, EventLoggerInstanceId.TestResult);
		}

		/// <summary>
		/// Looks up the record's id text in TestNames and yields "-" for an unknown id, so the
		/// TestName entry is never null. For example, an Id that prints as
		/// 53a826d5-9440-4b66-8cab-bf8a44956a7e matches the uppercase key despite the case
		/// difference and yields ShortDST.
		/// </summary>
		private string GetTestName(HistoryRecord record)
		{
			var testKey = record.Id.ToString();

			return TestNames.ContainsKey(testKey) ? TestNames[testKey] : "-";
		}

		/// <summary>
		/// Only a record whose Result is State.ExecutionPassed gets a pass id. It is computed by
		/// PassID.CalculatePassID from the record id, the OfficialWindows app type and the entry
		/// assembly version. Every other result yields an empty string.
		/// </summary>
		private string GetPassId(HistoryRecord record)
		{
			return record.Result == State.ExecutionPassed ? PassID.CalculatePassID(record.Id, PassID.AppType.OfficialWindows, System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()) : string.Empty;
		}
	}
}
