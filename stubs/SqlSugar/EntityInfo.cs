// Stand-in for SqlSugar's entity attributes and mapping: a class is the table of its own name
// (or its [SugarTable] name), each public property a column of the same name.
using System.Reflection;

namespace SqlSugar;

[AttributeUsage(AttributeTargets.Class)]
public class SugarTable : Attribute
{
    public SugarTable(string tableName) => TableName = tableName;

    public string TableName { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class SugarColumn : Attribute
{
    public bool IsPrimaryKey { get; set; }

    public bool IsIdentity { get; set; }
}

internal static class EntityInfo
{
    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    public static string Table(Type type) => Quote(type.GetCustomAttribute<SugarTable>()?.TableName ?? type.Name);

    public static IEnumerable<PropertyInfo> Columns(Type type) => type.GetProperties().Where(p => p.CanRead && p.CanWrite);

    public static PropertyInfo PrimaryKey(Type type) =>
        Columns(type).Single(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true);

    public static bool IsIdentity(PropertyInfo property) => property.GetCustomAttribute<SugarColumn>()?.IsIdentity == true;
}
