using TightWiki.Plugin.Interfaces;

namespace TightWiki.Library.Api
{
    public class ApiWriteService
    {
        public ApiWriteService(TwSessionState sessionState, ITwEngine engine, ITwSharedLocalizationText localizer, string source) { }
        public Task<PageSaveResult> CreatePage(string name, string? body, string? description, string? changeSummary) => throw new NotImplementedException();
        public Task<PageSaveResult?> UpdatePage(string navigation, int baseRevision, string body, string? description, string? changeSummary) => throw new NotImplementedException();
    }
}
