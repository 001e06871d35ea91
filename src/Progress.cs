using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;

namespace Cyretix.CSVExport
{
	#region Progress

	/// <summary>
	/// Progress dialog: reads the chosen profiles from the host and writes the CSV file
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class Progress : Form
	{
		/// <summary>
		/// Fields with a value for each disc
		/// </summary>
		private static readonly List<string> DiscFields = new List<string>
		{
			"Description - Side A", "Description - Side B", "Label - Side A", "Label - Side B", "Disc ID - Side A",
			"Disc ID - Side B", "Dual Layered - Side A", "Dual Layered - Side B", "Location", "Slot"
		};

		/// <summary>
		/// Fields with a value for each viewing
		/// </summary>
		private static readonly List<string> WatchedFields = new List<string> { "All Watched - Dates", "All Watched - Users" };

		private readonly IDVDProfilerAPI dvdProfilerAPI;
		private readonly FilterType filterType;
		private readonly string fileName;
		private readonly List<string> outputFields;
		private readonly bool multipleColumns;
		private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		private readonly ProgressBar progressBar = new ProgressBar { Bounds = new Rectangle(10, 35, 360, 22) };

		/// <summary>
		/// Creates the dialog; an existing output file is overwritten only when the user agrees
		/// </summary>
		/// <param name="dvdProfilerAPI">DVDProfiler API</param>
		/// <param name="filterType">Filter type</param>
		/// <param name="fileName">Output filename</param>
		/// <param name="outputFields">Fields to write</param>
		/// <param name="multipleColumns">Fields with several values in multiple columns, else rows</param>
		public Progress(IDVDProfilerAPI dvdProfilerAPI, FilterType filterType, string fileName, List<string> outputFields, bool multipleColumns)
		{
			this.dvdProfilerAPI = dvdProfilerAPI;
			this.filterType = filterType;
			this.fileName = fileName;
			this.outputFields = outputFields;
			this.multipleColumns = multipleColumns;

			Text = "Exporting to CSV";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			// No close box: the export ends by itself or through Cancel.
			ControlBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(380, 105);
			Label label = new Label { Text = "Exporting " + Path.GetFileName(fileName) + "...", Bounds = new Rectangle(10, 10, 360, 20) };
			Button cancel = new Button { Text = "Cancel", Bounds = new Rectangle(295, 68, 75, 26) };
			cancel.Click += delegate { worker.CancelAsync(); };
			Controls.AddRange(new Control[] { label, progressBar, cancel });

			worker.DoWork += Export;
			worker.ProgressChanged += (sender, e) => progressBar.Value = e.ProgressPercentage;
			worker.RunWorkerCompleted += (sender, e) =>
			{
				if (e.Error != null)
					MessageBox.Show(this, e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			};
			Shown += delegate { worker.RunWorkerAsync(); };

			if (File.Exists(fileName))
			{
				FileExistsCancel = MessageBox.Show("The file " + fileName + " already exists. Do you want to overwrite it?", "Export to CSV", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
			}
		}

		/// <summary>
		/// The user declined to overwrite the existing output file
		/// </summary>
		public bool FileExistsCancel { get; private set; }

		/// <summary>
		/// Reads the profiles and writes the CSV file; a cancelled export writes no file
		/// </summary>
		private void Export(object sender, DoWorkEventArgs e)
		{
			// Every data section, no cast members: the export reads crew, not cast.
			Profiles profiles = Profiles.GetProfiles(dvdProfilerAPI, filterType, -1, 0, worker, e);
			if (e.Cancel)
				return;

			bool discRows = !multipleColumns && outputFields.Exists(field => DiscFields.Contains(field));
			bool watchedRows = !multipleColumns && outputFields.Exists(field => WatchedFields.Contains(field));
			using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				sw.WriteLine(GetHeader(profiles));
				foreach (Profile profile in profiles)
				{
					if (multipleColumns)
					{
						sw.WriteLine(profile.ToString(outputFields, profiles.MaxDiscCount, profiles.MaxWatchedEvents, 0, 0, true));
						continue;
					}
					// A row for each disc times each viewing; no discs or no viewings count as one.
					int discCount = discRows ? Math.Max(profile.DiscCount, 1) : 1;
					int watchedCount = watchedRows ? Math.Max(profile.DiscEvents.AllWatchedDates().Count, 1) : 1;
					for (int discIndex = 0; discIndex < discCount; discIndex++)
					{
						for (int watchedIndex = 0; watchedIndex < watchedCount; watchedIndex++)
						{
							sw.WriteLine(profile.ToString(outputFields, profiles.MaxDiscCount, profiles.MaxWatchedEvents, discIndex, watchedIndex, false));
						}
					}
				}
			}
		}

		/// <summary>
		/// Header row: the field names, numbered where a field takes several columns
		/// </summary>
		private string GetHeader(Profiles profiles)
		{
			List<string> names = new List<string>();
			foreach (string field in outputFields)
			{
				string name = field.Equals("Blank Column") ? "" : field;
				bool perDisc = multipleColumns && DiscFields.Contains(field);
				bool perViewing = multipleColumns && WatchedFields.Contains(field);
				if (!perDisc && !perViewing)
				{
					names.Add("\"" + name + "\"");
					continue;
				}
				int columns = perDisc ? profiles.MaxDiscCount : profiles.MaxWatchedEvents;
				for (int i = 1; i <= columns; i++)
				{
					names.Add("\"" + name + " #" + i + "\"");
				}
			}
			return string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator, names);
		}
	}
	#endregion
}
