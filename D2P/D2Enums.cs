/*
 * Defines the value sets for media type, user star rating, content rating, file availability,
 * encoding quality and music source. The XmlEnum attributes fix the text that XmlSerializer writes
 * and reads for the first three. Three of the enums end in a Count member placed after the real
 * values, so its number equals how many values come before it.
 */
using System.Xml.Serialization;

namespace D2P
{
        public enum EMediaType
        {
            [XmlEnum(Name = "Unknown")]
            Unknown = 0,

            [XmlEnum(Name = "Music")]
            Music,

            [XmlEnum(Name = "SpokenWord")]
            SpokenWord,

            /// <summary>
            /// Count has no XmlEnum attribute, so XmlSerializer writes it under its member name;
            /// its value is 3, one past SpokenWord.
            /// </summary>
            Count
        }

        public enum EUserRating
        {
            /// <summary>
            /// Unrated is 0, so each star member's number equals its star count, e.g. ThreeStars is
            /// 3, and Count is 6.
            /// </summary>
            [XmlEnum(Name="Unrated")]
            Unrated,

            [XmlEnum(Name = "OneStar")]
            OneStar,

            [XmlEnum(Name = "TwoStars")]
            TwoStars,

            [XmlEnum(Name = "ThreeStars")]
            ThreeStars, 

            [XmlEnum(Name = "FourStars")]
            FourStars,

            [XmlEnum(Name = "FiveStars")]
            FiveStars,

            Count
        }

        public enum ERating
        {
            /// <summary>
            /// Hyphenated names such as TV-Y cannot be C# identifiers, so the members use
            /// underscores and the attribute restores the hyphen; Unrated is serialized as NR.
            /// </summary>
            [XmlEnum(Name = "NR")]
            Unrated,

            [XmlEnum(Name = "TV-Y")]
            TV_Y, 

            [XmlEnum(Name = "TV-Y7")]
            TV_Y7, 

            [XmlEnum(Name = "TV-Y7-FV")]
            TV_Y7_FV, 

            [XmlEnum(Name = "TV-G")]
            TV_G, 

            [XmlEnum(Name = "G")]
            G, 

            [XmlEnum(Name = "TV-PG")]
            TV_PG, 

            [XmlEnum(Name = "PG")]
            PG, 

            [XmlEnum(Name = "TV-14")]
            TV_14, 

            [XmlEnum(Name = "PG-13")]
            PG_13, 

            [XmlEnum(Name = "TV-MA")]
            TV_MA, 

            [XmlEnum(Name = "R")]
            R, 

            [XmlEnum(Name = "NC-17")]
            NC_17, 

            /// <summary>
            /// The serialized text differs from the member name here: Explicit is written as
            /// ExplicitLyrics, and the Count after it is 14.
            /// </summary>
            [XmlEnum(Name = "ExplicitLyrics")]
            Explicit,

            Count
        }

        public enum EMediaFileStatus
        {
            Unavailable = 0,
            Complete
        }

        public enum EEncQuality
        {
            Fast,
            Medium,
            Highest
        }

        public enum EMusicSource
        {
            MyMusic = 0,
            CDAudio,
            BrowseMyComputer,
            /// <summary>
            /// BrowseMostRecent1 through BrowseMostRecent5 take the values 3 to 7, which leaves
            /// Unknown at 8.
            /// </summary>
            BrowseMostRecent1,
            BrowseMostRecent2,
            BrowseMostRecent3,
            BrowseMostRecent4,
            BrowseMostRecent5,
            Unknown
        }
}
