/*
 * Tests of the file the Progress dialog writes for all four sample profiles. The Export helper
 * deletes any earlier output, shows the dialog and reads back the lines once it closes, so each
 * test sees only its own run. Expected dates are built with ToShortDateString so that the rows
 * match under any culture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyretix.CSVExport;
using Xunit;

namespace CSVExport.Tests
{
	public class ProgressTests
	{
		private static string[] Export(List<string> fields, bool multipleColumns)
		{
			string fileName = Path.Combine(Path.GetTempPath(), "csvexport-progress.csv");
			File.Delete(fileName);
			using (Progress progress = new Progress(Sample.LoadData(), FilterType.All, fileName, fields, multipleColumns))
			{
				progress.ShowDialog();
			}
			return File.ReadAllLines(fileName);
		}

		[Fact]
		public void MultipleColumnsWritesAHeaderAndOneRowAProfilePaddedToTheWidest()
		{
			// With multiple columns, a per-disc or per-viewing field is widened to the most any
			// profile has. Description - Side A becomes three numbered columns, from the
			// three-disc Complete Series, and All Watched - Dates becomes two. Shorter profiles
			// are padded with empty cells, and Blank Column gets an empty header. The five lines
			// are the header plus one for each profile.
			string[] lines = Export(new List<string> { "Title", "Blank Column", "Description - Side A", "All Watched - Dates", "Loaned To" }, true);

			Assert.Equal(5, lines.Length);
			Assert.Equal(Sample.Row("Title", "", "Description - Side A #1", "Description - Side A #2", "Description - Side A #3", "All Watched - Dates #1", "All Watched - Dates #2", "Loaned To"), lines[0]);
			Assert.Equal(Sample.Row("The Long Road", "", "Feature", "Extras", "", new DateTime(2023, 12, 20).ToShortDateString(), new DateTime(2024, 1, 5).ToShortDateString(), "Bob"), lines[1]);
			Assert.Equal(Sample.Row("Complete Series", "", "Season 1 \"\"Pilot\"\"", "Season 2", "Season 3", new DateTime(2022, 8, 15).ToShortDateString(), "", ""), lines[4]);
		}

		[Fact]
		public void MultipleRowsWritesARowForEachDiscTimesEachViewing()
		{
			// Without multiple columns, a profile gets one row for each pair of disc and viewing.
			// The Long Road, with 2 discs and 2 viewings, gives 4 rows, and Complete Series, 3 ×
			// 1, gives 3. Concert Tape, with neither, still gets one row whose other cells are
			// empty.
			string[] lines = Export(new List<string> { "Title", "Description - Side A", "All Watched - Users" }, false);

			Assert.Equal(Sample.Row("Title", "Description - Side A", "All Watched - Users"), lines[0]);
			Assert.Equal(new[]
			{
				Sample.Row("The Long Road", "Feature", "Carol"), Sample.Row("The Long Road", "Feature", "Alice"),
				Sample.Row("The Long Road", "Extras", "Carol"), Sample.Row("The Long Road", "Extras", "Alice"),
				Sample.Row("Skyline", "Film", "Alice"), Sample.Row("Concert Tape", "", ""),
				Sample.Row("Complete Series", "Season 1 \"\"Pilot\"\"", "Bob"), Sample.Row("Complete Series", "Season 2", "Bob"), Sample.Row("Complete Series", "Season 3", "Bob")
			}, new ArraySegment<string>(lines, 1, lines.Length - 1));
		}
	}
}
