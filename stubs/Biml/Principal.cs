// Stand-in for the Biml language model's permissions (Ixvatro.Languages.Biml.Principal): what a principal may do on data sources, databases, cubes and dimensions.
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Principal
{
    public enum PermissionAccessType
    {
        None,
        Read,
        ReadWrite
    }

    public enum PermissionDrillThroughAccess
    {
        None,
        Basic,
        DrillThroughAllColumns
    }

    /// <summary>A permission of the principal it is defined under.</summary>
    public abstract class AstPermissionBaseNode : AstNode
    {
        protected AstPermissionBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstPrincipalNode Principal => FirstParent<AstPrincipalNode>();
    }

    public class AstDataSourcePermissionNode : AstPermissionBaseNode
    {
        public AstDataSourcePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDbConnectionNode Connection { get; set; }

        public PermissionAccessType Access { get; set; }

        public bool ReadDefinition { get; set; }
    }

    public class AstAnalysisDatabasePermissionNode : AstPermissionBaseNode
    {
        public AstAnalysisDatabasePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool FullControl { get; set; }

        public bool Process { get; set; }

        public bool ReadDefinition { get; set; }
    }

    public class AstCubePermissionNode : AstPermissionBaseNode
    {
        public AstCubePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeNode Cube { get; set; }

        public PermissionAccessType Access { get; set; }

        public PermissionDrillThroughAccess DrillThroughAccess { get; set; }

        public bool Process { get; set; }
    }

    public class AstCubeCellPermissionNode : AstPermissionBaseNode
    {
        public AstCubeCellPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeNode Cube { get; set; }

        /// <summary>MDX expression of the cells that may be read.</summary>
        public string ReadPermissions { get; set; }

        public string ReadWritePermissions { get; set; }

        public string ReadContingentPermissions { get; set; }
    }

    public class AstCubeDimensionPermissionNode : AstPermissionBaseNode
    {
        public AstCubeDimensionPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }

        public PermissionAccessType Access { get; set; }
    }

    public class AstDatabaseDimensionPermissionNode : AstPermissionBaseNode
    {
        public AstDatabaseDimensionPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDimensionMetadataNode Dimension { get; set; }

        public PermissionAccessType Access { get; set; }

        public bool Process { get; set; }

        public bool ReadDefinition { get; set; }
    }

    public class AstDatabaseDimensionAttributePermissionNode : AstPermissionBaseNode
    {
        public AstDatabaseDimensionAttributePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }

        /// <summary>MDX set of the members that may be seen.</summary>
        public string AllowedMemberSet { get; set; }

        public string DeniedMemberSet { get; set; }

        public string DefaultMember { get; set; }

        public bool VisualTotals { get; set; }
    }

    /// <summary>An attribute permission that applies to one cube dimension only.</summary>
    public class AstCubeDimensionAttributePermissionNode : AstDatabaseDimensionAttributePermissionNode
    {
        public AstCubeDimensionAttributePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }
    }
}
