// Stand-in for the Biml language model's cube enumerations (Ixvatro.Languages.Biml.Cube): named like the emitter model's enums so they convert by name.
namespace Ixvatro.Languages.Biml.Cube
{
    public enum SsasOptimizedState
    {
        FullyOptimized,
        NotOptimized
    }

    public enum SsasAttributeUsage
    {
        Regular,
        Key,
        Parent
    }

    public enum SsasAttributeType
    {
        Account,
        AccountName,
        AccountNumber,
        AccountType,
        Address,
        AddressBuilding,
        AddressCity,
        AddressCountry,
        AddressFax,
        AddressFloor,
        AddressHouse,
        AddressPhone,
        AddressQuarter,
        AddressRoom,
        AddressStateOrProvince,
        AddressStreet,
        AddressZip,
        BomResource,
        Caption,
        CaptionAbbreviation,
        CaptionDescription,
        Channel,
        City,
        Company,
        Continent,
        Country,
        County,
        CurrencyDestination,
        CurrencyIsoCode,
        CurrencyName,
        CurrencySource,
        CustomerGroup,
        CustomerHousehold,
        Customers,
        Date,
        DateCanceled,
        DateDuration,
        DateEnded,
        DateModified,
        DateStart,
        DayOfHalfYear,
        DayOfMonth,
        DayOfQuarter,
        DayOfTenDays,
        DayOfTrimester,
        DayOfWeek,
        DayOfYear,
        Days,
        DeletedFlag,
        FiscalDate,
        FiscalDayOfHalfYear,
        FiscalDayOfMonth,
        FiscalDayOfQuarter,
        FiscalDayOfTrimester,
        FiscalDayOfWeek,
        FiscalDayOfYear,
        FiscalHalfYearOfYear,
        FiscalHalfYears,
        FiscalMonthOfHalfYear,
        FiscalMonthOfQuarter,
        FiscalMonthOfTrimester,
        FiscalMonthOfYear,
        FiscalMonths,
        FiscalQuarterOfHalfYear,
        FiscalQuarterOfYear,
        FiscalQuarters,
        FiscalTrimesterOfYear,
        FiscalTrimesters,
        FiscalWeekOfHalfYear,
        FiscalWeekOfMonth,
        FiscalWeekOfQuarter,
        FiscalWeekOfTrimester,
        FiscalWeekOfYear,
        FiscalWeeks,
        FiscalYears,
        FormattingColor,
        FormattingFont,
        FormattingFontEffects,
        FormattingFontSize,
        FormattingOrder,
        FormattingSubtotal,
        GeoBoundaryBottom,
        GeoBoundaryFront,
        GeoBoundaryLeft,
        GeoBoundaryPolygon,
        GeoBoundaryRear,
        GeoBoundaryRight,
        GeoBoundaryTop,
        GeoCentroidX,
        GeoCentroidY,
        GeoCentroidZ,
        HalfYearOfYear,
        HalfYears,
        Hours,
        ID,
        Image,
        ImageBmp,
        ImageGif,
        ImageJpg,
        ImagePng,
        ImageTiff,
        IsHoliday,
        Iso8601Date,
        Iso8601DayOfWeek,
        Iso8601DayOfYear,
        Iso8601WeekOfYear,
        Iso8601Weeks,
        Iso8601Years,
        IsPeakDay,
        IsWeekDay,
        IsWorkingDay,
        ManufacturingDate,
        ManufacturingDayOfHalfYear,
        ManufacturingDayOfMonth,
        ManufacturingDayOfQuarter,
        ManufacturingDayOfWeek,
        ManufacturingDayOfYear,
        ManufacturingHalfYearOfYear,
        ManufacturingHalfYears,
        ManufacturingMonthOfHalfYear,
        ManufacturingMonthOfQuarter,
        ManufacturingMonthOfYear,
        ManufacturingMonths,
        ManufacturingQuarterOfHalfYear,
        ManufacturingQuarterOfYear,
        ManufacturingQuarters,
        ManufacturingWeekOfHalfYear,
        ManufacturingWeekOfMonth,
        ManufacturingWeekOfQuarter,
        ManufacturingWeekOfYear,
        ManufacturingWeeks,
        ManufacturingYears,
        Minutes,
        MonthOfHalfYear,
        MonthOfQuarter,
        MonthOfTrimester,
        MonthOfYear,
        Months,
        OrganizationalUnit,
        OrgTitle,
        PercentOwnership,
        PercentVoteRight,
        Person,
        PersonContact,
        PersonDemographic,
        PersonFirstName,
        PersonFullName,
        PersonLastName,
        PersonMiddleName,
        PhysicalColor,
        PhysicalDensity,
        PhysicalDepth,
        PhysicalHeight,
        PhysicalSize,
        PhysicalVolume,
        PhysicalWeight,
        PhysicalWidth,
        Point,
        PostalCode,
        Product,
        ProductBrand,
        ProductCategory,
        ProductGroup,
        ProductSku,
        Project,
        ProjectCode,
        ProjectCompletion,
        ProjectEndDate,
        ProjectName,
        ProjectStartDate,
        Promotion,
        QtyRangeHigh,
        QtyRangeLow,
        Quantitative,
        QuarterOfHalfYear,
        QuarterOfYear,
        Quarters,
        Rate,
        RateType,
        Region,
        Regular,
        RelationToParent,
        ReportingDate,
        ReportingDayOfHalfYear,
        ReportingDayOfMonth,
        ReportingDayOfQuarter,
        ReportingDayOfTrimester,
        ReportingDayOfWeek,
        ReportingDayOfYear,
        ReportingHalfYearOfYear,
        ReportingHalfYears,
        ReportingMonthOfHalfYear,
        ReportingMonthOfQuarter,
        ReportingMonthOfTrimester,
        ReportingMonthOfYear,
        ReportingMonths,
        ReportingQuarterOfHalfYear,
        ReportingQuarterOfYear,
        ReportingQuarters,
        ReportingTrimesterOfYear,
        ReportingTrimesters,
        ReportingWeekOfHalfYear,
        ReportingWeekOfMonth,
        ReportingWeekOfQuarter,
        ReportingWeekOfTrimester,
        ReportingWeekOfYear,
        ReportingWeeks,
        ReportingYears,
        Representative,
        ScdEndDate,
        ScdOriginalID,
        ScdStartDate,
        ScdStatus,
        Scenario,
        Seconds,
        Sequence,
        ShortCaption,
        StateOrProvince,
        TenDayOfHalfYear,
        TenDayOfMonth,
        TenDayOfQuarter,
        TenDayOfTrimester,
        TenDayOfYear,
        TenDays,
        TrimesterOfYear,
        Trimesters,
        UndefinedTime,
        Utility,
        Version,
        WebHtml,
        WebMailAlias,
        WebUrl,
        WebXmlOrXsl,
        WeekOfYear,
        Weeks,
        WinterSummerSeason,
        Years
    }

    public enum SsasOrderBy
    {
        Key,
        Name,
        AttributeKey,
        AttributeName
    }

    public enum SsasAttributeDiscretizationMethod
    {
        None,
        Automatic,
        EqualAreas,
        Clusters
    }

    public enum SsasGroupingBehavior
    {
        EncourageGrouping,
        DiscourageGrouping
    }

    public enum SsasAttributeInstanceSelection
    {
        None,
        DropDown,
        List,
        FilteredList,
        MandatoryFilter
    }

    public enum SsasAttributeMembersWithData
    {
        NonLeafDataHidden,
        NonLeafDataVisible
    }

    public enum SsasAttributeRootMemberIf
    {
        ParentIsBlankSelfOrMissing,
        ParentIsBlank,
        ParentIsSelf,
        ParentIsMissing
    }

    /// <summary>The data type Analysis Services reads a column as; UseDefault (columns) and Unknown (measures) leave it to the column.</summary>
    public enum SsasDataType
    {
        UseDefault,
        Unknown,
        BigInt,
        Binary,
        Boolean,
        Currency,
        Date,
        Double,
        Integer,
        Single,
        SmallInt,
        TinyInt,
        UnsignedBigInt,
        UnsignedInt,
        UnsignedSmallInt,
        UnsignedTinyInt,
        WChar
    }

    public enum SsasDataMimeType
    {
        UseDefault
    }

    public enum SsasDataFormat
    {
        Default
    }

    public enum SsasInvalidXmlCharacterProcessing
    {
        Preserve,
        Remove,
        Replace
    }

    public enum SsasNullProcessing
    {
        Automatic,
        Error,
        ZeroOrBlank,
        UnknownMember,
        Preserve
    }

    public enum SsasTrimming
    {
        Right,
        Left,
        LeftRight,
        None
    }

    public enum SsasAggregationFunction
    {
        Sum,
        Count,
        Min,
        Max,
        DistinctCount,
        None,
        ByAccount,
        AverageOfChildren,
        FirstChild,
        LastChild,
        FirstNonEmpty,
        LastNonEmpty
    }

    public enum AggregationUsage
    {
        Default,
        Full,
        None,
        Unrestricted
    }

    public enum HierarchyUniqueNameStyle
    {
        IncludeDimensionName,
        ExcludeDimensionName
    }

    public enum MemberUniqueNameStyle
    {
        Native,
        NamePath
    }

    public enum DataAggregation
    {
        DataAndCacheAggregatable,
        None,
        DataAggregatable,
        CacheAggregatable
    }

    public enum ProcessingMode
    {
        Regular,
        LazyAggregations
    }

    public enum ScriptCacheProcessingMode
    {
        Regular,
        Lazy
    }

    public enum ScriptErrorHandlingMode
    {
        IgnoreNone,
        IgnoreAll
    }

    public enum CubeState
    {
        Unprocessed
    }

    public enum StorageMode
    {
        Molap,
        Rolap,
        Holap
    }

    public enum StorageType
    {
        Regular,
        MolapOnly
    }

    public enum ProactiveCachingOnlineMode
    {
        Immediate,
        OnCacheComplete
    }

    public enum ErrorConfigurationKeyDuplicate
    {
        IgnoreError,
        ReportAndContinue,
        ReportAndStop
    }

    public enum ErrorConfigurationKeyErrorAction
    {
        ConvertToUnknown,
        DiscardRecord
    }

    public enum ErrorConfigurationKeyErrorLimitAction
    {
        StopProcessing,
        StopLogging
    }

    public enum ErrorConfigurationKeyNotFound
    {
        ReportAndContinue,
        IgnoreError,
        ReportAndStop
    }

    public enum ErrorConfigurationNullKeyConvertedToUnknown
    {
        IgnoreError,
        ReportAndContinue,
        ReportAndStop
    }

    public enum ErrorConfigurationNullKeyNotAllowed
    {
        ReportAndContinue,
        IgnoreError,
        ReportAndStop
    }

    public enum KpiStatusGraphic
    {
        Shapes,
        TrafficLight,
        RoadSigns,
        Gauge,
        ReversedGauge,
        Thermometer,
        Cylinder,
        Faces,
        VarianceArrow
    }

    public enum KpiTrendGraphic
    {
        StandardArrow,
        StatusArrow,
        ReversedStatusArrow,
        Faces
    }

    /// <summary>Culture locales: None, or Lcid and the locale id.</summary>
    public enum Language
    {
        None,
        Lcid1078,
        Lcid1052,
        Lcid1118,
        Lcid1025,
        Lcid5121,
        Lcid15361,
        Lcid3073,
        Lcid2049,
        Lcid11265,
        Lcid13313,
        Lcid12289,
        Lcid4097,
        Lcid6145,
        Lcid8193,
        Lcid16385,
        Lcid10241,
        Lcid7169,
        Lcid14337,
        Lcid9217,
        Lcid1067,
        Lcid1101,
        Lcid2092,
        Lcid1068,
        Lcid1069,
        Lcid1059,
        Lcid1093,
        Lcid2117,
        Lcid5146,
        Lcid1026,
        Lcid1109,
        Lcid1027,
        Lcid1116,
        Lcid2052,
        Lcid4100,
        Lcid1028,
        Lcid3076,
        Lcid5124,
        Lcid1050,
        Lcid4122,
        Lcid1029,
        Lcid1030,
        Lcid1125,
        Lcid1043,
        Lcid2067,
        Lcid1126,
        Lcid1033,
        Lcid2057,
        Lcid3081,
        Lcid10249,
        Lcid4105,
        Lcid9225,
        Lcid15369,
        Lcid16393,
        Lcid14345,
        Lcid6153,
        Lcid8201,
        Lcid17417,
        Lcid5129,
        Lcid13321,
        Lcid18441,
        Lcid7177,
        Lcid11273,
        Lcid12297,
        Lcid1061,
        Lcid1080,
        Lcid1065,
        Lcid1124,
        Lcid1035,
        Lcid1036,
        Lcid2060,
        Lcid11276,
        Lcid3084,
        Lcid9228,
        Lcid12300,
        Lcid15372,
        Lcid5132,
        Lcid13324,
        Lcid6156,
        Lcid14348,
        Lcid58380,
        Lcid8204,
        Lcid10252,
        Lcid4108,
        Lcid7180,
        Lcid1122,
        Lcid1127,
        Lcid1071,
        Lcid2108,
        Lcid1084,
        Lcid1110,
        Lcid1079,
        Lcid1031,
        Lcid3079,
        Lcid5127,
        Lcid4103,
        Lcid2055,
        Lcid1032,
        Lcid1140,
        Lcid1095,
        Lcid1128,
        Lcid1141,
        Lcid1037,
        Lcid1081,
        Lcid1038,
        Lcid1129,
        Lcid1039,
        Lcid1136,
        Lcid1057,
        Lcid1117,
        Lcid1040,
        Lcid2064,
        Lcid1041,
        Lcid1099,
        Lcid1137,
        Lcid2144,
        Lcid1120,
        Lcid1087,
        Lcid1107,
        Lcid1111,
        Lcid1042,
        Lcid1088,
        Lcid1108,
        Lcid1142,
        Lcid1062,
        Lcid1063,
        Lcid1086,
        Lcid2110,
        Lcid1100,
        Lcid1082,
        Lcid1112,
        Lcid1153,
        Lcid1102,
        Lcid1104,
        Lcid2128,
        Lcid1121,
        Lcid2145,
        Lcid1044,
        Lcid2068,
        Lcid1096,
        Lcid1138,
        Lcid1145,
        Lcid1123,
        Lcid1045,
        Lcid1046,
        Lcid2070,
        Lcid1094,
        Lcid2118,
        Lcid1131,
        Lcid2155,
        Lcid3179,
        Lcid1047,
        Lcid1048,
        Lcid2072,
        Lcid1049,
        Lcid2073,
        Lcid1083,
        Lcid1103,
        Lcid1132,
        Lcid3098,
        Lcid2074,
        Lcid1113,
        Lcid2137,
        Lcid1115,
        Lcid1051,
        Lcid1060,
        Lcid1143,
        Lcid1070,
        Lcid3082,
        Lcid1034,
        Lcid11274,
        Lcid16394,
        Lcid13322,
        Lcid9226,
        Lcid5130,
        Lcid7178,
        Lcid12298,
        Lcid17418,
        Lcid4106,
        Lcid18442,
        Lcid58378,
        Lcid2058,
        Lcid19466,
        Lcid6154,
        Lcid15370,
        Lcid10250,
        Lcid20490,
        Lcid21514,
        Lcid14346,
        Lcid8202,
        Lcid1072,
        Lcid1089,
        Lcid1053,
        Lcid2077,
        Lcid1114,
        Lcid1064,
        Lcid1119,
        Lcid2143,
        Lcid1097,
        Lcid1092,
        Lcid1098,
        Lcid1054,
        Lcid2129,
        Lcid1105,
        Lcid2163,
        Lcid1139,
        Lcid1073,
        Lcid1074,
        Lcid1055,
        Lcid1090,
        Lcid1152,
        Lcid1058,
        Lcid1056,
        Lcid2080,
        Lcid2115,
        Lcid1091,
        Lcid1075,
        Lcid1066,
        Lcid1106,
        Lcid1076,
        Lcid1144,
        Lcid1085,
        Lcid1130,
        Lcid1077,
        Lcid1279
    }
}
