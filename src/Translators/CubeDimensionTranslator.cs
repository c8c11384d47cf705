/*
 * Converts an AST cube dimension node into the emitter's CubeDimension: it copies the scalar
 * settings, converts the three enum settings into the emitter model's enums, and fills attributes,
 * hierarchies and translations through per-item translators that each receive the new dimension as
 * their parent. If the cube dimension lists no attributes or no hierarchies of its own, the ones
 * from its underlying dimension are used instead. ToCubeDimensionID is public because measure
 * group translators also use it to refer to a cube dimension, so both sides must derive the ID the
 * same way.
 */
namespace Ixvatro.Biml.SsasEmitter.Translators
{
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Utility.Extensions;
    using AggregationUsage = Ixvatro.Languages.Biml.Cube.AggregationUsage;
    using HierarchyUniqueNameStyle = Ixvatro.Languages.Biml.Cube.HierarchyUniqueNameStyle;
    using MemberUniqueNameStyle = Ixvatro.Languages.Biml.Cube.MemberUniqueNameStyle;

    internal static class CubeDimensionTranslator
    {
        public static CubeDimension ToEmitterModel(AstCubeDimensionNode astCubeDimensionNode, IFrameworkItem parentEmitterNode)
        {
            // The dimension is created under parentEmitterNode, and every child built below is
            // created with cubeDimension as its parent.
            CubeDimension cubeDimension = new CubeDimension(parentEmitterNode);
            cubeDimension.AllMemberAggregationUsage = EnumTranslator.Convert<AggregationUsage, Model.AggregationUsage>(astCubeDimensionNode.AllMemberAggregationUsage);
            // DimensionID ties this cube dimension to its database dimension through that
            // dimension's SsasName, not through its Name.
            cubeDimension.DimensionID = astCubeDimensionNode.Dimension.SsasName;
            cubeDimension.HierarchyUniqueNameStyle = EnumTranslator.Convert<HierarchyUniqueNameStyle, Model.HierarchyUniqueNameStyle>(astCubeDimensionNode.HierarchyUniqueNameStyle);
            // The ID goes through ToCubeDimensionID so that measure group bindings, which call the
            // same helper, produce the identical ID.
            cubeDimension.ID = ToCubeDimensionID(astCubeDimensionNode);
            cubeDimension.MemberUniqueNameStyle = EnumTranslator.Convert<MemberUniqueNameStyle, Model.MemberUniqueNameStyle>(astCubeDimensionNode.MemberUniqueNameStyle);
            cubeDimension.Name = astCubeDimensionNode.Name;
            cubeDimension.Visible = astCubeDimensionNode.Visible;

            // An empty attribute list means nothing was selected, so every attribute of the
            // underlying dimension is used. For example, a dimension with five attributes and a
            // cube dimension listing two gives two attributes, while listing none gives all five.
            if (astCubeDimensionNode.Attributes.Count == 0)
            {
                foreach (var attribute in astCubeDimensionNode.Dimension.Attributes)
                {
                    cubeDimension.Attributes.Add(CubeAttributeTranslator.ToEmitterModel(attribute, cubeDimension));
                }
            }
            else
            {
                foreach (var attribute in astCubeDimensionNode.Attributes)
                {
                    cubeDimension.Attributes.Add(CubeAttributeTranslator.ToEmitterModel(attribute, cubeDimension));
                }
            }

            // Hierarchies use the same fallback, taking the dimension's AttributeHierarchies when
            // the cube dimension lists none.
            if (astCubeDimensionNode.Hierarchies.Count == 0)
            {
                foreach (var hierarchy in astCubeDimensionNode.Dimension.AttributeHierarchies)
                {
                    cubeDimension.Hierarchies.Add(CubeHierarchyTranslator.ToEmitterModel(hierarchy, cubeDimension));
                }
            }
            else
            {
                foreach (var hierarchy in astCubeDimensionNode.Hierarchies)
                {
                    cubeDimension.Hierarchies.Add(CubeHierarchyTranslator.ToEmitterModel(hierarchy, cubeDimension));
                }
            }

            // Translations have no fallback: only the cube dimension's own translations are
            // copied.
            foreach (var translation in astCubeDimensionNode.Translations)
            {
                cubeDimension.Translations.Add(TranslationTranslator.ToTranslation(translation, cubeDimension));
            }

            return cubeDimension;
        }

        public static string ToCubeDimensionID(AstCubeDimensionNode astCubeDimensionNode)
        {
            // The explicit Id is used unless IsNullOrWhiteSpace reports it as blank, in which case
            // the Name becomes the ID.
            return !astCubeDimensionNode.Id.IsNullOrWhiteSpace() ? astCubeDimensionNode.Id : astCubeDimensionNode.Name;
        }
    }
}
