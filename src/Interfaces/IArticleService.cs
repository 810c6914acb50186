/*
 * Contract for loading article wrappers by URL, optionally with noAgents set, or for getting a
 * default wrapper.
 */
using DRCMSRedesign.Contracts;

namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IArticleService
    {
        ArticleWrapper GetWebCmsArticle(string articleUrl);
        ArticleWrapper GetWebCmsArticle(string articleUrl, bool noAgents);

        ArticleWrapper GetDefaultArticleWrapper();
	    ArticleWrapper GetArticleWrapper(string url, bool noAgents = false);
    }
}
