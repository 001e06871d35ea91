// Stand-in for the host program's plug-in API, which can't be had here: only the members the
// plug-in calls, in the forms it calls them.
using System;

namespace Invelos.DVDProfilerPlugin
{
	/// <summary>
	/// A plug-in the host loads.
	/// </summary>
	public interface IDVDProfilerPlugin
	{
		void Load(IDVDProfilerAPI DVDProAPI);
		void Unload();
		void HandleEvent(int EventType, object EventData);
	}

	/// <summary>
	/// What the host shows about a plug-in.
	/// </summary>
	public interface IDVDProfilerPluginInfo
	{
		string GetName();
		string GetDescription();
		string GetAuthorName();
		string GetAuthorWebsite();
		int GetPluginAPIVersion();
		int GetVersionMajor();
		int GetVersionMinor();
	}

	/// <summary>
	/// The host's side of the API, handed to a plug-in by Load.
	/// </summary>
	public interface IDVDProfilerAPI
	{
		void RegisterForEvent(int eventType);
		string RegisterMenuItem(int formID, int reserved, string menuName, string caption, int menuID);
		void UnregisterMenuItem(string menuToken);
		string GetDescriptionByConstant(int constant, int index, int reserved);
		void GetCustomCollectionCategoryInfo(int slot, out string name, out bool includeInOwned, out bool trackCollectionNumbers, out bool trackPurchaseInfo);
		ICollectionFilter GetCollectionFilter();
		object GetAllProfileIDs();
		object GetDisplayedProfileIDs(int reserved);
		object GetFlaggedProfileIDs();
		object GetFilteredProfileIDs(ICollectionFilter filter);
		void DVDByProfileID(out IDVDInfo dvd, string profileID, int dataSections, int maxCastCount);
	}

	/// <summary>
	/// A condition list for GetFilteredProfileIDs.
	/// </summary>
	public interface ICollectionFilter
	{
		void AddCondition(int field, int condition, string value);
	}

	/// <summary>
	/// One profile of the collection.
	/// </summary>
	public interface IDVDInfo
	{
		string GetTitle();
		int GetCollectionType();
		string GetEdition();
		string GetAspectRatio();
		int GetEventCount();
		void GetEventByIndex(int index, out string eventType, out string eventDescription, out int daysLoanLength, out DateTime eventDate, out string eventUser);
		string GetCollectionNumber();
		int GetProductionYear();
		int GetRuntime();
		int GetCaseID();
		string GetPurchasePlace();
		int GetSRPValue();
		int GetSRPCurrency();
		int GetPurchasePriceValue();
		int GetPurchasePriceCurrency();
		int GetWishPriority();
		bool GetFormatWidescreen();
		bool GetFormatPanScan();
		bool GetFormatFullFrame();
		bool GetFormatAnamorphic();
		DateTime GetDVDReleaseDate();
		DateTime GetPurchaseDate();
		DateTime GetLoanDue();
		int GetCrewCount();
		void GetCrewByIndex(int index, out string firstName, out string middleName, out string lastName, out int birthYear, out int jobType, out int jobSubType, out string fullName);
		void GetReview(out int film, out int video, out int audio, out int extras);
		string GetStudio(int number);
		string GetFormattedGenres();
		int GetCountryOfOrigin();
		string GetSortTitle();
		string GetFormattedProfileID();
		string GetProfileID();
		int GetVideoStandard();
		string GetOriginalTitle();
		DateTime GetLastEdited();
		void GetMediaTypes(out bool dvd, out bool hddvd, out bool bluRay);
		void GetCustomMediaType(out string customMediaType);
		bool GetRegionByID(int region);
		void GetBDRegions(out bool regionA, out bool regionB, out bool regionC);
		int GetDiscCount();
		void GetDiscByIndex(int index, out string descriptionSideA, out string descriptionSideB, out string labelSideA, out string labelSideB, out string discIDSideA, out string discIDSideB, out bool dualLayeredSideA, out bool dualLayeredSideB, out string location, out string slot);
		string GetOverview();
		string GetNotes();
		void GetRating(out int rating, out int reason, out int extent);
		string GetRatingDescription();
		int GetCountAs();
		string GetMediaCompany(int number);
		int GetTagCount();
		string GetTagByIndex(int index);
		string GetCoverImageFilename(bool front, bool thumbnail);
		void GetAudioTrack(int number, out int content, out int format, out int channels);
	}
}
