/*
 * Declares the named value sets that the model types in this namespace use, each as a plain enum
 * with no explicit numbers or attributes. Each member takes its integer from its position,
 * starting at zero, so an uninitialized field of any of these types holds the first member listed.
 * Inserting or reordering members shifts both the integers and that default, which affects
 * anything that stores or compares the numeric values.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Default is 0, Error is 1 and Ignore is 2, so default(MdxMissingMemberMode) is Default.
    /// </summary>
    public enum MdxMissingMemberMode
    {
        Default,
        Error,
        Ignore,
    }

    /// <summary>
    /// Granularity is the only member, so it is 0 and also the type's default value.
    /// </summary>
    public enum MeasureGroupDimensionAttributeType
    {
        Granularity,
    }

    public enum MeasureGroupType
    {
        Regular,
        ExchangeRate,
        Sales,
        Budget,
        FinancialReporting,
        Marketing,
        Inventory,
    }

    public enum MemberUniqueNameStyle
    {
        Native,
        NamePath,
    }

    public enum MiningModelColumnUsage
    {
        Key,
        Ignore,
        Input,
        Predict,
        PredictOnly,
    }

    public enum NotificationTechnique
    {
        Server,
        Client,
    }

    /// <summary>
    /// Error comes first, so an unset NullProcessing field is Error (0), not Automatic (2).
    /// </summary>
    public enum NullProcessing
    {
        Error,
        ZeroOrBlank,
        Automatic,
        UnknownMember,
        Preserve,
    }

    public enum OptimizedState
    {
        FullyOptimized,
        NotOptimized,
    }

    public enum PartitionType
    {
        Data,
        Writeback,
    }

    /// <summary>
    /// Allowed is 0 and None is 1, so the default value is Allowed and None is not the zero value.
    /// </summary>
    public enum PermissionAllowedValue
    {
        Allowed,
        None,
        Basic,
    }

    public enum ProactiveCachingOnlineMode
    {
        Immediate,
        OnCacheComplete,
    }

    public enum ProcessingGroup
    {
        ByAttribute,
        ByTable,
    }

    public enum ProcessingMode
    {
        Regular,
        LazyAggregations,
    }

    public enum ReferenceMeasureGroupDimensionMaterialization
    {
        Regular,
        Indirect,
    }

    public enum ScriptCacheProcessingMode
    {
        Regular,
        Lazy,
    }

    public enum ScriptErrorHandlingMode
    {
        IgnoreNone,
        IgnoreAll,
    }

    /// <summary>
    /// The fifteen members run from BigInt at 0 to WChar at 14, in declaration order.
    /// </summary>
    public enum SourceDataType
    {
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
        WChar,
    }

    public enum StorageMode
    {
        Molap,
        Rolap,
        Holap,
    }

    public enum StorageType
    {
        MolapOnly,
        Regular,
    }

    /// <summary>
    /// None is last at 3, so an unset Trimming field is Left, not None.
    /// </summary>
    public enum Trimming
    {
        Left,
        Right,
        LeftRight,
        None,
    }

    /// <summary>
    /// Visible is 0 and None is 2, so an unset field means Visible.
    /// </summary>
    public enum UnknownMember
    {
        Visible,
        Hidden,
        None,
    }

    public enum XsiActionType
    {
        StandardAction,
        DrillThroughAction,
        ReportAction,
    }

    public enum XsiDataBindingType
    {
        MeasureBinding,
        CubeAttributeBinding,
        ColumnBinding,
        RowBinding,
        CubeDimensionBinding,
    }

    /// <summary>
    /// ScalarMiningStructureColumn is the only member, so it is 0 and the type's default value.
    /// </summary>
    public enum XsiDataMiningColumnBindingType
    {
        ScalarMiningStructureColumn,
    }

    public enum XsiDataSourceType
    {
        RelationalDataSource,
        OlapDataSource,
        PushDataSource,
    }

    public enum XsiMeasureGroupDimensionType
    {
        RegularMeasureGroupDimension,
        DegenerateMeasureGroupDimension,
        ReferenceMeasureGroupDimension,
        ManyToManyMeasureGroupDimension,
        DataMiningMeasureGroupDimension,
    }

    public enum XsiProactiveCachingBinding
    {
        ProactiveCachingInheritedBinding,
        ProactiveCachingTablesBinding,
        ProactiveCachingQueryBinding,
        ProactiveCachingIncrementalProcessingBinding,
    }

    /// <summary>
    /// ColumnBinding is 4 here but 2 in XsiDataBindingType, so members with the same name in the
    /// two enums do not share numeric values.
    /// </summary>
    public enum XsiSourceBindingType
    {
        DsvTableBinding,
        TableBinding,
        QueryBinding,
        DataSourceViewBinding,
        ColumnBinding,
        RowBinding,
        CubeAttributeBinding,
        MeasureBinding,
    }
}
