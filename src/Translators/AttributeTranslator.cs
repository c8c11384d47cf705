/*
 * Builds an emitter-model Attribute from an AST attribute node. Plain properties are copied
 * directly, and enum-typed settings go through EnumTranslator. Column references become
 * ColumnSource bindings through ColumnSourceTranslator. Relationships are collected from the
 * owning dimension's relationship list, and translations come from TranslationTranslator. The
 * Context argument is used only by the column-binding calls, which need it to report unsupported
 * column data types.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Dimension;
using Attribute = Ixvatro.Biml.SsasEmitter.Model.Attribute;
using AttributeHierarchyOptimizedState = Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState;
using Cube = Ixvatro.Languages.Biml.Cube;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class AttributeTranslator
    {
        /// <summary>
        /// Name is used as both ID and Name, and the new attribute's parent is
        /// parentEmitterDimension. A column with an unsupported data type makes the column-binding
        /// calls below report an error and throw, so no attribute is returned.
        /// </summary>
        public static Attribute ToEmitterModel(AstAttributeNode astAttributeNode, Flow.FlowFramework.Model.IFrameworkItem parentEmitterDimension, Context context)
        {
            var attribute = new Attribute(parentEmitterDimension)
                                {
                                    ID                             = astAttributeNode.Name,
                                    Name                           = astAttributeNode.Name,
                                    AttributeHierarchyDisplayFolder= astAttributeNode.AttributeHierarchyDisplayFolder,
                                    AttributeHierarchyEnabled      = astAttributeNode.AttributeHierarchyEnabled,
                                    AttributeHierarchyOptimizedState=
                                        EnumTranslator.Convert<Cube.SsasOptimizedState, AttributeHierarchyOptimizedState>(astAttributeNode.AttributeHierarchyOptimizedState),
                                    AttributeHierarchyOrdered      = astAttributeNode.AttributeHierarchyOrdered,
                                    AttributeHierarchyVisible      = astAttributeNode.AttributeHierarchyVisible,
                                    AttributeUsage                 =
                                        EnumTranslator.Convert<Cube.SsasAttributeUsage, AttributeUsage>(astAttributeNode.AttributeUsage),
                                    AttributeType                  =
                                        EnumTranslator.Convert<Cube.SsasAttributeType, AttributeType>(astAttributeNode.AttributeType),
                                    IsAggregatable                 = astAttributeNode.IsAggregatable,
                                    EstimatedCount                 = astAttributeNode.EstimatedCount,
                                    OrderBy                        = EnumTranslator.Convert<Cube.SsasOrderBy, AttributeOrderBy>(astAttributeNode.OrderBy)
                                };

            // When no order-by attribute is given, OrderByAttributeID is left unassigned.
            if (astAttributeNode.OrderByAttribute != null)
            {
                attribute.OrderByAttributeID = astAttributeNode.OrderByAttribute.Name;
            }

            attribute.DefaultMember                 = astAttributeNode.DefaultMember;
            // An empty combined annotation is normalised to null, so an attribute with no
            // documentation gets a null Description rather than an empty string.
            var description                         = astAttributeNode.CombineAnnotations(AnnotationType.Documentation);
            attribute.Description                   = String.IsNullOrEmpty(description) ? null : description;
            attribute.DiscretizationBucketCount     = astAttributeNode.DiscretizationBucketCount;
            attribute.DiscretizationMethod          =
                EnumTranslator.Convert<Cube.SsasAttributeDiscretizationMethod, AttributeDiscretizationMethod>(astAttributeNode.DiscretizationMethod);
            attribute.GroupingBehavior              = EnumTranslator.Convert<Cube.SsasGroupingBehavior, AttributeGroupingBehavior>(astAttributeNode.GroupingBehavior);
            attribute.InstanceSelection             =
                EnumTranslator.Convert<Cube.SsasAttributeInstanceSelection, AttributeInstanceSelection>(astAttributeNode.InstanceSelection);
            attribute.MemberNamesUnique             = astAttributeNode.MemberNamesUnique;
            attribute.MembersWithData               = EnumTranslator.Convert<Cube.SsasAttributeMembersWithData, AttributeMembersWithData>(astAttributeNode.MembersWithData);
            attribute.MembersWithDataCaption        = astAttributeNode.MembersWithDataCaption;
            attribute.NamingTemplate                = astAttributeNode.NamingTemplate;
            attribute.RootMemberIf                  = EnumTranslator.Convert<Cube.SsasAttributeRootMemberIf, AttributeRootMemberIf>(astAttributeNode.RootMemberIf);

            // Key columns use the overload without the string override, so each keeps the type
            // mapped from its DbType or from its SsasDataType setting.
            foreach (var keyColumn in astAttributeNode.KeyColumns)
            {
                attribute.KeyColumns.Add(ColumnSourceTranslator.ToColumnBinding(keyColumn, attribute, context));
            }

            if (astAttributeNode.NameColumn != null)
            {
                // Passing true forces the binding's DataType to WChar after any other type choice.
                // For example, an Int32 name column is first mapped to Integer and then set to
                // WChar.
                attribute.NameColumn = ColumnSourceTranslator.ToColumnBinding(astAttributeNode.NameColumn, attribute, true, context);
            }

            if (astAttributeNode.ValueColumn != null)
            {
                attribute.ValueColumn = ColumnSourceTranslator.ToColumnBinding(astAttributeNode.ValueColumn, attribute, true, context);
            }

            if (astAttributeNode.UnaryOperatorColumn != null)
            {
                // The unary operator and custom rollup columns, like key columns, keep their
                // mapped source type rather than being forced to a string type.
                attribute.UnaryOperatorColumn = ColumnSourceTranslator.ToColumnBinding(astAttributeNode.UnaryOperatorColumn, attribute, context);
            }

            if (astAttributeNode.CustomRollupColumn != null)
            {
                attribute.CustomRollupColumn = ColumnSourceTranslator.ToColumnBinding(astAttributeNode.CustomRollupColumn, attribute, context);
            }

            if (astAttributeNode.CustomRollupPropertiesColumn != null)
            {
                attribute.CustomRollupPropertiesColumn = ColumnSourceTranslator.ToColumnBinding(astAttributeNode.CustomRollupPropertiesColumn, attribute, context);
            }

            // Relationships are stored on the dimension, so each one is attached only to the
            // attribute that is its ParentAttribute. The child is referenced by its Name. The
            // dimension's full relationship list is scanned once for every attribute that is
            // translated.
            foreach (var relationship in astAttributeNode.Dimension.Relationships)
            {
                if (relationship.ParentAttribute != astAttributeNode)
                {
                    continue;
                }

                var emitterRelationship = new AttributeRelationship(attribute)
                                              {
                                                  Name = relationship.Name,
                                                  AttributeID = relationship.ChildAttribute.Name,
                                                  Cardinality = ConvertCardinality(relationship.Cardinality),
                                                  RelationshipType = EnumTranslator.Convert<RelationshipType, AttributeRelationshipType>(relationship.RelationshipType),
                                                  Visible = relationship.Visible
                                              };
                attribute.AttributeRelationships.Add(emitterRelationship);
            }

            foreach (var translation in astAttributeNode.Translations)
            {
                attribute.Translations.Add(TranslationTranslator.ToAttributeTranslation(translation, attribute));
            }

            return attribute;
        }

        /// <summary>
        /// Maps the two known cardinalities explicitly. Any other value throws
        /// ArgumentOutOfRangeException, which nothing here catches, so it propagates to the caller
        /// of ToEmitterModel.
        /// </summary>
        private static Model.Cardinality ConvertCardinality(CardinalityType cardinalityType)
        {
            switch (cardinalityType)
            {
                case CardinalityType.One:
                {
                    return Model.Cardinality.One;
                }
                case CardinalityType.Many:
                {
                    return Model.Cardinality.Many;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("cardinalityType");
                }
            }
        }
    }
}
