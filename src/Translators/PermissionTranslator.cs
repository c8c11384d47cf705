/*
 * Turns permission nodes that reference a dimension or a cube into the emitter's permission
 * objects, grouping them so each principal gets one top-level permission per call. The two public
 * entry points walk the referencing items of the given node, build explicit permissions first,
 * then attach attribute, dimension and cell permissions to the permission already built for the
 * same principal, creating a default one only when none exists yet. A local counter runs across
 * all permissions created in one call and is appended to the principal's name to form ID and Name.
 * Every mapping from access enums to allowed values falls back to None and reports a warning
 * through the context's validation reporter when a value is not recognized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    /// <summary>
    /// Stateless helpers; each public call keeps its own dictionaries and counter, so nothing is
    /// shared between calls.
    /// </summary>
    internal static class PermissionTranslator
    {
        /// <summary>
        /// Collects dimension permissions for every principal that references the dimension
        /// directly or through one of its attributes, returning them in creation order.
        /// </summary>
        public static IEnumerable<DimensionPermission> ToDimensionPermissions(
    AstDimensionMetadataNode astDimensionMetadataNode,
    Dimension emitterDimension,
    Context context)
        {
            // Maps a principal to the permission its attribute permissions should be added to;
            // this is what merges attribute rules into a principal's existing permission.
            Dictionary<AstPrincipalNode, DimensionPermission> principalsToPermissions =
                new Dictionary<AstPrincipalNode, DimensionPermission>();
            // The returned list keeps creation order, which the dictionary does not provide.
            List<DimensionPermission> dimensionPermissions = new List<DimensionPermission>();

            // Shared by both passes so every created permission gets a distinct suffix, e.g.
            // principals "Sales" then "Audit" become "Sales1" and "Audit2".
            var counter = 0;
            // Explicit dimension permissions come first so the attribute pass finds them in the
            // dictionary instead of creating defaults.
            foreach
            (AstDatabaseDimensionPermissionNode permissionNode in
                astDimensionMetadataNode
                    .References.Select(i => i.ReferencingItem).OfType
                    <AstDatabaseDimensionPermissionNode>())
            {
                DimensionPermission dimensionPermission =
                    ToDimensionPermission(permissionNode, emitterDimension, ++counter, context);
                // If two permission nodes name the same principal, both stay in the list but the
                // dictionary keeps the later one for attribute permissions.
                principalsToPermissions[permissionNode.Principal] = dimensionPermission;

                dimensionPermissions.Add(dimensionPermission);
            }

            // Gathers attribute-level permission nodes from every attribute of the dimension,
            // flattened into one sequence.
            foreach
            (
                AstDatabaseDimensionAttributePermissionNode attributePermissionNode
                in
                astDimensionMetadataNode.Attributes.SelectMany(a => a.References).Select(
                    i => i.ReferencingItem).OfType<AstDatabaseDimensionAttributePermissionNode>())
            {
                DimensionPermission currentPermission;
                // A principal with only attribute rules has no permission yet, so one is created
                // on demand and reused for its later attribute rules.
                if (
                    !principalsToPermissions.TryGetValue(attributePermissionNode.Principal, out currentPermission))
                {
                    // The default permission grants Read only; the dimension metadata node is
                    // passed as its parent here, not the emitter dimension.
                    currentPermission =
                        ToDimensionPermission(attributePermissionNode.Principal, astDimensionMetadataNode, ++counter);
                    principalsToPermissions[attributePermissionNode.Principal] = currentPermission;

                    dimensionPermissions.Add(currentPermission);
                }

                // The attribute permission is parented to the principal's dimension permission and
                // added to that permission's collection.
                currentPermission.AttributePermissions.Add(ToAttributePermission(attributePermissionNode,
                                                                                 currentPermission));
            }


            // Empty when nothing references the dimension or its attributes.
            return dimensionPermissions;
        }

        /// <summary>
        /// Builds cube permissions in three passes (explicit cube permissions, per cube dimension
        /// permissions and their attribute permissions, then cell permissions), all attached to one
        /// permission per principal.
        /// </summary>
        public static IEnumerable<CubePermission> ToCubePermissions(AstCubeNode astCubeNode, Cube emitterCube,
                                                                    Context context)
        {
            // Principal to cube permission, shared by all three passes so a principal's dimension,
            // attribute and cell rules end up on the same cube permission.
            Dictionary<AstPrincipalNode, CubePermission> principalsToPermissions =
                new Dictionary<AstPrincipalNode, CubePermission>();
            List<CubePermission> cubePermissions = new List<CubePermission>();

            int counter = 0;

            // Processed first so later passes attach to these explicit permissions, keeping their
            // access settings, rather than to a default with Read and Write set to None.
            foreach (AstCubePermissionNode cubePermissionNode in astCubeNode.References.Select(i => i.ReferencingItem).OfType<AstCubePermissionNode>())
            {
                CubePermission cubePermission = ToCubePermission(cubePermissionNode, emitterCube, ++counter, context);
                principalsToPermissions[cubePermissionNode.Principal] = cubePermission;

                cubePermissions.Add(cubePermission);
            }

            // Each cube dimension is handled independently; its dimension permissions are kept
            // separate from those of other cube dimensions.
            foreach (AstCubeDimensionNode cubeDimension in astCubeNode.CubeDimensions)
            {
                // Reset for every cube dimension so attribute rules only attach to a dimension
                // permission of the same cube dimension.
                Dictionary<AstPrincipalNode, CubeDimensionPermission> cubeDimensionPrincipalsToPermissions =
                    new Dictionary<AstPrincipalNode, CubeDimensionPermission>();

                // Explicit cube dimension permissions are handled before attribute permissions of
                // the same cube dimension so those attach to them.
                foreach
                (AstCubeDimensionPermissionNode cubeDimensionPermissionNode in
                    cubeDimension.References.Select(i => i.ReferencingItem).OfType<AstCubeDimensionPermissionNode>())
                {
                    CubePermission currentCubePermission;
                    // A principal with a cube dimension rule but no cube permission gets a default
                    // cube permission, counted and added to the result.
                    if (
                        !principalsToPermissions.TryGetValue(cubeDimensionPermissionNode.Principal,
                                                             out currentCubePermission))
                    {
                        currentCubePermission = ToCubePermission(cubeDimensionPermissionNode.Principal, astCubeNode, ++counter);
                        principalsToPermissions[cubeDimensionPermissionNode.Principal] = currentCubePermission;

                        cubePermissions.Add(currentCubePermission);
                    }

                    // Each explicit node adds a new dimension permission; a later node for the
                    // same principal replaces the dictionary entry, so attribute rules go to the
                    // last one.
                    CubeDimensionPermission cubeDimensionPermission = ToCubeDimensionPermission(cubeDimensionPermissionNode, currentCubePermission, context);
                    cubeDimensionPrincipalsToPermissions[cubeDimensionPermissionNode.Principal] = cubeDimensionPermission;
                    currentCubePermission.DimensionPermissions.Add(cubeDimensionPermission);
                }

                // Attribute permissions need both a cube permission and a cube dimension
                // permission for the principal, created in that order when missing.
                foreach
                (AstCubeDimensionAttributePermissionNode cubeDimensionAttributePermissionNode in
                    cubeDimension.References.Select(i => i.ReferencingItem).OfType
                        <AstCubeDimensionAttributePermissionNode>())
                {
                    CubeDimensionPermission currentCubeDimensionPermission;
                    // First lookup is within this cube dimension; only when it fails does the code
                    // fall back to the cube-level dictionary.
                    if (
                        !cubeDimensionPrincipalsToPermissions.TryGetValue(
                            cubeDimensionAttributePermissionNode.Principal, out currentCubeDimensionPermission))
                    {
                        CubePermission currentCubePermission;
                        // Same on-demand creation as above, so an attribute rule alone still
                        // yields a full chain cube permission → dimension permission → attribute
                        // permission.
                        if (
                            !principalsToPermissions.TryGetValue(cubeDimensionAttributePermissionNode.Principal,
                                                                 out currentCubePermission))
                        {
                            currentCubePermission = ToCubePermission(cubeDimensionAttributePermissionNode.Principal,
                                                                     astCubeNode, ++counter);
                            principalsToPermissions[cubeDimensionAttributePermissionNode.Principal] =
                                currentCubePermission;

                            cubePermissions.Add(currentCubePermission);
                        }

                        // The default cube dimension permission grants Read, and is registered so
                        // further attribute rules for this principal and cube dimension reuse it.
                        currentCubeDimensionPermission = ToCubeDimensionPermission(cubeDimension, currentCubePermission);
                        cubeDimensionPrincipalsToPermissions[cubeDimensionAttributePermissionNode.Principal] =
                            currentCubeDimensionPermission;

                        currentCubePermission.DimensionPermissions.Add(currentCubeDimensionPermission);
                    }

                    // Reuses the database-dimension attribute mapping; the parent is the cube
                    // dimension permission rather than a dimension permission.
                    currentCubeDimensionPermission.AttributePermissions.Add(
                        ToAttributePermission(cubeDimensionAttributePermissionNode, currentCubeDimensionPermission));
                }
            }


            // Cell permissions run last and attach to the principal's cube permission, creating a
            // default one if the principal had no other rule.
            foreach (AstCubeCellPermissionNode cubeCellPermissionNode in astCubeNode.References.Select(i => i.ReferencingItem).OfType<AstCubeCellPermissionNode>())
            {
                CubePermission currentCubePermission;
                if (!principalsToPermissions.TryGetValue(cubeCellPermissionNode.Principal, out currentCubePermission))
                {
                    currentCubePermission = ToCubePermission(cubeCellPermissionNode.Principal, astCubeNode, ++counter);
                    principalsToPermissions[cubeCellPermissionNode.Principal] = currentCubePermission;

                    cubePermissions.Add(currentCubePermission);
                }

                // Adds zero to three cell permissions to the cube permission; nothing is returned.
                ToCellPermission(cubeCellPermissionNode, currentCubePermission);
            }

            // Lists the cube permissions in creation order, with each one's dimension, attribute
            // and cell permissions already attached.
            return cubePermissions;
        }

        /// <summary>
        /// Default dimension permission for a principal with no explicit dimension permission node:
        /// Read allowed, Write, ReadDefinition and Process off.
        /// </summary>
        private static DimensionPermission ToDimensionPermission(AstPrincipalNode principalNode,
            IFrameworkItem parentDimension, int counter)
        {
            return new DimensionPermission(parentDimension)
            {
                RoleID = principalNode.Name,
                CreatedTimestamp = DateTime.Now,
                ID = principalNode.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Name = principalNode.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                LastSchemaUpdate = DateTime.Now,
                Process = false,
                Description = string.Empty,
                ReadDefinition = PermissionAllowedValue.None,
                Read = PermissionAllowedValue.Allowed,
                Write = PermissionAllowedValue.None
            };
        }

        /// <summary>
        /// Maps an explicit dimension permission node, copying Process and translating
        /// ReadDefinition and Access into allowed values.
        /// </summary>
        private static DimensionPermission ToDimensionPermission(AstDatabaseDimensionPermissionNode permissionNode,
            IFrameworkItem parentDimension, int counter, Context context)
        {
            DimensionPermission dimensionPermission = new DimensionPermission(parentDimension);

            dimensionPermission.RoleID = permissionNode.Principal.Name;
            dimensionPermission.CreatedTimestamp = DateTime.Now;
            // ID and Name are identical: principal name followed by the counter in invariant
            // culture, so the suffix never gets culture-specific digits or separators.
            dimensionPermission.ID = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture);
            dimensionPermission.Name = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture);
            dimensionPermission.LastSchemaUpdate = DateTime.Now;
            dimensionPermission.Process = permissionNode.Process;
            dimensionPermission.Description = string.Empty;
            // A true flag maps to Allowed and false to None; no other value is produced here.
            dimensionPermission.ReadDefinition = permissionNode.ReadDefinition
                                                     ? PermissionAllowedValue.Allowed
                                                     : PermissionAllowedValue.None;
            // None gives no access, Read gives Read only, ReadWrite gives both; Write is never
            // allowed without Read.
            switch (permissionNode.Access)
            {
                case PermissionAccessType.None:
                    dimensionPermission.Read = PermissionAllowedValue.None;
                    dimensionPermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.Read:
                    dimensionPermission.Read = PermissionAllowedValue.Allowed;
                    dimensionPermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.ReadWrite:
                    dimensionPermission.Read = PermissionAllowedValue.Allowed;
                    dimensionPermission.Write = PermissionAllowedValue.Allowed;
                    break;
                // Unrecognized values deny both and emit a warning rather than throwing, so
                // emission continues.
                default:
                    dimensionPermission.Read = PermissionAllowedValue.None;
                    dimensionPermission.Write = PermissionAllowedValue.None;
                    context.RunnableContext.ValidationReporter.Report(Severity.Warning,
                                                                      "PermissionAccessType value {0} was not recognized.",
                                                                      permissionNode.Access);
                    break;
            }

            return dimensionPermission;
        }

        /// <summary>
        /// Default cube permission for a principal known only through dimension, attribute or cell
        /// rules: Read, Write, ReadSourceData and Process are all off.
        /// </summary>
        private static CubePermission ToCubePermission(AstPrincipalNode principalNode, IFrameworkItem parentCube, int counter)
        {
            return new CubePermission(parentCube)
            {
                RoleID = principalNode.Name,
                CreatedTimestamp = DateTime.Now,
                ID = principalNode.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Name = principalNode.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                LastSchemaUpdate = DateTime.Now,
                Process = false,
                Read = PermissionAllowedValue.None,
                Write = PermissionAllowedValue.None,
                ReadSourceData = PermissionAllowedValue.None
            };
        }

        /// <summary>
        /// Maps an explicit cube permission node; unlike the dimension variant it sets no
        /// ReadDefinition or Description.
        /// </summary>
        private static CubePermission ToCubePermission(AstCubePermissionNode permissionNode, IFrameworkItem parentCube, int counter, Context context)
        {
            CubePermission cubePermission = new CubePermission(parentCube);

            cubePermission.RoleID = permissionNode.Principal.Name;
            cubePermission.CreatedTimestamp = DateTime.Now;
            cubePermission.ID = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture);
            cubePermission.Name = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture);
            cubePermission.LastSchemaUpdate = DateTime.Now;
            cubePermission.Process = permissionNode.Process;

            // Same access mapping as the dimension case, including the warning on unrecognized
            // values.
            switch (permissionNode.Access)
            {
                case PermissionAccessType.None:
                    cubePermission.Read = PermissionAllowedValue.None;
                    cubePermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.Read:
                    cubePermission.Read = PermissionAllowedValue.Allowed;
                    cubePermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.ReadWrite:
                    cubePermission.Read = PermissionAllowedValue.Allowed;
                    cubePermission.Write = PermissionAllowedValue.Allowed;
                    break;
                default:
                    cubePermission.Read = PermissionAllowedValue.None;
                    cubePermission.Write = PermissionAllowedValue.None;
                    context.RunnableContext.ValidationReporter.Report(Severity.Warning,
                                                                      "PermissionAccessType value {0} was not recognized.",
                                                                      permissionNode.Access);
                    break;
            }

            // Drill-through access maps to ReadSourceData: Basic stays Basic,
            // DrillThroughAllColumns becomes Allowed, None and unrecognized values become None.
            switch (permissionNode.DrillThroughAccess)
            {
                case PermissionDrillThroughAccess.None:
                    cubePermission.ReadSourceData = PermissionAllowedValue.None;
                    break;
                case PermissionDrillThroughAccess.Basic:
                    cubePermission.ReadSourceData = PermissionAllowedValue.Basic;
                    break;
                case PermissionDrillThroughAccess.DrillThroughAllColumns:
                    cubePermission.ReadSourceData = PermissionAllowedValue.Allowed;
                    break;
                default:
                    cubePermission.ReadSourceData = PermissionAllowedValue.None;
                    context.RunnableContext.ValidationReporter.Report(Severity.Warning,
                                                                      "DrillThroughAccess value {0} was not recognized.",
                                                                      permissionNode.DrillThroughAccess);
                    break;
            }

            return cubePermission;
        }

        /// <summary>
        /// Default cube dimension permission for a principal whose only rules on this cube
        /// dimension are attribute rules: Read allowed, Write off.
        /// </summary>
        private static CubeDimensionPermission ToCubeDimensionPermission(AstCubeDimensionNode cubeDimensionNode,
            IFrameworkItem parentItem)
        {
            return new CubeDimensionPermission(parentItem)
            {
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionNode),
                Description = string.Empty,
                Read = PermissionAllowedValue.Allowed,
                Write = PermissionAllowedValue.None
            };
        }

        /// <summary>
        /// Maps an explicit cube dimension permission node, taking the cube dimension ID from the
        /// node's own cube dimension reference.
        /// </summary>
        private static CubeDimensionPermission ToCubeDimensionPermission(AstCubeDimensionPermissionNode cubeDimensionPermissionNode,
            IFrameworkItem parentItem, Context context)
        {
            CubeDimensionPermission cubeDimensionPermission = new CubeDimensionPermission(parentItem);

            // The ID comes from the cube dimension translator, so it matches the ID used when that
            // cube dimension is emitted.
            cubeDimensionPermission.CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionPermissionNode.CubeDimension);
            cubeDimensionPermission.Description = string.Empty;

            switch (cubeDimensionPermissionNode.Access)
            {
                case PermissionAccessType.None:
                    cubeDimensionPermission.Read = PermissionAllowedValue.None;
                    cubeDimensionPermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.Read:
                    cubeDimensionPermission.Read = PermissionAllowedValue.Allowed;
                    cubeDimensionPermission.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.ReadWrite:
                    cubeDimensionPermission.Read = PermissionAllowedValue.Allowed;
                    cubeDimensionPermission.Write = PermissionAllowedValue.Allowed;
                    break;
                default:
                    cubeDimensionPermission.Read = PermissionAllowedValue.None;
                    cubeDimensionPermission.Write = PermissionAllowedValue.None;
                    context.RunnableContext.ValidationReporter.Report(Severity.Warning,
                                                                      "PermissionAccessType value {0} was not recognized.",
                                                                      cubeDimensionPermissionNode.Access);
                    break;
            }

            return cubeDimensionPermission;
        }

        /// <summary>
        /// Shared by database dimension and cube dimension attribute permissions; the parent
        /// decides which permission it belongs to.
        /// </summary>
        private static AttributePermission ToAttributePermission(AstDatabaseDimensionAttributePermissionNode permissionNode,
            IFrameworkItem parentItem)
        {
            // The attribute is identified by its name; VisualTotals is stored as a byte, 1 when
            // the flag is set and 0 otherwise.
            var attributePermission = new AttributePermission(parentItem)
            {
                AttributeID = permissionNode.Attribute.Name,
                VisualTotals = permissionNode.VisualTotals ? (byte)1 : (byte)0
            };

            // Blank or whitespace member sets are skipped, leaving AllowedSet, DeniedSet and
            // DefaultMember at their initial values rather than empty strings.
            if (!permissionNode.AllowedMemberSet.IsNullOrWhiteSpace())
                attributePermission.AllowedSet = permissionNode.AllowedMemberSet;

            if (!permissionNode.DeniedMemberSet.IsNullOrWhiteSpace())
                attributePermission.DeniedSet = permissionNode.DeniedMemberSet;

            if (!permissionNode.DefaultMember.IsNullOrWhiteSpace())
                attributePermission.DefaultMember = permissionNode.DefaultMember;

            return attributePermission;
        }

        /// <summary>
        /// Adds one cell permission per non-blank expression in Read, ReadWrite, ReadContingent
        /// order, so a node with all three blank adds nothing.
        /// </summary>
        private static void ToCellPermission(AstCubeCellPermissionNode cellDimensionPermissionNode,
            CubePermission cubePermission)
        {
            // Each cell permission pairs an access kind with the node's expression text as given.
            if (!cellDimensionPermissionNode.ReadPermissions.IsNullOrWhiteSpace())
            {
                CellPermission cellPermission = new CellPermission(cubePermission);
                cellPermission.Access = CellPermissionAccess.Read;
                cellPermission.Expression = cellDimensionPermissionNode.ReadPermissions;

                cubePermission.CellPermissions.Add(cellPermission);
            }

            if (!cellDimensionPermissionNode.ReadWritePermissions.IsNullOrWhiteSpace())
            {
                CellPermission cellPermission = new CellPermission(cubePermission);
                cellPermission.Access = CellPermissionAccess.ReadWrite;
                cellPermission.Expression = cellDimensionPermissionNode.ReadWritePermissions;

                cubePermission.CellPermissions.Add(cellPermission);
            }

            if (!cellDimensionPermissionNode.ReadContingentPermissions.IsNullOrWhiteSpace())
            {
                CellPermission cellPermission = new CellPermission(cubePermission);
                cellPermission.Access = CellPermissionAccess.ReadContingent;
                cellPermission.Expression = cellDimensionPermissionNode.ReadContingentPermissions;

                cubePermission.CellPermissions.Add(cellPermission);
            }
        }

        /// <summary>
        /// Public mapping for a single data source permission; the caller supplies the counter, so
        /// keeping IDs unique across data source permissions is up to the caller.
        /// </summary>
        public static DataSourcePermission ToDataSourcePermission(AstDataSourcePermissionNode permissionNode, IFrameworkItem parentItem, int counter ,Context context)
        {
            // Process is always false here, and ReadDefinition follows the same true-to-Allowed
            // rule as dimension permissions.
            var dataSourcePerm = new DataSourcePermission(parentItem)
            {
                RoleID = permissionNode.Principal.Name,
                CreatedTimestamp = DateTime.Now,
                ID = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Name = permissionNode.Principal.Name + counter.ToString(System.Globalization.CultureInfo.InvariantCulture),
                LastSchemaUpdate = DateTime.Now,
                Process = false,
                Description = string.Empty,
                ReadDefinition = permissionNode.ReadDefinition
                                                     ? PermissionAllowedValue.Allowed
                                                     : PermissionAllowedValue.None
            };
            // Same access mapping and warning-on-unknown behavior as the dimension and cube cases.
            switch (permissionNode.Access)
            {
                case PermissionAccessType.None:
                    dataSourcePerm.Read = PermissionAllowedValue.None;
                    dataSourcePerm.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.Read:
                    dataSourcePerm.Read = PermissionAllowedValue.Allowed;
                    dataSourcePerm.Write = PermissionAllowedValue.None;
                    break;
                case PermissionAccessType.ReadWrite:
                    dataSourcePerm.Read = PermissionAllowedValue.Allowed;
                    dataSourcePerm.Write = PermissionAllowedValue.Allowed;
                    break;
                default:
                    dataSourcePerm.Read = PermissionAllowedValue.None;
                    dataSourcePerm.Write = PermissionAllowedValue.None;
                    context.RunnableContext.ValidationReporter.Report(Severity.Warning,
                                                                      "PermissionAccessType value {0} was not recognized.",
                                                                      permissionNode.Access);
                    break;
            }
            return dataSourcePerm;
        }
    }
}
