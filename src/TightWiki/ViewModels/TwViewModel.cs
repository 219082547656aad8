namespace TightWiki.ViewModels
{
    /// <summary>
    /// The base of the wiki's view models.
    /// </summary>
    public class TwViewModel
    {
    }
}
