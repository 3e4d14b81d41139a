// Stand-in for the SqlSugar ORM (not served by the package registry here), on PostgreSQL through
// Npgsql and Dapper. A client works on one configured connection, the first by default; a
// connection opens only while a query runs.
using Dapper;
using Npgsql;

namespace SqlSugar;

/// <summary>
/// Unlike SqlSugar's ConnectionConfig, this one has no DbType; every connection in this stub is
/// PostgreSQL through Npgsql.
/// </summary>
public class ConnectionConfig
{
    public string ConfigId { get; set; }

    public string ConnectionString { get; set; }
}

public interface ITenant
{
    SqlSugarClient GetConnection(string configId);
}

public interface ISqlSugarClient
{
    DbMaintenance DbMaintenance { get; }

    CodeFirst CodeFirst { get; }

    DbFirst DbFirst { get; }

    ITenant AsTenant();

    SugarQueryable<T> Queryable<T>();

    SugarCommand Insertable<T>(T entity);

    SugarCommand Updateable<T>(T entity);

    SugarCommand Deleteable<T>(T entity);
}

public class SqlSugarClient : ISqlSugarClient, ITenant
{
    private readonly List<ConnectionConfig> _configs;

    public SqlSugarClient(List<ConnectionConfig> configs) : this(configs, configs[0])
    {
    }

    private SqlSugarClient(List<ConnectionConfig> configs, ConnectionConfig current)
    {
        _configs = configs;
        CurrentConnectionConfig = current;
    }

    public ConnectionConfig CurrentConnectionConfig { get; }

    public DbMaintenance DbMaintenance => new(this);

    public CodeFirst CodeFirst => new(this);

    public DbFirst DbFirst => new(this);

    public ITenant AsTenant() => this;

    public SqlSugarClient GetConnection(string configId) =>
        new(_configs, _configs.Single(c => c.ConfigId == configId));

    /// <summary>
    /// This stub reads the whole table with SELECT * and leaves Where, OrderBy, Select and Distinct
    /// to run in memory on the rows, unlike SqlSugar, which turns them into SQL.
    /// </summary>
    public SugarQueryable<T> Queryable<T>() =>
        new(() => Run(connection => connection.Query<T>($"SELECT * FROM {EntityInfo.Table(typeof(T))}")));

    public SugarCommand Insertable<T>(T entity)
    {
        var columns = EntityInfo.Columns(typeof(T)).Where(p => !EntityInfo.IsIdentity(p)).ToList();
        return new(this, $"INSERT INTO {EntityInfo.Table(typeof(T))} ({string.Join(", ", columns.Select(p => EntityInfo.Quote(p.Name)))}) " +
            $"VALUES ({string.Join(", ", columns.Select(p => "@" + p.Name))})", entity);
    }

    public SugarCommand Updateable<T>(T entity)
    {
        var key = EntityInfo.PrimaryKey(typeof(T));
        var columns = EntityInfo.Columns(typeof(T)).Where(p => p != key);
        return new(this, $"UPDATE {EntityInfo.Table(typeof(T))} SET {string.Join(", ", columns.Select(p => $"{EntityInfo.Quote(p.Name)} = @{p.Name}"))} " +
            $"WHERE {EntityInfo.Quote(key.Name)} = @{key.Name}", entity);
    }

    public SugarCommand Deleteable<T>(T entity)
    {
        var key = EntityInfo.PrimaryKey(typeof(T));
        return new(this, $"DELETE FROM {EntityInfo.Table(typeof(T))} WHERE {EntityInfo.Quote(key.Name)} = @{key.Name}", entity);
    }

    internal TResult Run<TResult>(Func<NpgsqlConnection, TResult> query)
    {
        using var connection = new NpgsqlConnection(CurrentConnectionConfig.ConnectionString);
        return query(connection);
    }
}
