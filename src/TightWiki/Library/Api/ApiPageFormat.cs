/*
 * Names three forms of page content: rendered, wiki markup, plain text.
 */
namespace TightWiki.Library.Api
{
    public enum ApiPageFormat
    {
        Rendered,
        WikiMarkup,
        PlainText
    }
}
