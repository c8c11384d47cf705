/*
 * Builds the source bindings that tie emitter-model objects to data source view tables. The
 * central overload takes a column name and a column, maps its DbType to a SourceDataType, and sets
 * a size for string types. It then creates a ColumnBinding that points to the owning table's
 * DataSourceViewQualifiedName and to the column. The attribute and measure overloads call it first
 * and then apply SSAS settings: type overrides, mime type, format, XML character handling, null
 * processing, trimming and collation. ToRowBinding binds a whole table row with a fixed integer
 * type. ToDataItem produces a DataItem through a separate DbType mapping. An unsupported type in
 * the column path is reported through the context's validation reporter and then rethrown wrapped
 * in AlreadyReportedValidationException.
 */
using System;
using System.Data;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Biml.SsasEmitter.Properties;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.Table;
using DataItem = Ixvatro.Biml.SsasEmitter.Model.DataItem;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class ColumnSourceTranslator
    {
        /// <summary>
        /// The data type is set in three steps, and each later step wins. First comes the mapping
        /// from the column's DbType. Next comes SsasDataType, unless it is UseDefault. Last, WChar
        /// is forced when overrideTypeAsString is true. For example, an Int32 column whose
        /// SsasDataType is UseDefault stays Integer with a false flag and becomes WChar with a true
        /// flag.
        /// </summary>
        public static ColumnSource ToColumnBinding(AstAttributeColumnBaseNode attributeColumnNode, IFrameworkItem attribute, bool overrideTypeAsString, Context context)
        {
            var bindingBase = ToColumnBinding(attributeColumnNode.Column, attribute, context);
            if (attributeColumnNode.SsasDataType != Ixvatro.Languages.Biml.Cube.SsasDataType.UseDefault)
            {
                bindingBase.DataType = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasDataType, SourceDataType>(attributeColumnNode.SsasDataType);
            }

            if (overrideTypeAsString)
            {
                bindingBase.DataType = SourceDataType.WChar;
            }

            // UseDefault for the mime type and Default for the format both map to null. Any other
            // value is converted to its string form.
            bindingBase.MimeType                = attributeColumnNode.DataMimeType == Ixvatro.Languages.Biml.Cube.SsasDataMimeType.UseDefault
                                                      ? null
                                                      : EnumTranslator.ConvertToString(attributeColumnNode.DataMimeType);
            bindingBase.Format                  = attributeColumnNode.DataFormat == Ixvatro.Languages.Biml.Cube.SsasDataFormat.Default
                                                      ? null
                                                      : EnumTranslator.ConvertToString(attributeColumnNode.DataFormat);
            // These three settings are converted unconditionally, with no mapping of a default
            // value to null.
            bindingBase.InvalidXmlCharacters    =
                EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasInvalidXmlCharacterProcessing, InvalidXmlCharacters>(attributeColumnNode.InvalidXmlCharacterProcessing);
            bindingBase.NullProcessing          = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasNullProcessing, NullProcessing>(attributeColumnNode.NullProcessing);
            bindingBase.Trimming                = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasTrimming, Trimming>(attributeColumnNode.Trimming);
            bindingBase.Collation               = attributeColumnNode.Collation;

            return (bindingBase);
        }

        /// <summary>
        /// Binds the measure's AggregateColumn and applies the same per-column settings as the
        /// attribute overload. There is no SsasDataType or string override here, so the data type
        /// always comes from the column's DbType.
        /// </summary>
        public static ColumnSource CreateMeasureColumnBinding(AstMeasureNode measureNode, IFrameworkItem parentItem, Context context)
        {
            var bindingBase = ToColumnBinding(measureNode.AggregateColumn, parentItem, context);
            bindingBase.MimeType                = measureNode.DataMimeType == Ixvatro.Languages.Biml.Cube.SsasDataMimeType.UseDefault 
                ? null 
                : EnumTranslator.ConvertToString(measureNode.DataMimeType);
            bindingBase.Format                  = measureNode.DataFormat == Ixvatro.Languages.Biml.Cube.SsasDataFormat.Default
                                                      ? null
                                                      : EnumTranslator.ConvertToString(measureNode.DataFormat);
            bindingBase.InvalidXmlCharacters    = 
                EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasInvalidXmlCharacterProcessing, InvalidXmlCharacters>(measureNode.InvalidXmlCharacterProcessing);
            bindingBase.NullProcessing          = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasNullProcessing, NullProcessing>(measureNode.NullProcessing);
            bindingBase.Trimming                = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.SsasTrimming, Trimming>(measureNode.Trimming);
            bindingBase.Collation               = measureNode.Collation;

            return (bindingBase);
        }

        /// <summary>
        /// Convenience overload that never forces a string type. It is used for key, unary operator
        /// and custom rollup columns.
        /// </summary>
        public static ColumnSource ToColumnBinding(AstAttributeColumnBaseNode attributeColumnNode, IFrameworkItem attribute, Context context)
        {
            return ToColumnBinding(attributeColumnNode, attribute, false, context);
        }

        /// <summary>
        /// Uses the column's own Name as the bound ColumnID.
        /// </summary>
        public static ColumnSource ToColumnBinding(AstTableColumnBaseNode column, IFrameworkItem attribute, Context context)
        {
            return ToColumnBinding(column.Name, column, attribute, context);
        }

        /// <summary>
        /// ColumnID comes from columnName, while the error report names column.Name. The new
        /// ColumnSource's parent is parentItem.
        /// </summary>
        public static ColumnSource ToColumnBinding(String columnName, AstTableColumnBaseNode column, IFrameworkItem parentItem, Context context)
        {
            var newMeasure = new ColumnSource(parentItem);

            try
            {
                // Only ArgumentOutOfRangeException, which GetColumnDataType throws for unmapped
                // DbTypes, is caught. The error report casts the column's parent to AstTableNode
                // to name the table. The original exception is wrapped as
                // AlreadyReportedValidationException so that it is not reported a second time.
                newMeasure.DataType     = GetColumnDataType(column.DataType);
            }
            catch (ArgumentOutOfRangeException e)
            {
                context.RunnableContext.ValidationReporter.Report(Severity.Error, Resources.ErrorDataTypeNotSupported, column.DataType, ((AstTableNode)column.ParentItem).Name, column.Name);
                throw new AlreadyReportedValidationException(e);
            }

            // Only WChar bindings carry a size. For example, a String column of Length 50 gives
            // WChar and 50, a Guid column gives WChar and its Length, and an Int32 column gives 0.
            newMeasure.DataSize     = newMeasure.DataType == SourceDataType.WChar ? column.Length : 0;

            // When the column's parent is a table, that table is used. Otherwise the grandparent
            // is cast to AstTableNode, and that cast throws InvalidCastException if the
            // grandparent is not a table.
            var table = column.ParentItem as AstTableNode;
            var tableName = table != null ? table.DataSourceViewQualifiedName : ((AstTableNode)column.ParentItem.ParentItem).DataSourceViewQualifiedName;
            // XsiBindingType records the binding kind alongside the concrete ColumnBinding class.
            newMeasure.Source       = new ColumnBinding(newMeasure)
                {
                    TableID = tableName,
                    ColumnID = columnName,
                    XsiBindingType = XsiSourceBindingType.ColumnBinding
                };

            return newMeasure;
        }

        /// <summary>
        /// A row binding names only the table, with no column. Its column settings are fixed:
        /// Integer, size 4, Automatic null processing and Right trimming.
        /// </summary>
        public static ColumnSource ToRowBinding(AstTableNode table, IFrameworkItem parentItem)
        {
            var rowBinding = new ColumnSource(parentItem)
                {
                    DataType        = SourceDataType.Integer,
                    DataSize        = 4,
                    NullProcessing  = NullProcessing.Automatic,
                    Trimming        = Trimming.Right
                };

            rowBinding.Source = new RowBinding(rowBinding)
                {
                    TableID = table.DataSourceViewQualifiedName,
                    XsiBindingType = XsiSourceBindingType.RowBinding
                };

            return rowBinding;
        }

        /// <summary>
        /// Uses the DataType enum and GetDataType instead of SourceDataType. The column's parent is
        /// cast directly to AstTableNode, with no grandparent fallback. An unsupported DbType
        /// throws from here without being reported.
        /// </summary>
        public static DataItem ToDataItem(AstTableColumnBaseNode column, IFrameworkItem attribute)
        {
            var dataItem = new DataItem(attribute)
                {
                    DataType        = GetDataType(column.DataType)
                };
            // As with ColumnSource, only WChar items take the column's Length, and every other
            // type gets 0.
            dataItem.DataSize   = dataItem.DataType == DataType.WChar ? column.Length : 0;

            dataItem.Source     
                = new ColumnBinding(dataItem)
                {
                    TableID = ((AstTableNode)column.ParentItem).DataSourceViewQualifiedName,
                    ColumnID = column.Name,
                    XsiBindingType = XsiSourceBindingType.ColumnBinding
                };

            return dataItem;
        }

        /// <summary>
        /// All string-like types, plus Guid and Xml, map to WChar. Decimal and Double both map to
        /// Double, and every date and time variant maps to Date. Any other DbType, such as Object
        /// or VarNumeric, throws ArgumentOutOfRangeException, which ToColumnBinding catches and
        /// reports.
        /// </summary>
        private static SourceDataType GetColumnDataType(DbType dataType)
        {
            switch (dataType)
            {
                case DbType.Currency:
                {
                    return SourceDataType.Currency;
                }
                case DbType.Boolean:
                {
                    return SourceDataType.Boolean;
                }
                case DbType.SByte:
                {
                    return SourceDataType.TinyInt;
                }
                case DbType.Byte:
                {
                    return SourceDataType.UnsignedTinyInt;
                }
                case DbType.AnsiString:
                case DbType.Guid:
                case DbType.String:
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength:
                case DbType.Xml:
                {
                    return SourceDataType.WChar;
                }
                case DbType.Single:
                {
                    return SourceDataType.Single;
                }
                case DbType.Decimal:
                case DbType.Double:
                {
                    return SourceDataType.Double;
                }
                case DbType.Int16:
                {
                    return SourceDataType.SmallInt;
                }
                case DbType.Int32:
                {
                    return SourceDataType.Integer;
                }
                case DbType.Int64:
                {
                    return SourceDataType.BigInt;
                }
                case DbType.UInt16:
                {
                    return SourceDataType.UnsignedSmallInt;
                }
                case DbType.UInt32:
                {
                    return SourceDataType.UnsignedInt;
                }
                case DbType.UInt64:
                {
                    return SourceDataType.UnsignedBigInt;
                }
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                {
                    return SourceDataType.Date;
                }
                case DbType.Binary:
                {
                    return SourceDataType.Binary;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("dataType");
                }
            }
        }

        /// <summary>
        /// Same mapping as GetColumnDataType, but into DataType and without a Binary case, so a
        /// Binary column throws here while it maps successfully for a ColumnSource.
        /// </summary>
        private static DataType GetDataType(DbType dataType)
        {
            switch (dataType)
            {
                case DbType.Currency:
                {
                    return DataType.Currency;
                }
                case DbType.Boolean:
                {
                    return DataType.Boolean;
                }
                case DbType.SByte:
                {
                    return DataType.TinyInt;
                }
                case DbType.Byte:
                {
                    return DataType.UnsignedTinyInt;
                }
                case DbType.AnsiString:
                case DbType.Guid:
                case DbType.String:
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength:
                case DbType.Xml:
                {
                    return DataType.WChar;
                }
                case DbType.Single:
                {
                    return DataType.Single;
                }
                case DbType.Decimal:
                case DbType.Double:
                {
                    return DataType.Double;
                }
                case DbType.Int16:
                {
                    return DataType.SmallInt;
                }
                case DbType.Int32:
                {
                    return DataType.Integer;
                }
                case DbType.Int64:
                {
                    return DataType.BigInt;
                }
                case DbType.UInt16:
                {
                    return DataType.UnsignedSmallInt;
                }
                case DbType.UInt32:
                {
                    return DataType.UnsignedInt;
                }
                case DbType.UInt64:
                {
                    return DataType.UnsignedBigInt;
                }
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                {
                    return DataType.Date;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("dataType");
                }
            }
        }
    }
}
