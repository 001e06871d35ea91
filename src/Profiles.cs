using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Invelos.DVDProfilerPlugin;

namespace Cyretix.CSVExport
{
	#region Profiles

	/// <summary>
	/// Profiles collection class
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class Profiles : CollectionBase
	{
		/// <summary>
		/// Filter field used to select by collection type
		/// </summary>
		private const int CollectionTypeField = 0;

		/// <summary>
		/// Filter condition used to select by collection type
		/// </summary>
		private const int CollectionTypeCondition = 0;

		private int _maxDiscCount;
		private int _maxWatchedEvents;

		/// <summary>
		/// Maximum number of discs in collection
		/// </summary>
		public int MaxDiscCount
		{
			get
			{
				return _maxDiscCount;
			}
			set
			{
				_maxDiscCount = value;
			}
		}

		/// <summary>
		/// Maximum number of watched events in collection
		/// </summary>
		public int MaxWatchedEvents
		{
			get
			{
				return _maxWatchedEvents;
			}
			set
			{
				_maxWatchedEvents = value;
			}
		}

		/// <summary>
		/// Add profile
		/// </summary>
		/// <param name="profile">Profile to add</param>
		/// <returns>Index of added profile</returns>
		public int Add(Profile profile)
		{
			return InnerList.Add(profile);
		}

		/// <summary>
		/// Get and set profile
		/// </summary>
		/// <param name="index">Index of profile to get or set</param>
		/// <returns>Profile at specified index</returns>
		public Profile this[int index]
		{
			get
			{
				return (Profile)InnerList[index];
			}

			set
			{
				InnerList[index] = value;
			}
		}


		/// <summary>
		/// Get profiles
		/// </summary>
		/// <param name="dvdProfilerAPI">DVDProfiler API</param>
		/// <param name="filterType">Filter type</param>
		/// <param name="dataSections">Data sections to include</param>
		/// <param name="maxCastCount">Maximum cast members to include</param>
		/// <param name="worker">Worker thead</param>
		/// <param name="e">Event</param>
		/// <returns>Collection of profiles</returns>
		public static Profiles GetProfiles(IDVDProfilerAPI dvdProfilerAPI, FilterType filterType, int dataSections, int maxCastCount, BackgroundWorker worker , DoWorkEventArgs e)
		{
			// Maxima start at zero, so an empty selection reports zero discs and zero watched
			// events.
			Profiles profiles = new Profiles();
			object[] ids;

			// Filter profiles by criteria as needed
			ICollectionFilter collectionFilter = dvdProfilerAPI.GetCollectionFilter();

			// Owned, Ordered and WishList add one collection-type condition to a fresh filter; any
			// other value leaves ids null and returns an empty collection.
			switch (filterType)
			{
				case FilterType.All:
					ids = (object[])dvdProfilerAPI.GetAllProfileIDs();
					break;

				case FilterType.Filtered:
					ids = (object[])dvdProfilerAPI.GetDisplayedProfileIDs(-1);
					break;

				case FilterType.Flagged:
					ids = (object[])dvdProfilerAPI.GetFlaggedProfileIDs();
					break;

				case FilterType.Owned:
					collectionFilter.AddCondition(CollectionTypeField, CollectionTypeCondition, "Owned");
					ids = (object[])dvdProfilerAPI.GetFilteredProfileIDs(collectionFilter);
					break;

				case FilterType.Ordered:
					collectionFilter.AddCondition(CollectionTypeField, CollectionTypeCondition, "Ordered");
					ids = (object[])dvdProfilerAPI.GetFilteredProfileIDs(collectionFilter);
					break;

				case FilterType.WishList:
					collectionFilter.AddCondition(CollectionTypeField, CollectionTypeCondition, "Wishlist");
					ids = (object[])dvdProfilerAPI.GetFilteredProfileIDs(collectionFilter);
					break;

				default:
					ids = null;
					break;
			}

			// With no ids the loop is skipped, yet progress still ends at 100.
			if (ids != null)
			{
				// count total ids for percent of progress
				int count = ids.Length;

				// For each profile, retrieve DVD by ID
				for (int i = 0; i < count; ++i)
				{
					// Each id is cast to string, so the API must return string profile IDs.
					string id = (string)ids[i];

					// Check for pending cancellation
					if (worker.CancellationPending == true)
					{
						// Returning null rather than the partial list; callers must check e.Cancel
						// or null before using the result.
						e.Cancel = true;
						return null;
					}

					// Get dvd by id
					IDVDInfo dvd;
					// The sections and cast limit are passed through so each DVD is loaded only
					// with the data the export needs.
					dvdProfilerAPI.DVDByProfileID(out dvd, id, dataSections, maxCastCount);

					// Convert DVD to Profile
					Profile profile = new Profile(dvdProfilerAPI, dvd);

					// Check if higher disc count than previous maximum
					if (profile.DiscCount > profiles.MaxDiscCount)
					{
						profiles.MaxDiscCount = profile.DiscCount;
					}

					// Check if higher watched events count than previous maximum
					var watchedDateList = profile.DiscEvents.AllWatchedDates();

					// The widest profile decides how many watched-date columns the export needs.
					if (watchedDateList.Count > profiles.MaxWatchedEvents)
					{
						profiles.MaxWatchedEvents = watchedDateList.Count;
					}

					// Report progress
					worker.ReportProgress((int)(((float)i / (float)count) * 100));

					// Add profile to collection
					profiles.Add(profile);
				}
			}

			worker.ReportProgress(100);
			return profiles;
		}
	}
	#endregion
}
