using Markdig;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using System.Text.RegularExpressions;
using TightWiki.Plugin.Interfaces;

namespace TightWiki
{
    /// <summary>
    /// The wiki markup is Markdown, with raw HTML disabled so that no script reaches a page. A
    /// word written #tag outside code tags the page.
    /// </summary>
    public class TwEngine : ITwEngine
    {
        private static readonly Regex TagPattern = new(@"(?<![\w#&])#([\p{L}\p{N}_-]+)", RegexOptions.Compiled);

        private readonly MarkdownPipeline _pipeline = new MarkdownPipelineBuilder()
            .UseAdvancedExtensions().DisableHtml().Build();

        public string Render(string markup)
            => Markdown.ToHtml(markup, _pipeline);

        public string ToPlainText(string markup)
            => Markdown.ToPlainText(markup, _pipeline).Trim();

        public List<string> ExtractTags(string markup)
            => Markdown.Parse(markup, _pipeline).Descendants<LiteralInline>()
                .SelectMany(literal => TagPattern.Matches(literal.Content.ToString()))
                .Select(match => match.Groups[1].Value.ToLowerInvariant())
                .Distinct().ToList();
    }
}
