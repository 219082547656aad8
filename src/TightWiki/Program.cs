/*
 * Starts the wiki. It reads the settings and connection string, then registers the database,
 * repositories, engine, localization, Identity, and authentication that chooses between API tokens
 * and cookies. Before serving, it creates Identity's tables and the wiki's, turns on database
 * logging, and seeds an administrator and the shipped help and home pages when they are missing.
 * It then sets the request cultures, serves static files, and maps controllers, Razor pages and
 * the MCP endpoint behind authentication.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using TightWiki;
using TightWiki.Library;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Interfaces.Repository;
using TightWiki.Plugin.Models;
using TightWiki.Repository;
using TightWiki.Static;

var builder = WebApplication.CreateBuilder(args);
// The sign-in pages' own scripts, outside Development too.
builder.WebHost.UseStaticWebAssets();

// A missing "Wiki" section gives an all-default configuration rather than null.
var wikiConfiguration = builder.Configuration.GetSection("Wiki").Get<TwConfiguration>() ?? new TwConfiguration();
// Without this connection string the program stops at startup.
var connectionString = builder.Configuration.GetConnectionString("Wiki")
    ?? throw new InvalidOperationException("The connection string \"Wiki\" is not set.");
// Made before the container exists so that the logger provider can share it; the same instance is
// registered as ITwDatabaseManager below.
var databaseManager = new DatabaseManager(connectionString);

// Added now, but switched on only after the database has been initialized below.
var eventLog = new TwEventLogLoggerProvider(databaseManager);
builder.Logging.AddProvider(eventLog);

builder.Services.AddSingleton(wikiConfiguration);
builder.Services.AddSingleton<ITwDatabaseManager>(databaseManager);
builder.Services.AddSingleton<ITwUsersRepository, UsersRepository>();
builder.Services.AddSingleton<ApiTokenRepository>();
builder.Services.AddSingleton<ITwEngine, TwEngine>();
builder.Services.AddSingleton<SupportedCultures>();
builder.Services.AddSingleton<ITwSharedLocalizationText, TwSharedLocalizationText>();
builder.Services.AddLocalization();
builder.Services.AddHttpContextAccessor();

builder.Services.AddDbContext<IdentityDbContext>(options => options.UseSqlite(connectionString));
// With RequireConfirmedAccount off, accounts can sign in before confirming their e-mail.
builder.Services.AddDefaultIdentity<IdentityUser>(options => options.SignIn.RequireConfirmedAccount = false)
    .AddEntityFrameworkStores<IdentityDbContext>();

// A request that carries a bearer token is authenticated by its API token, any other by the
// sign-in cookie.
builder.Services.AddAuthentication(options =>
    {
        // Both defaults point at the policy scheme, which only forwards. A header such as "bearer
        // abc", in any case, goes to the token handler; a request without such a header goes to
        // Identity's cookie scheme.
        options.DefaultScheme = "TokenOrCookie";
        options.DefaultChallengeScheme = "TokenOrCookie";
    })
    .AddPolicyScheme("TokenOrCookie", null, options =>
        options.ForwardDefaultSelector = context =>
            context.Request.Headers.Authorization.ToString().StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                ? TwApiTokenAuthenticationHandler.SchemeName : IdentityConstants.ApplicationScheme)
    .AddScheme<AuthenticationSchemeOptions, TwApiTokenAuthenticationHandler>(TwApiTokenAuthenticationHandler.SchemeName, null);

// Inserted at index 0 so this provider is asked before the built-in ones.
builder.Services.AddControllersWithViews(options =>
    options.ModelBinderProviders.Insert(0, new TwInvariantDecimalModelBinderProvider()));
builder.Services.AddRazorPages();
// Lets route templates use the "lang" constraint, which TwLanguageRouteConstraint checks.
builder.Services.Configure<RouteOptions>(options => options.ConstraintMap.Add("lang", typeof(TwLanguageRouteConstraint)));

// Stateless, so that each tool call runs in its own HTTP request, as that request's user.
builder.Services.AddMcpServer().WithHttpTransport(options => options.Stateless = true)
    .WithTools<TwMcpReadTools>().WithTools<TwMcpWriteTools>();

var app = builder.Build();

// IdentityDbContext and UserManager are scoped services, so this startup work needs its own scope.
using (var scope = app.Services.CreateScope())
{
    // Identity's tables first: it creates them only in a database without tables.
    scope.ServiceProvider.GetRequiredService<IdentityDbContext>().Database.EnsureCreated();
    databaseManager.Initialize();
    // Logging to the database starts only once the database has been initialized.
    eventLog.Enabled = true;

    var administratorEmail = app.Configuration["Administrator:Email"];
    var userManager = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
    // Runs only when an address is configured and no account has it yet, so restarts never create
    // the account twice.
    if (!string.IsNullOrWhiteSpace(administratorEmail) && await userManager.FindByEmailAsync(administratorEmail) == null)
    {
        var administrator = new IdentityUser { UserName = administratorEmail, Email = administratorEmail, EmailConfirmed = true };
        var created = await userManager.CreateAsync(administrator, app.Configuration["Administrator:Password"] ?? string.Empty);
        if (!created.Succeeded)
        {
            // A rejected account, such as one whose password breaks Identity's rules, stops
            // startup and reports Identity's error descriptions.
            throw new InvalidOperationException(string.Join(" ", created.Errors.Select(error => error.Description)));
        }
        // The profile's account name is the part of the address before its first '@'.
        await new UsersRepository(databaseManager).CreateProfile(Guid.Parse(administrator.Id), administratorEmail.Split('@')[0], "Administrator");
    }

    // The markup help page and the home page the program ships, made by the administrator when missing.
    var pageRepository = new PageRepository(databaseManager);
    foreach (var (name, description, resource) in new[] { ("Wiki Help :: Markup", "How to write wiki markup.", "WikiHelp.md"),
        (wikiConfiguration.HomePage, "The wiki's home page.", "WikiHome.md") })
    {
        // A page is seeded only if no page has its navigation, and only when an administrator
        // account exists to stand as its author.
        if (await pageRepository.GetPageByNavigation(Utility.CleanNavigation(name)) == null
            && !string.IsNullOrWhiteSpace(administratorEmail) && await userManager.FindByEmailAsync(administratorEmail) is { } author)
        {
            using var stream = typeof(Program).Assembly.GetManifestResourceStream("TightWiki.Repository." + resource)!;
            var body = await new StreamReader(stream).ReadToEndAsync();
            // Id 0 makes SavePage create the page at revision 1, tagged with whatever the engine
            // finds in the body.
            await pageRepository.SavePage(new TwPage { Name = name, Navigation = Utility.CleanNavigation(name), Namespace = Utility.NamespaceOf(name),
                Description = description, Body = body }, Guid.Parse(author.Id), "Shipped with the program.", "Start",
                app.Services.GetRequiredService<ITwEngine>().ExtractTags(body));
        }
    }
}

// Needs the built container for the localizer, so it runs after Build.
StaticHelper.Initialize(app.Services.GetRequiredService<IStringLocalizer<TwSharedLocalizationText>>());

// The first supported culture is the default, so AllCultures must hold at least one culture.
var cultures = app.Services.GetRequiredService<SupportedCultures>().AllCultures;
app.UseRequestLocalization(new RequestLocalizationOptions
{
    DefaultRequestCulture = new RequestCulture(cultures[0]),
    SupportedCultures = cultures,
    SupportedUICultures = cultures
});

app.UseStaticFiles();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib"
});
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules", "@highlightjs", "cdn-assets")),
    RequestPath = "/syntax"
});

app.UseRouting();
// Authentication must come after routing and before authorization, so that the user is known when
// endpoint policies are checked.
app.UseAuthentication();
app.UseAuthorization();

app.MapControllers();
app.MapRazorPages();
// The MCP tools answer at /mcp behind the same authentication, so a bearer token identifies the
// caller.
app.MapMcp("/mcp");

app.Run();

public partial class Program
{
}
