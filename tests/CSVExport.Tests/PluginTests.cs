/*
 * Tests of the CSVExport plug-in class as the host sees it: its registration under the plug-in
 * component category, the menu item it adds on Load and removes on Unload, its information
 * methods, and the export started by a click on its menu item. Each click test loads the plug-in
 * into a CollectionFileAPI, points the localities setting at the sample file and resets
 * DVDProfilerData. It then drives the dialogs the click opens, answering them in order through
 * Sample.AnswerDialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyretix.CSVExport;
using Cyretix.CSVExport.Properties;
using Invelos.DVDProfilerPlugin;
using Invelos.DVDProfilerPlugin.CategoryRegistrar;
using Xunit;

namespace CSVExport.Tests
{
	public class PluginTests
	{
		/// <summary>
		/// The same component category the host searches for plug-ins. PluginClass is the GUID the
		/// class itself carries, which registration is expected to list under that category.
		/// </summary>
		private static readonly Guid PluginCategory = new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1");
		private static readonly Guid PluginClass = typeof(Cyretix.CSVExport.CSVExport).GUID;

		[Fact]
		public void RegisterServerPutsTheClassUnderThePluginCategoryAndUnregisterServerTakesItOut()
		{
			Cyretix.CSVExport.CSVExport.RegisterServer(typeof(Cyretix.CSVExport.CSVExport));
			Assert.Contains(PluginClass, StdComponentCategoriesMgr.GetClassesOfCategory(PluginCategory));

			Cyretix.CSVExport.CSVExport.UnregisterServer(typeof(Cyretix.CSVExport.CSVExport));
			Assert.DoesNotContain(PluginClass, StdComponentCategoriesMgr.GetClassesOfCategory(PluginCategory));
		}

		[Fact]
		public void LoadAddsTheToolsMenuItemAndUnloadRemovesIt()
		{
			CollectionFileAPI api = Sample.Api();
			Cyretix.CSVExport.CSVExport plugin = new Cyretix.CSVExport.CSVExport();

			plugin.Load(api);
			// Assert.Single fails unless Load registered exactly one item. The ampersand in the
			// caption marks P as the item's access key in Windows Forms.
			RegisteredMenuItem item = Assert.Single(api.MenuItems);
			Assert.Equal("Tools", item.MenuName);
			Assert.Equal("Ex&port Profile Database to CSV...", item.Caption);
			Assert.Equal(1, item.MenuID);

			plugin.Unload();
			Assert.Empty(api.MenuItems);
		}

		[Fact]
		public void PluginInformationGivesNameAuthorAndVersions()
		{
			IDVDProfilerPluginInfo info = new Cyretix.CSVExport.CSVExport();
			// The major and minor versions the plug-in reports are checked against the assembly's
			// own version, so the test holds when the version is raised.
			Version version = typeof(Cyretix.CSVExport.CSVExport).Assembly.GetName().Version;

			Assert.Equal("CSV Export", info.GetName());
			Assert.Equal("Sam Doe", info.GetAuthorName());
			Assert.StartsWith("http", info.GetAuthorWebsite());
			Assert.NotEmpty(info.GetDescription());
			Assert.Equal(2, info.GetPluginAPIVersion());
			Assert.Equal(version.Major, info.GetVersionMajor());
			Assert.Equal(version.Minor, info.GetVersionMinor());
		}

		[Fact]
		public void DecliningThePolicyEndsTheClickBeforeAnyDataIsRead()
		{
			Cyretix.CSVExport.CSVExport plugin = new Cyretix.CSVExport.CSVExport();
			CollectionFileAPI api = Sample.Api();
			plugin.Load(api);
			Settings.Default.LocalitiesFileLocation = Sample.LocalitiesFile;
			DVDProfilerData.ResetData();
			DVDProfilerData.LocalityData = null;

			// Cancel on the acceptable-use policy is the only answer given, so the click must end
			// there. With a valid localities file set, a LocalityData that is still null shows no
			// locality data was read.
			var answered = Sample.AnswerDialogs(() => api.ClickMenuItem(plugin, api.MenuItems[0]), Sample.With(DialogResult.Cancel));

			Assert.Equal(new[] { "AcceptableUsePolicy" }, answered);
			Assert.Null(DVDProfilerData.LocalityData);
		}

		[Fact]
		public void MenuClickExportsAfterTheOverwriteIsDeclinedOnceAndTheOptionsReopen()
		{
			string fileName = Path.Combine(Path.GetTempPath(), "csvexport-menu.csv");
			File.WriteAllText(fileName, "old");
			// An existing file is written so that the export asks before overwriting it.
			// SaveSettings with false leaves the options on the default field list, as
			// OptionsTests shows.
			Sample.SaveSettings(false, new List<string>(), fileName);
			Cyretix.CSVExport.CSVExport plugin = new Cyretix.CSVExport.CSVExport();
			CollectionFileAPI api = Sample.Api();
			plugin.Load(api);
			Settings.Default.LocalitiesFileLocation = Sample.LocalitiesFile;
			DVDProfilerData.ResetData();

			// Answers in order: accept the policy, accept the options, say No to overwriting,
			// which reopens the options, accept them again, then say Yes to overwrite.
			var answered = Sample.AnswerDialogs(() => api.ClickMenuItem(plugin, api.MenuItems[0]),
				Sample.Accept, Sample.Accept, Sample.With(DialogResult.No), Sample.Accept, Sample.With(DialogResult.Yes));

			Assert.Equal(new[] { "AcceptableUsePolicy", "OutputOptions", "MessageBoxForm", "OutputOptions", "MessageBoxForm" }, answered);
			// Only a header and one profile row are written. StartsWith checks just the leading
			// columns of each line because the default field list has more of them.
			string[] lines = File.ReadAllLines(fileName);
			Assert.Equal(2, lines.Length);
			Assert.StartsWith(Sample.Row("Title", "Collection Type", "Description"), lines[0]);
			Assert.StartsWith(Sample.Row("Concert Tape", "Ordered"), lines[1]);
		}
	}
}
