/*
 * These tests call the shared program over HTTP, and once over SignalR, and check status codes,
 * bodies, headers and logs. Submit posts the doc-login form, and GetDescription sends an optional
 * bearer token. Tokens come from the program's own GetToken endpoint through the fixture.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace Zalvirio.Analysis.Application.Tests;

[Collection("Program")]
public class WebApiTests
{
    private readonly ProgramFixture _program;

    public WebApiTests(ProgramFixture program) => _program = program;

    [Fact]
    public async Task Doc_login_check_answers_401_as_the_body()
    {
        var response = await _program.Client.PostAsync("/api/Register/CheckUrl", null);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The status is 200 and the denial appears only as the body text "401".
        Assert.Equal("401", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Doc_login_submit_accepts_only_the_configured_credentials()
    {
        // The credentials come from the same appsettings.json; one extra password character must
        // give "401".
        var login = _program.Settings.GetProperty("SpecificationDocumentSettings").GetProperty("LoginInfo");
        var userName = login.GetProperty("UserName").GetString()!;
        var password = login.GetProperty("Password").GetString()!;

        Assert.Equal("200", await Submit(userName, password));
        Assert.Equal("401", await Submit(userName, password + "x"));
    }

    [Fact]
    public async Task Token_comes_in_the_body_and_the_headers()
    {
        var response = await _program.Client.GetAsync("/api/Test/GetToken?id=7");
        var body = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;

        Assert.Equal(7, body.GetProperty("id").GetInt32());
        // The access-token header must equal the body's accessToken, while x-access-token is only
        // checked to be present and non-empty.
        Assert.Equal(body.GetProperty("accessToken").GetString(), response.Headers.GetValues("access-token").Single());
        Assert.NotEmpty(response.Headers.GetValues("x-access-token").Single());
    }

    [Fact]
    public async Task Description_needs_a_valid_bearer_token()
    {
        var token = await _program.GetToken(7);
        var parts = token.Split('.');
        // A JWT is header.payload.signature; this keeps the header and signature of id 7's token
        // but takes id 8's payload, so the signature no longer matches the payload.
        var forged = string.Join('.', parts[0], (await _program.GetToken(8)).Split('.')[1], parts[2]);

        Assert.Equal("Zalvirio 后端API项目模板。", await (await GetDescription(token)).Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.Unauthorized, (await GetDescription(null)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await GetDescription(forged)).StatusCode);
    }

    [Fact]
    public async Task Cache_value_is_built_on_the_first_call()
    {
        // The body must be exactly this JSON array of three strings.
        Assert.Equal("[\"1\",\"2\",\"3\"]", await _program.Client.GetStringAsync("/api/Test/GetCacheValue"));
    }

    [Fact]
    public async Task Friendly_errors_reach_the_client_with_code_and_text()
    {
        var first = await _program.Client.GetAsync("/api/Test/GetExpectionCode1?content=x");
        var second = await _program.Client.GetAsync("/api/Test/GetExpectionCode2");

        Assert.Equal(HttpStatusCode.BadRequest, first.StatusCode);
        var error = JsonDocument.Parse(await first.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal(-1, error.GetProperty("code").GetInt32());
        // The message echoes the content query value; the second endpoint answers 400 with code
        // -2.
        Assert.Equal("x", error.GetProperty("message").GetString());
        Assert.Equal(HttpStatusCode.BadRequest, second.StatusCode);
        Assert.Equal(-2, JsonDocument.Parse(await second.Content.ReadAsStringAsync()).RootElement.GetProperty("code").GetInt32());
    }

    [Fact]
    public async Task Online_hub_connects_and_disconnects()
    {
        await using var connection = new HubConnectionBuilder().WithUrl(new Uri(_program.Client.BaseAddress!, "/hubs/OnlineHub")).Build();

        await connection.StartAsync();
        Assert.Equal(HubConnectionState.Connected, connection.State);
        await connection.StopAsync();
        Assert.Equal(HubConnectionState.Disconnected, connection.State);
    }

    [Fact]
    public async Task Each_request_is_logged_to_the_console_and_the_days_file()
    {
        // An id from 100000 upward keeps the log entry apart from the small ids that other tests
        // request.
        var id = Random.Shared.Next(100_000, int.MaxValue);
        await _program.Client.GetAsync($"/api/Test/GetToken?id={id}");

        // The arguments appear as escaped JSON inside a JSON string: for id 123 the interpolated
        // text is {\"id\":123}, because {{ gives {, \\ gives \ and \" gives ".
        bool IsEntry(string line) => line.Contains("\"Controller\":\"Test\"") && line.Contains("\"Action\":\"GetToken\"")
            && line.Contains($"{{\\\"id\\\":{id}}}") && line.Contains("\"Ip\":\"127.0.0.1\"");
        // Logging may lag the response, so the file and the console are each given up to 10
        // seconds.
        ProgramFixture.WaitUntil(() => ProgramFixture.ReadLog().Split('\n').Any(IsEntry), TimeSpan.FromSeconds(10));
        ProgramFixture.WaitUntil(() => _program.ConsoleLines.Any(IsEntry), TimeSpan.FromSeconds(10));
    }

    private async Task<string> Submit(string userName, string password)
    {
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["UserName"] = userName, ["Password"] = password });
        return await (await _program.Client.PostAsync("/api/Register/SubmitUrl", form)).Content.ReadAsStringAsync();
    }

    private Task<HttpResponseMessage> GetDescription(string? token)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, "/api/Test/GetDescription");
        if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return _program.Client.SendAsync(request);
    }
}
