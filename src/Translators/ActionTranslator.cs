/*
 * Converts cube action nodes from the Biml syntax tree into the emitter's action model objects.
 * ToEmitterModel picks a builder by the node's runtime subtype (standard, report or drillthrough),
 * then copies the properties all three share, along with translations, onto the result. Standard
 * and report actions turn their textual Target into a bracketed member name through
 * GetActionTarget, which splits dotted names and looks them up in the node's symbol table.
 * Drillthrough actions instead resolve a measure group target and turn each column into a measure
 * or cube attribute binding. A reference that cannot be resolved is reported to the context's
 * validation reporter, and then AlreadyReportedValidationException is thrown.
 */
using System;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Cube.Action;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.MeasureGroup;
using Ixvatro.Utility.Extensions;
using Action = Ixvatro.Biml.SsasEmitter.Model.Action;
using ActionInvocation = Ixvatro.Languages.Biml.Cube.Action.ActionInvocation;
using ActionTargetType = Ixvatro.Languages.Biml.Cube.Action.ActionTargetType;
using ActionType = Ixvatro.Languages.Biml.Cube.Action.ActionType;
using AstCubeNode = Ixvatro.Languages.Biml.Cube.AstCubeNode;
using AstMeasureNode = Ixvatro.Languages.Biml.Fact.AstMeasureNode;
using DrillthroughAction = Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction;
using ReportAction = Ixvatro.Biml.SsasEmitter.Model.ReportAction;
using ReportActionParameter = Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter;
using StandardAction = Ixvatro.Biml.SsasEmitter.Model.StandardAction;
using XsiSourceBindingType = Ixvatro.Biml.SsasEmitter.Model.XsiSourceBindingType;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    /// <summary>
    /// Holds no state; each emitter object is built with the emitter node it belongs under passed
    /// to its constructor.
    /// </summary>
    internal static class ActionTranslator
    {
        /// <summary>
        /// Returns a fully populated action for any of the three supported subtypes.
        /// parentEmitterNode becomes the parent of the new action, and context supplies the
        /// validation reporter used when a reference fails.
        /// </summary>
        public static Action ToEmitterModel(AstActionNode astActionNode,
            IFrameworkItem parentEmitterNode, Context context)
        {
            // Stays null until one of the subtype branches below matches.
            Action emitterModel = null;

            // The subtypes are tested in a fixed order (standard, report, then drillthrough), and
            // the first successful cast decides which builder runs.
            AstStandardActionNode standardAction = astActionNode as AstStandardActionNode;

            if (standardAction != null)
            {
                emitterModel = ToStandardAction(standardAction, parentEmitterNode, context);
            }
            else
            {
                AstReportActionNode reportAction = astActionNode as AstReportActionNode;

                if (reportAction != null)
                {
                    emitterModel = ToReportAction(reportAction, parentEmitterNode, context);
                }
                else
                {
                    AstDrillThroughActionNode drillthroughAction = astActionNode as AstDrillThroughActionNode;

                    if (drillthroughAction != null)
                    {
                        emitterModel = ToDrillThroughAction(drillthroughAction, parentEmitterNode, context);
                    }
                }
            }

            // Any other AstActionNode subtype, or a builder returning null, ends here. The message
            // names the action and its enclosing cube, found with FirstParent.
            if (emitterModel == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Action {0} in cube {1} is not of a recognized type.", 
                    astActionNode.Name, astActionNode.FirstParent<AstCubeNode>().Name));
            }

            // Shared properties are copied after the subtype-specific object exists, so every kind
            // of action gets them the same way.
            emitterModel.Application = astActionNode.Application;
            emitterModel.Caption = astActionNode.Caption;
            emitterModel.CaptionIsMdx = astActionNode.CaptionIsMdx;
            emitterModel.Condition = astActionNode.Condition;
            // The description is not a single field; it is built from the node's Description
            // annotations.
            emitterModel.Description = astActionNode.CombineAnnotations(AnnotationType.Description, true);
            // ID and Name both come from the AST node's Name, so the emitted ID equals the name.
            emitterModel.ID = astActionNode.Name;
            emitterModel.Name = astActionNode.Name;
            // Invocation is mapped from the language enum to the model enum of the same name.
            emitterModel.Invocation = EnumTranslator.Convert<
                ActionInvocation, Model.ActionInvocation>(astActionNode.Invocation);

            // Each translation is created with emitterModel as its parent, which is why this loop
            // has to run after the action is built.
            foreach (var translation in astActionNode.Translations)
            {
                emitterModel.Translations.Add(TranslationTranslator.ToTranslation(translation, emitterModel));
            }

            return emitterModel;
        }

        /// <summary>
        /// Builds a drillthrough action. The target names a single measure group or all of them,
        /// and every listed column must resolve to a binding or the method throws.
        /// </summary>
        private static DrillthroughAction ToDrillThroughAction(
            AstDrillThroughActionNode astDrillThroughActionNode, IFrameworkItem parentEmitterNode, Context context)
        {
            // Unlike the other kinds, a drillthrough action always targets Cells, whatever the AST
            // node says.
            DrillthroughAction emitterDrillThroughActionNode = new DrillthroughAction(parentEmitterNode)
            {
                XsiActionType = XsiActionType.DrillThroughAction,
                ActionType = Model.ActionType.DrillThrough,
                Default = astDrillThroughActionNode.Default,
                MaximumRows = astDrillThroughActionNode.MaximumRows,
                TargetType = Model.ActionTargetType.Cells
            };

            // An empty or whitespace-only Target, or the literal "All Measure Groups", means no
            // specific measure group is targeted.
            if (astDrillThroughActionNode.Target.IsNullOrWhiteSpace() || astDrillThroughActionNode.Target == "All Measure Groups")

            {
                // The empty-string target is assigned only when the AST Target is non-null; a null
                // Target leaves the emitter's Target at whatever DrillthroughAction starts with.
                if (astDrillThroughActionNode.Target != null)
                    emitterDrillThroughActionNode.Target = string.Empty;
            }
            else
            {
                // The lookup is keyed by type and name, so only a cube measure group with this
                // name can match here.
                IReferenceableItem targetMeasureGroup = astDrillThroughActionNode.SymbolTable[
                    typeof (AstCubeMeasureGroupNode), astDrillThroughActionNode.Target];

                if (targetMeasureGroup != null)
                {
                    // The resolved item's Name is used. For example, a target "Internet Sales"
                    // becomes MeasureGroupMeasures("Internet Sales").
                    emitterDrillThroughActionNode.Target = string.Format(CultureInfo.InvariantCulture,
                        "MeasureGroupMeasures(\"{0}\")", targetMeasureGroup.Name);
                }
                else
                {
                    // The failure is recorded against the Target property before the exception is
                    // thrown, so the exception carries no message of its own.
                    UnboundReferencesValidator.ReportUnboundReference(astDrillThroughActionNode,
                        "Target", astDrillThroughActionNode.Target, "Cube Measure Group",
                        astDrillThroughActionNode.Target, context.RunnableContext.ValidationReporter);

                    // The exception type tells callers the problem was already reported.
                    throw new AlreadyReportedValidationException();
                }
            }

            // Each column is tried in turn as a plain measure name, a plain attribute name, a
            // "measureGroup.measure" path and a "cubeDimension.attribute" path. The first match
            // wins, and a column that matches none of them stops the whole action.
            foreach (string columnReference in astDrillThroughActionNode.Columns)
            {
                // The cast assumes that anything the symbol table returns for the AstMeasureNode
                // key is an AstMeasureNode.
                AstMeasureNode measureReference = (AstMeasureNode) astDrillThroughActionNode.SymbolTable[
                    typeof (AstMeasureNode), columnReference];

                if (measureReference != null)
                {
                    emitterDrillThroughActionNode.Columns.Add(ToMeasureBinding(measureReference, emitterDrillThroughActionNode));
                }
                else
                {
                    // Only reached when no measure has this name, so a measure takes precedence
                    // over an attribute with the same name.
                    AstAttributeNode attribute = (AstAttributeNode)astDrillThroughActionNode.SymbolTable[
                        typeof(AstAttributeNode), columnReference];

                    if (attribute != null)
                    {
                        // The action's ParentItem is cast to AstCubeNode, so a drillthrough action
                        // whose parent is not a cube fails with an InvalidCastException here.
                        emitterDrillThroughActionNode.Columns.Add(ToCubeAttributeBinding(attribute, 
                            (AstCubeNode) astDrillThroughActionNode.ParentItem, emitterDrillThroughActionNode));
                    }
                    else
                    {
                        // Not an attribute or a measure, maybe it is a measure group referenced measure or an attribute
                        // in a fully qualified manner.
                        int lastDotIndex = columnReference.LastIndexOf(".", StringComparison.CurrentCulture);
                        // The split happens at the last dot. For "Internet Sales.Amount" the
                        // prefix is "Internet Sales". With no dot, lastDotIndex is -1 and the
                        // prefix is the whole string.
                        string prefix = lastDotIndex < 0 ? columnReference : columnReference.Substring(0, lastDotIndex);

                        // The prefix is tried as a measure group first, then as a cube dimension
                        // in the else branch.
                        AstCubeMeasureGroupNode measureGroup = (AstCubeMeasureGroupNode)astDrillThroughActionNode.SymbolTable[
                            typeof(AstCubeMeasureGroupNode),
                            prefix];

                        if (measureGroup != null)
                        {
                            // lastDotIndex + 1 is 0 when there is no dot, so the member name is
                            // then the whole column reference.
                            string measureName = columnReference.Substring(lastDotIndex + 1);

                            // Only measures referenced by this measure group are searched, and
                            // references whose Measure is null are skipped.
                            AstMeasureReferenceNode measureReferenceNode = measureGroup.Measures.FirstOrDefault(item =>
                                item.Measure != null && item.Measure.Name == measureName);

                            if (measureReferenceNode != null)
                            {
                                emitterDrillThroughActionNode.Columns.Add(ToMeasureBinding(measureReferenceNode.Measure, emitterDrillThroughActionNode));
                            }
                            else
                            {
                                UnboundReferencesValidator.ReportUnboundReference(astDrillThroughActionNode,
                                    "Columns", columnReference, "Target Column", columnReference,
                                    context.RunnableContext.ValidationReporter);

                                throw new AlreadyReportedValidationException();
                            }
                        }
                        else
                        {
                            // Reached only when the prefix names no measure group.
                            AstCubeDimensionNode cubeDimension = (AstCubeDimensionNode) astDrillThroughActionNode.SymbolTable[
                                typeof(AstCubeDimensionNode), prefix];

                            if (cubeDimension != null)
                            {
                                string attributeName = columnReference.Substring(lastDotIndex + 1);

                                // Only attributes listed on the cube dimension are searched;
                                // attributes of the underlying dimension that are not listed do
                                // not match.
                                AstCubeAttributeReferenceNode attributeReference = cubeDimension.Attributes.FirstOrDefault(item =>
                                    item.Attribute != null && item.Attribute.Name == attributeName);

                                if (attributeReference != null)
                                {
                                    emitterDrillThroughActionNode.Columns.Add(ToCubeAttributeBinding(attributeReference.Attribute,
                                        cubeDimension, (AstCubeNode)astDrillThroughActionNode.ParentItem,
                                        emitterDrillThroughActionNode));
                                }
                                else
                                {
                                    UnboundReferencesValidator.ReportUnboundReference(astDrillThroughActionNode,
                                        "Columns", columnReference, "Target Column", columnReference,
                                        context.RunnableContext.ValidationReporter);

                                    throw new AlreadyReportedValidationException();
                                }
                            }
                            else
                            {
                                // A prefix that is neither a measure group nor a cube dimension is
                                // reported in the same way as an unknown member name.
                                UnboundReferencesValidator.ReportUnboundReference(astDrillThroughActionNode,
                                    "Columns", columnReference, "Target Column", columnReference,
                                    context.RunnableContext.ValidationReporter);

                                throw new AlreadyReportedValidationException();
                            }
                        }
                    }
                }
            }

            return emitterDrillThroughActionNode;
        }

        /// <summary>
        /// Used when the cube dimension is already known from a qualified column path. Its cube
        /// dimension ID comes from CubeDimensionTranslator.
        /// </summary>
        private static DataBinding ToCubeAttributeBinding(AstAttributeNode attributeNode,
            AstCubeDimensionNode cubeDimensionNode, AstCubeNode astCubeNode, IFrameworkItem parentItem)
        {
            return new CubeAttributeBinding(parentItem)
            {
                XsiBindingType = Model.XsiSourceBindingType.CubeAttributeBinding,
                CubeID = astCubeNode.Name,
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(cubeDimensionNode),
                AttributeID = attributeNode.Name,
                Type = Model.CubeAttributeBindingType.All
            };
        }

        /// <summary>
        /// Used for an unqualified attribute name. The cube dimension is the first one in the cube
        /// whose dimension name matches the attribute's dimension, so when a dimension appears more
        /// than once in the cube, its first appearance is used.
        /// </summary>
        private static DataBinding ToCubeAttributeBinding(AstAttributeNode attributeNode,
            AstCubeNode astCubeNode, IFrameworkItem parentItem)
        {
            return new CubeAttributeBinding(parentItem)
            {
                XsiBindingType = Model.XsiSourceBindingType.CubeAttributeBinding,
                CubeID = astCubeNode.Name,
                CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(astCubeNode.CubeDimensions.FirstOrDefault(p => p.Dimension.Name == attributeNode.Dimension.Name)),
                AttributeID = attributeNode.Name,
                Type = Model.CubeAttributeBindingType.All
            };
        }

        /// <summary>
        /// The binding refers to the measure only by its Name.
        /// </summary>
        private static MeasureBinding ToMeasureBinding(AstMeasureNode measureNode, IFrameworkItem parentItem)
        {
            return new MeasureBinding(parentItem)
            {
                XsiBindingType = XsiSourceBindingType.MeasureBinding,
                MeasureID = measureNode.Name
            };
        }

        /// <summary>
        /// Builds a report action. The target string is resolved through GetActionTarget before the
        /// parameter lists are filled.
        /// </summary>
        private static ReportAction ToReportAction(
            AstReportActionNode astReportActionNode, IFrameworkItem parentEmitterNode, Context context)
        {
            ReportAction emitterReportActionNode = new ReportAction(parentEmitterNode)
            {
                XsiActionType = XsiActionType.ReportAction,
                ActionType = Model.ActionType.Report,
                ReportServer = astReportActionNode.ReportServer,
                Path = astReportActionNode.Path,
                TargetType = EnumTranslator.Convert<ActionTargetType, Model.ActionTargetType>(
                    astReportActionNode.TargetType),
                Target = GetActionTarget(astReportActionNode, context),
            };

            // Report parameters and format parameters are kept in separate lists, each in the same
            // order as in the AST.
            foreach (AstReportActionParameterMappingNode parameterMapping in astReportActionNode.ReportParameters)
            {
                emitterReportActionNode.ReportParameters.Add(ToReportParameter(parameterMapping, emitterReportActionNode));
            }

            foreach (AstReportActionParameterMappingNode formatParameterMapping in astReportActionNode.ReportFormatParameters)
            {
                emitterReportActionNode.ReportFormatParameters.Add(ToReportParameter(formatParameterMapping, emitterReportActionNode));
            }

            return emitterReportActionNode;
        }

        /// <summary>
        /// Maps the action's target type to the target string the emitter expects. Some types need
        /// a symbol table lookup, and those lookups throw after reporting when they fail.
        /// </summary>
        private static string GetActionTarget(AstActionNode astActionNode, Context context)
        {
            switch (astActionNode.TargetType)
            {
                case ActionTargetType.AttributeMembers:
                    return TranslateAttributeMembersTarget(astActionNode, context);
                case ActionTargetType.Cells:
                    // A Cells target carries no name, so the empty string is returned.
                    return string.Empty;
                case ActionTargetType.Cube:
                    // A Cube target uses the fixed CURRENTCUBE keyword instead of a name.
                    return "CURRENTCUBE";
                case ActionTargetType.DimensionMembers:
                    return TranslateDimensionMemberTarget(astActionNode, context);
                case ActionTargetType.Hierarchy:
                // Hierarchy and HierarchyMembers produce the same string; the distinction travels
                // separately in TargetType.
                case ActionTargetType.HierarchyMembers:
                    return TranslateHierarchyTarget(astActionNode, context);
                case ActionTargetType.Level:
                // Level and LevelMembers also share one name format.
                case ActionTargetType.LevelMembers:
                    return TranslateLevelTarget(astActionNode, context);
            }

            // Any target type not listed above gives an empty target.
            return string.Empty;
        }

        /// <summary>
        /// Accepts "cube.dimension.hierarchy" or "dimension.hierarchy" and returns
        /// "[cubeDimension].[hierarchyOrAttribute]".
        /// </summary>
        private static string TranslateHierarchyTarget(AstActionNode astActionNode, Context context)
        {
            string[] targetParts = astActionNode.Target.Split(".".ToCharArray());
            // GetUpperBound(0) is the last index, one less than the number of parts;
            // "Sales.Date.Calendar" gives 2 and "Date.Calendar" gives 1.
            int index = targetParts.GetUpperBound(0);

            // Only two or three parts are accepted; any other count falls through to the
            // report-and-throw at the end.
            if (index <= 2 && index >= 1)
            {
                string cubeName = index == 2 ? targetParts[0] : astActionNode.FirstParent<AstCubeNode>().Name;
                string cubeDimensionName = index == 2 ? targetParts[1] : targetParts[0];
                string attributeOrHierarchyName = index == 2 ? targetParts[2] : targetParts[1];
                // With two parts, the enclosing cube's name is supplied. For example,
                // "Date.Calendar" inside cube Sales looks up the key "Sales.Date".
                AstCubeDimensionNode cubeDimension = (AstCubeDimensionNode)astActionNode.SymbolTable[
                    typeof (AstCubeDimensionNode),
                    string.Format(CultureInfo.InvariantCulture, "{0}.{1}", cubeName, cubeDimensionName)];

                AstDimensionHierarchyNode hierarchy = null;

                // If the cube dimension lists no hierarchies, the underlying dimension's attribute
                // hierarchies are searched. Otherwise only the hierarchies the cube dimension
                // lists are searched.
                if (cubeDimension != null)
                {
                    // This depends on whether we are dealing with an attribute hierarchy or a standard hierarchy
                    hierarchy = (cubeDimension.Hierarchies.Count == 0) ?
                        cubeDimension.Dimension.AttributeHierarchies.FirstOrDefault(item =>
                            item.Name == attributeOrHierarchyName) :
                        cubeDimension.Hierarchies.Select(item => item.DimensionHierarchy).FirstOrDefault(item =>
                            item.Name == attributeOrHierarchyName);
                }

                AstAttributeNode attribute = null;

                // The last name part is tried as an attribute only when no hierarchy matched, with
                // the same rule that an empty cube list falls back to the underlying dimension.
                if (cubeDimension != null && hierarchy == null)
                {
                    attribute = (cubeDimension.Attributes.Count == 0) ?
                        cubeDimension.Dimension.Attributes.FirstOrDefault(item =>
                            item.Name == attributeOrHierarchyName) :
                        cubeDimension.Attributes.Select(item => item.Attribute).FirstOrDefault(item =>
                            item.Name == attributeOrHierarchyName);
                }

                // The cube dimension's name is used, not the dimension's name, and a hierarchy is
                // preferred over an attribute. Example: "[Order Date].[Calendar]".
                if (cubeDimension != null && (hierarchy != null || attribute != null))
                {
                    return string.Format(CultureInfo.InvariantCulture,
                        @"[{0}].[{1}]", cubeDimension.Name,
                        hierarchy == null ? attribute.Name : hierarchy.Name);
                }
            }

            // Reached for a wrong number of parts, a missing cube dimension, or a name that is
            // neither a hierarchy nor an attribute.
            UnboundReferencesValidator.ReportUnboundReference(astActionNode,
                "Target", astActionNode.Target, "Action Target", astActionNode.Target,
                context.RunnableContext.ValidationReporter);

            throw new AlreadyReportedValidationException();
        }

        /// <summary>
        /// The whole Target is used as the lookup key without splitting, and the result is the
        /// bracketed cube dimension name, e.g. "[Date]".
        /// </summary>
        private static string TranslateDimensionMemberTarget(AstActionNode astActionNode, Context context)
        {
            AstCubeDimensionNode cubeDimension = (AstCubeDimensionNode)astActionNode.SymbolTable[
                    typeof(AstCubeDimensionNode), astActionNode.Target];

            if (cubeDimension != null)
            {
                return string.Format(CultureInfo.InvariantCulture,
                    @"[{0}]", cubeDimension.Name);
            }

            UnboundReferencesValidator.ReportUnboundReference(astActionNode,
                "Target", astActionNode.Target, "Action Target", astActionNode.Target,
                context.RunnableContext.ValidationReporter);

            throw new AlreadyReportedValidationException();
        }

        /// <summary>
        /// Accepts "cube.dimension.hierarchy.level" or "dimension.hierarchy.level" and returns
        /// "[cubeDimension].[hierarchy].[level]".
        /// </summary>
        private static string TranslateLevelTarget(AstActionNode astActionNode, Context context)
        {
            string[] targetParts = astActionNode.Target.Split(".".ToCharArray());
            int index = targetParts.GetUpperBound(0);

            // Needs three or four parts, so GetUpperBound gives 2 or 3.
            // "Sales.Date.Calendar.Month" gives 3, and the three-part form takes its cube name
            // from the enclosing cube.
            if (index <= 3 && index >= 2)
            {
                string cubeName = index == 3 ? targetParts[0] : astActionNode.FirstParent<AstCubeNode>().Name;
                string cubeDimensionName = index == 3 ? targetParts[1] : targetParts[0];
                string hierarchyName = index == 3 ? targetParts[2] : targetParts[1];
                string levelName = index == 3 ? targetParts[3] : targetParts[2];
                AstCubeDimensionNode cubeDimension = (AstCubeDimensionNode) astActionNode.SymbolTable[
                    typeof (AstCubeDimensionNode),
                    string.Format(CultureInfo.InvariantCulture, "{0}.{1}", cubeName, cubeDimensionName)];

                AstDimensionHierarchyNode hierarchy = null;

                if (cubeDimension != null)
                {
                    // This depends on whether we are dealing with an attribute hierarchy or a standard hierarchy
                    hierarchy = (cubeDimension.Hierarchies.Count == 0) ?
                        cubeDimension.Dimension.AttributeHierarchies.FirstOrDefault(item => 
                            item.Name == hierarchyName) :
                        cubeDimension.Hierarchies.Select(item => item.DimensionHierarchy).FirstOrDefault(item =>
                            item.Name == hierarchyName);
                }

                AstDimensionHierarchyLevelNode level = null;

                if (hierarchy != null)
                {
                    // The level is searched only within the hierarchy that was found; there is no
                    // fallback to attributes here.
                    level = hierarchy.Levels.FirstOrDefault(item => item.Name == levelName);
                }

                // All three lookups must succeed. For example, cube dimension Date, hierarchy
                // Calendar and level Month give "[Date].[Calendar].[Month]".
                if (cubeDimension != null && hierarchy != null && level != null)
                {
                    return string.Format(CultureInfo.InvariantCulture,
                        @"[{0}].[{1}].[{2}]", cubeDimension.Name, hierarchy.Name, level.Name);
                }
            }

            UnboundReferencesValidator.ReportUnboundReference(astActionNode,
                "Target", astActionNode.Target, "Action Target", astActionNode.Target,
                context.RunnableContext.ValidationReporter);

            throw new AlreadyReportedValidationException();
        }

        /// <summary>
        /// Accepts "cube.dimension.attribute" or "dimension.attribute" and returns
        /// "[cubeDimension].[attribute]".
        /// </summary>
        private static string TranslateAttributeMembersTarget(AstActionNode astActionNode, Context context)
        {
            string[] targetParts = astActionNode.Target.Split(".".ToCharArray());
            int index = targetParts.GetUpperBound(0);

            if (index <= 2 && index >= 1)
            {
                string cubeName = index == 2 ? targetParts[0] : astActionNode.FirstParent<AstCubeNode>().Name;
                string cubeDimensionName = index == 2 ? targetParts[1] : targetParts[0];
                string attributeName = index == 2 ? targetParts[2] : targetParts[1];
                AstCubeDimensionNode cubeDimension = (AstCubeDimensionNode) astActionNode.SymbolTable[
                    typeof (AstCubeDimensionNode),
                    string.Format(CultureInfo.InvariantCulture, "{0}.{1}", cubeName, cubeDimensionName)];

                // Attribute references listed on the cube dimension are searched first, whether or
                // not the list is empty.
                AstCubeAttributeReferenceNode attributeReference = cubeDimension == null ? null : cubeDimension.Attributes.FirstOrDefault(item =>
                                    item.Attribute.Name == attributeName);

                // If no listed reference matches, the underlying dimension's full attribute list
                // is searched. This differs from the hierarchy methods, which fall back only when
                // the cube list is empty.
                AstAttributeNode attribute = attributeReference == null ? 
                    (cubeDimension == null ? null : cubeDimension.Dimension.Attributes.FirstOrDefault(item => item.Name == attributeName)) : 
                    attributeReference.Attribute;

                // A non-null attribute implies the cube dimension was found, because both lookup
                // branches require it.
                if (attribute != null)
                {
                    return String.Format(CultureInfo.InvariantCulture,
                        @"[{0}].[{1}]", cubeDimension.Name, attribute.Name);
                }
            }

            UnboundReferencesValidator.ReportUnboundReference(astActionNode,
                "Target", astActionNode.Target, "Action Target", astActionNode.Target,
                context.RunnableContext.ValidationReporter);

            throw new AlreadyReportedValidationException();
        }

        /// <summary>
        /// Copies the parameter's name and value unchanged onto a new parameter under the given
        /// parent.
        /// </summary>
        private static ReportActionParameter ToReportParameter(AstReportActionParameterMappingNode astReportActionParameterMappingNode,
            IFrameworkItem parentItem)
        {
            return new ReportActionParameter(parentItem)
            {
                Name = astReportActionParameterMappingNode.Name,
                Value = astReportActionParameterMappingNode.Value
            };
        }

        /// <summary>
        /// Builds a standard action. Its action type and target type are converted from the
        /// language enums, and its expression is copied as written.
        /// </summary>
        private static StandardAction ToStandardAction(
            AstStandardActionNode astStandardActionNode, IFrameworkItem parentEmitterNode, Context context)
        {
            // GetActionTarget runs inside the initializer, so a target that fails to resolve
            // throws before this object is returned.
            StandardAction emitterStandardActionNode = new StandardAction(parentEmitterNode)
            {
                XsiActionType = XsiActionType.StandardAction,
                ActionType = 
                    EnumTranslator.Convert<ActionType, Model.ActionType>(
                        astStandardActionNode.ActionType),
                Expression = astStandardActionNode.Expression,
                TargetType = EnumTranslator.Convert<
                    ActionTargetType, Model.ActionTargetType>(astStandardActionNode.TargetType),
                Target = GetActionTarget(astStandardActionNode, context)
            };

            return emitterStandardActionNode;
        }
    }
}
