/*
 * Tests of how Profile and DiscEvents format the sample profiles' fields. Each test runs under
 * en-US so that dates, prices and separators have a fixed form. xUnit builds a fresh instance for
 * every test: its constructor switches the thread culture, and its Dispose puts back the culture
 * saved when the instance was built. The theory gives a field list and the expected values, both
 * split on the bar character, and compares Profile.ToString against Sample.Row of those values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Cyretix.CSVExport;
using Xunit;

namespace CSVExport.Tests
{
	/// <summary>
	/// The fields of the sample profiles as Profile formats them, under the en-US culture.
	/// </summary>
	public class ProfileTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the culture from
		/// before en-US is set, ready for Dispose to restore.
		/// </summary>
		private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

		public ProfileTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}

		/// <summary>
		/// Quotes inside a value come out doubled, as CSV requires, so collector's in quotes
		/// becomes ""collector's"". A field with one value per disc adds cells: the last case lists
		/// 11 fields but expects 13 values, because Description - Side A gives one value for each
		/// of three seasons. Tags - All joins tags with a bare comma, and review scores appear as
		/// stars with ½.
		/// </summary>
		[Theory]
		[InlineData("025192012345",
			"Region|Media Type|Suggested Retail Price|Purchase Price|Suggested Retail Price Currency|Purchase Price Currency|Purchase Date|Release Date|Film Review|Video Rating|Audio Rating|Extras Rating|Director #1|Director #2|Composer #1|Genre #1|Genre #2|Tags - First|Tags - All|Running Time Formatted|Notes|Audio Track #1 Format|Locality|Rating|Rating System",
			"1, 2|DVD|$19.99|€14.99|$|€||3/14/2001|****|****½|***½||Ann Baker|Carl J. Dunn|Eve Frost|Drama|Action|Shelf|Shelf,Living Room|2:15|Signed \"\"collector's\"\" copy|DTS|United States|R|MPAA")]
		[InlineData("5051234567890.1",
			"Region|Media Type|Suggested Retail Price|Wish List Priority|Country of Origin|Video Standard|Locality|Rating|Rating System",
			"B - Europe, Greenland, French territories, Middle East, Africa, Australia, New Zealand|Blu-ray|€24.99|Really want it|United Kingdom|PAL|United Kingdom|15|BBFC")]
		[InlineData("0000000777",
			"Region|Media Type|Collection Type|Wish List Priority|Country of Origin|Purchase Price|Tags - All|Rating|Rating System",
			"|VHS|Ordered|||$5.00||G|MPAA")]
		[InlineData("9780000000010",
			"Region|Collection Type|Rating|Rating System|Sort Title|Original Title|Director #1|Studio #1|Purchase Place|Tags - All|Description - Side A",
			"All|Box Sets|TV-PG|TV|\"\"Complete\"\" Series|The \"\"Complete\"\" Series|Robert \"\"Bob\"\" Lane|\"\"Q\"\" Studios|\"\"Big\"\" Store|Shelf,\"\"Top\"\" Row|Season 1 \"\"Pilot\"\"|Season 2|Season 3")]
		public void FieldsComeOutAsProfileFormatsThem(string profileID, string fields, string values)
		{
			Profile profile = Sample.Profile(profileID);

			Assert.Equal(Sample.Row(values.Split('|')), profile.ToString(new List<string>(fields.Split('|')), 0, 0, 0, 0, true));
		}

		[Fact]
		public void ViewingsAndTheCurrentLoanComeFromTheEventsInDateOrder()
		{
			// Viewings come out oldest first, so the last watched date and user are those of the
			// 1/5/2024 viewing by Alice. The open loan to Bob gives both the borrower's name and
			// the due date.
			DiscEvents events = Sample.Profile("025192012345").DiscEvents;

			Assert.Equal(new object[] { "12/20/2023", "1/5/2024" }, events.AllWatchedDates().ToArray());
			Assert.Equal(new object[] { "Carol", "Alice" }, events.AllWatchedUsers().ToArray());
			Assert.Equal("1/5/2024", events.LastWatchedDate());
			Assert.Equal("Alice", events.LastWatchedUser());
			Assert.Equal(2, events.TimesWatched());
			Assert.Equal("Bob", events.CurrentlyLoanedTo());
			Assert.Equal("2/15/2024", events.CurrentlyLoanedDueBackDate());
		}

		[Fact]
		public void AReturnedLoanIsNoLongerLoanedToAndNoViewingsGiveEmptyFields()
		{
			// A returned loan gives empty strings for both the borrower and the due date. A
			// profile without viewings gives empty strings, a count of 0 and an empty date list.
			DiscEvents returned = Sample.Profile("5051234567890.1").DiscEvents;
			DiscEvents none = Sample.Profile("0000000777").DiscEvents;

			Assert.Equal("", returned.CurrentlyLoanedTo());
			Assert.Equal("", returned.CurrentlyLoanedDueBackDate());
			Assert.Equal(1, returned.TimesWatched());
			Assert.Equal("", none.LastWatchedDate());
			Assert.Equal("", none.LastWatchedUser());
			Assert.Equal(0, none.TimesWatched());
			Assert.Empty(none.AllWatchedDates());
		}
	}
}
