/*
 * Tests of the static DVDProfilerData tables and of Profiles.GetProfiles. Sample.LoadData fills
 * the DVDProfilerData lists that the first test reads back, and it returns the value that
 * GetProfiles takes as its first argument. The locality test instead points the settings at a path
 * that does not exist and answers the two dialogs that ReadData then shows. Because the data lives
 * in static members, each test sets up the state it checks before it checks it.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cyretix.CSVExport;
using Cyretix.CSVExport.Properties;
using Xunit;

namespace CSVExport.Tests
{
	public class DataTests
	{
		/// <summary>
		/// Crosswalk lookups map 100 to 3 and 101 to 4, and a key with no entry, 102, gives -1.
		/// Collection types are numbered from 1, so 4 names the fourth entry, Box Sets, and 5, one
		/// past the four-entry list, gives UNKNOWN.
		/// </summary>
		[Fact]
		public void ReadDataReadsTheDescriptionListsGenresWithCrosswalkAndCollectionTypes()
		{
			Sample.LoadData();

			Assert.Equal(new[] { "Not set", "English", "French", "Spanish" }, DVDProfilerData.SubtitleData);
			Assert.Equal("English", DVDProfilerData.AudioContentData[0]);
			Assert.Equal(new[] { "Action", "Comedy", "Drama", "Anime", "Documentary" }, DVDProfilerData.GenreData);
			Assert.Equal(3, DVDProfilerData.GetCrosswalkValue(100));
			Assert.Equal(4, DVDProfilerData.GetCrosswalkValue(101));
			Assert.Equal(-1, DVDProfilerData.GetCrosswalkValue(102));
			Assert.Equal(new[] { "Owned", "Ordered", "Wishlist", "Box Sets" }, DVDProfilerData.CollectionTypeData);
			Assert.Equal("Box Sets", DVDProfilerData.GetCollectionTypeDescription(4));
			Assert.Equal("UNKNOWN", DVDProfilerData.GetCollectionTypeDescription(5));
			Assert.Equal("United Kingdom", DVDProfilerData.LocalityData.GetLocality(1));
		}

		[Fact]
		public void AMissingLocalitiesFileShowsAMessageAndAnOpenFileDialogWhoseCancelEndsTheClick()
		{
			Settings.Default.LocalitiesFileLocation = "/nonexistent/Localities.xod";
			DVDProfilerData.ResetData();
			// LocalityData is cleared after ResetData so that the closing Assert.Null shows
			// ReadData set nothing.
			DVDProfilerData.LocalityData = null;

			// The first answer closes the message box with OK, and the second cancels the
			// open-file dialog that follows, which ends the call after exactly two dialogs.
			var answered = Sample.AnswerDialogs(() => DVDProfilerData.ReadData(Sample.Api()),
				Sample.With(DialogResult.OK), Sample.With(DialogResult.Cancel));

			Assert.Equal("MessageBoxForm", answered[0]);
			Assert.Equal(2, answered.Count);
			Assert.Null(DVDProfilerData.LocalityData);
		}

		/// <summary>
		/// The maximum disc and viewing counts cover only the profiles the filter selects. All
		/// reaches 3 discs and 2 viewings, and Owned keeps only The Long Road, with 2 and 2.
		/// Flagged and Ordered both keep only Concert Tape, which has neither discs nor viewings,
		/// so both of its counts are 0.
		/// </summary>
		[Theory]
		[InlineData(FilterType.All, "The Long Road|Skyline|Concert Tape|Complete Series", 3, 2)]
		[InlineData(FilterType.Filtered, "The Long Road|Skyline", 2, 2)]
		[InlineData(FilterType.Flagged, "Concert Tape", 0, 0)]
		[InlineData(FilterType.Owned, "The Long Road", 2, 2)]
		[InlineData(FilterType.Ordered, "Concert Tape", 0, 0)]
		[InlineData(FilterType.WishList, "Skyline", 1, 1)]
		public void GetProfilesSelectsByFilterTypeAndKeepsTheMaximumDiscAndViewingCounts(FilterType filterType, string titles, int maxDiscCount, int maxWatchedEvents)
		{
			BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

			Profiles profiles = Profiles.GetProfiles(Sample.LoadData(), filterType, -1, 0, worker, new DoWorkEventArgs(null));

			Assert.Equal(titles, string.Join("|", profiles.Cast<Profile>().Select(profile => profile.Title)));
			Assert.Equal(maxDiscCount, profiles.MaxDiscCount);
			Assert.Equal(maxWatchedEvents, profiles.MaxWatchedEvents);
		}

		[Fact]
		public void GetProfilesOfACancelledWorkerGivesNullAndSetsCancel()
		{
			BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			DoWorkEventArgs e = new DoWorkEventArgs(null);
			// CancelAsync on a worker that is not running still sets CancellationPending, which
			// WorkerSupportsCancellation must allow. GetProfiles therefore sees the request at
			// once and returns null with e.Cancel set.
			worker.CancelAsync();

			Assert.Null(Profiles.GetProfiles(Sample.LoadData(), FilterType.All, -1, 0, worker, e));
			Assert.True(e.Cancel);
		}
	}
}
