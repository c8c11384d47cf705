namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Regular is 0, so an unset dimension type is Regular. Values follow declaration order up to
    /// Promotion = 14; for example, Accounts is 5 and Currency is 11. DimensionType.Currency and
    /// DataType.Currency share a name in this namespace but belong to separate enums, so each use
    /// needs its type qualifier.
    /// </summary>
    public enum DimensionType
    {
        /// <summary>
        /// Specifies a regular dimension and ignores the extended dimension type properties. This dimension type cannot be changed after processing.
        /// </summary>
        Regular,

        /// <summary>
        /// Indicates that the dimension contains time periods that map to a cube fact table.
        /// </summary>
        Time,

        /// <summary>
        /// Indicates that the dimension describes geographic concepts, such as city or region.
        /// </summary>
        Geography,

        /// <summary>
        /// Indicates that the dimension describes organzational structures such as reporting hierarchies.
        /// </summary>
        Organization,

        /// <summary>
        /// Indicates that the dimension describes components of manufactured goods.
        /// </summary>
        BillOfMaterials,

        /// <summary>
        /// Indicates that the dimension describes the chart of accounts for a company.
        /// </summary>
        Accounts,

        /// <summary>
        /// Indicates that the dimension contains members that quantify a customer base.
        /// </summary>
        Customers,

        /// <summary>
        /// Indicates that the dimension contains members that quantify a list of manufactured goods.
        /// </summary>
        Products,

        /// <summary>
        /// Indicates that the dimension describes budget scenarios used in financial forecasting.
        /// </summary>
        Scenario,

        /// <summary>
        /// Indicates that the dimension describes arbitrary values such as unit sales, production units, or popluation counts.
        /// </summary>
        Quantitative,

        /// <summary>
        /// Indicates that the dimension groups common information in a time-dependent view.
        /// </summary>
        Utility,

        /// <summary>
        /// Indicates a dimension containing currency types and exchange values.
        /// </summary>
        Currency,

        /// <summary>
        /// Indicates a dimension containing risk categories, such as low, medium, and high.
        /// </summary>
        Rates,

        /// <summary>
        /// Indicates a dimension containing broadcast media.
        /// </summary>
        Channel,

        /// <summary>
        /// Indicates a dimension containing price reductions and advertising campaigns.
        /// </summary>
        Promotion
    }
}
