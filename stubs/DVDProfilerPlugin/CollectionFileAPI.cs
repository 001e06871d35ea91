// Stand-in for the host program's side of the plug-in API, which can't be had here: it answers
// the plug-in from a plain collection file (stubs/Collection.xml), read with XmlSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Invelos.DVDProfilerPlugin
{
	#region Collection file

	/// <summary>
	/// The collection file: description lists, custom collection categories and profiles.
	/// </summary>
	[XmlRoot("Collection")]
	public class Collection
	{
		[XmlElement("DescriptionList")]
		public List<DescriptionList> DescriptionLists = new List<DescriptionList>();
		[XmlElement("CustomCategory")]
		public List<CustomCategory> CustomCategories = new List<CustomCategory>();
		[XmlElement("Profile")]
		public List<CollectionProfile> Profiles = new List<CollectionProfile>();
	}

	/// <summary>
	/// The texts of one description constant, by index.
	/// </summary>
	public class DescriptionList
	{
		[XmlAttribute]
		public int Constant;
		[XmlElement("Description")]
		public List<Description> Descriptions = new List<Description>();
	}

	public class Description
	{
		[XmlAttribute]
		public int Index;
		[XmlText]
		public string Text = "";
	}

	public class CustomCategory
	{
		[XmlAttribute]
		public int Slot;
		[XmlAttribute]
		public string Name;
		[XmlAttribute]
		public bool IncludeInOwned, TrackCollectionNumbers, TrackPurchaseInfo;
	}

	public class ProfileEvent
	{
		[XmlAttribute]
		public string Type, Description = "", User = "";
		[XmlAttribute]
		public int LoanDays;
		[XmlAttribute(DataType = "date")]
		public DateTime Date = CollectionProfile.NotSet;
	}

	public class CrewMember
	{
		[XmlAttribute]
		public string FirstName = "", MiddleName = "", LastName = "";
		[XmlAttribute]
		public int BirthYear, Type, SubType;
	}

	public class Disc
	{
		[XmlAttribute]
		public string DescriptionSideA, DescriptionSideB, LabelSideA, LabelSideB, DiscIDSideA, DiscIDSideB, Location, Slot;
		[XmlAttribute]
		public bool DualLayeredSideA, DualLayeredSideB;
	}

	public class AudioTrack
	{
		[XmlAttribute]
		public int Content, Format, Channels;
	}

	#endregion

	#region Profile

	/// <summary>
	/// One profile of the collection file, answering as the host's IDVDInfo.
	/// </summary>
	public class CollectionProfile : IDVDInfo
	{
		/// <summary>
		/// The host's "no date": the zero OLE Automation date.
		/// </summary>
		public static readonly DateTime NotSet = new DateTime(1899, 12, 30);

		[XmlAttribute]
		public string ID;
		[XmlAttribute]
		public bool Displayed, Flagged;
		public string Title, Edition, AspectRatio, CollectionNumber, PurchasePlace, SortTitle, UPC, OriginalTitle;
		public string CustomMediaType, Overview, Notes, RatingDescription, CoverFront, CoverBack;
		public int CollectionType, ProductionYear, Runtime, CaseID, SRPValue, SRPCurrency, PurchasePriceValue, PurchasePriceCurrency;
		public int WishPriority, FilmReview, VideoReview, AudioReview, ExtrasReview, CountryOfOrigin, VideoStandard;
		public int Rating, RatingReason, RatingExtent, CountAs;
		public bool FormatWidescreen, FormatPanScan, FormatFullFrame, FormatAnamorphic;
		[XmlElement(DataType = "date")]
		public DateTime DVDReleaseDate = NotSet, PurchaseDate = NotSet, LoanDue = NotSet, LastEdited = NotSet;
		[XmlElement("Event")]
		public List<ProfileEvent> Events = new List<ProfileEvent>();
		[XmlElement("Crew")]
		public List<CrewMember> Crew = new List<CrewMember>();
		[XmlElement("Studio")]
		public List<string> Studios = new List<string>();
		[XmlElement("MediaCompany")]
		public List<string> MediaCompanies = new List<string>();
		[XmlElement("Genre")]
		public List<string> Genres = new List<string>();
		/// <summary>
		/// "DVD", "HD DVD" or "Blu-ray"; none of them makes a custom media profile.
		/// </summary>
		[XmlElement("MediaType")]
		public List<string> MediaTypes = new List<string>();
		/// <summary>
		/// DVD regions "0" to "6", Blu-ray regions "A" to "C".
		/// </summary>
		[XmlElement("Region")]
		public List<string> Regions = new List<string>();
		[XmlElement("Disc")]
		public List<Disc> Discs = new List<Disc>();
		[XmlElement("Tag")]
		public List<string> Tags = new List<string>();
		[XmlElement("AudioTrack")]
		public List<AudioTrack> AudioTracks = new List<AudioTrack>();

		public string GetTitle() { return Title; }
		public int GetCollectionType() { return CollectionType; }
		public string GetEdition() { return Edition; }
		public string GetAspectRatio() { return AspectRatio; }
		public int GetEventCount() { return Events.Count; }

		public void GetEventByIndex(int index, out string eventType, out string eventDescription, out int daysLoanLength, out DateTime eventDate, out string eventUser)
		{
			ProfileEvent ev = Events[index];
			eventType = ev.Type;
			eventDescription = ev.Description;
			daysLoanLength = ev.LoanDays;
			eventDate = ev.Date;
			eventUser = ev.User;
		}

		public string GetCollectionNumber() { return CollectionNumber; }
		public int GetProductionYear() { return ProductionYear; }
		public int GetRuntime() { return Runtime; }
		public int GetCaseID() { return CaseID; }
		public string GetPurchasePlace() { return PurchasePlace; }
		public int GetSRPValue() { return SRPValue; }
		public int GetSRPCurrency() { return SRPCurrency; }
		public int GetPurchasePriceValue() { return PurchasePriceValue; }
		public int GetPurchasePriceCurrency() { return PurchasePriceCurrency; }
		public int GetWishPriority() { return WishPriority; }
		public bool GetFormatWidescreen() { return FormatWidescreen; }
		public bool GetFormatPanScan() { return FormatPanScan; }
		public bool GetFormatFullFrame() { return FormatFullFrame; }
		public bool GetFormatAnamorphic() { return FormatAnamorphic; }
		public DateTime GetDVDReleaseDate() { return DVDReleaseDate; }
		public DateTime GetPurchaseDate() { return PurchaseDate; }
		public DateTime GetLoanDue() { return LoanDue; }
		public int GetCrewCount() { return Crew.Count; }

		public void GetCrewByIndex(int index, out string firstName, out string middleName, out string lastName, out int birthYear, out int jobType, out int jobSubType, out string fullName)
		{
			CrewMember member = Crew[index];
			firstName = member.FirstName;
			middleName = member.MiddleName;
			lastName = member.LastName;
			birthYear = member.BirthYear;
			jobType = member.Type;
			jobSubType = member.SubType;
			fullName = string.Join(" ", new[] { firstName, middleName, lastName }.Where(name => name.Length > 0));
		}

		public void GetReview(out int film, out int video, out int audio, out int extras)
		{
			film = FilmReview;
			video = VideoReview;
			audio = AudioReview;
			extras = ExtrasReview;
		}

		/// <summary>
		/// Studios are numbered from 1; a number past the list gives an empty string.
		/// </summary>
		public string GetStudio(int number) { return number <= Studios.Count ? Studios[number - 1] : ""; }
		public string GetFormattedGenres() { return string.Join(", ", Genres); }
		public int GetCountryOfOrigin() { return CountryOfOrigin; }
		public string GetSortTitle() { return SortTitle; }
		public string GetFormattedProfileID() { return UPC; }
		public string GetProfileID() { return ID; }
		public int GetVideoStandard() { return VideoStandard; }
		public string GetOriginalTitle() { return OriginalTitle; }
		public DateTime GetLastEdited() { return LastEdited; }

		public void GetMediaTypes(out bool dvd, out bool hddvd, out bool bluRay)
		{
			dvd = MediaTypes.Contains("DVD");
			hddvd = MediaTypes.Contains("HD DVD");
			bluRay = MediaTypes.Contains("Blu-ray");
		}

		public void GetCustomMediaType(out string customMediaType) { customMediaType = CustomMediaType; }
		public bool GetRegionByID(int region) { return Regions.Contains(region.ToString()); }

		public void GetBDRegions(out bool regionA, out bool regionB, out bool regionC)
		{
			regionA = Regions.Contains("A");
			regionB = Regions.Contains("B");
			regionC = Regions.Contains("C");
		}

		public int GetDiscCount() { return Discs.Count; }

		public void GetDiscByIndex(int index, out string descriptionSideA, out string descriptionSideB, out string labelSideA, out string labelSideB, out string discIDSideA, out string discIDSideB, out bool dualLayeredSideA, out bool dualLayeredSideB, out string location, out string slot)
		{
			Disc disc = Discs[index];
			descriptionSideA = disc.DescriptionSideA;
			descriptionSideB = disc.DescriptionSideB;
			labelSideA = disc.LabelSideA;
			labelSideB = disc.LabelSideB;
			discIDSideA = disc.DiscIDSideA;
			discIDSideB = disc.DiscIDSideB;
			dualLayeredSideA = disc.DualLayeredSideA;
			dualLayeredSideB = disc.DualLayeredSideB;
			location = disc.Location;
			slot = disc.Slot;
		}

		public string GetOverview() { return Overview; }
		public string GetNotes() { return Notes; }

		public void GetRating(out int rating, out int reason, out int extent)
		{
			rating = Rating;
			reason = RatingReason;
			extent = RatingExtent;
		}

		public string GetRatingDescription() { return RatingDescription; }
		public int GetCountAs() { return CountAs; }

		/// <summary>
		/// Media companies are numbered from 1; a number past the list gives an empty string.
		/// </summary>
		public string GetMediaCompany(int number) { return number <= MediaCompanies.Count ? MediaCompanies[number - 1] : ""; }
		public int GetTagCount() { return Tags.Count; }
		public string GetTagByIndex(int index) { return Tags[index]; }
		public string GetCoverImageFilename(bool front, bool thumbnail) { return front ? CoverFront : CoverBack; }

		/// <summary>
		/// Audio tracks are numbered from 1; a number past the list gives zeros.
		/// </summary>
		public void GetAudioTrack(int number, out int content, out int format, out int channels)
		{
			AudioTrack track = number <= AudioTracks.Count ? AudioTracks[number - 1] : new AudioTrack();
			content = track.Content;
			format = track.Format;
			channels = track.Channels;
		}
	}

	#endregion

	#region Filter and menu items

	/// <summary>
	/// The conditions given to GetFilteredProfileIDs.
	/// </summary>
	public class CollectionFilter : ICollectionFilter
	{
		public readonly List<Tuple<int, int, string>> Conditions = new List<Tuple<int, int, string>>();

		public void AddCondition(int field, int condition, string value)
		{
			Conditions.Add(Tuple.Create(field, condition, value));
		}
	}

	/// <summary>
	/// A menu item a plug-in registered.
	/// </summary>
	public class RegisteredMenuItem
	{
		public string Token, MenuName, Caption;
		public int MenuID;
	}

	#endregion

	#region API

	/// <summary>
	/// The host's API over one collection file.
	/// </summary>
	public class CollectionFileAPI : IDVDProfilerAPI
	{
		/// <summary>
		/// The filter field and condition that select by collection type name.
		/// </summary>
		private const int CollectionTypeField = 0;
		private const int CollectionTypeCondition = 0;

		private readonly Collection collection;
		private int nextToken;

		public readonly List<int> RegisteredEvents = new List<int>();
		public readonly List<RegisteredMenuItem> MenuItems = new List<RegisteredMenuItem>();

		/// <summary>
		/// Raised when a menu item is registered or removed, so the host window can show it.
		/// </summary>
		public event EventHandler MenuItemsChanged;

		public CollectionFileAPI(string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				collection = (Collection)new XmlSerializer(typeof(Collection)).Deserialize(fs);
			}
		}

		public void RegisterForEvent(int eventType)
		{
			RegisteredEvents.Add(eventType);
		}

		public string RegisterMenuItem(int formID, int reserved, string menuName, string caption, int menuID)
		{
			RegisteredMenuItem item = new RegisteredMenuItem { Token = "menu" + (++nextToken), MenuName = menuName, Caption = caption, MenuID = menuID };
			MenuItems.Add(item);
			MenuItemsChanged?.Invoke(this, EventArgs.Empty);
			return item.Token;
		}

		/// <summary>
		/// A click on the item: sends the menu event (100, menu id) to the plug-in, if it
		/// registered for that event.
		/// </summary>
		public void ClickMenuItem(IDVDProfilerPlugin plugin, RegisteredMenuItem item)
		{
			if (RegisteredEvents.Contains(100))
				plugin.HandleEvent(100, item.MenuID);
		}

		public void UnregisterMenuItem(string menuToken)
		{
			MenuItems.RemoveAll(item => item.Token == menuToken);
			MenuItemsChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The text the file lists for that constant and index, or null where there is none.
		/// </summary>
		public string GetDescriptionByConstant(int constant, int index, int reserved)
		{
			DescriptionList list = collection.DescriptionLists.Find(l => l.Constant == constant);
			Description description = list == null ? null : list.Descriptions.Find(d => d.Index == index);
			return description == null ? null : description.Text;
		}

		public void GetCustomCollectionCategoryInfo(int slot, out string name, out bool includeInOwned, out bool trackCollectionNumbers, out bool trackPurchaseInfo)
		{
			CustomCategory category = collection.CustomCategories.Find(c => c.Slot == slot) ?? new CustomCategory { Name = "" };
			name = category.Name;
			includeInOwned = category.IncludeInOwned;
			trackCollectionNumbers = category.TrackCollectionNumbers;
			trackPurchaseInfo = category.TrackPurchaseInfo;
		}

		public ICollectionFilter GetCollectionFilter()
		{
			return new CollectionFilter();
		}

		public object GetAllProfileIDs()
		{
			return ProfileIDs(profile => true);
		}

		/// <summary>
		/// The profiles the host shows now: those the file marks as displayed.
		/// </summary>
		public object GetDisplayedProfileIDs(int reserved)
		{
			return ProfileIDs(profile => profile.Displayed);
		}

		public object GetFlaggedProfileIDs()
		{
			return ProfileIDs(profile => profile.Flagged);
		}

		/// <summary>
		/// The profiles whose collection type name equals each collection-type condition, without
		/// regard to case.
		/// </summary>
		public object GetFilteredProfileIDs(ICollectionFilter filter)
		{
			List<Tuple<int, int, string>> conditions = ((CollectionFilter)filter).Conditions.FindAll(c => c.Item1 == CollectionTypeField && c.Item2 == CollectionTypeCondition);
			return ProfileIDs(profile => conditions.All(c => string.Equals(CollectionTypeName(profile.CollectionType), c.Item3, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// Sections and cast count don't change what the stand-in loads.
		/// </summary>
		public void DVDByProfileID(out IDVDInfo dvd, string profileID, int dataSections, int maxCastCount)
		{
			dvd = collection.Profiles.Find(profile => profile.ID == profileID);
		}

		/// <summary>
		/// 1 Owned, 2 Ordered, 3 Wishlist, 4 to 13 the custom categories' names.
		/// </summary>
		private string CollectionTypeName(int collectionType)
		{
			switch (collectionType)
			{
				case 1: return "Owned";
				case 2: return "Ordered";
				case 3: return "Wishlist";
				default:
					string name;
					bool includeInOwned, trackCollectionNumbers, trackPurchaseInfo;
					GetCustomCollectionCategoryInfo(collectionType, out name, out includeInOwned, out trackCollectionNumbers, out trackPurchaseInfo);
					return name;
			}
		}

		private object ProfileIDs(Func<CollectionProfile, bool> selected)
		{
			return collection.Profiles.Where(selected).Select(profile => (object)profile.ID).ToArray();
		}
	}

	#endregion
}
