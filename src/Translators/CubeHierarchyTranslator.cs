/*
 * Builds emitter-model cube hierarchies from dimension hierarchy AST nodes. A plain hierarchy gets
 * fixed defaults: fully optimized, enabled and visible. A hierarchy reference is first built the
 * same way, and then its optimization state, enabled flag and visibility are overwritten from the
 * reference node.
 */
#region Namespaces

using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml.Dimension;

#endregion Namespaces

namespace Ixvatro.Biml.SsasEmitter.Translators
{

    internal static class CubeHierarchyTranslator
    {
        public static CubeHierarchy ToEmitterModel(AstDimensionHierarchyNode astHierarchyNode, IFrameworkItem parentEmitterDimension)
        {
            return new CubeHierarchy(parentEmitterDimension) 
            {                                      
                HierarchyID       = astHierarchyNode.Name, 
                                        
                OptimizedState    = OptimizedState.FullyOptimized,

                Enabled           = true,
                Visible           = true
            };
        }

        public static CubeHierarchy ToEmitterModel(AstDimensionHierarchyReferenceNode astHierarchyRefNode, IFrameworkItem parentEmitterDimension)
        {
            // Reuses the plain-hierarchy overload, so the ID and parent come from the referenced
            // hierarchy; the three assignments below then replace its defaults.
            var hierarchy = ToEmitterModel(astHierarchyRefNode.DimensionHierarchy, parentEmitterDimension);

            hierarchy.OptimizedState = EnumTranslator.Convert<Languages.Biml.Cube.SsasOptimizedState,OptimizedState>(astHierarchyRefNode.OptimizedState);

            hierarchy.Enabled   = astHierarchyRefNode.Enabled;
            hierarchy.Visible   = astHierarchyRefNode.Visible;

            return hierarchy;
        }
    }
}
