/*
 * Adds a Tools menu command to DVD Profiler that exports the profile database to a CSV file. Load
 * registers the menu item and asks for menu events, and HandleEvent passes each click to
 * HandleMenuClick. A click shows the usage policy dialog, then fills the static lookup cache in
 * DVDProfilerData, then runs an options dialog followed by the Progress dialog. The cache holds
 * the Localities.xod contents, lists of constant descriptions, a genre crosswalk and the
 * collection categories. It stays loaded across clicks until ResetData is called. The COM register
 * and unregister functions add and remove this class in a component category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;
using System.Runtime.InteropServices;
using Invelos.DVDProfilerPlugin.CategoryRegistrar;
using Cyretix.CSVExport.Properties;
using System.Xml.Serialization;
using Cyretix.LocalityData;
using System.IO;

namespace Cyretix.CSVExport
{
    /// <summary>
    /// Links a genre description number taken from 100 upward to the position at which
    /// ReadConstants appended that description in GenreData.
    /// </summary>
    public class GenreCrosswalk
    {
        public int GenreValue { get; set; }
        public int MappedValue { get; set; }
    }

    /// <summary>
    /// Describes one collection category: the three built-in ones with Index 1 to 3, or a custom
    /// one with Index 4 to 13.
    /// </summary>
    class CollectionType
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool IncludeInOwned { get; set; }
        public bool TrackCollectionNumbers { get; set; }
        public bool TrackPurchaseInfo { get; set; }

        public CollectionType(int index, string name, bool includeInOwned, bool trackCollectionNumbers, bool trackPurchaseInfo)
        {
            Index = index;
            Name = name;
            IncludeInOwned = includeInOwned;
            TrackCollectionNumbers = trackCollectionNumbers;
            TrackPurchaseInfo = trackPurchaseInfo;
        }
        
    }

    /// <summary>
    /// Static cache of lookup data shared by the export code; ReadData fills it once and ResetData
    /// empties it so the next ReadData loads it again.
    /// </summary>
    static class DVDProfilerData
    {
        public static Localities LocalityData { get; set; }
        public static List<string> SubtitleData { get; set; }
        public static List<string> AudioContentData { get; set; }
        public static List<string> AudioFormatData { get; set; }
        public static List<string> AudioChannelData { get; set; }
        public static List<string> GenreData { get; set; }
        public static List<string> CreditData { get; set; }
        public static List<string> CreditSubData { get; set; }
        public static List<string> CaseTypesData { get; set; }
        public static List<string> CurrencyData { get; set; }
        public static List<string> CollectionTypeData { get; set; }
        public static List<GenreCrosswalk> GenresCrosswalk { get; set; }
        public static List<CollectionType> CollectionTypeCompleteData { get; set; }
        /// <summary>
        /// Set only after ReadData finishes, so a cancelled Localities prompt leaves it false and
        /// the next call tries again.
        /// </summary>
        private static bool loaded = false;

        /// <summary>
        /// Lists are cleared, not set to null, so later code that reads them before the next
        /// ReadData sees empty lists rather than null.
        /// </summary>
        public static void ResetData()
        {
            if (SubtitleData != null) SubtitleData.Clear();
            if (AudioContentData != null) AudioContentData.Clear();
            if (AudioFormatData != null) AudioFormatData.Clear();
            if (AudioChannelData != null) AudioChannelData.Clear();
            if (GenreData != null) GenreData.Clear();
            if (CreditData != null) CreditData.Clear();
            if (CreditSubData != null) CreditSubData.Clear();
            if (CaseTypesData != null) CaseTypesData.Clear();
            if (CurrencyData != null) CurrencyData.Clear();
            if (CollectionTypeData != null) CollectionTypeData.Clear();
            if (GenresCrosswalk != null) GenresCrosswalk.Clear();
            if (CollectionTypeCompleteData != null) CollectionTypeCompleteData.Clear();
            loaded = false;
        }

        /// <summary>
        /// Returns at once when already loaded; otherwise loads the Localities file and then every
        /// lookup list.
        /// </summary>
        public static void ReadData(IDVDProfilerAPI dvdProfilerAPI)
        {
            if (loaded) return;
            string localitiesFile;
            
            // A path saved from an earlier prompt wins over the default location under the local
            // application data folder.
            if (!string.IsNullOrEmpty(Settings.Default.LocalitiesFileLocation))
                localitiesFile = Settings.Default.LocalitiesFileLocation;
            else
                localitiesFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\DVD Profiler\\Localities.xod";
            // Repeats until the file exists: OK stores and saves the chosen path, Cancel returns
            // with LocalityData unchanged (HandleMenuClick checks it for null), and any other
            // result asks again.
            while (!File.Exists(localitiesFile))
            {
                MessageBox.Show("Can't find Localities.xod file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.DefaultExt = "xod";
                    ofd.Filter = "Localities File (*.xod)|*.xod";
                    ofd.Title = "Please locate Localities.xod";
                    var result = ofd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // User selected a Localities file.
                        localitiesFile = ofd.FileName;
                        Settings.Default.LocalitiesFileLocation = localitiesFile;
                        Settings.Default.Save();
                    }
                    else if (result == DialogResult.Cancel)
                        return;
                }
            }
            using (FileStream fs = new FileStream(localitiesFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer xsOriginal = new XmlSerializer(typeof(Localities));
                LocalityData = (Localities)xsOriginal.Deserialize(fs);
            }

            // Each list holds the descriptions for one constant number, in the order ReadConstants
            // reads them; GenreData also gets the crosswalk entries at its end.
            SubtitleData = ReadConstants(dvdProfilerAPI, 0);
            AudioContentData = ReadConstants(dvdProfilerAPI, 1);
            AudioFormatData = ReadConstants(dvdProfilerAPI, 2);
            AudioChannelData = ReadConstants(dvdProfilerAPI, 3);
            GenreData = ReadConstants(dvdProfilerAPI, 4);
            CreditData = ReadConstants(dvdProfilerAPI, 5);
            CreditSubData = ReadConstants(dvdProfilerAPI, 6);
            CaseTypesData = ReadConstants(dvdProfilerAPI, 7);

            // The three built-in categories always come first, so a custom category's list
            // position is not its Index.
            CollectionTypeCompleteData = new List<CollectionType>();
            CollectionTypeCompleteData.Add(new CollectionType(1, "Owned", true, true, true));
            CollectionTypeCompleteData.Add(new CollectionType(2, "Ordered", false, false, false));
            CollectionTypeCompleteData.Add(new CollectionType(3, "Wishlist", false, false, false));

            CollectionTypeData = new List<string>();
            CollectionTypeData.Add("Owned");
            CollectionTypeData.Add("Ordered");
            CollectionTypeData.Add("Wishlist");

            // Custom slots 4 to 13 are queried; a slot with an empty name is skipped, which is why
            // lookups search by Index instead of list position.
            for (int i = 4; i <= 13; i++)
            {
                string name;
                bool includeInOwned;
                bool trackCollectionNumbers;
                bool trackPurchaseInfo;
                dvdProfilerAPI.GetCustomCollectionCategoryInfo(i, out name, out includeInOwned, out trackCollectionNumbers, out trackPurchaseInfo);
                if (!string.IsNullOrEmpty(name))
                {
                    // CollectionTypeData and CollectionTypeCompleteData are filled side by side,
                    // so entry n of each describes the same category.
                    CollectionTypeData.Add(name);
                    CollectionTypeCompleteData.Add(new CollectionType(i, name, includeInOwned, trackCollectionNumbers, trackPurchaseInfo));
                }
            }

            loaded = true;
            
        }

        /// <summary>
        /// Returns the GenreData position mapped to a crosswalk number, or -1 when none matches;
        /// expects GenresCrosswalk to have been created by ReadConstants.
        /// </summary>
        public static int GetCrosswalkValue(int index)
        {
            GenreCrosswalk gc = GenresCrosswalk.Find(gen => gen.GenreValue == index);
            if (gc != null)
                return gc.MappedValue;
            else
                return -1;
        }

        /// <summary>
        /// Reads descriptions for position 0, 1, 2 and so on until the API returns null. When
        /// position 0 is empty, genres (constant 4) skip it and other constants store "Not set" in
        /// its place. Genres then also read a second run starting at 100.
        /// </summary>
        private static List<string> ReadConstants(IDVDProfilerAPI dvdProfilerAPI, int constant)
        {
            List<string> constantData = new List<string>();
            string data;

            int i = 0;
            data = dvdProfilerAPI.GetDescriptionByConstant(constant, i++, 0);
            if (string.IsNullOrEmpty(data))
            {
                if (constant == 4) 
                    data = dvdProfilerAPI.GetDescriptionByConstant(constant, i++, 0);
                else
                    data = "Not set";
            }
            
            // An empty string here does not end the loop; only null does.
            while (data != null)
            {
                constantData.Add(data);
                data = dvdProfilerAPI.GetDescriptionByConstant(constant, i++, 0);
            }
            if (constant == 4)
            {
                // j is advanced one step past each read, so j-1 below is the number of the
                // description just read.
                int j = 100;  // crosswalk values start at 100
                data = dvdProfilerAPI.GetDescriptionByConstant(constant, j++, 0);
                // The list is created only if a description exists at 100; otherwise
                // GenresCrosswalk keeps whatever it held before.
                if (data != null) GenresCrosswalk = new List<GenreCrosswalk>();

                while (data != null)
                {
                    constantData.Add(data);
                    GenreCrosswalk gc = new GenreCrosswalk();
                    gc.GenreValue = j-1;
                    // Example with genres at 1 to 3 and null at 4: i is 5 after the first loop and
                    // GenreData has 3 entries, so the first crosswalk gets 5-2 = 3, its own
                    // position in GenreData. This match holds when position 0 was empty.
                    gc.MappedValue = i++ - 2;
                    GenresCrosswalk.Add(gc);
                    data = dvdProfilerAPI.GetDescriptionByConstant(constant, j++, 0);
                }
            }

            return constantData;
        }

        /// <summary>
        /// Looks up by the category's Index, not by list position, and returns "UNKNOWN" when no
        /// category has that Index.
        /// </summary>
        public static string GetCollectionTypeDescription(int index)
        {
            CollectionType ct = CollectionTypeCompleteData.Find(c => c.Index == index);
            
            if (ct == null)
                return "UNKNOWN";
            else
                return ct.Name;
        }
    }

    /// <summary>
    /// This Guid must match the one used in RegisterServer and UnregisterServer.
    /// </summary>
    [ComVisible(true)]
    [Guid("46BFC9A3-0848-4cf6-90B9-99FB48D51EF6")]
    public class CSVExport : IDVDProfilerPlugin, IDVDProfilerPluginInfo
    {
        [DllImport("user32.dll")]
        public static extern int SetParent(int child, int parent);  

        /// <summary>
        /// Holds the token from RegisterMenuItem, which Unload needs to remove the same menu item.
        /// </summary>
        string MenuTokenCSVExport = "";
        private IDVDProfilerAPI DVDProfilerAPI;

        /// <summary>
        /// The host sends this id back as the event data when the menu item is clicked.
        /// </summary>
        private const int cMenuAIDCSVExport = 1;  // arbitrary value

        
        public void Load(IDVDProfilerAPI DVDProAPI)
        {
            DVDProfilerAPI = DVDProAPI;

            // Ask to be notified when a menu event occurs
            DVDProfilerAPI.RegisterForEvent(100);

            // Register a menu item for your plugin on the Tools menu
            MenuTokenCSVExport = DVDProfilerAPI.RegisterMenuItem(0, 0, "Tools", "Ex&port Profile Database to CSV...", cMenuAIDCSVExport);
        }

        public void Unload()
        {
            // Cleanup the menu item that was added for this plugin
            DVDProfilerAPI.UnregisterMenuItem(MenuTokenCSVExport);
        }

        public void HandleEvent(int EventType, Object EventData)
        {
            // Receives messages that indicate that something just happened.
            // Only Menu events for your menu choices will be sent.
            if (EventType == 100)
            {
                // The event data for this event type is the menu id passed to RegisterMenuItem.
                HandleMenuClick((int)EventData);
            }
        }

        public int GetPluginAPIVersion()
        {
            return 2;
        }

        public string GetName()
        {
            return "CSV Export";
        }

        public string GetDescription()
        {
            return "Exports DVD Profiler data to a CSV file";
        }

        public string GetAuthorName()
        {
            return "Sam Doe";
        }

        public string GetAuthorWebsite()
        {
            return "http://plugins.example/Plugins/Plugins.htm";
        }

        public int GetVersionMajor()
        {
            // Version numbers come from the assembly's own version, so the host shows whatever the
            // build is stamped with.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
        }

        public int GetVersionMinor()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
        }

        private void HandleMenuClick(int MenuEventID)
        {
            if (MenuEventID == cMenuAIDCSVExport)
            {
                // Stays true while the user cancels an overwrite, which sends them back to the
                // options dialog.
                bool save = true;
                using (AcceptableUsePolicy aup = new AcceptableUsePolicy(DVDProfilerAPI))
                {
                    if (aup.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Loads the cache only on the first click; a cancelled Localities prompt leaves
                // LocalityData null and ends the command here.
                DVDProfilerData.ReadData(DVDProfilerAPI);
                if (DVDProfilerData.LocalityData != null)
                {
                    while (save)
                    {
                        FilterType filterType;
                        string fileName;
                        List<string> outputFields;
                        bool multipleColumns;
                        using (OutputOptions oo = new OutputOptions(DVDProfilerAPI))
                        {
                            // Cancelling the options dialog leaves the loop without exporting.
                            if (oo.ShowDialog() == DialogResult.Cancel)
                                break;

                            // Values are copied out before the using block disposes the dialog.
                            filterType = oo.GetFilterType();
                            fileName = oo.FileName;
                            outputFields = oo.OutputFields;
                            multipleColumns = oo.MultipleColumns;
                        }
                        using (Progress p = new Progress(DVDProfilerAPI, filterType, fileName, outputFields, multipleColumns))
                        {
                            // A cancelled overwrite closes the progress form without running it,
                            // and the loop shows the options again.
                            if (p.FileExistsCancel)
                            {
                                p.Close();
                            }
                            else
                            {
                                p.ShowDialog();
                                // One finished run ends the loop.
                                save = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs during COM registration and records the plugin class under a component category so
        /// the host can find it.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterServer(Type t)
        {
            ICatRegister componentCategoriesMgr = (ICatRegister)new StdComponentCategoriesMgr();
            Guid guidCSVExport = new Guid("46BFC9A3-0848-4cf6-90B9-99FB48D51EF6");
            Guid[] catidArray = new Guid[]
			{
				new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1")
			};
            componentCategoriesMgr.RegisterClassImplCategories(ref guidCSVExport, 1, catidArray);
        }

        /// <summary>
        /// Removes the same class and category pair that RegisterServer added.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterServer(Type t)
        {
            ICatRegister componentCategoriesMgr = (ICatRegister)new StdComponentCategoriesMgr();
            Guid guidCSVExport = new Guid("46BFC9A3-0848-4cf6-90B9-99FB48D51EF6");
            Guid[] catidArray = new Guid[]
			{
				new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1")
			};
            componentCategoriesMgr.UnRegisterClassImplCategories(ref guidCSVExport, 1, catidArray);
        }
    }

    /// <summary>
    /// The export scope chosen in the options dialog and passed to Progress.
    /// </summary>
    [ComVisible(false)]
    public enum FilterType
    {
        All,
        Filtered,
        Flagged,
        Owned,
        Ordered,
        WishList
    }
}
