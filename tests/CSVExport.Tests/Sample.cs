using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyretix.CSVExport;
using Cyretix.CSVExport.Properties;
using Invelos.DVDProfilerPlugin;
using Xunit;

// The tests share the plug-in's static data and the user's settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSVExport.Tests
{
	/// <summary>
	/// The sample collection and localities file from stubs/, and a driver for modal dialogs.
	/// </summary>
	static class Sample
	{
		public static readonly string LocalitiesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localities.xod");

		public static CollectionFileAPI Api()
		{
			return new CollectionFileAPI(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Collection.xml"));
		}

		/// <summary>
		/// Reads the host's data as a menu click does, with the localities file found in the settings.
		/// </summary>
		public static CollectionFileAPI LoadData()
		{
			CollectionFileAPI api = Api();
			Settings.Default.LocalitiesFileLocation = LocalitiesFile;
			DVDProfilerData.ResetData();
			DVDProfilerData.ReadData(api);
			return api;
		}

		public static Profile Profile(string profileID)
		{
			CollectionFileAPI api = LoadData();
			IDVDInfo dvd;
			api.DVDByProfileID(out dvd, profileID, -1, 0);
			return new Profile(api, dvd);
		}

		/// <summary>
		/// Saves the options: flagged profiles, multiple rows, and the fields and output file given.
		/// </summary>
		public static void SaveSettings(bool custom, List<string> fields, string outputFile = "")
		{
			MyUserSettings settings = new MyUserSettings
			{
				FilterAll = false, FilterFiltered = false, FilterFlagged = true, FilterOwned = false, FilterOrdered = false, FilterWishlist = false,
				OutputFile = outputFile, Format24 = !custom, FormatCustom = custom, OutputFields = fields, MultipleColumns = false, MultipleRows = true
			};
			settings.Save();
		}

		/// <summary>
		/// A CSV row as the export writes it.
		/// </summary>
		public static string Row(params string[] cells)
		{
			return string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator, cells.Select(cell => "\"" + cell + "\""));
		}

		/// <summary>
		/// Runs action while a timer answers each dialog that comes on top, in turn, with the next
		/// answer; gives the types of the dialogs answered.
		/// </summary>
		public static List<string> AnswerDialogs(Action action, params Action<Form>[] answers)
		{
			List<string> answered = new List<string>();
			Queue<Action<Form>> pending = new Queue<Action<Form>>(answers);
			Form last = null;
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Visible);
					if (top == null || top == last || pending.Count == 0)
						return;
					last = top;
					answered.Add(top.GetType().Name);
					// Answered from the message loop, so that a dialog the answer opens is answered too.
					top.BeginInvoke(pending.Dequeue(), top);
				};
				timer.Start();
				action();
			}
			Assert.Empty(pending);
			return answered;
		}

		public static Action<Form> With(DialogResult result)
		{
			return form => form.DialogResult = result;
		}

		/// <summary>
		/// Clicks the dialog's accept button.
		/// </summary>
		public static readonly Action<Form> Accept = form => form.AcceptButton.PerformClick();
	}
}
