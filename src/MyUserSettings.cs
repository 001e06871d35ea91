/*
 * Stores the user's export preferences through ApplicationSettingsBase, keyed by property name:
 * the output path, the filter and format flags, the column and row layout, and the ordered list of
 * fields to export. Most getters just cast the stored value, relying on a DefaultSettingValue so
 * the cast has something to convert. OutputFile and OutputFields compute a fallback when nothing
 * is stored. AvailableFields is derived on every read by taking a master field list and removing
 * the current OutputFields, so the two lists stay complementary. The exception is "Blank Column",
 * which stays available however often it is selected.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Cyretix.CSVExport
{
	#region My User Settings

	/// <summary>
	/// My user settings
	/// </summary>
	[ComVisibleAttribute(false)]
	public class MyUserSettings : ApplicationSettingsBase
	{
		/// <summary>
		/// Output filename
		/// </summary>
		[UserScopedSetting()]
		public string OutputFile
		{
            get
            {
				// OutputFile has no DefaultSettingValue, so the stored value can be null until a
				// path has been saved.
				string filename = (string)this["OutputFile"];

				// Null and empty are treated alike. For example, if the personal folder resolves
				// to "D:\Docs", the result is "D:\Docs\Collection.csv".
				if (filename == null || filename.Equals(System.String.Empty))
				{
					// "My Documents"
					filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString() + @"\Collection.csv";
				}

				// The fallback path is not written back, so it is recomputed on each read until
				// the setter stores a real value.
				return filename;
            }
            set
            {
                this["OutputFile"] = value;
            }
        }

		/// <summary>
		/// Filter all
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool FilterAll
		{
			get
			{
				// The DefaultSettingValue makes FilterAll start as true while every other filter
				// flag starts as false.
				return ((bool)(this["FilterAll"]));
			}
			set
			{
				this["FilterAll"] = value;
			}
		}

		/// <summary>
		/// Filter filtered
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FilterFiltered
		{
			get
			{
				return ((bool)(this["FilterFiltered"]));
			}
			set
			{
				this["FilterFiltered"] = value;
			}
		}

		/// <summary>
		/// Filter flagged
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FilterFlagged
		{
			get
			{
				return ((bool)(this["FilterFlagged"]));
			}
			set
			{
				this["FilterFlagged"] = value;
			}
		}

		/// <summary>
		/// Filter owned
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FilterOwned
		{
			get
			{
				return ((bool)(this["FilterOwned"]));
			}
			set
			{
				this["FilterOwned"] = value;
			}
		}

		/// <summary>
		/// Filter ordered
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FilterOrdered
		{
			get
			{
				return ((bool)(this["FilterOrdered"]));
			}
			set
			{
				this["FilterOrdered"] = value;
			}
		}

		/// <summary>
		/// Filter wishlist
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FilterWishlist
		{
			get
			{
				return ((bool)(this["FilterWishlist"]));
			}
			set
			{
				this["FilterWishlist"] = value;
			}
		}

		/// <summary>
		/// Format 24 fields
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool Format24
		{
			get
			{
				// Format24 defaults to true and FormatCustom to false, in the same way as the
				// filter flags.
				return ((bool)(this["Format24"]));
			}
			set
			{
				this["Format24"] = value;
			}
		}

		/// <summary>
		/// Format custom fields
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool FormatCustom
		{
			get
			{
				return ((bool)(this["FormatCustom"]));
			}
			set
			{
				this["FormatCustom"] = value;
			}
		}

		/// <summary>
		/// Multiple columns setting
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("True")]
		public bool MultipleColumns
		{
			get
			{
				// MultipleColumns defaults to true and MultipleRows to false.
				return ((bool)(this["MultipleColumns"]));
			}
			set
			{
				this["MultipleColumns"] = value;
			}
		}

		/// <summary>
		/// Multiple rows setting
		/// </summary>
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public bool MultipleRows
		{
			get
			{
				return ((bool)(this["MultipleRows"]));
			}
			set
			{
				this["MultipleRows"] = value;
			}
		}

		/// <summary>
		/// List of unselected fields
		/// </summary>
		[UserScopedSetting()]
		public List<string> AvailableFields
		{
			get
			{
				// Has no setter and no backing value of its own. It is rebuilt from OutputFields
				// on each read, so before any save it equals the master list minus the default
				// output list.
				return GetDefault24FormatAvailable(OutputFields);
			}
		}


		/// <summary>
		/// List of selected fields
		/// </summary>
		[UserScopedSetting()]
		public List<string> OutputFields
		{
			get
			{
				// If never set, build a new array
				if (this["OutputFields"] == null)
				{
					// A new default list is built on each call and is not stored, so edits to it
					// persist only if the list is passed back through the setter.
					return GetDefault24FormatOutput();
				}
				else
				{
					// Otherwise, retrieve array
					List<string> fields = (List<string>)this["OutputFields"];

					// Maps two older field names to the names used in the master list, so that
					// GetDefault24FormatAvailable can remove them. For example, "MPAA Rating"
					// becomes "Rating".
					for (int i = 0; i < fields.Count; i++)
					{
						if (fields[i].Equals("MPAA Rating"))
						{
							fields[i] = "Rating";
						}
						else if (fields[i].Equals("Mfr.\'s Suggested Retail Price"))
						{
							fields[i] = "Suggested Retail Price";
						}
					}

					return fields;
				}
			}
			set
			{
				// Stores the list as given. Its order is the order of the selected fields.
				this["OutputFields"] = value;
			}
		}


		/// <summary>
		/// Gets a default list of selected fields
		/// </summary>
		/// <returns>List of selected fields</returns>
		public static List<string> GetDefault24FormatOutput()
		{
			// The 31 fields selected when OutputFields has never been saved. Every entry also
			// appears in the master list of GetDefault24FormatAvailable.
			List<string> list = new List<string>()
			{				
				"Title",
				"Collection Type",
				"Description",
				"Aspect Ratio",
				"Loaned To",
				"Collection Number",
				"Production Year",
				"Running Time",
                "Rating",
                "Case Type",
				"Region",
				"Purchase Place",
                "Suggested Retail Price",
				"Purchase Price",
				"Wish List Priority",
				"Widescreen Format",
				"Pan&Scan Format",
				"Full Frame Format",
				"Anamorphic Widescreen Format",
				"Release Date",
				"Purchase Date",
                "Due Back From Loan Date",
				"Director #1",
				"Director #2",
				"Film Review",
				"Studio #1",
				"Studio #2",
				"Studio #3",
                "Genre #1",
                "Genre #2",
                "Genre #3"
			};

			return list;
		}

		/// <summary>
		/// Gets a default list of unselected fields
		/// </summary>
		/// <param name="outputFields">List of selected fields</param>
		/// <returns>List of unselected fields</returns>
		public static List<string> GetDefault24FormatAvailable(List<string> outputFields)
		{
			// Build list of all fields
			List<string> list = new List<string>()
			{
				"Title",
				"Collection Type",
				"Description",
				"Aspect Ratio",
				"Loaned To",
				"Collection Number",
				"Production Year",
				"Running Time",
                "Rating",
                "Rating System",
                "Rating Description",
                "Case Type",
				"Region",
				"Purchase Place",
                "Suggested Retail Price",
                "Suggested Retail Price Value",
                "Suggested Retail Price Currency",
                "Purchase Price",
                "Purchase Price Value",
                "Purchase Price Currency",
				"Wish List Priority",
				"Widescreen Format",
				"Pan&Scan Format",
				"Full Frame Format",
				"Anamorphic Widescreen Format",
				"Release Date",
				"Purchase Date",
                "Due Back From Loan Date",
				"Director #1",
				"Director #2",
				"Film Review",
				"Studio #1",
				"Studio #2",
				"Studio #3",
				"Genre #1",
				"Genre #2",
                "Genre #3",
                "Genre #4",
                "Genre #5",
                "Country of Origin",
                "Running Time Formatted",
                "Sort Title",
                "UPC",
                "Video Rating",
                "Audio Rating",
                "Extras Rating",
                "Video Standard",
                "Original Title",
                "Last Edited",
                "Media Type",
                "Description - Side A",
                "Description - Side B",
                "Label - Side A",
                "Label - Side B",
                "Disc ID - Side A",
                "Disc ID - Side B",
                "Dual Layered - Side A",
                "Dual Layered - Side B",
                "Location",
                "Slot",
                "Overview",
                "Composer #1",
                "Composer #2",
                "Notes",
                "Last Watched - Date",
                "Last Watched - User",
                "Times Watched",
                "All Watched - Dates",
                "All Watched - Users",
                "Locality",
                "Count As",
                "Media Company #1",
                "Media Company #2",
                "Media Company #3",
                "Custom Media Type",
                "Tags - First",
                "Tags - Last",
                "Tags - All",
                "Cover Image Front",
                "Cover Image Back",
                "Profile ID",
                "Audio Track #1 Content",
                "Audio Track #1 Format",
                "Audio Track #1 Channels",
                "Blank Column"
			};

			// Removed selected fields from list
			foreach (string field in outputFields)
			{
				// "Blank Column" is never removed, so it can be selected any number of times and
				// still appear as available.
				if (!field.Equals("Blank Column"))
				{
					// List.Remove deletes only the first match and does nothing for a name that is
					// absent. As a result, an unknown or duplicated selected name leaves the
					// available list unchanged after its first removal.
					list.Remove(field);
				}
			}

			// Return list
			return list;
		}
	}
	#endregion
}
