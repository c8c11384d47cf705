/*
 * Defines a closed list of 224 locales for the SSAS model. Each member pairs an identifier with a
 * number in its name and a readable label set through EnumFriendlyValue. The
 * TypeConverterAttribute names EnumFriendlyValueConverter<Language>, so code that asks
 * System.ComponentModel's TypeDescriptor for this type's converter gets that converter instead of
 * the default enum one. No member sets an explicit value, so the underlying integers run from 0 to
 * 223 in declaration order. They have no arithmetic link to the numbers in the names. Member order
 * is therefore part of the contract for anything that stores, serializes or casts the integer.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System.ComponentModel;
    using Ixvatro.Flow.FlowFramework.Markup;

    /// <summary>
    /// Culture Locales
    /// </summary>
    [TypeConverter(typeof(EnumFriendlyValueConverter<Language>))]
    public enum Language
    {
        /// <summary>
        /// This member is first, so its underlying value is 0. That makes it the value of
        /// default(Language), of any Language field that is never assigned, and of (Language)0. A
        /// model object that never sets its language therefore carries Afrikaans - South Africa
        /// rather than an empty or invalid value.
        /// </summary>
        [EnumFriendlyValue("Afrikaans - South Africa")]
        Lcid1078,
        [EnumFriendlyValue("Albanian - Albania")]
        Lcid1052,
        [EnumFriendlyValue("Amharic - Ethiopia")]
        Lcid1118,
        /// <summary>
        /// Saudi Arabia comes ahead of the other Arabic regions, which then run alphabetically from
        /// Algeria to Yemen. Only position sets the value: Lcid1025 here is 3 and Lcid5121 below is
        /// 4, whatever numbers their names carry.
        /// </summary>
        [EnumFriendlyValue("Arabic - Saudi Arabia")]
        Lcid1025,
        [EnumFriendlyValue("Arabic - Algeria")]
        Lcid5121,
        [EnumFriendlyValue("Arabic - Bahrain")]
        Lcid15361,
        [EnumFriendlyValue("Arabic - Egypt")]
        Lcid3073,
        [EnumFriendlyValue("Arabic - Iraq")]
        Lcid2049,
        [EnumFriendlyValue("Arabic - Jordan")]
        Lcid11265,
        [EnumFriendlyValue("Arabic - Kuwait")]
        Lcid13313,
        [EnumFriendlyValue("Arabic - Lebanon")]
        Lcid12289,
        [EnumFriendlyValue("Arabic - Libya")]
        Lcid4097,
        [EnumFriendlyValue("Arabic - Morocco")]
        Lcid6145,
        [EnumFriendlyValue("Arabic - Oman")]
        Lcid8193,
        [EnumFriendlyValue("Arabic - Qatar")]
        Lcid16385,
        [EnumFriendlyValue("Arabic - Syria")]
        Lcid10241,
        [EnumFriendlyValue("Arabic - Tunisia")]
        Lcid7169,
        [EnumFriendlyValue("Arabic - U.A.E.")]
        Lcid14337,
        [EnumFriendlyValue("Arabic - Yemen")]
        Lcid9217,
        [EnumFriendlyValue("Armenian - Armenia")]
        Lcid1067,
        /// <summary>
        /// From here on, several labels name only the language with no region, as Assamese does.
        /// The label is free text read through the attribute. Enum.Parse and Enum.TryParse match
        /// member names such as Lcid1101, not these labels.
        /// </summary>
        [EnumFriendlyValue("Assamese")]
        Lcid1101,
        [EnumFriendlyValue("Azeri (Cyrillic)")]
        Lcid2092,
        [EnumFriendlyValue("Azeri (Latin)")]
        Lcid1068,
        [EnumFriendlyValue("Basque")]
        Lcid1069,
        [EnumFriendlyValue("Belarusian")]
        Lcid1059,
        [EnumFriendlyValue("Bengali (India)")]
        Lcid1093,
        [EnumFriendlyValue("Bengali (Bangladesh)")]
        Lcid2117,
        [EnumFriendlyValue("Bosnian (Bosnia/Herzegovina)")]
        Lcid5146,
        [EnumFriendlyValue("Bulgarian")]
        Lcid1026,
        [EnumFriendlyValue("Burmese")]
        Lcid1109,
        [EnumFriendlyValue("Catalan")]
        Lcid1027,
        [EnumFriendlyValue("Cherokee - United States")]
        Lcid1116,
        /// <summary>
        /// The Chinese entries are not in alphabetical order of region. A new member therefore
        /// can't be placed just by sorting labels. Wherever one is inserted, every member after it
        /// moves up by one value.
        /// </summary>
        [EnumFriendlyValue("Chinese - People's Republic of China")]
        Lcid2052,
        [EnumFriendlyValue("Chinese - Singapore")]
        Lcid4100,
        [EnumFriendlyValue("Chinese - Taiwan")]
        Lcid1028,
        [EnumFriendlyValue("Chinese - Hong Kong SAR")]
        Lcid3076,
        [EnumFriendlyValue("Chinese - Macao SAR")]
        Lcid5124,
        [EnumFriendlyValue("Croatian")]
        Lcid1050,
        [EnumFriendlyValue("Croatian (Bosnia/Herzegovina)")]
        Lcid4122,
        [EnumFriendlyValue("Czech")]
        Lcid1029,
        [EnumFriendlyValue("Danish")]
        Lcid1030,
        [EnumFriendlyValue("Divehi")]
        Lcid1125,
        [EnumFriendlyValue("Dutch - Netherlands")]
        Lcid1043,
        [EnumFriendlyValue("Dutch - Belgium")]
        Lcid2067,
        [EnumFriendlyValue("Edo")]
        Lcid1126,
        /// <summary>
        /// Lcid1033 sits at position 45, so (int)Language.Lcid1033 is 45, not 1033. Parsing the
        /// string "Lcid1033" by name returns this member. Enum.Parse(typeof(Language), "1033")
        /// instead returns the undefined value 1033, and Enum.IsDefined reports false for it.
        /// </summary>
        [EnumFriendlyValue("English - United States")]
        Lcid1033,
        [EnumFriendlyValue("English - United Kingdom")]
        Lcid2057,
        [EnumFriendlyValue("English - Australia")]
        Lcid3081,
        [EnumFriendlyValue("English - Belize")]
        Lcid10249,
        [EnumFriendlyValue("English - Canada")]
        Lcid4105,
        [EnumFriendlyValue("English - Caribbean")]
        Lcid9225,
        [EnumFriendlyValue("English - Hong Kong SAR")]
        Lcid15369,
        [EnumFriendlyValue("English - India")]
        Lcid16393,
        [EnumFriendlyValue("English - Indonesia")]
        Lcid14345,
        [EnumFriendlyValue("English - Ireland")]
        Lcid6153,
        [EnumFriendlyValue("English - Jamaica")]
        Lcid8201,
        [EnumFriendlyValue("English - Malaysia")]
        Lcid17417,
        [EnumFriendlyValue("English - New Zealand")]
        Lcid5129,
        [EnumFriendlyValue("English - Philippines")]
        Lcid13321,
        [EnumFriendlyValue("English - Singapore")]
        Lcid18441,
        [EnumFriendlyValue("English - South Africa")]
        Lcid7177,
        [EnumFriendlyValue("English - Trinidad")]
        Lcid11273,
        [EnumFriendlyValue("English - Zimbabwe")]
        Lcid12297,
        [EnumFriendlyValue("Estonian")]
        Lcid1061,
        [EnumFriendlyValue("Faroese")]
        Lcid1080,
        [EnumFriendlyValue("Farsi")]
        Lcid1065,
        [EnumFriendlyValue("Filipino")]
        Lcid1124,
        [EnumFriendlyValue("Finnish")]
        Lcid1035,
        [EnumFriendlyValue("French - France")]
        Lcid1036,
        [EnumFriendlyValue("French - Belgium")]
        Lcid2060,
        [EnumFriendlyValue("French - Cameroon")]
        Lcid11276,
        [EnumFriendlyValue("French - Canada")]
        Lcid3084,
        [EnumFriendlyValue("French - Democratic Rep. of Congo")]
        Lcid9228,
        [EnumFriendlyValue("French - Cote d'Ivoire")]
        Lcid12300,
        [EnumFriendlyValue("French - Haiti")]
        Lcid15372,
        [EnumFriendlyValue("French - Luxembourg")]
        Lcid5132,
        [EnumFriendlyValue("French - Mali")]
        Lcid13324,
        [EnumFriendlyValue("French - Monaco")]
        Lcid6156,
        [EnumFriendlyValue("French - Morocco")]
        Lcid14348,
        /// <summary>
        /// Lcid58380 has value 79 and the next member, Lcid8204, has 80. The numbers inside the
        /// names can't be used to sort, range-check or index members by value. Only the member's
        /// position counts.
        /// </summary>
        [EnumFriendlyValue("French - North Africa")]
        Lcid58380,
        [EnumFriendlyValue("French - Reunion")]
        Lcid8204,
        [EnumFriendlyValue("French - Senegal")]
        Lcid10252,
        [EnumFriendlyValue("French - Switzerland")]
        Lcid4108,
        [EnumFriendlyValue("French - West Indies")]
        Lcid7180,
        [EnumFriendlyValue("Frisian - Netherlands")]
        Lcid1122,
        [EnumFriendlyValue("Fulfulde - Nigeria")]
        Lcid1127,
        [EnumFriendlyValue("FYRO Macedonian")]
        Lcid1071,
        [EnumFriendlyValue("Gaelic (Ireland)")]
        Lcid2108,
        [EnumFriendlyValue("Gaelic (Scotland)")]
        Lcid1084,
        [EnumFriendlyValue("Galician")]
        Lcid1110,
        [EnumFriendlyValue("Georgian")]
        Lcid1079,
        [EnumFriendlyValue("German - Germany")]
        Lcid1031,
        [EnumFriendlyValue("German - Austria")]
        Lcid3079,
        [EnumFriendlyValue("German - Liechtenstein")]
        Lcid5127,
        [EnumFriendlyValue("German - Luxembourg")]
        Lcid4103,
        [EnumFriendlyValue("German - Switzerland")]
        Lcid2055,
        [EnumFriendlyValue("Greek")]
        Lcid1032,
        [EnumFriendlyValue("Guarani - Paraguay")]
        Lcid1140,
        [EnumFriendlyValue("Gujarati")]
        Lcid1095,
        [EnumFriendlyValue("Hausa - Nigeria")]
        Lcid1128,
        [EnumFriendlyValue("Hawaiian - United States")]
        Lcid1141,
        [EnumFriendlyValue("Hebrew")]
        Lcid1037,
        [EnumFriendlyValue("Hindi")]
        Lcid1081,
        [EnumFriendlyValue("Hungarian")]
        Lcid1038,
        [EnumFriendlyValue("Ibibio - Nigeria")]
        Lcid1129,
        [EnumFriendlyValue("Icelandic")]
        Lcid1039,
        [EnumFriendlyValue("Igbo - Nigeria")]
        Lcid1136,
        [EnumFriendlyValue("Indonesian")]
        Lcid1057,
        [EnumFriendlyValue("Inuktitut")]
        Lcid1117,
        [EnumFriendlyValue("Italian - Italy")]
        Lcid1040,
        [EnumFriendlyValue("Italian - Switzerland")]
        Lcid2064,
        [EnumFriendlyValue("Japanese")]
        Lcid1041,
        [EnumFriendlyValue("Kannada")]
        Lcid1099,
        [EnumFriendlyValue("Kanuri - Nigeria")]
        Lcid1137,
        /// <summary>
        /// One language can appear both with and without a qualifier, as in these two Kashmiri
        /// entries. They are separate members with values 114 and 115, and neither stands in for
        /// the other.
        /// </summary>
        [EnumFriendlyValue("Kashmiri")]
        Lcid2144,
        [EnumFriendlyValue("Kashmiri (Arabic)")]
        Lcid1120,
        [EnumFriendlyValue("Kazakh")]
        Lcid1087,
        [EnumFriendlyValue("Khmer")]
        Lcid1107,
        [EnumFriendlyValue("Konkani")]
        Lcid1111,
        [EnumFriendlyValue("Korean")]
        Lcid1042,
        [EnumFriendlyValue("Kyrgyz (Cyrillic)")]
        Lcid1088,
        [EnumFriendlyValue("Lao")]
        Lcid1108,
        [EnumFriendlyValue("Latin")]
        Lcid1142,
        [EnumFriendlyValue("Latvian")]
        Lcid1062,
        [EnumFriendlyValue("Lithuanian")]
        Lcid1063,
        [EnumFriendlyValue("Malay - Malaysia")]
        Lcid1086,
        [EnumFriendlyValue("Malay - Brunei Darussalam")]
        Lcid2110,
        [EnumFriendlyValue("Malayalam")]
        Lcid1100,
        [EnumFriendlyValue("Maltese")]
        Lcid1082,
        [EnumFriendlyValue("Manipuri")]
        Lcid1112,
        [EnumFriendlyValue("Maori - New Zealand")]
        Lcid1153,
        [EnumFriendlyValue("Marathi")]
        Lcid1102,
        [EnumFriendlyValue("Mongolian (Cyrillic)")]
        Lcid1104,
        [EnumFriendlyValue("Mongolian (Mongolian)")]
        Lcid2128,
        [EnumFriendlyValue("Nepali")]
        Lcid1121,
        [EnumFriendlyValue("Nepali - India")]
        Lcid2145,
        /// <summary>
        /// This label contains a non-ASCII character, the å in Bokmål. The file has to be saved in
        /// an encoding that keeps it intact, or the label text the attribute carries changes.
        /// </summary>
        [EnumFriendlyValue("Norwegian (Bokmål)")]
        Lcid1044,
        [EnumFriendlyValue("Norwegian (Nynorsk)")]
        Lcid2068,
        [EnumFriendlyValue("Oriya")]
        Lcid1096,
        [EnumFriendlyValue("Oromo")]
        Lcid1138,
        [EnumFriendlyValue("Papiamentu")]
        Lcid1145,
        [EnumFriendlyValue("Pashto")]
        Lcid1123,
        [EnumFriendlyValue("Polish")]
        Lcid1045,
        [EnumFriendlyValue("Portuguese - Brazil")]
        Lcid1046,
        [EnumFriendlyValue("Portuguese - Portugal")]
        Lcid2070,
        [EnumFriendlyValue("Punjabi")]
        Lcid1094,
        [EnumFriendlyValue("Punjabi (Pakistan)")]
        Lcid2118,
        /// <summary>
        /// These three members share a language and differ only by region in the label. They take
        /// consecutive values 147, 148 and 149, so reordering them would swap stored values between
        /// regions.
        /// </summary>
        [EnumFriendlyValue("Quecha - Bolivia")]
        Lcid1131,
        [EnumFriendlyValue("Quecha - Ecuador")]
        Lcid2155,
        [EnumFriendlyValue("Quecha - Peru")]
        Lcid3179,
        [EnumFriendlyValue("Rhaeto-Romanic")]
        Lcid1047,
        [EnumFriendlyValue("Romanian")]
        Lcid1048,
        [EnumFriendlyValue("Romanian - Moldava")]
        Lcid2072,
        [EnumFriendlyValue("Russian")]
        Lcid1049,
        [EnumFriendlyValue("Russian - Moldava")]
        Lcid2073,
        [EnumFriendlyValue("Sami (Lappish)")]
        Lcid1083,
        [EnumFriendlyValue("Sanskrit")]
        Lcid1103,
        [EnumFriendlyValue("Sepedi")]
        Lcid1132,
        [EnumFriendlyValue("Serbian (Cyrillic)")]
        Lcid3098,
        [EnumFriendlyValue("Serbian (Latin)")]
        Lcid2074,
        [EnumFriendlyValue("Sindhi - India")]
        Lcid1113,
        [EnumFriendlyValue("Sindhi - Pakistan")]
        Lcid2137,
        [EnumFriendlyValue("Sinhalese - Sri Lanka")]
        Lcid1115,
        [EnumFriendlyValue("Slovak")]
        Lcid1051,
        [EnumFriendlyValue("Slovenian")]
        Lcid1060,
        [EnumFriendlyValue("Somali")]
        Lcid1143,
        [EnumFriendlyValue("Sorbian")]
        Lcid1070,
        /// <summary>
        /// These two members share the language and region and differ only by the sort order named
        /// in the label. They stay distinct values, 167 for Lcid3082 and 168 for Lcid1034. The
        /// larger name number comes first here, which again shows that name numbers play no part in
        /// value or order.
        /// </summary>
        [EnumFriendlyValue("Spanish - Spain (Modern Sort)")]
        Lcid3082,
        [EnumFriendlyValue("Spanish - Spain (Traditional Sort)")]
        Lcid1034,
        [EnumFriendlyValue("Spanish - Argentina")]
        Lcid11274,
        [EnumFriendlyValue("Spanish - Bolivia")]
        Lcid16394,
        [EnumFriendlyValue("Spanish - Chile")]
        Lcid13322,
        [EnumFriendlyValue("Spanish - Colombia")]
        Lcid9226,
        [EnumFriendlyValue("Spanish - Costa Rica")]
        Lcid5130,
        [EnumFriendlyValue("Spanish - Dominican Republic")]
        Lcid7178,
        [EnumFriendlyValue("Spanish - Ecuador")]
        Lcid12298,
        [EnumFriendlyValue("Spanish - El Salvador")]
        Lcid17418,
        [EnumFriendlyValue("Spanish - Guatemala")]
        Lcid4106,
        [EnumFriendlyValue("Spanish - Honduras")]
        Lcid18442,
        /// <summary>
        /// Spanish - Latin America sits among the country entries at value 179, even though its
        /// name carries the largest number in the Spanish group. Moving it to the end of the group
        /// would shift every Spanish member after it down by one.
        /// </summary>
        [EnumFriendlyValue("Spanish - Latin America")]
        Lcid58378,
        [EnumFriendlyValue("Spanish - Mexico")]
        Lcid2058,
        [EnumFriendlyValue("Spanish - Nicaragua")]
        Lcid19466,
        [EnumFriendlyValue("Spanish - Panama")]
        Lcid6154,
        [EnumFriendlyValue("Spanish - Paraguay")]
        Lcid15370,
        [EnumFriendlyValue("Spanish - Peru")]
        Lcid10250,
        [EnumFriendlyValue("Spanish - Puerto Rico")]
        Lcid20490,
        [EnumFriendlyValue("Spanish - United States")]
        Lcid21514,
        [EnumFriendlyValue("Spanish - Uruguay")]
        Lcid14346,
        [EnumFriendlyValue("Spanish - Venezuela")]
        Lcid8202,
        [EnumFriendlyValue("Sutu")]
        Lcid1072,
        [EnumFriendlyValue("Swahili")]
        Lcid1089,
        [EnumFriendlyValue("Swedish")]
        Lcid1053,
        [EnumFriendlyValue("Swedish - Finland")]
        Lcid2077,
        [EnumFriendlyValue("Syriac")]
        Lcid1114,
        [EnumFriendlyValue("Tajik")]
        Lcid1064,
        [EnumFriendlyValue("Tamazight (Arabic)")]
        Lcid1119,
        [EnumFriendlyValue("Tamazight (Latin)")]
        Lcid2143,
        [EnumFriendlyValue("Tamil")]
        Lcid1097,
        [EnumFriendlyValue("Tatar")]
        Lcid1092,
        [EnumFriendlyValue("Telugu")]
        Lcid1098,
        [EnumFriendlyValue("Thai")]
        Lcid1054,
        /// <summary>
        /// The two Tibetan entries list Bhutan ahead of the People's Republic of China, and the two
        /// Tigrigna entries that follow list Eritrea ahead of Ethiopia. Within a language, the
        /// order follows the labels' regions, not the name numbers.
        /// </summary>
        [EnumFriendlyValue("Tibetan - Bhutan")]
        Lcid2129,
        [EnumFriendlyValue("Tibetan - People's Republic of China")]
        Lcid1105,
        [EnumFriendlyValue("Tigrigna - Eritrea")]
        Lcid2163,
        [EnumFriendlyValue("Tigrigna - Ethiopia")]
        Lcid1139,
        [EnumFriendlyValue("Tsonga")]
        Lcid1073,
        [EnumFriendlyValue("Tswana")]
        Lcid1074,
        [EnumFriendlyValue("Turkish")]
        Lcid1055,
        [EnumFriendlyValue("Turkmen")]
        Lcid1090,
        [EnumFriendlyValue("Uighur - China")]
        Lcid1152,
        [EnumFriendlyValue("Ukrainian")]
        Lcid1058,
        [EnumFriendlyValue("Urdu")]
        Lcid1056,
        [EnumFriendlyValue("Urdu - India")]
        Lcid2080,
        [EnumFriendlyValue("Uzbek (Cyrillic)")]
        Lcid2115,
        [EnumFriendlyValue("Uzbek (Latin)")]
        Lcid1091,
        [EnumFriendlyValue("Venda")]
        Lcid1075,
        [EnumFriendlyValue("Vietnamese")]
        Lcid1066,
        [EnumFriendlyValue("Welsh")]
        Lcid1106,
        [EnumFriendlyValue("Xhosa")]
        Lcid1076,
        [EnumFriendlyValue("Yi")]
        Lcid1144,
        [EnumFriendlyValue("Yiddish")]
        Lcid1085,
        [EnumFriendlyValue("Yoruba")]
        Lcid1130,
        [EnumFriendlyValue("Zulu")]
        Lcid1077,
        /// <summary>
        /// This is the last member, with value 223, so defined values span 0 to 223. Adding a new
        /// member after this one is the only placement that leaves every existing value unchanged.
        /// Casting any int outside 0 to 223 to Language compiles and runs, but it yields a value
        /// with no member name and no EnumFriendlyValue label.
        /// </summary>
        [EnumFriendlyValue("HID (Human Interface Device)")]
        Lcid1279
    }
}
