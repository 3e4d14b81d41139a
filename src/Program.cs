/*
 * Configures and starts the web host: Serilog logging, marker-registered services, a SqlSugar
 * client built from configured connections, JWT bearer authentication, MVC with logging filters
 * and dynamic API controllers, and the SignalR hubs of this assembly.
 */
using Furion;
using Furion.DataEncryption;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.InstantMessaging;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Serilog;
using SqlSugar;
using Zalvirio.Analysis.Application.Helper.Filter;
using Zalvirio.Analysis.Core.Options;

// Console, and one file a day: Logs/Log<yyyyMMdd>.log under the base directory.
Log.Logger = new LoggerConfiguration()
    .WriteTo.Console()
    .WriteTo.File(Path.Combine(AppContext.BaseDirectory, "Logs", "Log.log"), rollingInterval: RollingInterval.Day)
    .CreateLogger();

var builder = WebApplication.CreateBuilder(args);
builder.Host.UseSerilog();

builder.Services.AddSingleton(Log.Logger);
// Registers the classes of this assembly that are marked ITransient under their interfaces.
builder.Services.AddTransients(typeof(Program).Assembly);
builder.Services.AddHttpContextAccessor();
builder.Services.AddMemoryCache();
builder.Services.AddSignalR();
builder.Services.Configure<SmtpOptions>(builder.Configuration.GetSection("SmtpOptions"));
// Each request scope gets its own client, built from the list under ConnectionConfigs.
builder.Services.AddScoped<ISqlSugarClient>(_ =>
    new SqlSugarClient(builder.Configuration.GetSection("ConnectionConfigs").Get<List<ConnectionConfig>>()));
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options => options.TokenValidationParameters = JWTEncryption.GetValidationParameters(builder.Configuration));
builder.Services.AddControllers(options =>
{
    options.Filters.Add<LoggerActionFilter>();
    options.Filters.Add<LoggerExceptionFilter>();
}).AddDynamicApiControllers();

var app = builder.Build();
// Must run before any request is served, because it gives App the services that the error filter
// uses to read App.User.
app.UseFurion();

// SaveErrorLogger reads the request body again after model binding.
app.Use((context, next) =>
{
    context.Request.EnableBuffering();
    return next();
});
// Authentication comes first so that the JWT user is known when authorization checks run.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHubs(typeof(Program).Assembly);

app.Run();
