using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Cyretix.CSVExport
{
	#region Disc Event

	/// <summary>
	/// An event of a profile: watched, borrowed or returned
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class DiscEvent
	{
		public string EventType { get; private set; }
		public string EventDescription { get; private set; }
		public int DaysLoanLength { get; private set; }
		public DateTime EventDate { get; private set; }
		public string EventUser { get; private set; }

		public DiscEvent(string eventType, string eventDescription, int daysLoanLength, DateTime eventDate, string eventUser)
		{
			EventType = eventType;
			EventDescription = eventDescription;
			DaysLoanLength = daysLoanLength;
			EventDate = eventDate;
			EventUser = eventUser;
		}
	}
	#endregion

	#region Disc Events

	/// <summary>
	/// Disc events collection class
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class DiscEvents : CollectionBase
	{
		/// <summary>
		/// Add event
		/// </summary>
		/// <param name="discEvent">Event to add</param>
		/// <returns>Index of added event</returns>
		public int Add(DiscEvent discEvent)
		{
			return InnerList.Add(discEvent);
		}

		/// <summary>
		/// Sorts the events by date, oldest first; events of the same date keep their order
		/// </summary>
		public void Sort()
		{
			DiscEvent[] sorted = InnerList.Cast<DiscEvent>().OrderBy(discEvent => discEvent.EventDate).ToArray();
			InnerList.Clear();
			InnerList.AddRange(sorted);
		}

		/// <summary>
		/// Dates of all viewings in date order, in the short date format
		/// </summary>
		public ArrayList AllWatchedDates()
		{
			return new ArrayList(Watched().Select(discEvent => discEvent.EventDate.ToShortDateString()).ToArray());
		}

		/// <summary>
		/// Users of all viewings in date order
		/// </summary>
		public ArrayList AllWatchedUsers()
		{
			return new ArrayList(Watched().Select(discEvent => discEvent.EventUser).ToArray());
		}

		/// <summary>
		/// Date of the newest viewing, or an empty string
		/// </summary>
		public string LastWatchedDate()
		{
			DiscEvent last = Watched().LastOrDefault();
			return last == null ? string.Empty : last.EventDate.ToShortDateString();
		}

		/// <summary>
		/// User of the newest viewing, or an empty string
		/// </summary>
		public string LastWatchedUser()
		{
			DiscEvent last = Watched().LastOrDefault();
			return last == null ? string.Empty : last.EventUser;
		}

		/// <summary>
		/// Number of viewings
		/// </summary>
		public int TimesWatched()
		{
			return Watched().Count();
		}

		/// <summary>
		/// User the profile is loaned to, or an empty string when it is not on loan
		/// </summary>
		public string CurrentlyLoanedTo()
		{
			DiscEvent loan = CurrentLoan();
			return loan == null ? string.Empty : loan.EventUser;
		}

		/// <summary>
		/// Due back date of the current loan, or an empty string when it is not on loan or the
		/// loan has no length
		/// </summary>
		public string CurrentlyLoanedDueBackDate()
		{
			DiscEvent loan = CurrentLoan();
			return loan == null || loan.DaysLoanLength <= 0 ? string.Empty : loan.EventDate.AddDays(loan.DaysLoanLength).ToShortDateString();
		}

		/// <summary>
		/// The "Watched" events in their order
		/// </summary>
		private IEnumerable<DiscEvent> Watched()
		{
			return InnerList.Cast<DiscEvent>().Where(discEvent => discEvent.EventType == "Watched");
		}

		/// <summary>
		/// The newest "Borrowed" event when no "Returned" event follows it, else null
		/// </summary>
		private DiscEvent CurrentLoan()
		{
			DiscEvent last = InnerList.Cast<DiscEvent>().LastOrDefault(discEvent => discEvent.EventType == "Borrowed" || discEvent.EventType == "Returned");
			return last != null && last.EventType == "Borrowed" ? last : null;
		}
	}
	#endregion
}
