/*
 * Loads the export choices from MyUserSettings into the dialog's controls, lets the user edit
 * them, and writes them back only when OK passes its checks. The selected field list is edited
 * directly, and after each add or remove the available list is rebuilt from it by
 * MyUserSettings.GetDefault24FormatAvailable. After the dialog closes, the caller reads FileName,
 * OutputFields, MultipleColumns and GetFilterType. These read the controls, not the saved
 * settings, so they reflect the dialog's last state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;

namespace Cyretix.CSVExport
{
	#region Output Options

	/// <summary>
	/// Output options dialog: which profiles, the output file, the fields and how fields with
	/// several values are written; all kept in the user's settings
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class OutputOptions : Form
	{
		/// <summary>
		/// This is read once in the constructor to fill the controls, and it is written and saved
		/// only in SaveAndClose.
		/// </summary>
		private readonly MyUserSettings settings = new MyUserSettings();
		/// <summary>
		/// The six filter buttons share the Profiles group box, so only one can be checked at a
		/// time. Their bounds are relative to that box.
		/// </summary>
		private readonly RadioButton filterAll = new RadioButton { Text = "All", Bounds = new Rectangle(10, 20, 90, 22) };
		private readonly RadioButton filterFiltered = new RadioButton { Text = "Filtered", Bounds = new Rectangle(110, 20, 90, 22) };
		private readonly RadioButton filterFlagged = new RadioButton { Text = "Flagged", Bounds = new Rectangle(210, 20, 90, 22) };
		private readonly RadioButton filterOwned = new RadioButton { Text = "Owned", Bounds = new Rectangle(310, 20, 90, 22) };
		private readonly RadioButton filterOrdered = new RadioButton { Text = "Ordered", Bounds = new Rectangle(410, 20, 90, 22) };
		private readonly RadioButton filterWishlist = new RadioButton { Text = "Wish List", Bounds = new Rectangle(510, 20, 90, 22) };
		/// <summary>
		/// The text box sits on the form itself, so its bounds are form coordinates, unlike the
		/// grouped controls.
		/// </summary>
		private readonly TextBox outputFile = new TextBox { Bounds = new Rectangle(90, 72, 430, 22) };
		/// <summary>
		/// These two buttons share the Fields group box with the lists, so checking one clears the
		/// other.
		/// </summary>
		private readonly RadioButton format24 = new RadioButton { Text = "Default fields", Bounds = new Rectangle(10, 20, 140, 22) };
		private readonly RadioButton formatCustom = new RadioButton { Text = "Custom fields", Bounds = new Rectangle(160, 20, 140, 22) };
		private readonly ListBox availableFields = new ListBox { Bounds = new Rectangle(10, 50, 250, 230) };
		private readonly ListBox selectedFields = new ListBox { Bounds = new Rectangle(350, 50, 250, 230) };
		/// <summary>
		/// These share their own group box, so they are exclusive only with each other, not with
		/// the format buttons.
		/// </summary>
		private readonly RadioButton multipleColumns = new RadioButton { Text = "Multiple columns", Bounds = new Rectangle(10, 20, 160, 22) };
		private readonly RadioButton multipleRows = new RadioButton { Text = "Multiple rows", Bounds = new Rectangle(180, 20, 160, 22) };

		/// <summary>
		/// Creates the dialog from the user's settings
		/// </summary>
		/// <param name="dvdProfilerAPI">DVDProfiler API</param>
		public OutputOptions(IDVDProfilerAPI dvdProfilerAPI)
		{
			Text = "Output Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(630, 505);

			#region Profiles
			GroupBox profiles = new GroupBox { Text = "Profiles", Bounds = new Rectangle(10, 10, 610, 50) };
			profiles.Controls.AddRange(new Control[] { filterAll, filterFiltered, filterFlagged, filterOwned, filterOrdered, filterWishlist });
			// The buttons are added to the group before Checked is set, so a later true clears an
			// earlier one. If no setting is true, none is checked and GetFilterType gives All.
			filterAll.Checked = settings.FilterAll;
			filterFiltered.Checked = settings.FilterFiltered;
			filterFlagged.Checked = settings.FilterFlagged;
			filterOwned.Checked = settings.FilterOwned;
			filterOrdered.Checked = settings.FilterOrdered;
			filterWishlist.Checked = settings.FilterWishlist;
			#endregion

			#region Output file
			Label outputFileLabel = new Label { Text = "Output file:", Bounds = new Rectangle(10, 75, 80, 22) };
			outputFile.Text = settings.OutputFile;
			Button browse = new Button { Text = "&Browse...", Bounds = new Rectangle(530, 70, 90, 26) };
			// The save dialog starts from the current text. Cancelling it leaves the text as it
			// was, and the using block disposes the dialog each time.
			browse.Click += delegate
			{
				using (SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.DefaultExt = "csv";
					sfd.Filter = "CSV File (*.csv)|*.csv";
					sfd.FileName = outputFile.Text;
					if (sfd.ShowDialog(this) == DialogResult.OK)
						outputFile.Text = sfd.FileName;
				}
			};
			#endregion

			#region Fields
			GroupBox fields = new GroupBox { Text = "Fields", Bounds = new Rectangle(10, 105, 610, 290) };
			Button add = new Button { Text = "Add >", Bounds = new Rectangle(265, 80, 80, 26) };
			Button remove = new Button { Text = "< Remove", Bounds = new Rectangle(265, 115, 80, 26) };
			Button moveUp = new Button { Text = "Move Up", Bounds = new Rectangle(265, 170, 80, 26) };
			Button moveDown = new Button { Text = "Move Down", Bounds = new Rectangle(265, 205, 80, 26) };
			fields.Controls.AddRange(new Control[] { format24, formatCustom, availableFields, selectedFields, add, remove, moveUp, moveDown });
			// The available list comes straight from the settings here and is recomputed only
			// after the first add or remove.
			selectedFields.Items.AddRange(settings.OutputFields.ToArray());
			availableFields.Items.AddRange(settings.AvailableFields.ToArray());
			format24.Checked = settings.Format24;
			formatCustom.Checked = settings.FormatCustom;
			// The lists and their buttons serve the custom fields only.
			Control[] customControls = new Control[] { availableFields, selectedFields, add, remove, moveUp, moveDown };
			// This is attached only to formatCustom. Because the two format buttons are exclusive,
			// checking Default fields unchecks Custom fields and still raises it.
			EventHandler enableCustomControls = delegate
			{
				foreach (Control control in customControls)
					control.Enabled = formatCustom.Checked;
			};
			formatCustom.CheckedChanged += enableCustomControls;
			// This runs once now so the lists start enabled or disabled to match the loaded
			// settings.
			enableCustomControls(this, EventArgs.Empty);
			add.Click += delegate
			{
				if (availableFields.SelectedItem != null)
				{
					// Items.Add returns the new item's index. Selecting it lets Move Up act on the
					// added field at once.
					selectedFields.SelectedIndex = selectedFields.Items.Add(availableFields.SelectedItem);
					RefreshAvailableFields();
				}
			};
			remove.Click += delegate
			{
				// With nothing selected, SelectedIndex is -1 and the click does nothing.
				if (selectedFields.SelectedIndex >= 0)
				{
					selectedFields.Items.RemoveAt(selectedFields.SelectedIndex);
					RefreshAvailableFields();
				}
			};
			moveUp.Click += delegate { MoveSelectedField(-1); };
			moveDown.Click += delegate { MoveSelectedField(1); };
			#endregion

			#region Fields with several values
			GroupBox severalValues = new GroupBox { Text = "Fields with several values", Bounds = new Rectangle(10, 405, 610, 50) };
			severalValues.Controls.AddRange(new Control[] { multipleColumns, multipleRows });
			multipleColumns.Checked = settings.MultipleColumns;
			multipleRows.Checked = settings.MultipleRows;
			#endregion

			// OK has no DialogResult, so the form closes only when SaveAndClose sets one. A failed
			// check keeps the dialog open, and Cancel closes it without saving.
			Button ok = new Button { Text = "OK", Bounds = new Rectangle(450, 467, 80, 28) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(540, 467, 80, 28) };
			ok.Click += delegate { SaveAndClose(); };
			Controls.AddRange(new Control[] { profiles, outputFileLabel, outputFile, browse, fields, severalValues, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Output filename
		/// </summary>
		public string FileName
		{
			get
			{
				return outputFile.Text;
			}
		}

		/// <summary>
		/// Selected fields; the default list when the default fields are chosen
		/// </summary>
		public List<string> OutputFields
		{
			get
			{
				// When Default fields is checked, the custom list is ignored, whatever it holds.
				return format24.Checked ? MyUserSettings.GetDefault24FormatOutput() : SelectedFields();
			}
		}

		/// <summary>
		/// Fields with several values are written in multiple columns, else in multiple rows
		/// </summary>
		public bool MultipleColumns
		{
			get
			{
				return multipleColumns.Checked;
			}
		}

		/// <summary>
		/// Gets the filter type of the chosen profiles
		/// </summary>
		/// <returns>Filter type</returns>
		public FilterType GetFilterType()
		{
			// The checks run in a fixed order. All is the fallback both when filterAll is checked
			// and when no button is.
			if (filterFiltered.Checked)
				return FilterType.Filtered;
			else if (filterFlagged.Checked)
				return FilterType.Flagged;
			else if (filterOwned.Checked)
				return FilterType.Owned;
			else if (filterOrdered.Checked)
				return FilterType.Ordered;
			else if (filterWishlist.Checked)
				return FilterType.WishList;
			else
				return FilterType.All;
		}

		/// <summary>
		/// Fields in the custom list
		/// </summary>
		private List<string> SelectedFields()
		{
			List<string> fields = new List<string>();
			// The items are added as strings, so each can be cast back to string here.
			foreach (string field in selectedFields.Items)
			{
				fields.Add(field);
			}
			return fields;
		}

		/// <summary>
		/// Rebuilds the available list from the selected fields; Blank Column stays available
		/// </summary>
		private void RefreshAvailableFields()
		{
			// Clearing first drops the available list's selection, so Add must be reselected after
			// each change.
			availableFields.Items.Clear();
			availableFields.Items.AddRange(MyUserSettings.GetDefault24FormatAvailable(SelectedFields()).ToArray());
		}

		/// <summary>
		/// Moves the selected field up (-1) or down (1) in the selected list
		/// </summary>
		private void MoveSelectedField(int step)
		{
			int index = selectedFields.SelectedIndex;
			// Example with 3 fields: index 2 with step 1 gives 3, which is not below 3, so nothing
			// moves. Index 0 with step -1 gives -1 and is refused too.
			if (index < 0 || index + step < 0 || index + step >= selectedFields.Items.Count)
				return;
			object field = selectedFields.Items[index];
			// Removing and then inserting at index + step swaps neighbours. Index 1 moved up is
			// reinserted at 0, and the selection follows it.
			selectedFields.Items.RemoveAt(index);
			selectedFields.Items.Insert(index + step, field);
			selectedFields.SelectedIndex = index + step;
		}

		/// <summary>
		/// Refuses an empty file name or an empty custom field list; otherwise saves every setting
		/// and closes with OK
		/// </summary>
		private void SaveAndClose()
		{
			// A whitespace-only name is refused, but an accepted name is saved untrimmed.
			if (outputFile.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Please enter an output file name.", "Output Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// With Default fields, an empty custom list is allowed, because OutputFields then uses
			// the default list.
			if (formatCustom.Checked && selectedFields.Items.Count == 0)
			{
				MessageBox.Show(this, "Please select at least one field.", "Output Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			settings.FilterAll = filterAll.Checked;
			settings.FilterFiltered = filterFiltered.Checked;
			settings.FilterFlagged = filterFlagged.Checked;
			settings.FilterOwned = filterOwned.Checked;
			settings.FilterOrdered = filterOrdered.Checked;
			settings.FilterWishlist = filterWishlist.Checked;
			settings.OutputFile = outputFile.Text;
			settings.Format24 = format24.Checked;
			settings.FormatCustom = formatCustom.Checked;
			settings.MultipleColumns = multipleColumns.Checked;
			settings.MultipleRows = multipleRows.Checked;
			// The custom list is saved even when Default fields is chosen, so it comes back if the
			// user switches to Custom fields later.
			settings.OutputFields = SelectedFields();
			settings.Save();
			// Setting DialogResult on a modal form closes it with that result.
			DialogResult = DialogResult.OK;
		}
	}
	#endregion
}
