/*
 * Exercises the wiki's Model Context Protocol endpoint at /mcp from end to end, using the SDK
 * client against the test server. Connect wraps a factory HttpClient in an HTTP transport. Call
 * invokes one tool, checks its error flag and joins the text the tool returns. Writer connects
 * with a token client and first creates a page named "Mcp :: " plus the given address, so each
 * test reads and edits its own page. All tests in the class share one WikiFactory, so this naming
 * is what keeps one test's data apart from another's.
 */
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;

namespace TightWiki.Tests
{
    public class McpTests : IClassFixture<WikiFactory>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture, so pages made by one test stay
        /// in the database for the others.
        /// </summary>
        private readonly WikiFactory _factory;

        public McpTests(WikiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// The SDK's client on the test server's /mcp, as the user of the HTTP client (anonymous when null).
        /// </summary>
        private static async Task<McpClient> Connect(WikiFactory factory, HttpClient? httpClient = null)
        {
            // With no client given, a fresh client from the factory is used, and the MCP session
            // is anonymous.
            httpClient ??= factory.CreateClient();
            // The endpoint is resolved against the client's base address, and the transport sends
            // through that same HttpClient, so any default headers it carries reach /mcp.
            var transport = new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(httpClient.BaseAddress!, "/mcp") }, httpClient);
            return await McpClient.CreateAsync(transport);
        }

        private static async Task<string> Call(McpClient client, string tool, Dictionary<string, object?> arguments, bool isError = false)
        {
            var result = await client.CallToolAsync(tool, arguments);
            // IsError is nullable and a null counts as success. The flag must match the
            // expectation, and the text is returned either way so that error messages can be
            // checked.
            Assert.Equal(isError, result.IsError == true);
            // Only text blocks are kept, joined with no separator. Other content kinds are
            // dropped, so assertions search one flat string.
            return string.Concat(result.Content.OfType<TextContentBlock>().Select(block => block.Text));
        }

        private async Task<McpClient> Writer(string email)
        {
            var client = await Connect(_factory, await _factory.CreateTokenClient(email));
            // The page gets navigation "mcp::" plus the address, which later calls use. "Otters"
            // feeds search_pages and "#mammal" feeds list_tag_pages. This save is revision 1.
            await Call(client, "create_page", new() { ["name"] = $"Mcp :: {email}", ["body"] = "Otters play. #mammal", ["changeSummary"] = "new" });
            return client;
        }

        [Fact]
        public async Task The_nine_tools_are_listed()
        {
            await using var client = await Connect(_factory);
            // The exact count of tools the server registers; adding or removing a tool changes it.
            Assert.Equal(9, (await client.ListToolsAsync()).Count);
        }

        [Theory]
        [InlineData("search_pages", "query", "otters", "Mcp :: search_pages@example.com")]
        [InlineData("get_page", "navigation", "Mcp :: get_page@example.com", "#mammal")]
        [InlineData("get_page_revisions", "navigation", "mcp::get_page_revisions@example.com", "\"source\":\"MCP\"")]
        [InlineData("list_namespaces", null, null, "Mcp")]
        [InlineData("list_namespace_pages", "name", "Mcp", "list_namespace_pages@example.com")]
        [InlineData("list_tag_pages", "tag", "mammal", "list_tag_pages@example.com")]
        public async Task A_read_tool_returns_the_pages_made(string tool, string? argument, string? value, string expected)
        {
            await using var client = await Writer($"{tool}@example.com");
            // Each case uses its tool name as the address, so the page it looks for is its own. A
            // null argument sends an empty dictionary, as list_namespaces takes no input.
            Assert.Contains(expected, await Call(client, tool, argument == null ? new() : new() { [argument] = value }));
        }

        [Fact]
        public async Task The_syntax_help_lists_and_reads_the_shipped_page()
        {
            await using var anonymous = await Connect(_factory);
            // Without a page argument the anonymous call returns a listing that names the Markup
            // help page. Asking for "Markup" by a signed-in client returns its text.
            Assert.Contains("Wiki Help :: Markup", await Call(anonymous, "get_wiki_syntax_help", new()));
            await using var client = await Connect(_factory, await _factory.CreateTokenClient("help@example.com"));
            Assert.Contains("#tag", await Call(client, "get_wiki_syntax_help", new() { ["page"] = "Markup" }));
        }

        [Fact]
        public async Task A_page_is_created_then_updated_and_a_stale_update_fails()
        {
            await using var client = await Writer("writer@example.com");
            // Revision 1 is current, so the update succeeds and yields revision 2. The second call
            // still sends 1, which is now stale, and it comes back as a tool error naming revision
            // 2.
            Assert.Contains("\"revision\":2", await Call(client, "update_page",
                new() { ["navigation"] = "mcp::writer@example.com", ["revision"] = 1, ["body"] = "two", ["changeSummary"] = "edit" }));
            Assert.Contains("The current revision is 2", await Call(client, "update_page",
                new() { ["navigation"] = "mcp::writer@example.com", ["revision"] = 1, ["body"] = "three", ["changeSummary"] = "edit" }, isError: true));
        }

        [Fact]
        public async Task Refusals_come_back_as_tool_errors()
        {
            await using var client = await Writer("refused@example.com");
            await using var anonymous = await Connect(_factory);
            // The anonymous caller is refused the page in its default form, yet the next line gets
            // its text with plainText set. The test pins both behaviours.
            Assert.Contains("permission to read", await Call(anonymous, "get_page", new() { ["navigation"] = "mcp::refused@example.com" }, isError: true));
            Assert.Contains("Otters play.", await Call(anonymous, "get_page", new() { ["navigation"] = "mcp::refused@example.com", ["plainText"] = true }));
            var page = new Dictionary<string, object?> { ["name"] = "Anonymous", ["body"] = "x", ["changeSummary"] = "new" };
            Assert.Contains("API token is required", await Call(anonymous, "create_page", page, isError: true));
            // A name of only whitespace counts as missing.
            Assert.Contains("name is required", await Call(client, "create_page", new() { ["name"] = " ", ["body"] = "x", ["changeSummary"] = "new" }, isError: true));

            // A separate factory, so turning writes off does not reach the shared fixture. It is
            // disposed when the test ends.
            using var readOnly = new WikiFactory();
            // Set before any client is made from this factory.
            readOnly.Settings["AllowApiWrites"] = "false";
            await using var readOnlyClient = await Connect(readOnly, await readOnly.CreateTokenClient("readonly-mcp@example.com"));
            Assert.Contains("not enabled", await Call(readOnlyClient, "create_page", page, isError: true));
        }
    }
}
