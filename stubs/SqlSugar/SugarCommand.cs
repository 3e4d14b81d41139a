// Stand-in for SqlSugar's insert, update and delete: one parameterised statement whose values
// come from the entity.
using Dapper;
using Npgsql;

namespace SqlSugar;

public class SugarCommand
{
    private readonly SqlSugarClient _client;
    private readonly string _sql;
    private readonly object _entity;

    internal SugarCommand(SqlSugarClient client, string sql, object entity)
    {
        _client = client;
        _sql = sql;
        _entity = entity;
    }

    /// <summary>
    /// The number of rows affected.
    /// </summary>
    public async Task<int> ExecuteCommandAsync()
    {
        await using var connection = new NpgsqlConnection(_client.CurrentConnectionConfig.ConnectionString);
        return await connection.ExecuteAsync(_sql, _entity);
    }
}
