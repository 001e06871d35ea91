using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cyretix.LocalityData
{
	#region Localities

	/// <summary>
	/// The host's localities file (Localities.xod): each locality with its rating systems
	/// </summary>
	[XmlRoot("Localities")]
	public class Localities
	{
		/// <summary>
		/// Localities in the file
		/// </summary>
		[XmlElement("Locality")]
		public List<Locality> Items = new List<Locality>();

		/// <summary>
		/// Get locality name
		/// </summary>
		/// <param name="locality">Locality ID</param>
		/// <returns>Name of the locality, or an empty string when the file doesn't hold it</returns>
		public string GetLocality(int locality)
		{
			Locality item = Items.Find(l => l.ID == locality);
			return item == null ? string.Empty : item.Name;
		}

		/// <summary>
		/// Get rating name
		/// </summary>
		/// <param name="locality">Locality ID</param>
		/// <param name="rating">Rating ID</param>
		/// <param name="reason">Rating reason, which doesn't change the look-up</param>
		/// <param name="extent">Rating extent, which doesn't change the look-up</param>
		/// <returns>Name of the rating, or an empty string when the file doesn't hold it</returns>
		public string GetRating(int locality, int rating, int reason, int extent)
		{
			RatingSystem system = FindRatingSystem(locality, rating);
			return system == null ? string.Empty : system.Ratings.Find(r => r.ID == rating).Name;
		}

		/// <summary>
		/// Get rating system name
		/// </summary>
		/// <param name="locality">Locality ID</param>
		/// <param name="rating">Rating ID</param>
		/// <param name="reason">Rating reason, which doesn't change the look-up</param>
		/// <param name="extent">Rating extent, which doesn't change the look-up</param>
		/// <returns>Name of the rating system that holds the rating, or an empty string</returns>
		public string GetRatingSystem(int locality, int rating, int reason, int extent)
		{
			RatingSystem system = FindRatingSystem(locality, rating);
			return system == null ? string.Empty : system.Name;
		}

		/// <summary>
		/// Finds the rating system of a locality that holds a rating
		/// </summary>
		private RatingSystem FindRatingSystem(int locality, int rating)
		{
			Locality item = Items.Find(l => l.ID == locality);
			return item == null ? null : item.RatingSystems.Find(s => s.Ratings.Exists(r => r.ID == rating));
		}
	}

	/// <summary>
	/// A locality
	/// </summary>
	public class Locality
	{
		[XmlAttribute]
		public int ID;
		[XmlAttribute]
		public string Name;
		[XmlElement("RatingSystem")]
		public List<RatingSystem> RatingSystems = new List<RatingSystem>();
	}

	/// <summary>
	/// A rating system of a locality
	/// </summary>
	public class RatingSystem
	{
		[XmlAttribute]
		public string Name;
		[XmlElement("Rating")]
		public List<Rating> Ratings = new List<Rating>();
	}

	/// <summary>
	/// A rating of a rating system
	/// </summary>
	public class Rating
	{
		[XmlAttribute]
		public int ID;
		[XmlAttribute]
		public string Name;
	}
	#endregion
}
