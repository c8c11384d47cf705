/*
 * Turns a measure group's cube dimension binding into the emitter's MeasureGroupDimension subtype,
 * choosing the subtype by the binding node's runtime type. Fact bindings become degenerate
 * dimensions, reference bindings become referenced dimensions, many-to-many bindings become
 * many-to-many dimensions, and regular and plain bindings become regular dimensions. All except
 * the many-to-many result carry one granularity attribute. For fact, regular and plain bindings,
 * that attribute's key columns are bound through ColumnSourceTranslator using the shared Context.
 * Each result gets its XsiMeasureGroupDimensionType set, and a binding of any other type is
 * reported as an error and yields null.
 */
namespace Ixvatro.Biml.SsasEmitter.Translators
{
    using System.Linq;
    using Ixvatro.Biml;
    using Ixvatro.Biml.SsasEmitter.IR;
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Utility.Extensions;

    internal static class MeasureGroupDimensionTranslator
    {
        /// <summary>
        /// The type checks run in a fixed order with `as` casts, and the first match wins, so
        /// reordering them could change which translation a node gets if one binding type derives
        /// from another. Context is passed only to the branches that bind columns or report errors.
        /// </summary>
        public static MeasureGroupDimension ToMeasureGroupDimension(AstCubeDimensionBindingBaseNode astCubeDimensionBindingBaseNode, IFrameworkItem parentItem, Context context)
        {
            var astCubeDimensionFactBindingNode = astCubeDimensionBindingBaseNode as AstCubeDimensionFactBindingNode;
            if (astCubeDimensionFactBindingNode != null)
            {
                return ToFactBinding(astCubeDimensionFactBindingNode, parentItem, context);
            }

            var astCubeDimensionReferenceBindingNode = astCubeDimensionBindingBaseNode as AstCubeDimensionReferenceBindingNode;
            if (astCubeDimensionReferenceBindingNode != null)
            {
                return ToReferenceBinding(astCubeDimensionReferenceBindingNode, parentItem);
            }

            var astCubeDimensionManyToManyBindingNode = astCubeDimensionBindingBaseNode as AstCubeDimensionManyToManyBindingNode;
            if (astCubeDimensionManyToManyBindingNode != null)
            {
                return ToManyToManyBinding(astCubeDimensionManyToManyBindingNode, parentItem);
            }

            var astCubeDimensionRegularBindingNode = astCubeDimensionBindingBaseNode as AstCubeDimensionRegularBindingNode;
            if (astCubeDimensionRegularBindingNode != null)
            {
                return ToRegularBinding(astCubeDimensionRegularBindingNode, parentItem, context);
            }

            var astCubeDimensionBinding = astCubeDimensionBindingBaseNode as AstCubeDimensionBindingNode;
            if (astCubeDimensionBinding != null)
            {
                return ToMeasureGroupRegularDimension(astCubeDimensionBinding.CubeDimension, astCubeDimensionBinding.FactColumn, parentItem, context);
            }

            // No known binding type matched. The enclosing measure group is looked up only to name
            // it in the error, with "Unknown" used when there is none, and the caller receives
            // null for this binding.
            var measureGroup = astCubeDimensionBindingBaseNode.FirstParent<AstCubeMeasureGroupNode>();
            context.RunnableContext.ValidationReporter.Report(astCubeDimensionBindingBaseNode, Severity.Error, "The object type of a CubeDimensionBinding in measure group {0} was not recognized. Please contact Ixvatro support for a resolution.", measureGroup == null ? "Unknown" : measureGroup.Name);

            return null;
        }

        private static MeasureGroupDimension ToFactBinding(AstCubeDimensionFactBindingNode cubeDimensionFactBinding, IFrameworkItem parentItem, Context context)
        {
            // A fact binding is modelled as a degenerate dimension with Many cardinality, keyed
            // from the dimension's own attribute columns.
            MeasureGroupDegenerateDimension measureGroupDegenerateDimension = new MeasureGroupDegenerateDimension(parentItem)
            {
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionFactBinding.CubeDimension),
                Cardinality = Cardinality.Many,
                XsiMeasureGroupDimensionType = XsiMeasureGroupDimensionType.DegenerateMeasureGroupDimension
            };
            var granularityAttribute = new MeasureGroupDimensionAttribute(measureGroupDegenerateDimension)
            {
                AttributeType = MeasureGroupDimensionAttributeType.Granularity
            };
            // The granularity attribute is the first dimension attribute whose usage is Key. Its
            // key columns come from that attribute's KeyColumns, not from anything on the binding.
            var astGranularityAttribute = cubeDimensionFactBinding.CubeDimension.Dimension.Attributes.FirstOrDefault(a => a.AttributeUsage == SsasAttributeUsage.Key);
            granularityAttribute.AttributeID = astGranularityAttribute.Name;

            foreach (var keyColumn in astGranularityAttribute.KeyColumns)
            {
                granularityAttribute.KeyColumns.Add(ColumnSourceTranslator.ToColumnBinding(keyColumn.Column, granularityAttribute, context));
            }
            measureGroupDegenerateDimension.Attributes.Add(granularityAttribute);

            return measureGroupDegenerateDimension;
        }

        private static MeasureGroupDimension ToRegularBinding(AstCubeDimensionRegularBindingNode astCubeDimensionRegularBindingNode, IFrameworkItem parentItem, Context context)
        {
            // This is the only translation here that tolerates a missing CubeDimension: it leaves
            // CubeDimensionID null instead of calling ToCubeDimensionID.
            var cubeDimensionID = astCubeDimensionRegularBindingNode.CubeDimension == null ? null : CubeDimensionTranslator.ToCubeDimensionID(astCubeDimensionRegularBindingNode.CubeDimension);

            MeasureGroupRegularDimension measureGroupRegularDimension = new MeasureGroupRegularDimension(parentItem)
            {
                CubeDimensionID = cubeDimensionID,
                Cardinality = Cardinality.Many
            };
            var granularityAttribute = new MeasureGroupDimensionAttribute(measureGroupRegularDimension)
            {
                AttributeType = MeasureGroupDimensionAttributeType.Granularity
            };
            // The binding names its granularity attribute explicitly, so no search by Key usage is
            // done here.
            var astGranularityAttribute = astCubeDimensionRegularBindingNode.GranularityAttribute;
            granularityAttribute.AttributeID = astGranularityAttribute.Name;

            // Each measure group column becomes one key column, in binding order. For example, two
            // listed columns give a composite key of two columns.
            foreach (var measureGroupColumn in astCubeDimensionRegularBindingNode.MeasureGroupColumns)
            {
                granularityAttribute.KeyColumns.Add(ColumnSourceTranslator.ToColumnBinding(measureGroupColumn.Column, granularityAttribute, context));
            }

            measureGroupRegularDimension.Attributes.Add(granularityAttribute);
            measureGroupRegularDimension.XsiMeasureGroupDimensionType = XsiMeasureGroupDimensionType.RegularMeasureGroupDimension;

            return measureGroupRegularDimension;
        }

        private static MeasureGroupDimension ToManyToManyBinding(AstCubeDimensionManyToManyBindingNode cubeDimensionManyToManyBinding, IFrameworkItem parentItem)
        {
            // A many-to-many dimension refers to its intermediate measure group by Name and gets
            // no granularity attribute or cardinality here.
            MeasureGroupManyToManyDimension measureGroupManyToManyDimension = new MeasureGroupManyToManyDimension(parentItem)
            {
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionManyToManyBinding.CubeDimension),
                MeasureGroupID = cubeDimensionManyToManyBinding.IntermediateMeasureGroup.Name,
                DirectSlice = cubeDimensionManyToManyBinding.DirectSlice,
                XsiMeasureGroupDimensionType = XsiMeasureGroupDimensionType.ManyToManyMeasureGroupDimension
            };

            return measureGroupManyToManyDimension;
        }

        /// <summary>
        /// This method serves plain bindings through the dispatcher and is also public. Here,
        /// reference is the fact table column that points at the dimension.
        /// </summary>
        public static MeasureGroupDimension ToMeasureGroupRegularDimension(AstCubeDimensionNode astDimensionNode, AstTableColumnBaseNode reference, IFrameworkItem parentItem, Context context)
        {
            MeasureGroupRegularDimension measureGroupdimension = new MeasureGroupRegularDimension(parentItem)
            {
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(astDimensionNode),
                Cardinality = Cardinality.Many
            };

            var attribute = new MeasureGroupDimensionAttribute(measureGroupdimension)
            {
                AttributeType = MeasureGroupDimensionAttributeType.Granularity
            };

            // As with fact bindings, the granularity attribute is the first dimension attribute
            // whose usage is Key.
            var dimensionAttribute = astDimensionNode.Dimension.Attributes.FirstOrDefault(item => item.AttributeUsage == SsasAttributeUsage.Key);

            attribute.AttributeID = dimensionAttribute.Name;

            var tableReference = reference as AstTableColumnTableReferenceBaseNode;
            // Key columns are bound only when the fact column is a table reference whose foreign
            // table has the same schema-qualified name as the dimension's table. Otherwise the
            // granularity attribute is added with no key columns.
            if (tableReference != null && tableReference.ForeignTable.SchemaQualifiedName == astDimensionNode.Dimension.Table.SchemaQualifiedName)
            {
                var multipleColumnTableReference = tableReference as AstMultipleColumnTableReferenceNode;

                if (multipleColumnTableReference != null)
                {
                    // For a multi-column reference, every merged column of the owning table that
                    // shares the same group name becomes a key column, so a two-column composite
                    // foreign key yields two key columns in AllMergedColumns order. The cast
                    // assumes the column's parent is an AstTableNode.
                    var multipleTableReferences = ((AstTableNode)reference.ParentItem).AllMergedColumns
                                                        .OfType<AstMultipleColumnTableReferenceNode>()
                                                        .Where(multiColumn => multiColumn.MultipleColumnTableReferenceGroupName == multipleColumnTableReference.MultipleColumnTableReferenceGroupName);

                    foreach (var column in multipleTableReferences)
                    {
                        attribute.KeyColumns.Add(ColumnSourceTranslator.ToColumnBinding(column.Name, column, attribute, context));
                    }
                }
                else
                {
                    // A single-column reference binds the referencing column itself as the only
                    // key column.
                    attribute.KeyColumns.Add(ColumnSourceTranslator.ToColumnBinding(tableReference, attribute, context));
                }
            }

            measureGroupdimension.Attributes.Add(attribute);

            measureGroupdimension.XsiMeasureGroupDimensionType = XsiMeasureGroupDimensionType.RegularMeasureGroupDimension;

            return measureGroupdimension;
        }

        private static MeasureGroupDimension ToReferenceBinding(AstCubeDimensionReferenceBindingNode cubeDimensionReferenceBinding, IFrameworkItem emitterMeasureGroup)
        {
            // A referenced dimension reaches the fact data through an intermediate cube dimension
            // rather than through fact columns.
            MeasureGroupReferencedDimension measureGroupReferencedDimension = new MeasureGroupReferencedDimension(emitterMeasureGroup);
            measureGroupReferencedDimension.CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionReferenceBinding.CubeDimension);
            MeasureGroupDimensionAttribute attribute = new MeasureGroupDimensionAttribute(measureGroupReferencedDimension);
            attribute.AttributeType = MeasureGroupDimensionAttributeType.Granularity;
            // The granularity attribute is the first Key-usage attribute of the target dimension
            // and gets no key columns, because the join is described by the intermediate IDs set
            // below.
            var dimensionAttribute = cubeDimensionReferenceBinding.CubeDimension.Dimension.Attributes.FirstOrDefault(item => item.AttributeUsage == SsasAttributeUsage.Key);
            attribute.AttributeID = dimensionAttribute.Name;
            measureGroupReferencedDimension.Attributes.Add(attribute);
            // The intermediate ID uses the same helper so that it matches the ID
            // CubeDimensionTranslator gives that cube dimension.
            measureGroupReferencedDimension.IntermediateCubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionReferenceBinding.IntermediateCubeDimension);
            measureGroupReferencedDimension.IntermediateGranularityAttributeID = cubeDimensionReferenceBinding.IntermediateAttribute.Name;
            measureGroupReferencedDimension.Cardinality = Cardinality.Many;
            // Materialized true maps to Regular materialization, and false maps to Indirect.
            measureGroupReferencedDimension.Materialization = cubeDimensionReferenceBinding.Materialized ? ReferenceMeasureGroupDimensionMaterialization.Regular : ReferenceMeasureGroupDimensionMaterialization.Indirect;
            measureGroupReferencedDimension.XsiMeasureGroupDimensionType = XsiMeasureGroupDimensionType.ReferenceMeasureGroupDimension;

            return measureGroupReferencedDimension;
        }
    }
}
