/*
 * These tests run helpers in this test process without the fixture's program. The first builds a
 * small Furion host only so that the cache helper can be resolved with its dependencies; the
 * others construct the helpers by hand.
 */
using Furion;
using Furion.DependencyInjection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using SqlSugar;
using Xunit;
using Zalvirio.Analysis.Application.Helper.CacheHelper;
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Application.Helper.CommonHelper;

namespace Zalvirio.Analysis.Application.Tests;

public class HelperTests
{
    [Fact]
    public void A_failed_cache_load_reaches_the_caller_instead_of_an_empty_list()
    {
        // Nothing listens on port 1, so the symptom loader's query fails.
        var builder = WebApplication.CreateBuilder();
        builder.Services.AddMemoryCache();
        // Registers each transient of the application assembly; the only client registered has the
        // base-data config id, and it points at the dead port.
        builder.Services.AddTransients(typeof(CustomCacheHelper).Assembly);
        builder.Services.AddScoped<ISqlSugarClient>(_ => new SqlSugarClient(new List<ConnectionConfig>
        {
            new() { ConfigId = "Zalvirio_BaseData", ConnectionString = "Host=127.0.0.1;Port=1;Username=postgres;Timeout=5" }
        }));
        var app = builder.Build();
        app.UseFurion();
        var cacheHelper = app.Services.GetRequiredService<ICustomCacheHelper>();

        var error = Assert.ThrowsAny<Exception>(() => cacheHelper.GetValue<List<SymCacheDto>>(cacheHelper.CacheSym));
        // The NpgsqlException must arrive as the InnerException, so the failure is wrapped once on
        // its way out instead of being turned into a value.
        Assert.IsType<NpgsqlException>(error.InnerException);
    }

    [Fact]
    public void Blood_items_go_before_the_first_803_item_and_stay_put_without_one()
    {
        // The config has no connection string, and the stub opens a connection only while a query
        // runs, so DataPositionReplace must not query.
        var extender = new CustomCacheHelperExtender(new SqlSugarClient(new List<ConnectionConfig> { new() { ConfigId = "Zalvirio_BaseData" } }));
        List<SynonymsDetailsCacheDto> Items(params int[] ids) => ids.Select(id => new SynonymsDetailsCacheDto { TblId = id }).ToList();
        var with803 = Items(5, 803, 1041);
        var without803 = Items(5, 1041);

        extender.DataPositionReplace(with803);
        extender.DataPositionReplace(without803);

        // With 5, 803, 1041, the 1041 item moves ahead of 803, giving 5, 1041, 803; the list
        // without 803 keeps its order.
        Assert.Equal(new[] { 5, 1041, 803 }, with803.Select(e => e.TblId));
        Assert.Equal(new[] { 5, 1041 }, without803.Select(e => e.TblId));
    }

    [Fact]
    public void TimeConvert_reads_the_hundreds_unit()
    {
        // "一百二十分钟" gives 120 together with the numeral text alone, without the 分钟 unit.
        Assert.Equal((120, "一百二十"), new CustomCommonHelper().TimeConvert("一百二十分钟"));
    }
}
