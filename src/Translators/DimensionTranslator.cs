/*
 * Builds the emitter model of one SSAS dimension from its AST metadata node. Scalar settings are
 * copied directly. Enum settings are mapped by member name through EnumTranslator. Nested pieces
 * are handed to their own translators: error configuration, language, proactive caching, data
 * source reference, permissions, attributes, hierarchies and translations. Each of those
 * translators receives the new dimension as its parent, so the dimension object must exist before
 * any of them run. The Context is passed only to the permission and attribute translators. The
 * finished dimension is returned with all its child collections filled.
 */
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class DimensionTranslator
    {
        public static Model.Dimension ToEmitterModel(AstDimensionMetadataNode astDimensionMetadataNode, Context context)
        {
            // The dimension is the root of this emitted tree, so it gets a null parent. The
            // namespace strings are fixed constants, identical for every dimension. Description
            // merges the node's description annotations through CombineAnnotations.
            var dimension = new Model.Dimension(null)
            {
                XsdNamespace                = "http://www.w3.org/2001/XMLSchema",
                XsiNamespace                = "http://www.w3.org/2001/XMLSchema-instance",
                Ddl2Namespace               = "http://schemas.microsoft.com/analysisservices/2003/engine/2",
                Ddl22Namespace              = "http://schemas.microsoft.com/analysisservices/2003/engine/2/2",
                Ddl100100Namespace          = "http://schemas.microsoft.com/analysisservices/2008/engine/100/100",
                DwdNamespace                = "http://schemas.microsoft.com/DataWarehouse/Designer/1.0",
                AttributeAllMemberName      = astDimensionMetadataNode.AttributeAllMemberName,
                Collation                   = astDimensionMetadataNode.Collation,
                CurrentStorageMode          = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.StorageMode, Model.StorageMode>(astDimensionMetadataNode.CurrentStorageMode),
                Description                 = astDimensionMetadataNode.CombineAnnotations(AnnotationType.Description, true),
                DimensionType               = EnumTranslator.Convert<SsasDimensionType, Model.DimensionType>(astDimensionMetadataNode.DimensionType),
            };

            // These assignments follow construction because several of them pass the new dimension
            // as parent, and an object initializer cannot refer to the object it is building.
            dimension.ErrorConfiguration = ErrorConfigurationTranslator.ToEmitterModel(astDimensionMetadataNode.ErrorConfiguration, dimension);
            // ID and Name both take SsasName, so they are always equal on an emitted dimension.
            dimension.ID = astDimensionMetadataNode.SsasName;
            dimension.Language = LanguageTranslator.ToEmitterModel(astDimensionMetadataNode.Language);
            dimension.MdxMissingMemberMode = EnumTranslator.Convert<Ixvatro.Languages.Biml.Dimension.MdxMissingMemberMode, Model.MdxMissingMemberMode>(astDimensionMetadataNode.MdxMissingMemberMode);
            dimension.Name = astDimensionMetadataNode.SsasName;
            dimension.ProactiveCaching = ProactiveCachingTranslator.ToEmitterModel(astDimensionMetadataNode.ProactiveCaching, dimension);
            dimension.ProcessingGroup = EnumTranslator.Convert<Ixvatro.Languages.Biml.Dimension.ProcessingGroup, Model.ProcessingGroup>(astDimensionMetadataNode.ProcessingGroup);
            dimension.ProcessingMode = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ProcessingMode, Model.ProcessingMode>(astDimensionMetadataNode.ProcessingMode);
            dimension.ProcessingPriority = astDimensionMetadataNode.ProcessingPriority;
            // Table.Connection is read with no null check, so a node without a table throws here.
            dimension.Source = DataSourceTranslator.GetDataSourceReference(astDimensionMetadataNode.Table.Connection, dimension);
            dimension.StorageMode = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.StorageMode, Model.StorageMode>(astDimensionMetadataNode.StorageMode);
            dimension.UnknownMember = EnumTranslator.Convert<SsasUnknownMember, Model.UnknownMember>(astDimensionMetadataNode.UnknownMember);
            dimension.UnknownMemberName = astDimensionMetadataNode.UnknownMemberName;
            dimension.WriteEnabled = astDimensionMetadataNode.WriteEnabled;

            dimension.DimensionPermissions.AddRange(PermissionTranslator.ToDimensionPermissions(astDimensionMetadataNode, dimension, context));

            // Convert all AttributeAllMemberTranslations
            foreach (var attributeAllMemberTranslation in astDimensionMetadataNode.AttributeAllMemberTranslations)
            {
                // Each collection keeps the AST order, since items are appended one at a time as
                // they are enumerated.
                dimension.AttributeAllMemberTranslations.Add(TranslationTranslator.ToTranslation(attributeAllMemberTranslation, dimension));
            }
            
            // Convert all Attributes
            foreach (var attribute in astDimensionMetadataNode.Attributes)
            {
                dimension.Attributes.Add(AttributeTranslator.ToEmitterModel(attribute, dimension, context));
            }

            // Convert all Hierarchies
            foreach (var hierarchy in astDimensionMetadataNode.AttributeHierarchies)
            {
                dimension.Hierarchies.Add(HierarchyTranslator.ToEmitterModel(hierarchy, dimension));
            }

            // Convert all Translations
            foreach (var translation in astDimensionMetadataNode.Translations)
            {
                dimension.Translations.Add(TranslationTranslator.ToTranslation(translation, dimension));
            }

            return dimension;
        }
    }
}
