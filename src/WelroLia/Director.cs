using HPI.Wrappers.ACPowerCheckCentennial;
using HPI.Wrappers.AudioInputOutputTest;
using HPI.Wrappers.AudioToneTest;
using HPI.Wrappers.BatteryDischargeTest;
using HPI.Wrappers.BatteryLogicTest;
using HPI.Wrappers.BatteryStatusTest;
using HPI.Wrappers.CPUStressComponentTest;
using HPI.Wrappers.CPUStressComponentTestFast;
using HPI.Wrappers.DiskReadVerify;
using HPI.Wrappers.DisplayTest;
using HPI.Wrappers.DragAndDropTest;
using HPI.Wrappers.DriverTest;
using HPI.Wrappers.ExtendedDSTWrapper;
using HPI.Wrappers.IRQTest;
using HPI.Wrappers.LongKeyboardTest;
using HPI.Wrappers.MediaStress;
using HPI.Wrappers.PingTest;
using HPI.Wrappers.PointerTest;
using HPI.Wrappers.ROMTest;
using HPI.Wrappers.ShortDSTWrapper;
using HPI.Wrappers.SmartCheckWrapper;
using HPI.Wrappers.UefiMemoryTest;
using HPI.Wrappers.UefiThermalTest;
using HPI.Wrappers.VideoExtendedMemoryTest;
using HPI.Wrappers.VideoPaletteTest;
using HPI.Wrappers.VideoShortMemoryTest;
using HPI.Wrappers.WebcamTest;
using HPI.Wrappers.WifiIRQTest;
using HPI.Wrappers.WifiROMTest;
using HPI.Wrappers.WirelessStressTest;
using HPI.Wrappers.WirelessTest;
using Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using ToolFrameworkPackage;
using DiskDiagnostics;
using HPI.Wrappers.WirelessDriverUpdate;
using HPI.Wrappers.MediaDriverUpdate;
using HPI.Wrappers.NetworkingDriverUpdate;
using HPI.Wrappers.AudioDriverUpdate;
using HPI.Wrappers.VideoDriverUpdate;

namespace WelroLia
{
    /// <summary>
    /// Director is the class to provide data and tools to system tests 
    /// and all the supported diag operations: Quick Diag, Extended Test and RTO
    /// These 3 diag operation will use the same code hereby serviced.
    /// </summary>
    public partial class Director : BaseDirector, ISureCheckDirector, IDirector
    {
        /// <summary>
        /// Static, so the loaded state is shared by every access through Instance.
        /// </summary>
        private static bool? toolsAreLoaded = null;
        public bool ToolsAreLoaded {
            get
            {
                // A null flag means discovery has not run. It is treated the same as false.
                return toolsAreLoaded == true;
            }
        }

        private static Director instance = null;
        private ILoadableToolManager toolManager = null;
        private async Task RegisterDiscoveryTool(IToolFramework framework, ILoadableTool tool)
        {
            // A tool that does not implement ITool cannot be loaded by the framework, so it is
            // skipped without registration.
            var impl = tool as ITool;
            if (impl == null)
                return;

            // The tool must be loaded into the tool framework before it can be registered as a discovery tool
            await framework.ToolLoader.Load(new List<ITool>() { impl });
            // Registration must follow Load. toolManager is null when the platform is not an
            // ILoadableToolManager.
            await toolManager.RegisterDiscoveryTool(tool.ItemType, tool);
        }

        private async Task RegisterBuiltInDiscoveryTools(IToolFramework framework)
        {
            await RegisterDiscoveryTool(framework, new StorageDiscovery.StorageDiscovery());
        }

        public async Task InitializeDiscovery(IToolFramework framework)
        {
            await RegisterBuiltInDiscoveryTools(framework);

            // NOTE: We need to initiate hardware scan 
            SystemInfo.Instance.InitiateHardwareScan().Wait();
            // The hardware scan is awaited synchronously before the groups are built, because the
            // group constructors read SystemInfo.Instance.HardDrive, Battery and
            // SystemInformation.HpProductFamily from its results.
            toolgroups = InitializeToolGroups();
            // The flag is set only after toolgroups is assigned, so ToolGroups() never returns a
            // null list while the flag is true.
            toolsAreLoaded = true;
        }

        public static Director Instance
        {
            get
            {
                // The instance is created lazily on first access to this property.
                if (instance == null)
                {
                    instance = new Director(SystemInfo.Instance);

                    // toolManager is set once, when the singleton is first created. It stays null
                    // if the platform lacks ILoadableToolManager.
                    instance.toolManager = SystemInfo.Instance.Platform as ILoadableToolManager;
                }

                return instance;
            }
        }




        public bool HasSystemTests
        {
            get
            {
                if (ToolsAreLoaded)
                {
                    // View groups are excluded because they reuse tools from the real groups.
                    // Including them would count those tools twice.
                    return ToolGroups().Any(tg => !tg.IsView);
                }
                else return false;
            }
        }

        IEnumerable<ITool> IDirector.Tools
        {
            get
            {
                if (ToolsAreLoaded)
                {
                    // Only real groups are flattened, so each tool appears once.
                    return ToolGroups().Where(tg => !tg.IsView).SelectMany(tg => tg.Tools);
                }
                else return new List<ITool>();
            }
        }

        /// <summary>
        ///  Load the dynamic discovery tools from each group
        /// </summary>
        private static List<IToolGroup2> toolgroups = null;
        public IEnumerable<IToolGroup2> ToolGroups()
        {
            // Returns null, not an empty sequence, until InitializeDiscovery has finished. Callers
            // must check ToolsAreLoaded first, as HasSystemTests and IDirector.Tools do.
            if(toolsAreLoaded.HasValue)
            {
                if(toolsAreLoaded.Value == true)
                {
                    // StageRecommended is recomputed from Roles on every call, so role changes
                    // made after initialization are reflected.
                    toolgroups.ForEach(tg=> 
                        tg.Tools.ToList().ForEach(t => t.StageRecommended = t.Roles.To<TestTag>() == TestTag.Stage)) ;
                    return toolgroups;
                }
            }
            return null;

        }


        private List<IToolGroup2> InitializeToolGroups()
        {
            // Group order matters: the Fast and Extended sets take the first tool of each type in
            // the order the groups are added here.
            var tg = new List<IToolGroup2>();


            // Group 1 = Audio
            tg.Add(new ToolGroup
            {
                InvariantName =   ToolGroupEnumerator.Audio.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new AudioToneTest(SystemInfo.Instance),
                    new AudioInputOutputTest(),
                    new AudioDriverUpdate()
                }
            });

            // Group 2 = Webcam
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.Multimedia.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new WebcamTest(),
                    new MediaDriverUpdate()
                }
            });


            // Group 3 = HDD
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.HardDriveSSD.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new ShortDSTWrapper(SystemInfo.Instance.HardDrive),
                    new ExtendedDSTWrapper(SystemInfo.Instance.HardDrive),
                    new DiskReadVerify(SystemInfo.Instance.HardDrive),
                }
            });


            // Group 4 = Displays
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.VideoDisplay.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new DisplayTest(),
                    new VideoShortMemoryTest(),
                    new VideoExtendedMemoryTest(),
                    new VideoPaletteTest(),
                    new MediaStressWrapper(),
                    new VideoDriverUpdate()
                }
            });

            // Group 5 = Batteries, including discharge tests
            var batteries = SystemInfo.Instance.Battery.ToList();
            // This group and the next share the PowerSource name and the same batteries list. The
            // next one differs only by the Repair category.
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.PowerSource.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new BatteryLogicTest(batteries),
                    new ACPowerCheckCentennial(SystemInfo.Instance, batteries)
                }
            });
            tg.Add(new ToolGroup
            {
                Category = ToolGroupCategory.Repair,
                InvariantName = ToolGroupEnumerator.PowerSource.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new BatteryDischargeTest(SystemInfo.Instance, batteries)
                }
            });

            // Group 6 = Keyboard and Pointers
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.InputDevices.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new LongKeyboardTest(SystemInfo.Instance.SystemInformation.HpProductFamily, false),
                    new DragAndDropTest(),
                    new PointerTest(SystemInfo.Instance.SystemInformation.HpProductFamily)
                }
            });

            // Group 7 = Wired LAN
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.WiredNetworking.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new PingTest(),
                    new IRQTest(),
                    new ROMTest(),
                    new NetworkingDriverUpdate()
                }
            });

            // Group 8 = Wireless LAN
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.WirelessNetworking.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new WifiIRQTest(),
                    new WifiROMTest(),
                    new WirelessTest(),
                    new WirelessStressTest(),
                    new WirelessDriverUpdate()
                }
            });
            
            // Group 9 = CPU
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.ProcessorMotherBoard.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new CPUStressComponentTest(),
                    new CPUStressComponentTestFast(),
                    new UefiThermalTest()
                }
            });

            // Group 12 = Memory Tests
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.Memory.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new UefiMemoryTest()
                }
            });

            // Group 13 = Monitoring Tests ... tests you can run in the background
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.MonitoringTests.ToString(),
                IsView=false,
                Tools = new List<ITool>
                {
                    new BatteryStatusTest(batteries),
                    new SmartCheckWrapper(SystemInfo.Instance.HardDrive)
                }
            });



            // Group 14 = Fast System Tests
            var systemTestTools = tg.Where(tgroups => !tgroups.IsView).SelectMany(tgroups => tgroups.Tools);
            // systemTestTools is a deferred query over tg, re-evaluated by each Where below.
            // The view groups must be added after every real group, and the !IsView filter keeps
            // this group out of the Extended lookup. Entries are the same instances held by the
            // real groups. FirstOrDefault puts null into the list when no tool of that type
            // exists.
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.FastSystemTests.ToString(),
                IsView=true,
                Tools = new List<ITool>
                {
                    systemTestTools.Where(t => t is AudioToneTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DisplayTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DSTWrapper).FirstOrDefault(),
                    systemTestTools.Where(t => t is PointerTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DiskReadVerify).FirstOrDefault(),
                    systemTestTools.Where(t => t is IRQTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WifiIRQTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is LongKeyboardTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DragAndDropTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WebcamTest).FirstOrDefault()
                }
            });

            // Group 15 = Extended System Tests
            tg.Add(new ToolGroup
            {
                InvariantName = ToolGroupEnumerator.ExtendedSystemTests.ToString(),
                IsView=true,
                Tools = new List<ITool>
                {
                    systemTestTools.Where(t => t is AudioToneTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DisplayTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DSTWrapper).FirstOrDefault(),
                    systemTestTools.Where(t => t is PointerTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DiskReadVerify).FirstOrDefault(),
                    systemTestTools.Where(t => t is IRQTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WifiIRQTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is LongKeyboardTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is DragAndDropTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WebcamTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WifiROMTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WirelessTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is ROMTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is WirelessStressTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is CPUStressComponentTest).FirstOrDefault(),
                    systemTestTools.Where(t => t is BatteryLogicTest).FirstOrDefault()
                }
            });

            //set StageRecommended
            tg.ForEach(tgr=>tgr.Tools.ToList().ForEach(t => t.StageRecommended = t.Roles.To<TestTag>() == TestTag.Stage));
            
            return tg;
        }

        /// <summary>
        /// Determines whether the candidate tool may be launched in the context of the currently staged tools
        /// </summary>
        /// <param name="staged">staged</param>
        /// <param name="candidate">candidate</param>
        /// <returns>IsLaunchable</returns>
        public bool IsLaunchable(IEnumerable<ITool> staged, ITool candidate)
        {
            return true;
        }


        /// <summary>
        /// Private so that instances are created only through Instance, which passes
        /// SystemInfo.Instance as the localizer.
        /// </summary>
        private Director(ILocalizeContext localizer)
        {
            this.Localize = localizer;
        }

        #region Localization Management Logic

		/// <summary>
		/// Localization context private member
		/// </summary>

	    private ILocalizeContext Localize;

        /// <summary>
		/// LocalizedContent property
		/// </summary>
		public LocalizedContent localized { get; private set; }

        public LocalizedContent Localized
        {
            get
            {
                // LocalizedContent is created on first use from the context passed to the
                // constructor.
                if (localized == null) localized = new LocalizedContent(Localize);
                return localized;
            }
        }

        public override string GetLocalizedString(string key)
        {
            // The key is matched case-insensitively against the property names of
            // LocalizedContent. It must not be null.
            foreach (var property in Localized.GetType().GetProperties())
            {
                if (property.Name.ToLowerInvariant().Equals(key.ToLowerInvariant()))
                    return property.GetValue(Localized).ToString();
            }
            // An unknown key comes back unchanged, so the caller shows the raw key rather than
            // failing.
            return key;
        }

        /// <summary>
        /// Default Language.
        /// This function is used to set a default language given the
        /// System Language.  The function first try to find a perfect match
        /// based by two letter culture.  If there is no perfect match, the language
        /// will default to English.  
        /// </summary>
        /// <returns>Default Language</returns>
        private static string GetDefaultLanguage(string twoLetterCulture, string englishName, string culture)
        {
            // The "en" entry must stay in SupportedLanguages, or this indexer throws
            // KeyNotFoundException.
            KeyValuePair<string, string> match = new KeyValuePair<string, string>("en", SupportedLanguages["en"].Value);

            foreach (KeyValuePair<string, KeyValuePair<string, string>> lang in SupportedLanguages)
            {
                // Only keys of three or more characters are matched as prefixes of the lowercased,
                // space-free English name. For example, a key "english" would match
                // "english(unitedstates)". Two-letter keys are handled by the culture lookups
                // below.
                if (lang.Key.Length < 3) continue;

                if (englishName.StartsWith(lang.Key))
                {
                    return lang.Value.Value;
                }
            }

            // The full culture name is tried before the two-letter code. "en-US" is not a key (the
            // lookup is case-sensitive), so "en" is used instead and "English (US)" is returned.
            // The result is the description, not the culture code.
            if (SupportedLanguages.ContainsKey(culture)) match = SupportedLanguages[culture];
            else if (SupportedLanguages.ContainsKey(twoLetterCulture)) match = SupportedLanguages[twoLetterCulture];

            // Assign the final culture to the global variable
            return match.Value;
        }

        /// <summary>
        /// This is a dictionary of all supported language in Swing.  The key for the dictionary is the
        /// culture code.  
        /// 
        /// When tuning our applications, we may have to support other languages.  To do this, an entry
        /// must be added to this dictionary with the following format
        /// 
        /// {phseudo code:ID, Culture, Culture Description English Name}
        /// 
        /// </summary>

        public static readonly Dictionary<string, KeyValuePair<string, string>> SupportedLanguages = new Dictionary<string, KeyValuePair<string, string>>() {
                        { "en", new KeyValuePair<string, string>("en-us", "English (US)") },
            { "lm", new KeyValuePair<string, string>("lm-lm", "Pseudo Testing English Translation")}
            };

        /// <summary>
        /// Holds the description of the chosen language. An empty or null value triggers
        /// recomputation.
        /// </summary>
        private static string defaultLanguage;

        /// <summary>
        /// Default Language.
        /// This function is used to set a default language given the
        /// System Language.  The function first try to find a perfect match
        /// based by two letter culture.  If there is no perfect match, the language
        /// will default to English.  
        /// </summary>
        /// <returns>Default Language</returns>
        private static string GetDefaultLanguage()
        {
            // The language is computed once per process. Later changes to CurrentCulture are not
            // picked up.
            if (string.IsNullOrEmpty(defaultLanguage))
            {
                var twoLetterCulture = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                // remove all spaces from the language
                var englishName = System.Globalization.CultureInfo.CurrentCulture.EnglishName.ToLowerInvariant().Replace(" ", "");
                // The culture name has the form "en-US", for example. It is compared as-is against
                // the dictionary keys.
                var culture = System.Globalization.CultureInfo.CurrentCulture.Name;
                defaultLanguage = GetDefaultLanguage(twoLetterCulture, englishName, culture);
            }
            return defaultLanguage;
        }

        /// <summary>
        /// Helper method to get the culture name for the language given. 
        /// </summary>
        /// <param name="language">Language</param>
        /// <returns>CultureName</returns>
        private static string GetSupportedLanguageCultureName(ILocalizeContext language)
        {
            var defaultCulture = "en";
            // Matches on the description and returns its culture code. "English (US)" yields
            // "en-us". When nothing matches, the result is "en".
            foreach (KeyValuePair<string, string> item in SupportedLanguages.Values)
            {
                if (item.Value == language.Language)
                {
                    defaultCulture = item.Key;
                    break;
                }
            }

            return defaultCulture;
        }
        #endregion
    }
}
