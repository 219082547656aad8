using TightWiki.Plugin.Interfaces;

namespace TightWiki.Library.Api
{
    public class ApiReadService
    {
        public ApiReadService(TwSessionState sessionState, ITwEngine engine, ITwSharedLocalizationText localizer) { }
        public Task<object?> SearchPages(string? q, int page) => throw new NotImplementedException();
        public Task<object?> GetPage(string navigation, int? revision, ApiPageFormat format) => throw new NotImplementedException();
        public Task<object?> GetPageRevisions(string navigation, int page) => throw new NotImplementedException();
        public Task<object?> GetNamespaces() => throw new NotImplementedException();
        public Task<object?> GetNamespacePages(string name) => throw new NotImplementedException();
        public Task<object?> GetTagPages(string tag) => throw new NotImplementedException();
    }
}
