// Stand-in for the maker's EVVEVAN.WCMS.Web.Mvc.IO library (and its .Contract part), which is not
// served: the contracts that ArticleService and MimerService use. The site hands in the readers.
using System;
using System.IO;
using DRCMSRedesign.Contracts;

namespace EVVEVAN.WCMS.Web.Mvc.IO
{
    /// <summary>
    /// Thrown by a stream provider when the requested resource does not exist.
    /// </summary>
    public class CmsResourceNotFoundException : Exception
    {
    }
}

namespace EVVEVAN.WCMS.Web.Mvc.IO.Contract
{
    public interface IJsonStreamProvider
    {
        Stream GetStream(string url);
    }

    public interface IArticleJsonStreamReader
    {
        ArticleWrapper GetArticle(Stream jsonStream);
    }
}
