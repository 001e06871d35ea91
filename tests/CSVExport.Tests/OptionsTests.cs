/*
 * Tests of OutputOptions and MyUserSettings giving back the saved export settings.
 * Sample.SaveSettings writes the settings before each dialog or settings object is built, and the
 * constructors read them back. The dialog test drives ShowDialog by answering each window it opens
 * in turn, then reads the settings again to check that a cancelled dialog stored nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyretix.CSVExport;
using Xunit;

namespace CSVExport.Tests
{
	public class OptionsTests
	{
		[Fact]
		public void OutputOptionsOpenedOnSavedSettingsGivesThemBack()
		{
			Sample.SaveSettings(true, new List<string> { "Title", "Blank Column", "Location" }, "/tmp/saved.csv");
			using (OutputOptions options = new OutputOptions(Sample.Api()))
			{
				Assert.Equal(FilterType.Flagged, options.GetFilterType());
				Assert.Equal("/tmp/saved.csv", options.FileName);
				Assert.Equal(new[] { "Title", "Blank Column", "Location" }, options.OutputFields);
				Assert.False(options.MultipleColumns);
			}

			// With false as the first argument, the saved one-field list is not given back, and
			// the dialog shows the list from MyUserSettings.GetDefault24FormatOutput instead.
			Sample.SaveSettings(false, new List<string> { "Title" });
			using (OutputOptions options = new OutputOptions(Sample.Api()))
			{
				Assert.Equal(MyUserSettings.GetDefault24FormatOutput(), options.OutputFields);
			}
		}

		[Fact]
		public void OkRefusesAnEmptyFieldListAndAnEmptyFileNameAndCancelSavesNothing()
		{
			Sample.SaveSettings(true, new List<string>());
			using (OutputOptions options = new OutputOptions(Sample.Api()))
			{
				DialogResult result = DialogResult.None;
				// Answers run in order. OK with no fields brings a message box and then the
				// options again. The form's only text box is then emptied, and OK brings a second
				// message box. Only Cancel closes the dialog, so OutputOptions appears three times
				// among five windows.
				var answered = Sample.AnswerDialogs(() => result = options.ShowDialog(),
					Sample.Accept, Sample.With(DialogResult.OK),
					form => { form.Controls.OfType<TextBox>().Single().Text = ""; form.AcceptButton.PerformClick(); }, Sample.With(DialogResult.OK),
					form => form.CancelButton.PerformClick());

				Assert.Equal(new[] { "OutputOptions", "MessageBoxForm", "OutputOptions", "MessageBoxForm", "OutputOptions" }, answered);
				Assert.Equal(DialogResult.Cancel, result);
			}
			// A fresh MyUserSettings still reads the empty list saved at the start, so neither the
			// refused OKs nor Cancel saved anything.
			Assert.Empty(new MyUserSettings().OutputFields);
		}

		[Fact]
		public void OldSavedFieldNamesComeBackRenamedAndAvailableFieldsKeepBlankColumn()
		{
			// Older field names are mapped on load: MPAA Rating becomes Rating, and Mfr.'s
			// Suggested Retail Price becomes Suggested Retail Price.
			Sample.SaveSettings(true, new List<string> { "MPAA Rating", "Mfr.'s Suggested Retail Price", "Blank Column" });
			MyUserSettings settings = new MyUserSettings();

			Assert.Equal(new[] { "Rating", "Suggested Retail Price", "Blank Column" }, settings.OutputFields);
			// Chosen fields drop out of the available list, but Blank Column stays available even
			// though it is chosen. Rating System, which is not chosen, stays too.
			Assert.DoesNotContain("Rating", settings.AvailableFields);
			Assert.DoesNotContain("Suggested Retail Price", settings.AvailableFields);
			Assert.Contains("Blank Column", settings.AvailableFields);
			Assert.Contains("Rating System", settings.AvailableFields);
		}
	}
}
