namespace TightWiki.Plugin.Interfaces
{
    /// <summary>
    /// Turns wiki markup into HTML, plain text and tags.
    /// </summary>
    public interface ITwEngine
    {
        string Render(string markup);

        string ToPlainText(string markup);

        List<string> ExtractTags(string markup);
    }
}
