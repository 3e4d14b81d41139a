// Stand-in for SqlSugar's queryable: reads the entity's table and applies the conditions, order,
// projection and distinct to its rows in the order they were given.
namespace SqlSugar;

public enum OrderByType
{
    Asc,
    Desc
}

public class SugarQueryable<T>
{
    private readonly Func<IEnumerable<T>> _rows;

    internal SugarQueryable(Func<IEnumerable<T>> rows) => _rows = rows;

    public SugarQueryable<T> Where(Func<T, bool> predicate) => new(() => _rows().Where(predicate));

    public SugarQueryable<TResult> Select<TResult>(Func<T, TResult> selector) => new(() => _rows().Select(selector));

    public SugarQueryable<T> OrderBy(Func<T, object> key, OrderByType type = OrderByType.Asc) =>
        new(() => type == OrderByType.Asc ? _rows().OrderBy(key) : _rows().OrderByDescending(key));

    public SugarQueryable<T> Distinct() => new(() => _rows().Distinct());

    /// <summary>
    /// The first row, or the default when there is none.
    /// </summary>
    public T First() => _rows().FirstOrDefault();

    public List<T> ToList() => _rows().ToList();

    public Task<List<T>> ToListAsync() => Task.Run(ToList);
}

/// <summary>
/// SqlSugar's functions for use in conditions; here they run on the rows themselves.
/// </summary>
public static class SqlFunc
{
    public static string Substring(string value, int index, int length) =>
        value == null || index >= value.Length ? value : value.Substring(index, Math.Min(length, value.Length - index));

    public static string ToUpper(string value) => value?.ToUpper();
}
