// Stand-in for the Biml language model's tables (Ixvatro.Languages.Biml.Table): schemas, tables, columns, keys, table references and principals.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Principal;

namespace Ixvatro.Languages.Biml.Table
{
    public enum ViewType
    {
        Physical,
        Logical
    }

    public enum PrincipalType
    {
        WindowsUser,
        WindowsGroup,
        SqlLogin,
        SqlUser,
        RemainingPrincipals
    }

    public class AstSchemaNode : AstNamedNode
    {
        public AstSchemaNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstTableNode : AstNamedNode
    {
        private string _ssasName;

        public AstTableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstSchemaNode Schema { get; set; }

        public AstDbConnectionNode Connection { get; set; }

        public AstTableViewNode View { get; set; }

        public List<AstTableColumnBaseNode> Columns { get; } = new List<AstTableColumnBaseNode>();

        public List<AstTableKeyBaseNode> Keys { get; } = new List<AstTableKeyBaseNode>();

        /// <summary>The dimension and measure group metadata of the table.</summary>
        public List<AstNode> AnalysisMetadata { get; } = new List<AstNode>();

        /// <summary>The name the table has in Analysis Services; the table's name when not set.</summary>
        public string SsasName
        {
            get => _ssasName ?? Name;
            set => _ssasName = value;
        }

        public string SchemaName => Schema?.Name;

        public string SchemaQualifiedName => Schema == null ? "[" + Name + "]" : "[" + Schema.Name + "].[" + Name + "]";

        /// <summary>The table's ID in a data source view: schema and name joined by an underscore.</summary>
        public string DataSourceViewQualifiedName => Schema == null ? Name : Schema.Name + "_" + Name;

        public IEnumerable<AstTableColumnBaseNode> AllMergedColumns => Columns;

        public IEnumerable<AstTableKeyBaseNode> AllMergedKeys => Keys;

        /// <summary>The primary key, else the first unique key.</summary>
        public AstTableKeyBaseNode PreferredKey => (AstTableKeyBaseNode)Keys.OfType<AstTablePrimaryKeyNode>().FirstOrDefault() ?? Keys.FirstOrDefault(k => k.Unique);
    }

    public class AstTableViewNode : AstNode
    {
        public AstTableViewNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public ViewType ViewType { get; set; }

        public string SelectSql { get; set; }
    }

    public abstract class AstTableColumnBaseNode : AstNamedNode
    {
        protected AstTableColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public DbType DataType { get; set; } = DbType.Int32;

        /// <summary>The length of a string or binary column; -1 when not limited.</summary>
        public int Length { get; set; } = -1;

        public bool IsNullable { get; set; }

        public bool IsIdentityColumn { get; set; }

        public bool IsAssignable { get; set; } = true;

        /// <summary>The expression of a computed column.</summary>
        public string Computed { get; set; }
    }

    public class AstTableColumnNode : AstTableColumnBaseNode
    {
        public AstTableColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool IsSsasNamedCalculation { get; set; }
    }

    public abstract class AstTableColumnTableReferenceBaseNode : AstTableColumnBaseNode
    {
        protected AstTableColumnTableReferenceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string ForeignKeyNameOverride { get; set; }

        /// <summary>The table the column points at.</summary>
        public abstract AstTableNode ForeignTable { get; }
    }

    /// <summary>A single column that references the key of another table.</summary>
    public class AstTableColumnTableReferenceNode : AstTableColumnTableReferenceBaseNode
    {
        public AstTableColumnTableReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The referenced table.</summary>
        public AstTableNode Table { get; set; }

        public override AstTableNode ForeignTable => Table;
    }

    /// <summary>One column of a reference that spans several columns, grouped by name.</summary>
    public class AstMultipleColumnTableReferenceNode : AstTableColumnTableReferenceBaseNode
    {
        public AstMultipleColumnTableReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string MultipleColumnTableReferenceGroupName { get; set; }

        /// <summary>The column of the referenced table this column matches.</summary>
        public AstTableColumnBaseNode ForeignColumn { get; set; }

        public override AstTableNode ForeignTable => ForeignColumn?.FirstParent<AstTableNode>();
    }

    public abstract class AstTableKeyBaseNode : AstNamedNode
    {
        protected AstTableKeyBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool Unique { get; set; }

        public List<AstTableKeyColumnNode> Columns { get; } = new List<AstTableKeyColumnNode>();
    }

    public class AstTablePrimaryKeyNode : AstTableKeyBaseNode
    {
        public AstTablePrimaryKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Unique = true;
        }
    }

    public class AstTableUniqueKeyNode : AstTableKeyBaseNode
    {
        public AstTableUniqueKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Unique = true;
        }
    }

    public class AstTableKeyColumnNode : AstNode
    {
        public AstTableKeyColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableColumnBaseNode Column { get; set; }
    }

    public class AstPrincipalNode : AstNamedNode
    {
        public AstPrincipalNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public PrincipalType PrincipalType { get; set; }

        public List<AstPermissionBaseNode> Permissions { get; } = new List<AstPermissionBaseNode>();
    }
}
