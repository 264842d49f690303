// Stand-in for an Entity Framework 6 provider for PostgreSQL, which no served package gives.
// It turns the command trees of RendaVex's model (queries with Scan, Filter, Limit and Project;
// insert, update and delete by key) into PostgreSQL SQL run by Npgsql, every value a parameter.
// Any other tree is refused with NotSupportedException.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Npgsql;

namespace NpgsqlEf
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token that ignores the connection, whereas the Npgsql provider for Entity
            // Framework 6 derives the token from the connected server's version.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters)
                command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
            command.CommandText = new SqlWriter(command).Write(commandTree);
            return CreateCommandDefinition(command);
        }
    }

    class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only four store types are declared, so GetStoreType's First throws for any other
        /// primitive kind. The Npgsql provider maps many more PostgreSQL types.
        /// </summary>
        const string Types = @"<ProviderManifest Namespace=""Npgsql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
            <Type Name=""int4"" PrimitiveTypeKind=""Int32"" />
            <Type Name=""text"" PrimitiveTypeKind=""String""><FacetDescriptions>
                <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
                <Unicode DefaultValue=""true"" Constant=""true"" />
                <FixedLength DefaultValue=""false"" Constant=""true"" />
            </FacetDescriptions></Type>
            <Type Name=""bool"" PrimitiveTypeKind=""Boolean"" />
            <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime""><FacetDescriptions>
                <Precision DefaultValue=""6"" Constant=""true"" />
            </FacetDescriptions></Type>
            </Types></ProviderManifest>";

        public NpgsqlManifest() : base(XmlReader.Create(new StringReader(Types))) { }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information request throws here, whereas the Npgsql provider returns the store
            // schema definition and mapping XML when asked.
            throw new NotSupportedException(informationType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(((PrimitiveType)storeType.EdmType).GetEdmPrimitiveType());
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
        }
    }

    class SqlWriter
    {
        readonly NpgsqlCommand command;

        public SqlWriter(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Write(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
                return Select(query.Query);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
                return "INSERT INTO " + Target(insert.Target)
                    + " (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property))) + ")"
                    + " VALUES (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Value))) + ")"
                    + Returning(insert.Returning);
            var update = tree as DbUpdateCommandTree;
            if (update != null)
                return "UPDATE " + Target(update.Target)
                    + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + Scalar(c.Value)))
                    + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
            var delete = (DbDeleteCommandTree)tree;
            return "DELETE FROM " + Target(delete.Target) + " WHERE " + Scalar(delete.Predicate);
        }

        string Select(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Quote(((DbScanExpression)e).Target.Name);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return Select(limit.Argument) + " LIMIT " + Scalar(limit.Limit);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
            }
            // Any other expression kind, such as a join, sort or group, throws here, whereas the
            // Npgsql provider generates SQL for those trees.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    return Scalar(property.Instance) + "." + Quote(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Quote(((DbVariableReferenceExpression)e).VariableName);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    var name = "p" + command.Parameters.Count;
                    command.Parameters.AddWithValue(name, ((DbConstantExpression)e).Value);
                    return "@" + name;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.Equals:
                    return Binary((DbBinaryExpression)e, " = ");
                case DbExpressionKind.LessThanOrEquals:
                    return Binary((DbBinaryExpression)e, " <= ");
                case DbExpressionKind.Function:
                    var function = ((DbFunctionExpression)e).Function;
                    if (function.FullName == "Edm.CurrentDateTime")
                        return "LOCALTIMESTAMP";
                    throw new NotSupportedException(function.FullName);
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string Binary(DbBinaryExpression e, string op)
        {
            return "(" + Scalar(e.Left) + op + Scalar(e.Right) + ")";
        }

        string Columns(DbExpression row)
        {
            var columns = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", ((DbNewInstanceExpression)row).Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(columns[i].Name)));
        }

        string From(DbExpressionBinding binding)
        {
            return "(" + Select(binding.Expression) + ") AS " + Quote(binding.VariableName);
        }

        string Target(DbExpressionBinding binding)
        {
            return Quote(((DbScanExpression)binding.Expression).Target.Name) + " AS " + Quote(binding.VariableName);
        }

        string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        static string Column(DbExpression property)
        {
            return Quote(((DbPropertyExpression)property).Property.Name);
        }

        static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
