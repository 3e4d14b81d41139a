/*
 * These tests drive the running program's Test endpoints over HTTP, then check the effects
 * directly in PostgreSQL or in the files written to disk. Every class in the "Program" collection
 * shares one ProgramFixture, so these tests run one at a time against one process and one pair of
 * databases. Post sends an optional JSON body and bearer token and returns only the response text,
 * which these endpoints give as "true" or "false".
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Npgsql;
using Xunit;

namespace Zalvirio.Analysis.Application.Tests;

[Collection("Program")]
public class DatabaseTests
{
    private readonly ProgramFixture _program;

    public DatabaseTests(ProgramFixture program) => _program = program;

    [Fact]
    public async Task GenerateDataTable_creates_the_database_and_the_table()
    {
        // The request has no body. to_regclass yields NULL for an unknown relation, so the scalar
        // is true only when the quoted, case-sensitive table "Test1Model" exists in the fixture's
        // first database.
        Assert.Equal("true", await Post("/api/Test/GenerateDataTable", null));

        await using var connection = new NpgsqlConnection(_program.DatabaseConnectionString);
        await connection.OpenAsync();
        Assert.Equal(true, await new NpgsqlCommand("SELECT to_regclass('\"Test1Model\"') IS NOT NULL", connection).ExecuteScalarAsync());
    }

    [Fact]
    public async Task Rows_are_added_listed_updated_and_deleted()
    {
        // Creating the table first lets this test pass whichever test in the collection runs
        // first; the answer is not checked here.
        await Post("/api/Test/GenerateDataTable", null);
        Assert.Equal("true", await Post("/api/Test/AddTest1Model", new { name = "first" }));
        Assert.Equal("true", await Post("/api/Test/AddTest1Model", new { name = "second" }));
        var rows = await _program.Client.GetFromJsonAsync<List<Row>>("/api/Test/GetAllTest1Model");
        var first = rows!.Single(r => r.Name == "first");
        var second = rows!.Single(r => r.Name == "second");
        // Both listing endpoints must give the same rows in the same order; Row is a record, so
        // Assert.Equal compares each element by value.
        Assert.Equal(rows, await _program.Client.GetFromJsonAsync<List<Row>>("/api/Test/GetAllTest1ModelDto"));

        // Without a token both calls answer 401; the final listing, which still holds the first
        // row, shows that the anonymous delete changed nothing.
        Assert.Equal(HttpStatusCode.Unauthorized, (await _program.Client.PostAsJsonAsync("/api/Test/UpdateTest1Model", new { id = first.Id, name = "anonymous" })).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await _program.Client.PostAsJsonAsync("/api/Test/DeleteTest1Model", new { id = first.Id })).StatusCode);
        var token = await _program.GetToken(1);
        Assert.Equal("true", await Post("/api/Test/UpdateTest1Model", new { id = first.Id, name = "renamed" }, token));
        Assert.Equal("true", await Post("/api/Test/DeleteTest1Model", new { id = second.Id }, token));
        // Once the second row is gone, updating or deleting it again gives the body "false", not
        // an error text.
        Assert.Equal("false", await Post("/api/Test/UpdateTest1Model", new { id = second.Id, name = "gone" }, token));
        Assert.Equal("false", await Post("/api/Test/DeleteTest1Model", new { id = second.Id }, token));

        // The listing must hold exactly the renamed first row: with copies first and changes only
        // Name, so its Id must be unchanged by the update.
        Assert.Equal(new[] { first with { Name = "renamed" } }, await _program.Client.GetFromJsonAsync<List<Row>>("/api/Test/GetAllTest1Model"));
    }

    [Fact]
    public async Task GenerateModels_writes_a_class_file_for_each_table()
    {
        // The fixture only names the base-data database, so this test creates it. It connects to
        // the server's "postgres" database for this, because the new database cannot be reached
        // before it exists.
        var database = new NpgsqlConnectionStringBuilder(_program.BaseDataConnectionString).Database;
        await using (var server = new NpgsqlConnection(ProgramFixture.WithDatabase(_program.BaseDataConnectionString, "postgres")))
        {
            await server.OpenAsync();
            await new NpgsqlCommand($"CREATE DATABASE \"{database}\"", server).ExecuteNonQueryAsync();
        }
        await using (var connection = new NpgsqlConnection(_program.BaseDataConnectionString))
        {
            await connection.OpenAsync();
            // Sym has a serial key, a varchar column and a NOT NULL integer with a default of 0.
            // Dis_Fdb has one text column and no key, so both shapes reach the generator.
            await new NpgsqlCommand("""
                CREATE TABLE "Sym" ("Id" serial PRIMARY KEY, "CName" varchar(50), "Gender" integer NOT NULL DEFAULT 0);
                CREATE TABLE "Dis_Fdb" ("FDName" text)
                """, connection).ExecuteNonQueryAsync();
        }

        // dataBaseName is not the database's real name, which is zalvirio_test_basedata_ plus the
        // fixture's random suffix.
        Assert.Equal("true", await Post("/api/Test/GenerateModels", new { dataBaseName = "Zalvirio_BaseData", modelNamespaceName = "GeneratedModels" }));

        // The classes land beside WorkDirectory, inside the temp folder that the fixture's Dispose
        // deletes.
        var folder = Path.Combine(Path.GetDirectoryName(_program.WorkDirectory)!, "Zalvirio.Analysis.Core", "GeneratedModels");
        // Exactly one file per table, named after the table; sorting makes the check independent
        // of the order the files were written in.
        Assert.Equal(new[] { "Dis_Fdb.cs", "Sym.cs" }, Directory.GetFiles(folder).Select(Path.GetFileName).Order());
        var sym = File.ReadAllText(Path.Combine(folder, "Sym.cs"));
        Assert.Contains("namespace Zalvirio.Analysis.Core.GeneratedModels", sym);
        Assert.Contains("[SugarTable(\"Sym\")]", sym);
        Assert.Contains("[Tenant(\"Zalvirio_BaseData\")]", sym);
        Assert.Contains("public partial class Sym", sym);
        // The column default of 0 becomes a constructor assignment, and the serial key becomes a
        // primary key marked as identity.
        Assert.Contains("this.Gender = 0;", sym);
        Assert.Contains("[SugarColumn(IsPrimaryKey = true, IsIdentity = true)]", sym);
        Assert.Contains("public int Id {get;set;}", sym);
        Assert.Contains("public string CName {get;set;}", sym);
        Assert.Contains("public int Gender {get;set;}", sym);
        // None of the template placeholders such as {ClassName} may be left unfilled.
        Assert.DoesNotMatch(@"\{(using|Namespace|ClassDescription|SugarTable|ClassName|Constructor|PropertyName)\}", sym);
        Assert.Contains("public string FDName {get;set;}", File.ReadAllText(Path.Combine(folder, "Dis_Fdb.cs")));
    }

    [Fact]
    public async Task GenerateModels_without_a_database_name_or_with_a_path_for_a_namespace_answers_400()
    {
        var response = await _program.Client.PostAsJsonAsync("/api/Test/GenerateModels", new { modelNamespaceName = "GeneratedModels" });
        // A namespace holding "../" must be refused with 400 and an answer naming
        // modelNamespaceName.
        var outside = await _program.Client.PostAsJsonAsync("/api/Test/GenerateModels", new { dataBaseName = "Zalvirio_BaseData", modelNamespaceName = "../Outside" });

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("dataBaseName 是必须的！", await response.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.BadRequest, outside.StatusCode);
        Assert.Contains("modelNamespaceName", await outside.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// A null row sends no content at all. The status code is not checked, so tests that need the
    /// status call Client directly.
    /// </summary>
    private async Task<string> Post(string path, object? row, string? token = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, path) { Content = row == null ? null : JsonContent.Create(row) };
        if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return await (await _program.Client.SendAsync(request)).Content.ReadAsStringAsync();
    }

    /// <summary>
    /// GetFromJsonAsync uses the web defaults, which match JSON names without regard to case, so
    /// "id" and "name" fill Id and Name.
    /// </summary>
    private record Row(int Id, string Name);
}
