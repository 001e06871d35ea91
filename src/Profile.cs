/*
 * Holds one entry of a DVD Profiler collection and turns it into one delimited CSV row. The
 * constructor reads every value once from the plugin's IDVDInfo, plus the API for audio text, into
 * properties, and normalises a few of them (prices, names, genres, tags, discs) along the way. The
 * Formatted and Description properties build display text on demand from those raw values.
 * ToString then walks a caller-supplied list of column names and appends each matching value in
 * double quotes, doubling embedded quotes in many text fields, joined by the current culture's
 * list separator. GetCultureName and FormatMoney map a currency index to a culture for price
 * output.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Invelos.DVDProfilerPlugin;

namespace Cyretix.CSVExport {

    /// <summary>
    /// A DVD from a DVD Profiler collection.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class Profile {
        #region private data members
        /// <summary>
        /// Blu-ray region flags are plain fields rather than auto-properties because the
        /// constructor fills them through GetBDRegions out arguments, and C# does not allow a
        /// property to be passed as an out argument; RegionA to RegionC only expose them.
        /// </summary>
        private bool _regionA;
        private bool _regionB;
        private bool _regionC;
        /// <summary>
        /// Filled by the last GetCustomMediaType call in the constructor, which runs whatever media
        /// type is flagged, and exposed through CustomMediaType.
        /// </summary>
        private string _customMediaType;
        #region audio 1
        /// <summary>
        /// Backing fields for the first audio track, written by GetAudioTrack through out
        /// arguments; the integer codes are then turned into text by the API and stored in the
        /// Formatted properties.
        /// </summary>
        private int _audio1Content;
        private int _audio1Format;
        private int _audio1Channels;
        /// <summary>
        /// Backing store for Audio1ChannelsFormatted; the Audio Track #1 Channels column in
        /// ToString reads this field directly rather than the property, which yields the same
        /// value.
        /// </summary>
        private string _audio1ChannelsFormatted;
        #endregion
        #region Custom Media Type
        /// <summary>
        /// Set only when the disc reports none of DVD, HD DVD or Blu-ray, so it stays null for any
        /// profile with a standard media type; MediaTypeFormatted reaches it only in that all-false
        /// case.
        /// </summary>
        private string _customMediaTypeName;
        #endregion
        #endregion

        #region properties
        #region Title
        /// <summary>
        /// Raw title as returned by GetTitle; TitleFormatted is the quote-escaped form that
        /// ToString writes.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Doubles every embedded quote so the value can sit inside the outer CSV quotes: a title
        /// containing "x" is written as ""x"".
        /// </summary>
        public string TitleFormatted { get { return Title.Replace("\"", "\"\""); } }
        #endregion

        #region CollectionType
        // The DVD's collection type.
        public int CollectionType { get; set; }
        /// <summary>
        /// The text comes from the shared DVDProfilerData lookup; this class only passes the stored
        /// integer through.
        /// </summary>
        public string CollectionTypeDescription { get { return DVDProfilerData.GetCollectionTypeDescription(CollectionType); } }
        #endregion

        #region Edition
        /// <summary>
        /// Written to the Description column in ToString, with quotes doubled and an empty value
        /// for null or empty.
        /// </summary>
        public string Edition { get; set; }
        #endregion

        #region AspectRatio
        // The DVD's aspect ratio. This is a text string like "1:33:1", "2:35:1", "16:9"
        public string AspectRatio { get; set; }
        #endregion

        #region Collection Number
        // The DVD's collection number.
        public string CollectionNumber { get; set; }
        #endregion

        #region ProductionYear
        // The DVD's production year.
        public int ProductionYear { get; set; }
        #endregion

        #region Runtime
        // The DVD's running time.
        public int RunningTime { get; set; }
        #endregion

        #region RunningTimeFormatted
        // The DVD's running time split into RunningTime / 60 and the two-digit remainder.
        public string RunningTimeFormatted {
            get {
                // Splits the total with integer division: 135 gives 2 and a remainder of 15,
                // printed as 2:15, while 125 prints as 2:05 because the remainder is left-padded
                // to two digits.
                int minutes = RunningTime / 60;
                int seconds = RunningTime - (minutes * 60);
                return minutes + ":" + seconds.ToString().PadLeft(2, '0');
            }
        }
        #endregion

        #region Rating
        // Returns The DVD's rating.
        public string Rating { get; set; }
        #endregion

        #region Rating System
        // The DVD's rating system.
        public string RatingSystem { get; set; }
        #endregion

        #region Rating Description
        /// <summary>
        /// Taken straight from GetRatingDescription, unlike Rating and RatingSystem, which are
        /// looked up through the locality tables.
        /// </summary>
        public string RatingDescription { get; set; }
        #endregion

        #region CaseType
        // The DVD's case type ID. CaseTypeDescription gives its text, e.g. "Keep Case" or "Snapper".
        public int CaseType { get; set; }
        /// <summary>
        /// Maps the case ID read by GetCaseID to a name for the Case Type column.
        /// </summary>
        public string CaseTypeDescription {
            get {
                // IDs outside 1 to 13, including 0 and negatives, fall to the default and give an
                // empty column.
                switch (CaseType) {
                    case 1: return "Keep Case";
                    case 2: return "Snapper";
                    case 3: return "Jewel";
                    case 4: return "Clamshell";
                    case 5: return "Drawer";
                    case 6: return "Digipak";
                    case 7: return "Custom";
                    case 8: return "Slip Case";
                    case 9: return "Envelope";
                    case 10: return "SteelBook";
                    case 11: return "HD Slim";
                    case 12: return "THINpak";
                    case 13: return "HD Keep Case";
                    default: return "";
                }
            }
        }
        #endregion

        #region Region1, Region2, Region3, Region4, Region5, Region6, Region0
        /// <summary>
        /// DVD region flags, filled only when the DVD flag is set (including DVD combos) and left
        /// false otherwise. RegionDescription returns All for Region0 without looking at the
        /// numbered flags.
        /// </summary>
        public bool Region0 { get; set; }
        public bool Region1 { get; set; }
        public bool Region2 { get; set; }
        public bool Region3 { get; set; }
        public bool Region4 { get; set; }
        public bool Region5 { get; set; }
        public bool Region6 { get; set; }
        /// <summary>
        /// These stay false when the DVD flag is set, even on a Blu-ray combo, because the
        /// constructor checks MediaTypeDVD first.
        /// </summary>
        public bool RegionA { get { return _regionA; } set { _regionA = value; } }
        public bool RegionB { get { return _regionB; } set { _regionB = value; } }
        public bool RegionC { get { return _regionC; } set { _regionC = value; } }
        /// <summary>
        /// Builds the Region column. DVD takes precedence over Blu-ray, so a Blu-ray combo that
        /// also carries the DVD flag is described by its DVD regions; HD DVD-only and custom media
        /// fall to the final else and give an empty string.
        /// </summary>
        public string RegionDescription {
            get {
                if (MediaTypeDVD) {
                    // DVD
                    if (Region0) {
                        return "All";
                    }

                    // Each selected region appends exactly three characters such as "1, ", so the
                    // builder length shows how many were picked: 0 means none, 3 means one,
                    // anything above 3 means several.
                    StringBuilder sb = new StringBuilder();
                    if (Region1) {
                        sb.Append("1, ");
                    }
                    if (Region2) {
                        sb.Append("2, ");
                    }
                    if (Region3) {
                        sb.Append("3, ");
                    }
                    if (Region4) {
                        sb.Append("4, ");
                    }
                    if (Region5) {
                        sb.Append("5, ");
                    }
                    if (Region6) {
                        sb.Append("6, ");
                    }

                    // Several regions print as a bare list with the trailing comma and space cut
                    // off: Region1 and Region2 give "1, 2, " of length 6, trimmed to "1, 2".
                    if (sb.Length == 0) {
                        return "";
                    } else if (sb.Length > 3) {
                        return sb.ToString().Substring(0, sb.Length - 2);
                    } else if (Region1) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - U.S.A., Canada";
                    } else if (Region2) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Europe, Japan, S. Africa, Middle East";
                    } else if (Region3) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Eastern Asia";
                    } else if (Region4) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Australia, Mexico, Central America";
                    } else if (Region5) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Former Soviet Union, Africa";
                    } else if (Region6) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - China";
                    }
                    return "";
                } else if (MediaTypeBluRay) {
                    // Blu-ray
                    if (!RegionA && !RegionB && !RegionC) {
                        return "No Region Coding";
                    }

                    // Same three-characters-per-region rule as the DVD branch: A and C give "A, C,
                    // " trimmed to "A, C", while B alone gets its area text appended.
                    StringBuilder sb = new StringBuilder();
                    if (RegionA) {
                        sb.Append("A, ");
                    }
                    if (RegionB) {
                        sb.Append("B, ");
                    }
                    if (RegionC) {
                        sb.Append("C, ");
                    }

                    if (sb.Length == 0) {
                        return "No Region Coding";
                    } else if (sb.Length > 3) {
                        return sb.ToString().Substring(0, sb.Length - 2);
                    } else if (RegionA) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Americas, East and Southeast Asia, U.S. territories, Bermuda";
                    } else if (RegionB) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - Europe, Greenland, French territories, Middle East, Africa, Australia, New Zealand";
                    } else if (RegionC) {
                        return sb.ToString().Substring(0, sb.Length - 2) + " - India, China, Russia, Central and South Asia";
                    }
                    return "";
                } else {
                    return "";
                }
            }
        }
        #endregion

        #region PurchasePlace
        // The DVD's purchase place.
        public string PurchasePlace { get; set; }
        #endregion

        #region SRPValue and SRPValueFormatted and SRPCurrency and SRPCurrencyFormatted
        // The DVD's Suggested Retail Price.
        public double SRPValue { get; set; }
        /// <summary>
        /// Formatting depends on SRPCurrency through FormatMoney, so both the value and the
        /// currency must be set, which the constructor does in adjacent steps.
        /// </summary>
        public string SRPValueFormatted { get { return FormatMoney(SRPCurrency, SRPValue); } }

        // The currency index of the DVD's Suggested Retail Price.
        public int SRPCurrency { get; set; }
        public string SRPCurrencyFormatted {
            get {
                // The culture is created before the euro check; GetCultureName clamps the index,
                // so an unknown currency index still yields the en-US symbol.
                CultureInfo culture = new System.Globalization.CultureInfo(GetCultureName(SRPCurrency));
                // Index 8 maps to en-GB in the culture table but answers with the euro sign here,
                // matching the symbol FormatMoney uses for that index.
                if (SRPCurrency == 8) {
                    return "€";
                }
                return culture.NumberFormat.CurrencySymbol;
            }
        }
        #endregion

        #region PurchasePriceValue and PurchasePriceValueFormatted and PurchasePriceCurrency and PurchasePriceCurrencyFormatted
        // The DVD's purchase price.
        public double PurchasePriceValue { get; set; }
        /// <summary>
        /// Same FormatMoney path as the suggested retail price, keyed by the purchase price
        /// currency.
        /// </summary>
        public string PurchasePriceValueFormatted { get { return FormatMoney(PurchasePriceCurrency, PurchasePriceValue); } }

        // The currency index of the DVD's purchase price.
        public int PurchasePriceCurrency { get; set; }
        /// <summary>
        /// Mirrors SRPCurrencyFormatted for the purchase price, including the euro override for
        /// index 8 and the en-US fallback for out-of-range indexes.
        /// </summary>
        public string PurchasePriceCurrencyFormatted {
            get {
                CultureInfo culture = new System.Globalization.CultureInfo(GetCultureName(PurchasePriceCurrency));
                if (PurchasePriceCurrency == 8) {
                    return "€";
                }
                return culture.NumberFormat.CurrencySymbol;
            }
        }
        #endregion

        #region WishPriority
        // The DVD's wish list priority, shown when the DVD's collection type is 3. The value is one of these options:
        //   1 : Vague interest
        //   2 : Like to have it
        //   3 : Want it
        //   4 : Really want it
        //   5 : Need it
        public int WishPriority { get; set; }
        public string WishPriorityDescription {
            get {
                // Priority text is only produced for collection type 3, so any other type gives an
                // empty column even when a priority value is stored.
                if (CollectionType != 3) {
                    return "";
                }
                // Values outside 1 to 5, including 0, fall to the default and print empty.
                switch (WishPriority) {
                    case 1: return "Vague interest";
                    case 2: return "Like to have it";
                    case 3: return "Want it";
                    case 4: return "Really want it";
                    case 5: return "Need it";
                    default: return "";
                }
            }
        }
        #endregion

        #region FormatWidescreen
        // Boolean value that tells if the DVD has a widescreen format DVD.
        public bool FormatWidescreen { get; set; }
        #endregion

        #region FormatPanScan
        // Boolean value that tells if the DVD has a pan and scan format DVD.
        public bool FormatPanScan { get; set; }
        #endregion

        #region FormatFullFrame
        // Boolean value that tells if the DVD has a full frame format DVD.
        public bool FormatFullFrame { get; set; }
        #endregion

        #region FormatAnamorphic
        // Boolean value that tells if the DVD has an anamorphic widescreen format DVD.
        public bool FormatAnamorphic { get; set; }
        #endregion

        #region DVDReleaseDate
        /// <summary>
        /// Raw release date; DVDReleaseDateFormatted decides whether it counts as set.
        /// </summary>
        public DateTime DVDReleaseDate { get; set; }
        public string DVDReleaseDateFormatted {
            get {
                // A date equal to this fixed sentinel is printed as an empty column; any other
                // value uses the current culture's short date format, so the output changes with
                // the machine's regional settings.
                DateTime testVal = new DateTime(1899, 12, 30);
                if (DVDReleaseDate.Equals(testVal)) {
                    return "";
                } else {
                    return DVDReleaseDate.ToShortDateString();
                }
            }
        }
        #endregion

        #region PurchaseDate
        // The DVD's purchase date.
        public DateTime PurchaseDate { get; set; }
        /// <summary>
        /// Same sentinel test as the release date: an equal value prints empty, anything else is a
        /// short date in the current culture.
        /// </summary>
        public string PurchaseDateFormatted {
            get {
                DateTime testVal = new DateTime(1899, 12, 30);
                if (PurchaseDate.Equals(testVal)) {
                    return "";
                } else {
                    return PurchaseDate.ToShortDateString();
                }
            }
        }
        #endregion

        #region LoanDue
        // The DVD's loan due date.
        public DateTime LoanDue { get; set; }
        /// <summary>
        /// Same sentinel test; ToString's Due Back From Loan Date column comes from DiscEvents, not
        /// from this property.
        /// </summary>
        public string LoanDueFormatted {
            get {
                DateTime testVal = new DateTime(1899, 12, 30);
                if (LoanDue.Equals(testVal)) {
                    return "";
                } else {
                    return LoanDue.ToShortDateString();
                }
            }
        }
        #endregion

        #region Director1 and Director2
        // The full name of the DVD's first two directors.
        public string Director1 { get; set; }
        /// <summary>
        /// Both directors start as empty strings in the constructor and are never assigned null,
        /// which ToString relies on when it calls Replace on them with no null check.
        /// </summary>
        public string Director2 { get; set; }
        #endregion

        #region Composer1 and Composer2
        // The full name of the DVD's first two composers.
        public string Composer1 { get; set; }
        /// <summary>
        /// Composers follow the same rule as directors: initialised to empty strings and only
        /// replaced by built names.
        /// </summary>
        public string Composer2 { get; set; }
        #endregion

        #region Film Rating and FilmReviewFormatted
        // The film rating for the DVD.
        public int FilmReview { get; set; }
        /// <summary>
        /// Goes through FormatReview, so a stored 3 prints as ** and a 4 as **½.
        /// </summary>
        public string FilmReviewFormatted { get { return FormatReview(FilmReview); } }
        #endregion

        #region Studio 1
        // The name of the first three studios.
        public string Studio1 { get; set; }
        /// <summary>
        /// Studios 2 and 3 come from GetStudio(2) and GetStudio(3); ToString guards all three with
        /// ?. before doubling quotes.
        /// </summary>
        public string Studio2 { get; set; }
        public string Studio3 { get; set; }
        #endregion

        #region Genre 1 to 5
        // The DVD's first 5 genres.
        public string Genre1 { get; set; }
        /// <summary>
        /// Genres 2 to 5 stay empty strings when fewer genres are listed, as set up in the
        /// constructor's genre block.
        /// </summary>
        public string Genre2 { get; set; }
        public string Genre3 { get; set; }
        public string Genre4 { get; set; }
        public string Genre5 { get; set; }
        #endregion

        #region CountryOfOrigin
        // The DVD's country of origin. There are forty-nine possible values, corresponding to the country names listed here:
        // ["United States", "New Zealand", "Australia", "Canada", "United Kingdom", "Germany", "China", "Former Soviet Union",
        //  "France", "Netherlands", "Spain", "Sweden", "Norway", "Italy", "Denmark", "Portugal", "Finland", "Japan",
        //  "South Korea", "Canada (Quebec)", "South Africa", "Hong Kong", "Switzerland", "Brazil", "Isreal", "Mexico",
        //  "Iceland", "Indonesia", "Taiwan", "Poland", "Belgium", "Turkey", "Argentina", "Slovakia", "Hungary", "Singapore",
        //  "Czech Republic", "Malaysia", "Thailand", "India", "Austria", "Greece", "Vietnam", "Philippines", "Ireland", "Estonia",
        // "Romania", "Iran", "Russia"]
        public int CountryOfOrigin { get; set; }
        /// <summary>
        /// A value of -1 gives an empty column, an index past the last name gives Unknown, and a
        /// valid index picks the name, e.g. 3 gives Canada.
        /// </summary>
        public string CountryOfOriginFormatted {
            get {
                // The array is rebuilt on every read; its order must match the integer codes
                // returned by GetCountryOfOrigin, so inserting a name would shift every later
                // country.
                string[] countries = new String[]{"United States", "New Zealand", "Australia", "Canada", "United Kingdom", "Germany", "China", "Former Soviet Union",
                                    "France", "Netherlands", "Spain", "Sweden", "Norway", "Italy", "Denmark", "Portugal", "Finland", "Japan",
                                    "South Korea", "Canada (Quebec)", "South Africa", "Hong Kong", "Switzerland", "Brazil", "Isreal", "Mexico",
                                    "Iceland", "Indonesia", "Taiwan", "Poland", "Belgium", "Turkey", "Argentina", "Slovakia", "Hungary", "Singapore",
                                    "Czech Republic", "Malaysia", "Thailand", "India", "Austria", "Greece", "Vietnam", "Philippines", "Ireland", "Estonia",
                                    "Romania", "Iran", "Russia"};
                if (CountryOfOrigin == -1) {
                    return "";
                } else if (CountryOfOrigin >= countries.Length) {
                    return "Unknown";
                } else {
                    return countries[CountryOfOrigin];
                }
            }
        }
        #endregion

        #region SortTitle
        // The DVD's sort title.
        public string SortTitle { get; set; }
        #endregion

        #region UPC
        // The DVD's UPC.
        public string UPC { get; set; }
        #endregion

        #region ProfileID
        // The DVD's Profile ID
        public string ProfileID { get; set; }
        #endregion

        #region VideoReview and VideoReviewFormatted
        // The DVD's video rating.
        public int VideoReview { get; set; }
        /// <summary>
        /// Same star formatting as the film review; a 0 gives an empty column.
        /// </summary>
        public string VideoReviewFormatted { get { return FormatReview(VideoReview); } }
        #endregion

        #region AudioReview and AudioReviewFormatted
        // The DVD's audio rating.
        public int AudioReview { get; set; }
        /// <summary>
        /// Star text for the audio score, built the same way as the video and film scores.
        /// </summary>
        public string AudioReviewFormatted { get { return FormatReview(AudioReview); } }
        #endregion

        #region ExtrasReview and ExtrasReviewFormatted
        // The DVD's extras rating.
        public int ExtrasReview { get; set; }
        /// <summary>
        /// Star text for the extras score, built the same way as the other reviews.
        /// </summary>
        public string ExtrasReviewFormatted { get { return FormatReview(ExtrasReview); } }
        #endregion

        #region OriginalTitle
        // The DVD's original title.
        public string OriginalTitle { get; set; }
        #endregion

        #region VideoStandard
        // The DVD's video standard (0 = NTSC, 1 = PAL).
        public int VideoStandard { get; set; }
        public string VideoStandardFormatted {
            get {
                // Only 0 and 1 are named; any other value prints empty.
                if (VideoStandard == 0) {
                    return "NTSC";
                } else if (VideoStandard == 1) {
                    return "PAL";
                } else {
                    return "";
                }
            }
        }
        #endregion

        #region LastEdited
        public DateTime LastEdited { get; set; }
        /// <summary>
        /// Same sentinel date test as the other date columns.
        /// </summary>
        public string LastEditedFormatted {
            get {
                DateTime testVal = new DateTime(1899, 12, 30);
                if (LastEdited.Equals(testVal)) {
                    return "";
                } else {
                    return LastEdited.ToShortDateString();
                }
            }
        }
        #endregion

        #region MediaTypeDVD and MediaTypeHDDVD and MediaTypeBluRay and MediaTypeCustom
        /// <summary>
        /// Set from one GetMediaTypes call; more than one can be true at once, which
        /// MediaTypeFormatted reports as a combo.
        /// </summary>
        public bool MediaTypeDVD { get; set; }
        public bool MediaTypeHDDVD { get; set; }
        public bool MediaTypeBluRay { get; set; }
        public bool MediaTypeCustom { get; set; }
        /// <summary>
        /// The checks run in a fixed order that gives each flag combination one label: DVD alone is
        /// DVD, any HD DVD flag gives HD DVD or HD DVD Combo depending on DVD, and Blu-ray without
        /// HD DVD gives Blu-ray or Blu-ray Combo, so HD DVD plus Blu-ray without DVD prints HD DVD.
        /// Only the all-false case reaches the custom name, which is exactly when the constructor
        /// fetched it.
        /// </summary>
        public string MediaTypeFormatted {
            get {
                if (MediaTypeDVD && !MediaTypeHDDVD && !MediaTypeBluRay) {
                    return "DVD";
                } else if (MediaTypeHDDVD && !MediaTypeDVD) {
                    return "HD DVD";
                } else if (MediaTypeHDDVD && MediaTypeDVD) {
                    return "HD DVD Combo";
                } else if (MediaTypeBluRay && !MediaTypeDVD) {
                    return "Blu-ray";
                } else if (MediaTypeBluRay && MediaTypeDVD) {
                    return "Blu-ray Combo";
                } else {
                    // Doubles quotes for CSV; ?. keeps a null name null, which becomes an empty
                    // string when ToString concatenates it.
                    return CustomMediaTypeName?.Replace("\"", "\"\"");
                }
            }
        }
        #endregion

        #region DescriptionSideA, DescriptionSideB, LabelSideA, LabelSideB, DiscIDSideA, DiscIDSideB, DualLayeredSideA, DualLayeredSideB
        // The disc's description for each disc.
        public List<string> DescriptionSideA { get; set; }
        /// <summary>
        /// The disc lists are parallel: index i in each list belongs to disc i as read by
        /// GetDiscByIndex. When DiscCount is 0 each list holds one placeholder, so index 0 is still
        /// valid.
        /// </summary>
        public List<string> DescriptionSideB { get; set; }
        // The disc's label for each disc.
        public List<string> LabelSideA { get; set; }
        public List<string> LabelSideB { get; set; }
        // The disc's disc id for each disc.
        public List<string> DiscIDSideA { get; set; }
        public List<string> DiscIDSideB { get; set; }
        // The disc's dual layered flag for each disc.
        public List<Boolean> DualLayeredSideA { get; set; }
        /// <summary>
        /// Booleans, so ToString prints them as True or False instead of the Yes/No text used by
        /// the format columns.
        /// </summary>
        public List<Boolean> DualLayeredSideB { get; set; }
        #endregion

        #region Location and Slot
        // The location for each disc.
        public List<string> Location { get; set; }
        // the disc's slot number for each disc.
        public List<string> Slot { get; set; }
        #endregion

        #region DiscCount
        // The DVD's disc count.
        public int DiscCount { get; set; }
        #endregion

        #region Overview and Notes and OverviewFormatted and NotesFormatted
        // The DVD's overview.
        public string Overview { get; set; }
        // The DVD's notes.
        public string Notes { get; set; }
        /// <summary>
        /// Null and empty both produce an empty string, so the column is never null; otherwise
        /// quotes are doubled for CSV.
        /// </summary>
        public string OverviewFormatted { get { if (Overview != null && !Overview.Equals(string.Empty)) { return Overview.Replace("\"", "\"\""); } else { return ""; } } }
        /// <summary>
        /// Same null and empty handling and quote doubling as OverviewFormatted, applied to Notes.
        /// </summary>
        public string NotesFormatted { get { if (Notes != null && !Notes.Equals(string.Empty)) { return Notes.Replace("\"", "\"\""); } else { return ""; } } }

        #endregion

        #region DiscEvents
        /// <summary>
        /// Created in the constructor and filled from the event list; the loan, last-watched,
        /// times-watched and all-watched columns in ToString all query it.
        /// </summary>
        public DiscEvents DiscEvents { get; private set; }
        #endregion

        #region Locality and LocalityFormatted
        // The locality where the DVD was created.
        public int Locality { get; set; }
        /// <summary>
        /// Filled once from the locality table in the constructor rather than computed on read like
        /// the other Formatted properties.
        /// </summary>
        public string LocalityFormatted { get; set; }
        #endregion

        #region Count As
        // The DVD's count as value.
        public int CountAs { get; set; }
        #endregion

        #region Media Company 1, 2, 3
        // The DVD's first three disc manufactures.
        public string MediaCompany1 { get; set; }
        public string MediaCompany2 { get; set; }
        public string MediaCompany3 { get; set; }
        #endregion

        #region Custom Media Type and Custom Media Type Name

        // The DVD's custom media type description.
        public string CustomMediaType { get { return _customMediaType; } set { _customMediaType = value; } }
        // The custom media type name, shown as the media type when no standard media type is set.
        public string CustomMediaTypeName { get { return _customMediaTypeName; } set { _customMediaTypeName = value; } }
        #endregion

        #region Tags
        // The DVD's tags.
        public List<string> Tags { get; set; }
        #endregion

        #region CoverImageFront and CoverImageBack
        // The full path and the filename of the DVD's front cover image.
        public string CoverImageFront { get; set; }
        // The full path and the filename of the DVD's back cover image.
        public string CoverImageBack { get; set; }
        #endregion

        #region Audio1Content and Audio1ContentFormatted
        // The audio track's audio content.
        public int Audio1Content { get { return _audio1Content; } set { _audio1Content = value; } }
        /// <summary>
        /// Text for the track's content code, produced by the API in the constructor.
        /// </summary>
        public string Audio1ContentFormatted { get; set; }
        #endregion
        #region Audio1Format and Audio1FormatFormatted
        // The audio track's audio format.
        public int Audio1Format { get { return _audio1Format; } set { _audio1Format = value; } }
        /// <summary>
        /// Text for the track's format code, produced by the API in the constructor.
        /// </summary>
        public string Audio1FormatFormatted { get; set; }
        #endregion
        #region Audio1Channels and Audio1ChannelsFormatted
        // The audio track's audio channels.
        public int Audio1Channels { get { return _audio1Channels; } set { _audio1Channels = value; } }
        public string Audio1ChannelsFormatted { get { return _audio1ChannelsFormatted; } set { _audio1ChannelsFormatted = value; } }
        #endregion
        #endregion

        #region constructor(s)
        /// <summary>
        /// Reads the profile data of a DVD.
        /// </summary>
        /// <param name="dvdProfilerAPI">The DVD Profiler API.</param>
        /// <param name="dvd">The DVD to read.</param>
        public Profile(IDVDProfilerAPI dvdProfilerAPI, IDVDInfo dvd) {
            // Every list and the event collection are created before any read, so ToString can
            // count and index them even when the API reports no events, tags or discs.
            Tags = new List<string>();
            DiscEvents = new DiscEvents();
            Slot = new List<string> { };
            Location = new List<string> { };
            DualLayeredSideB = new List<bool> { };
            DualLayeredSideA = new List<bool> { };
            DiscIDSideB = new List<string> { };
            DiscIDSideA = new List<string> { };
            LabelSideB = new List<string> { };
            LabelSideA = new List<string> { };
            DescriptionSideB = new List<string> { };
            DescriptionSideA = new List<string> { };
            Title = dvd.GetTitle();
            CollectionType = dvd.GetCollectionType();
            Edition = dvd.GetEdition();
            AspectRatio = dvd.GetAspectRatio();

            // Events:
            string eventType;
            string eventDescription;
            int daysLoanLength;
            DateTime eventDate;
            string eventUser;
            // Events are read inside a try that swallows any exception: a failure part way keeps
            // the events already added but skips the Sort. GetEventCount is queried again on each
            // pass of the loop.
            try {
                if (dvd.GetEventCount() > 0) {
                    for (int i = 0; i < dvd.GetEventCount(); i++) {
                        dvd.GetEventByIndex(i, out eventType, out eventDescription, out daysLoanLength, out eventDate, out eventUser);
                        // Each event's five values come back through out arguments and are wrapped
                        // in a DiscEvent before being added.
                        DiscEvents.Add(new DiscEvent(eventType, eventDescription, daysLoanLength, eventDate, eventUser));
                    }
                    DiscEvents.Sort();
                }
            } catch (Exception) {
                // Ignore
            }

            // Collection number stays a string as returned by the API and is written without quote
            // doubling.
            CollectionNumber = dvd.GetCollectionNumber();
            ProductionYear = dvd.GetProductionYear();
            RunningTime = dvd.GetRuntime();
            CaseType = dvd.GetCaseID();
            PurchasePlace = dvd.GetPurchasePlace();
            // Prices arrive as integers scaled by 10000, so a raw 199900 becomes 19.99; the
            // purchase price below uses the same scale.
            SRPValue = dvd.GetSRPValue() / 10000.0;
            SRPCurrency = dvd.GetSRPCurrency();
            PurchasePriceValue = dvd.GetPurchasePriceValue() / 10000.0;
            PurchasePriceCurrency = dvd.GetPurchasePriceCurrency();
            WishPriority = dvd.GetWishPriority();
            FormatWidescreen = dvd.GetFormatWidescreen();
            FormatPanScan = dvd.GetFormatPanScan();
            FormatFullFrame = dvd.GetFormatFullFrame();
            FormatAnamorphic = dvd.GetFormatAnamorphic();
            DVDReleaseDate = dvd.GetDVDReleaseDate();
            PurchaseDate = dvd.GetPurchaseDate();
            LoanDue = dvd.GetLoanDue();

            #region Crew
            // Cast and Crew:
            Director1 = string.Empty;
            // Starting every name slot at an empty string rather than null lets the loop test for
            // an unfilled slot with Equals(string.Empty) and lets ToString call Replace on these
            // names directly.
            Director2 = string.Empty;
            Composer1 = string.Empty;
            Composer2 = string.Empty;
            string crewFirstName;
            string crewMiddleName;
            string crewLastName;
            int birthYear;
            int jobType;
            int jobSubType;
            string crewFullName;
            string directorFullName_2;

            // Do loop that checks crewCount.
            for (int i = 0; i < dvd.GetCrewCount(); i++) {

                // Get crew by index
                dvd.GetCrewByIndex(i, out crewFirstName, out crewMiddleName, out crewLastName, out birthYear, out jobType, out jobSubType, out crewFullName);

                // Clean up the data.
                crewFirstName += string.Empty;
                // Appending an empty string turns a null name part into an empty string, so the
                // Equals checks and concatenations below never meet null; the first name gets the
                // same treatment just above.
                crewMiddleName += string.Empty;
                crewLastName += string.Empty;

                // If it is the director:
                if(jobType == 0 && jobSubType == 0) {
                    //  If the director hasn't been assigned,
                    //      assign the director.
                    if (Director1.Equals(string.Empty)) {
                        // The name is first, optional middle, then last, space-separated: parts F,
                        // M and L give "F M L", and an empty middle gives "F L".
                        Director1 = crewFirstName + (crewMiddleName.Equals(string.Empty) ? "" : " " + crewMiddleName) + " " + crewLastName;
                    } else {
                        //  Else if the new name differs from the first director,
                        //      assign the second director.
                        directorFullName_2 = crewFirstName + (crewMiddleName.Equals(string.Empty) ? "" : " " + crewMiddleName) + " " + crewLastName;
                        // A repeat of the first director is skipped, but any other later director
                        // replaces the current Director2, so Director2 ends as the last distinct
                        // name read before the loop stops.
                        if (!directorFullName_2.Equals(Director1)) {
                            Director2 = directorFullName_2;
                        }
                    }
                }

                // Else if it is the composer:
                else if(jobType == 5 && jobSubType == 0) {
                    //  If the composer hasn't been assigned,
                    //      assign the composer.
                    if (Composer1.Equals(string.Empty)) {
                        Composer1 = crewFirstName + (crewMiddleName.Equals(string.Empty) ? "" : " " + crewMiddleName) + " " + crewLastName;
                    } else {
                        //  Else if the new name differs from the first composer,
                        //      assign the second composer.
                        string composerFullName_2 = crewFirstName + (crewMiddleName.Equals(string.Empty) ? "" : " " + crewMiddleName) + " " + crewLastName;
                        // Same rule for composers: Composer2 holds the last name differing from
                        // Composer1 seen before the loop ends, and the loop exits early only once
                        // both second slots are filled.
                        if (!composerFullName_2.Equals(Composer1)) {
                            Composer2 = composerFullName_2;
                        }
                    }
                }

                // If we have filled all the requested roles, then break out.
                if (!Director2.Equals(string.Empty) && !Composer2.Equals(string.Empty)) {
                    // End Do Loop
                    break;
                }
            }
            #endregion

            #region Reviews
            // Reviews:
            int filmReview;
            int videoReview;
            int audioReview;
            int extrasReview;
            // All four scores come from one call and are kept as raw integers; the star text is
            // built on demand by the Formatted properties.
            dvd.GetReview(out filmReview, out videoReview, out audioReview, out extrasReview);
            FilmReview = filmReview;
            VideoReview = videoReview;
            AudioReview = audioReview;
            ExtrasReview = extrasReview;
            #endregion

            #region Studio
            // Studios:
            Studio1 = dvd.GetStudio(1);
            // Studios are fetched by position 1 to 3; ToString tolerates null here through ?. on
            // each column.
            Studio2 = dvd.GetStudio(2);
            Studio3 = dvd.GetStudio(3);
            #endregion

            #region Genres
            // Genres:
            Genre1 = string.Empty;
            Genre2 = string.Empty;
            Genre3 = string.Empty;
            Genre4 = string.Empty;
            Genre5 = string.Empty;
            // The API returns the genres as one comma-separated string: "Drama, Comedy" gives
            // Genre1 Drama and Genre2 Comedy after trimming. A sixth or later genre is dropped,
            // and null or empty leaves all five empty.
            string formattedGenres = dvd.GetFormattedGenres();
            if (formattedGenres != null && !formattedGenres.Equals(string.Empty)) {
                string[] formattedGenresArr = formattedGenres.Split(',');
                if (formattedGenresArr.Length > 0) {
                    Genre1 = formattedGenresArr[0].Trim();
                }
                if (formattedGenresArr.Length > 1) {
                    Genre2 = formattedGenresArr[1].Trim();
                }
                if (formattedGenresArr.Length > 2) {
                    Genre3 = formattedGenresArr[2].Trim();
                }
                if (formattedGenresArr.Length > 3) {
                    Genre4 = formattedGenresArr[3].Trim();
                }
                if (formattedGenresArr.Length > 4) {
                    Genre5 = formattedGenresArr[4].Trim();
                }
            }
            #endregion

            // Stored as the raw index; CountryOfOriginFormatted turns it into a name on each read.
            CountryOfOrigin = dvd.GetCountryOfOrigin();
            SortTitle = dvd.GetSortTitle();
            // UPC is filled from GetFormattedProfileID, while ProfileID holds the raw GetProfileID
            // value.
            UPC = dvd.GetFormattedProfileID();
            // ProfileID must be read before the locality step below, which parses the text after
            // its first dot: an ID ending in .3 gives locality 3 and an ID with no dot gives 0. A
            // suffix that is not a plain integer makes int.Parse throw out of the constructor.
            ProfileID = dvd.GetProfileID();
            #region Locality
            // Locality:
            Locality = ProfileID.Contains(".") ? int.Parse(ProfileID.Substring(ProfileID.IndexOf(".") + 1)) : 0;
            // Locality has to be set before the ratings block, since Rating and RatingSystem are
            // both looked up with this.Locality.
            LocalityFormatted = DVDProfilerData.LocalityData.GetLocality(Locality);
            #endregion

            VideoStandard = dvd.GetVideoStandard();
            OriginalTitle = dvd.GetOriginalTitle();
            // Kept as a DateTime; LastEditedFormatted applies the same sentinel test as the other
            // dates.
            LastEdited = dvd.GetLastEdited();

            #region Media; DVD, BD, etc.
            // Media Type:
            bool mediaTypeDVD;
            bool mediaTypeHDDVD;
            bool mediaTypeBluRay;
            // The flags are read into locals first because properties cannot be passed as out
            // arguments; they are then copied to the properties.
            dvd.GetMediaTypes(out mediaTypeDVD, out mediaTypeHDDVD, out mediaTypeBluRay);
            MediaTypeDVD = mediaTypeDVD;
            MediaTypeHDDVD = mediaTypeHDDVD;
            MediaTypeBluRay = mediaTypeBluRay;
            if ((!mediaTypeDVD) && (!mediaTypeHDDVD) && (!mediaTypeBluRay)) {
                // Only when no standard type is flagged is the custom name fetched into the
                // backing field and MediaTypeCustom set, which is the case where
                // MediaTypeFormatted falls back to that name.
                dvd.GetCustomMediaType(out _customMediaTypeName);
                MediaTypeCustom = true;
            } else {
                MediaTypeCustom = false;
            }
            #endregion

            #region Regions
            // Regions:

            if (MediaTypeDVD) {
                // DVD regions:
                Region0 = dvd.GetRegionByID(0);
                // DVD region IDs 0 to 6 are read one by one only when the DVD flag is set; Blu-ray
                // regions come from a single out call into the backing fields, and only when DVD
                // is not flagged. HD DVD-only and custom media leave every region false.
                Region1 = dvd.GetRegionByID(1);
                Region2 = dvd.GetRegionByID(2);
                Region3 = dvd.GetRegionByID(3);
                Region4 = dvd.GetRegionByID(4);
                Region5 = dvd.GetRegionByID(5);
                Region6 = dvd.GetRegionByID(6);
            } else if (MediaTypeBluRay) {
                // Blu-ray regions:
                dvd.GetBDRegions(out _regionA, out _regionB, out _regionC);
            }
            #endregion

            // DiscCount drives both the read loop below and the number of real values ToString
            // writes in multiple-column mode.
            DiscCount = dvd.GetDiscCount();
            #region Discs
            // Discs:
            if (DiscCount == 0) {
                // A disc-less profile still gets one empty entry per list so that single-column
                // output at discIndex 0 has something to print; multiple-column output loops to
                // DiscCount and so emits only padding for it.
                DescriptionSideA.Add(string.Empty);
                DescriptionSideB.Add(string.Empty);
                LabelSideA.Add(string.Empty);
                LabelSideB.Add(string.Empty);
                DiscIDSideA.Add(string.Empty);
                DiscIDSideB.Add(string.Empty);
                DualLayeredSideA.Add(false);
                DualLayeredSideB.Add(false);
                Location.Add(string.Empty);
                Slot.Add(string.Empty);
            } else {
                string descriptionSideA;
                string descriptionSideB;
                string labelSideA;
                string labelSideB;
                string discIDSideA;
                string discIDSideB;
                bool dualLayeredSideA;
                bool dualLayeredSideB;
                string location;
                string slotNumber;
                for (int i = 0; i < DiscCount; i++) {
                    // Each call returns all ten per-disc values, which are appended to the lists
                    // in step, keeping index i aligned across them.
                    dvd.GetDiscByIndex(i, out descriptionSideA, out descriptionSideB, out labelSideA, out labelSideB, out discIDSideA, out discIDSideB, out dualLayeredSideA, out dualLayeredSideB, out location, out slotNumber);
                    DescriptionSideA.Add(descriptionSideA);
                    DescriptionSideB.Add(descriptionSideB);
                    LabelSideA.Add(labelSideA);
                    LabelSideB.Add(labelSideB);
                    DiscIDSideA.Add(discIDSideA);
                    DiscIDSideB.Add(discIDSideB);
                    DualLayeredSideA.Add(dualLayeredSideA);
                    DualLayeredSideB.Add(dualLayeredSideB);
                    Location.Add(location);
                    Slot.Add(slotNumber);
                }
            }
            #endregion

            // Overview and notes are stored raw; the Formatted properties handle null, empty and
            // quote doubling on output.
            Overview = dvd.GetOverview();
            Notes = dvd.GetNotes();

            #region Ratings
            // Ratings:
            int rating;
            int reason;
            int extent;
            // Rating, reason and extent come back as raw codes and are only turned into text
            // through the locality tables below.
            dvd.GetRating(out rating, out reason, out extent);
            // Both lookups take this.Locality along with the raw codes, which is why Locality is
            // computed earlier in the constructor.
            Rating = DVDProfilerData.LocalityData.GetRating(this.Locality, rating, reason, extent);
            RatingSystem = DVDProfilerData.LocalityData.GetRatingSystem(this.Locality, rating, reason, extent);
            RatingDescription = dvd.GetRatingDescription();
            #endregion

            // Count As is stored and written as the raw integer.
            CountAs = dvd.GetCountAs();
            MediaCompany1 = dvd.GetMediaCompany(1);
            MediaCompany2 = dvd.GetMediaCompany(2);
            MediaCompany3 = dvd.GetMediaCompany(3);
            // This GetCustomMediaType call runs for every profile and fills _customMediaType,
            // separate from the name fetched only for custom media.
            dvd.GetCustomMediaType(out _customMediaType);

            #region tags
            // Tags:
            int tagCount = dvd.GetTagCount();
            if (tagCount > 0) {
                // Only the last tag (index tagCount - 1) is read, and it is split on '/' into its
                // parts, so a last tag of A/B/C fills Tags with A, B and C; earlier tags are not
                // stored.
                string[] formattedTags = dvd.GetTagByIndex(tagCount - 1).Split('/');
                foreach (string formattedTag in formattedTags) {
                    Tags.Add(formattedTag);
                }
            }
            #endregion

            // The first argument picks front (true) or back (false); the second argument is false
            // for both covers.
            CoverImageFront = dvd.GetCoverImageFilename(true, false);
            CoverImageBack = dvd.GetCoverImageFilename(false, false);

            #region Audio Track #1
            // Track 1 codes go straight into the backing fields by out, then each is turned into
            // text by GetDescriptionByConstant, with first argument 1 for content, 2 for format
            // and 3 for channels.
            dvd.GetAudioTrack(1, out _audio1Content, out _audio1Format, out _audio1Channels);
            Audio1ContentFormatted = dvdProfilerAPI.GetDescriptionByConstant(1, Audio1Content, 0);
            Audio1FormatFormatted = dvdProfilerAPI.GetDescriptionByConstant(2, Audio1Format, 0);
            Audio1ChannelsFormatted = dvdProfilerAPI.GetDescriptionByConstant(3, Audio1Channels, 0);
            #endregion
        }
        #endregion

        #region FormatReview(int rating)
        /// <summary>
        /// Formats rating into a star-style rating (e.g. 1 = '*', 2 = '*½', 3 = '**', ... )
        /// </summary>
        /// <param name="rating">The rating</param>
        /// <returns>The star-style rating</returns>
        public string FormatReview(int rating) {
            // Stars are (rating + 1) / 2 with integer division, and an even positive rating adds a
            // half star: 1 gives *, 2 gives *½, 3 gives **, 4 gives **½. A 0 gives an empty
            // string, and a rating of -3 or lower makes PadRight throw because the count turns
            // negative.
            string result = string.Empty.PadRight((rating + 1) / 2, '*');
            if (rating != 0 && ((rating + 1) % 2) == 1) {
                result += "½";
            }
            return result;
        }
        #endregion

        #region ToString()
        /// <summary>
        /// Builds one CSV row from the column names in outputFields, in their order; a name that
        /// matches no branch adds nothing. In multiple-column mode each per-disc field expands to
        /// maxDiscCount columns and each watched-list field to maxWatchedCount columns; otherwise a
        /// single value is taken at discIndex or watchedIndex, so a caller can emit one row per
        /// disc or per watch.
        /// </summary>
        public string ToString(List<string> outputFields, int maxDiscCount, int maxWatchedCount, int discIndex, int watchedIndex, bool multipleColumns) {
            // The separator follows the machine's regional settings, a comma under en-US but
            // possibly another character elsewhere; the final Substring removes exactly one
            // character, which matches a one-character separator.
            string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            // One builder collects the whole row; every branch below appends a quoted value
            // followed by the separator, so the row always ends with one separator to strip.
            System.Text.StringBuilder returnVal = new System.Text.StringBuilder();
            foreach (string fieldName in outputFields) {
                if (fieldName.Equals("Blank Column")) {
                    // Blank Column writes an empty quoted value so the caller can reserve a
                    // position in the row.
                    returnVal.Append("\"\"" + separator);
                } else if (fieldName.Equals("Title")) {
                    returnVal.Append("\"" + TitleFormatted + "\"" + separator);
                } else if (fieldName.Equals("Collection Type")) {
                    returnVal.Append("\"" + CollectionTypeDescription + "\"" + separator);
                } else if (fieldName.Equals("Description")) {
                    // The Description column is fed from Edition; null and empty both become an
                    // empty quoted value.
                    if (string.IsNullOrEmpty(Edition)) {
                        returnVal.Append("\"\"" + separator);
                    } else { 
                        returnVal.Append("\"" + Edition.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Aspect Ratio")) {
                    returnVal.Append("\"" + AspectRatio + "\"" + separator);
                } else if (fieldName.Equals("Loaned To")) {
                    // Loan columns come from the event history in DiscEvents, not from the LoanDue
                    // property.
                    returnVal.Append("\"" + this.DiscEvents.CurrentlyLoanedTo() + "\"" + separator);
                } else if (fieldName.Equals("Collection Number")) {
                    returnVal.Append("\"" + CollectionNumber + "\"" + separator);
                } else if (fieldName.Equals("Production Year")) {
                    returnVal.Append("\"" + ProductionYear + "\"" + separator);
                } else if (fieldName.Equals("Running Time")) {
                    returnVal.Append("\"" + RunningTime + "\"" + separator);
                } else if (fieldName.Equals("Rating")) {
                    returnVal.Append("\"" + Rating + "\"" + separator);
                } else if (fieldName.Equals("Rating System")) {
                    returnVal.Append("\"" + RatingSystem + "\"" + separator);
                } else if (fieldName.Equals("Rating Description")) {
                    returnVal.Append("\"" + RatingDescription?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Case Type")) {
                    returnVal.Append("\"" + CaseTypeDescription + "\"" + separator);
                } else if (fieldName.Equals("Region")) {
                    returnVal.Append("\"" + RegionDescription + "\"" + separator);
                } else if (fieldName.Equals("Purchase Place")) {
                    returnVal.Append("\"" + PurchasePlace?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Suggested Retail Price Value")) {
                    // The raw value columns print the double with default formatting under the
                    // current culture, while the plain Suggested Retail Price column uses
                    // FormatMoney with the currency's culture.
                    returnVal.Append("\"" + SRPValue + "\"" + separator);
                } else if (fieldName.Equals("Suggested Retail Price Currency")) {
                    returnVal.Append("\"" + SRPCurrencyFormatted + "\"" + separator);
                } else if (fieldName.Equals("Suggested Retail Price")) {
                    returnVal.Append("\"" + SRPValueFormatted + "\"" + separator);
                } else if (fieldName.Equals("Purchase Price Value")) {
                    returnVal.Append("\"" + PurchasePriceValue + "\"" + separator);
                } else if (fieldName.Equals("Purchase Price Currency")) {
                    returnVal.Append("\"" + PurchasePriceCurrencyFormatted + "\"" + separator);
                } else if (fieldName.Equals("Purchase Price")) {
                    returnVal.Append("\"" + PurchasePriceValueFormatted + "\"" + separator);
                } else if (fieldName.Equals("Wish List Priority")) {
                    returnVal.Append("\"" + WishPriorityDescription + "\"" + separator);
                } else if (fieldName.Equals("Widescreen Format")) {
                    // The four format flags print as Yes or No rather than as True or False.
                    returnVal.Append("\"" + (FormatWidescreen ? "Yes" : "No") + "\"" + separator);
                } else if (fieldName.Equals("Pan&Scan Format")) {
                    returnVal.Append("\"" + (FormatPanScan ? "Yes" : "No") + "\"" + separator);
                } else if (fieldName.Equals("Full Frame Format")) {
                    returnVal.Append("\"" + (FormatFullFrame ? "Yes" : "No") + "\"" + separator);
                } else if (fieldName.Equals("Anamorphic Widescreen Format")) {
                    returnVal.Append("\"" + (FormatAnamorphic ? "Yes" : "No") + "\"" + separator);
                } else if (fieldName.Equals("Release Date")) {
                    returnVal.Append("\"" + DVDReleaseDateFormatted + "\"" + separator);
                } else if (fieldName.Equals("Purchase Date")) {
                    returnVal.Append("\"" + PurchaseDateFormatted + "\"" + separator);
                } else if (fieldName.Equals("Due Back From Loan Date")) {
                    returnVal.Append("\"" + this.DiscEvents.CurrentlyLoanedDueBackDate() + "\"" + separator);
                } else if (fieldName.Equals("Director #1")) {
                    // Director and composer names are replaced without a null check because the
                    // constructor initialises them to empty strings.
                    returnVal.Append("\"" + Director1.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Director #2")) {
                    returnVal.Append("\"" + Director2.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Composer #1")) {
                    returnVal.Append("\"" + Composer1.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Composer #2")) {
                    returnVal.Append("\"" + Composer2.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Film Review")) {
                    returnVal.Append("\"" + FilmReviewFormatted + "\"" + separator);
                } else if (fieldName.Equals("Studio #1")) {
                    returnVal.Append("\"" + Studio1?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Studio #2")) {
                    returnVal.Append("\"" + Studio2?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Studio #3")) {
                    returnVal.Append("\"" + Studio3?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Genre #1")) {
                    // Genres are written as trimmed by the constructor, without quote doubling.
                    returnVal.Append("\"" + Genre1 + "\"" + separator);
                } else if (fieldName.Equals("Genre #2")) {
                    returnVal.Append("\"" + Genre2 + "\"" + separator);
                } else if (fieldName.Equals("Genre #3")) {
                    returnVal.Append("\"" + Genre3 + "\"" + separator);
                } else if (fieldName.Equals("Genre #4")) {
                    returnVal.Append("\"" + Genre4 + "\"" + separator);
                } else if (fieldName.Equals("Genre #5")) {
                    returnVal.Append("\"" + Genre5 + "\"" + separator);
                } else if (fieldName.Equals("Country of Origin")) {
                    returnVal.Append("\"" + CountryOfOriginFormatted + "\"" + separator);
                } else if (fieldName.Equals("Running Time Formatted")) {
                    returnVal.Append("\"" + RunningTimeFormatted + "\"" + separator);
                } else if (fieldName.Equals("Sort Title")) {
                    returnVal.Append("\"" + SortTitle?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("UPC")) {
                    returnVal.Append("\"" + UPC + "\"" + separator);
                } else if (fieldName.Equals("Profile ID")) {
                    returnVal.Append("\"" + ProfileID + "\"" + separator);
                } else if (fieldName.Equals("Video Rating")) {
                    returnVal.Append("\"" + VideoReviewFormatted + "\"" + separator);
                } else if (fieldName.Equals("Audio Rating")) {
                    returnVal.Append("\"" + AudioReviewFormatted + "\"" + separator);
                } else if (fieldName.Equals("Extras Rating")) {
                    returnVal.Append("\"" + ExtrasReviewFormatted + "\"" + separator);
                } else if (fieldName.Equals("Video Standard")) {
                    returnVal.Append("\"" + VideoStandardFormatted + "\"" + separator);
                } else if (fieldName.Equals("Original Title")) {
                    returnVal.Append("\"" + OriginalTitle?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Last Edited")) {
                    returnVal.Append("\"" + LastEditedFormatted + "\"" + separator);
                } else if (fieldName.Equals("Media Type")) {
                    returnVal.Append("\"" + MediaTypeFormatted + "\"" + separator);
                } else if (fieldName.Equals("Description - Side A")) {
                    // In multiple-column mode DiscCount real values are followed by empty padding
                    // up to maxDiscCount, so rows line up as long as maxDiscCount is at least this
                    // profile's DiscCount; in single-column mode discIndex must be a valid index
                    // into the list.
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + DescriptionSideA[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DescriptionSideA[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Description - Side B")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + DescriptionSideB[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DescriptionSideB[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Label - Side A")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + LabelSideA[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + LabelSideA[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Label - Side B")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + LabelSideB[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + LabelSideB[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Disc ID - Side A")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            // Disc IDs are written without quote doubling, unlike descriptions and
                            // labels.
                            returnVal.Append("\"" + DiscIDSideA[i] + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DiscIDSideA[discIndex] + "\"" + separator);
                    }
                } else if (fieldName.Equals("Disc ID - Side B")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + DiscIDSideB[i] + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DiscIDSideB[discIndex] + "\"" + separator);
                    }
                } else if (fieldName.Equals("Dual Layered - Side A")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            // Booleans print through string concatenation as True or False.
                            returnVal.Append("\"" + DualLayeredSideA[i] + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DualLayeredSideA[discIndex] + "\"" + separator);
                    }
                } else if (fieldName.Equals("Dual Layered - Side B")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + DualLayeredSideB[i] + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + DualLayeredSideB[discIndex] + "\"" + separator);
                    }
                } else if (fieldName.Equals("Location")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            // Location and Slot use the same expand-and-pad or single-index
                            // pattern as the other per-disc fields, with quotes doubled.
                            returnVal.Append("\"" + Location[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + Location[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Slot")) {
                    if (multipleColumns) {
                        for (int i = 0; i < DiscCount; i++) {
                            returnVal.Append("\"" + Slot[i]?.Replace("\"", "\"\"") + "\"" + separator);
                        }
                        for (int i = DiscCount; i < maxDiscCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + Slot[discIndex]?.Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Overview")) {
                    returnVal.Append("\"" + OverviewFormatted + "\"" + separator);
                } else if (fieldName.Equals("Notes")) {
                    returnVal.Append("\"" + NotesFormatted + "\"" + separator);
                } else if (fieldName.Equals("Last Watched - Date")) {
                    // Last-watched, user and count values are all derived from the DiscEvents
                    // history read in the constructor.
                    returnVal.Append("\"" + this.DiscEvents.LastWatchedDate() + "\"" + separator);
                } else if (fieldName.Equals("Last Watched - User")) {
                    returnVal.Append("\"" + this.DiscEvents.LastWatchedUser() + "\"" + separator);
                } else if (fieldName.Equals("Times Watched")) {
                    returnVal.Append("\"" + this.DiscEvents.TimesWatched() + "\"" + separator);
                } else if (fieldName.Equals("All Watched - Dates")) {
                    // Watched dates pad up to maxWatchedCount the same way disc fields pad to
                    // maxDiscCount; in single-column mode an empty history prints empty instead of
                    // indexing, and any non-empty history is indexed by watchedIndex.
                    ArrayList watchedDates = this.DiscEvents.AllWatchedDates();
                    if (multipleColumns) {
                        for (int i = 0; i < watchedDates.Count; i++) {
                            returnVal.Append("\"" + watchedDates[i] + "\"" + separator);
                        }
                        for (int i = watchedDates.Count; i < maxWatchedCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + (watchedDates.Count == 0 ? "" : watchedDates[watchedIndex]) + "\"" + separator);
                    }
                } else if (fieldName.Equals("All Watched - Users")) {
                    // Same expand-and-pad or single-index handling as the watched dates, applied
                    // to the watching users.
                    ArrayList watchedUsers = this.DiscEvents.AllWatchedUsers();
                    if (multipleColumns) {
                        for (int i = 0; i < watchedUsers.Count; i++) {
                            returnVal.Append("\"" + watchedUsers[i] + "\"" + separator);
                        }
                        for (int i = watchedUsers.Count; i < maxWatchedCount; i++) {
                            returnVal.Append("\"\"" + separator);
                        }
                    } else {
                        returnVal.Append("\"" + (watchedUsers.Count == 0 ? "" : watchedUsers[watchedIndex]) + "\"" + separator);
                    }
                } else if (fieldName.Equals("Locality")) {
                    // Locality text was looked up once in the constructor.
                    returnVal.Append("\"" + LocalityFormatted + "\"" + separator);
                } else if (fieldName.Equals("Count As")) {
                    returnVal.Append("\"" + CountAs + "\"" + separator);
                } else if (fieldName.Equals("Media Company #1")) {
                    returnVal.Append("\"" + MediaCompany1?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Media Company #2")) {
                    returnVal.Append("\"" + MediaCompany2?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Media Company #3")) {
                    returnVal.Append("\"" + MediaCompany3?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Custom Media Type")) {
                    // CustomMediaType is the value read for every profile, distinct from the name
                    // used by the Media Type column.
                    returnVal.Append("\"" + CustomMediaType?.Replace("\"", "\"\"") + "\"" + separator);
                } else if (fieldName.Equals("Tags - First")) {
                    // First and last refer to the parts of the single split tag the constructor
                    // stored, not to separate tags.
                    if (Tags.Count == 0) {
                        returnVal.Append("\"\"" + separator);
                    } else {
                        returnVal.Append("\"" + Tags[0].Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Tags - Last")) {
                    if (Tags.Count == 0) {
                        returnVal.Append("\"\"" + separator);
                    } else {
                        returnVal.Append("\"" + Tags[Tags.Count - 1].Replace("\"", "\"\"") + "\"" + separator);
                    }
                } else if (fieldName.Equals("Tags - All")) {
                    if (Tags.Count == 0) {
                        returnVal.Append("\"\"" + separator);
                    } else {
                        // All tag parts go into one quoted field joined by a literal comma
                        // whatever the list separator is; the trailing comma is removed before the
                        // closing quote, so parts A and B give "A,B".
                        returnVal.Append("\"");
                        foreach (string tag in Tags) {
                            returnVal.Append(tag.Replace("\"", "\"\"") + ",");
                        }
                        returnVal.Remove(returnVal.Length - 1, 1);
                        returnVal.Append("\"" + separator);
                    }
                } else if (fieldName.Equals("Cover Image Front")) {
                    returnVal.Append("\"" + CoverImageFront + "\"" + separator);
                } else if (fieldName.Equals("Cover Image Back")) {
                    returnVal.Append("\"" + CoverImageBack + "\"" + separator);
                } else if (fieldName.Equals("Audio Track #1 Content")) {
                    returnVal.Append("\"" + Audio1ContentFormatted + "\"" + separator);
                } else if (fieldName.Equals("Audio Track #1 Format")) {
                    returnVal.Append("\"" + Audio1FormatFormatted + "\"" + separator);
                } else if (fieldName.Equals("Audio Track #1 Channels")) {
                    // Reads the backing field rather than the property; both hold the same text.
                    returnVal.Append("\"" + _audio1ChannelsFormatted + "\"" + separator);
                }
            }

            // Cuts the separator added after the last field, so "a","b", becomes "a","b". An empty
            // outputFields, or one with only unknown names, leaves the builder empty, so the
            // length passed is -1 and Substring throws.
            return returnVal.ToString().Substring(0, returnVal.Length - 1);
        }
        #endregion

        /// <summary>
        /// Maps a currency index to a culture name by position in the table; any index below 0 or
        /// past the 29 entries falls back to en-US. Indexes 8 and 9 both map to en-GB, and
        /// FormatMoney and the currency-symbol properties override index 8 to the euro.
        /// </summary>
        public static string GetCultureName(int culture) {
            string[] cultures = new String[]{             
        // US    AR     AU     BR     CA     CL     CN     DK     GB0    GB-Alt HK     IS     IN     ID     IL     JP     MX     NZ     NO     PH     RU     SG     ZA     KR     SE     CH     TW     TH     TR
        "en-US", "es-AR", "en-AU", "pt-BR", "en-CA", "es-CL", "zh-CN", "da-DK", "en-GB", "en-GB", "zh-HK", "is-IS", "hi-IN", "id-ID", "he-IL", "ja-JP", "es-MX", "en-NZ", "nn-NO", "en-PH", "ru-RU", "zh-SG", "en-ZA", "ko-KR", "sv-SE", "fr-CH", "zh-TW", "th-TH", "tr-TR"};
            if (culture < 0 || culture >= cultures.Length) {
                return cultures[0];
            } else {
                return cultures[culture];
            }
        }

        /// <summary>
        /// FormatMoney - Utility method to foramt the SRP or purchase price
        /// </summary>
        public static string FormatMoney(int currency, double value) {
            // Every currency except index 8 is formatted with its mapped culture, e.g. 12.5 at
            // index 0 gives $12.50 in the en-US currency format.
            CultureInfo culture = new System.Globalization.CultureInfo(GetCultureName(currency));
            if (currency == 8) {
                // Index 8 clones the current thread's number format and replaces only the symbol,
                // so digits, separators and symbol placement follow the machine's culture rather
                // than en-GB. Cloning gives a writable copy instead of changing the shared
                // CurrentInfo.
                System.Globalization.NumberFormatInfo curFormat = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
                curFormat.CurrencySymbol = "€";
                return value.ToString("C", curFormat);
            } else {
                return value.ToString("C", culture);
            }
        }
    }
}
