// Stand-in for SqlSugar's db-first generator: writes one C# class file per table of the
// connection's database (schema public) from a template with the placeholders {using}
// {Namespace} {ClassDescription} {SugarTable} {ClassName} {Constructor} {PropertyName}.
using System.Text.RegularExpressions;
using Dapper;

namespace SqlSugar;

public class DbFirst
{
    private const string ColumnsSql = """
        SELECT c.table_name AS "TableName", c.column_name AS "ColumnName", c.data_type AS "DataType",
               c.is_nullable = 'YES' AS "IsNullable", c.column_default AS "DefaultValue",
               COALESCE(c.is_identity = 'YES' OR c.column_default LIKE 'nextval(%', false) AS "IsIdentity",
               EXISTS (SELECT 1 FROM information_schema.table_constraints t
                       JOIN information_schema.key_column_usage k ON k.constraint_name = t.constraint_name
                            AND k.table_schema = t.table_schema AND k.table_name = t.table_name
                       WHERE t.constraint_type = 'PRIMARY KEY' AND k.table_schema = c.table_schema
                             AND k.table_name = c.table_name AND k.column_name = c.column_name) AS "IsPrimaryKey",
               col_description(r.oid, c.ordinal_position) AS "ColumnDescription",
               obj_description(r.oid, 'pg_class') AS "TableDescription"
        FROM information_schema.columns c
        JOIN pg_class r ON r.relname = c.table_name AND r.relnamespace = c.table_schema::text::regnamespace AND r.relkind = 'r'
        WHERE c.table_schema = @schema
        ORDER BY c.table_name, c.ordinal_position
        """;

    private static readonly Dictionary<string, string> ClrTypes = new()
    {
        ["integer"] = "int",
        ["bigint"] = "long",
        ["smallint"] = "short",
        ["boolean"] = "bool",
        ["double precision"] = "double",
        ["real"] = "float",
        ["numeric"] = "decimal",
        ["date"] = "DateTime",
        ["timestamp without time zone"] = "DateTime",
        ["timestamp with time zone"] = "DateTime",
        ["uuid"] = "Guid",
        ["bytea"] = "byte[]"
    };

    private readonly SqlSugarClient _client;
    private bool _createAttribute;
    private bool _createDefaultValue;
    private string _template = "{using}\nnamespace {Namespace}\n{\n{ClassDescription}{SugarTable}\n    public partial class {ClassName}\n    {\n           public {ClassName}(){\n{Constructor}\n           }\n{PropertyName}\n    }\n}\n";

    internal DbFirst(SqlSugarClient client) => _client = client;

    public DbFirst IsCreateAttribute(bool createAttribute = true)
    {
        _createAttribute = createAttribute;
        return this;
    }

    public DbFirst IsCreateDefaultValue(bool createDefaultValue = true)
    {
        _createDefaultValue = createDefaultValue;
        return this;
    }

    public DbFirst SettingClassTemplate(Func<string, string> template)
    {
        _template = template(_template);
        return this;
    }

    /// <summary>
    /// Writes {table}.cs into <paramref name="directoryPath"/>, where \ is a path separator.
    /// </summary>
    public void CreateClassFile(string directoryPath, string nameSpace)
    {
        var directory = directoryPath.Replace('\\', Path.DirectorySeparatorChar);
        Directory.CreateDirectory(directory);
        // This stub reads only the PostgreSQL catalogs of schema public through Dapper, so it
        // works with no other database. SqlSugar itself reads table and column information for
        // whatever database type is configured.
        var columns = _client.Run(connection => connection.Query<Column>(ColumnsSql, new { schema = "public" }));
        foreach (var table in columns.GroupBy(c => c.TableName))
        {
            var constructor = table.Select(c => (c.ColumnName, Value: _createDefaultValue ? DefaultValue(c.DefaultValue, ClrType(c, false)) : null))
                .Where(c => c.Value != null)
                .Select(c => $"              this.{c.ColumnName} = {c.Value};");
            var code = _template
                .Replace("{using}", "using System;\nusing SqlSugar;\n")
                .Replace("{Namespace}", nameSpace)
                .Replace("{ClassDescription}", $"    ///<summary>\n    ///{table.First().TableDescription}\n    ///</summary>\n")
                .Replace("{SugarTable}", _createAttribute ? $"    [SugarTable(\"{table.Key}\")]" : "")
                .Replace("{ClassName}", table.Key)
                .Replace("{Constructor}", string.Join("\n", constructor))
                .Replace("{PropertyName}", string.Concat(table.Select(Property)));
            File.WriteAllText(Path.Combine(directory, table.Key + ".cs"), code);
        }
    }

    private string Property(Column column)
    {
        var attribute = _createAttribute && (column.IsPrimaryKey || column.IsIdentity)
            ? $"           [SugarColumn(IsPrimaryKey = {Bool(column.IsPrimaryKey)}, IsIdentity = {Bool(column.IsIdentity)})]\n"
            : "";
        return $"""
                       /// <summary>
                       /// Desc:{column.ColumnDescription}
                       /// Nullable:{column.IsNullable}
                       /// </summary>
            {attribute}           public {ClrType(column, column.IsNullable)} {column.ColumnName} {"{get;set;}"}

            """;
    }

    private static string Bool(bool value) => value ? "true" : "false";

    private static string ClrType(Column column, bool nullable)
    {
        var type = ClrTypes.GetValueOrDefault(column.DataType, "string");
        return nullable && type is not ("string" or "byte[]") ? type + "?" : type;
    }

    /// <summary>
    /// The C# literal of a column default that is a plain number, boolean or text; null for any
    /// other default, such as a function call.
    /// </summary>
    private static string DefaultValue(string columnDefault, string type)
    {
        var match = Regex.Match(columnDefault ?? "", @"^(?:'(.*)'::[\w\s]+|(-?\d+(?:\.\d+)?|true|false))$");
        if (!match.Success) return null;
        var value = match.Groups[1].Success ? match.Groups[1].Value.Replace("''", "'") : match.Groups[2].Value;
        return type switch
        {
            "string" => "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"",
            "bool" when value is "true" or "false" => value,
            "int" or "long" or "short" or "double" when Regex.IsMatch(value, @"^-?\d+(\.\d+)?$") => value,
            "float" or "decimal" when Regex.IsMatch(value, @"^-?\d+(\.\d+)?$") => value + (type == "float" ? "f" : "m"),
            _ => null
        };
    }

    private class Column
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string DataType { get; set; }
        public bool IsNullable { get; set; }
        public string DefaultValue { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsPrimaryKey { get; set; }
        public string ColumnDescription { get; set; }
        public string TableDescription { get; set; }
    }
}
