using Dapper;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using TightWiki.Plugin.Interfaces;
using TightWiki.Repository;

namespace TightWiki.Tests
{
    /// <summary>
    /// The real program on a database of its own in a temporary file.
    /// </summary>
    public class WikiFactory : WebApplicationFactory<Program>
    {
        public const string Password = "Secret123!";

        private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"wiki-test-{Guid.NewGuid():N}.db");

        /// <summary>
        /// Settings of the "Wiki" section that a test class changes, e.g. ["EnableApi"] = "false".
        /// </summary>
        public Dictionary<string, string> Settings { get; } = new();

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseSetting("ConnectionStrings:Wiki", $"Data Source={_databasePath}");
            foreach (var setting in Settings)
            {
                builder.UseSetting($"Wiki:{setting.Key}", setting.Value);
            }
        }

        public ITwDatabaseManager DatabaseManager => Services.GetRequiredService<ITwDatabaseManager>();

        /// <summary>
        /// A sign-in account with its profile in the role, as the program makes them.
        /// </summary>
        public async Task<Guid> CreateUser(string email, string role = "Contributor")
        {
            using var scope = Services.CreateScope();
            var userManager = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
            var user = new IdentityUser { UserName = email, Email = email, EmailConfirmed = true };
            var result = await userManager.CreateAsync(user, Password);
            Assert.True(result.Succeeded, string.Join(" ", result.Errors.Select(error => error.Description)));
            await new UsersRepository(DatabaseManager).CreateProfile(Guid.Parse(user.Id), email.Split('@')[0], role);
            return Guid.Parse(user.Id);
        }

        /// <summary>
        /// A client that sends a new API token of a new user in the role.
        /// </summary>
        public async Task<HttpClient> CreateTokenClient(string email, string role = "Contributor")
        {
            var userId = await CreateUser(email, role);
            var token = await Services.GetRequiredService<ApiTokenRepository>().CreateApiToken(userId, "test");
            var client = CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        /// <summary>
        /// A client signed in through the sign-in page, with a new user in the role.
        /// </summary>
        public async Task<HttpClient> CreateSignedInClient(string email, string role = "Contributor")
        {
            await CreateUser(email, role);
            var client = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            var response = await PostForm(client, "/Identity/Account/Login", new()
            {
                ["Input.Email"] = email,
                ["Input.Password"] = Password
            });
            Assert.Equal(System.Net.HttpStatusCode.Redirect, response.StatusCode);
            return client;
        }

        /// <summary>
        /// Posts a form of a page, with the antiforgery token that the page holds.
        /// </summary>
        public static async Task<HttpResponseMessage> PostForm(HttpClient client, string url, Dictionary<string, string> fields)
        {
            var page = await client.GetStringAsync(url);
            var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"");
            if (token.Success)
            {
                fields["__RequestVerificationToken"] = token.Groups[1].Value;
            }
            return await client.PostAsync(url, new FormUrlEncodedContent(fields));
        }

        /// <summary>
        /// Runs SQL on the program's database, for data that no screen of the test makes.
        /// </summary>
        public async Task Execute(string sql, object? parameters = null)
        {
            using var connection = DatabaseManager.CreateConnection();
            await connection.ExecuteAsync(sql, parameters);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(_databasePath);
        }
    }
}
