/*
 * Fetches web CMS articles as JSON by building a URL from the configured host, channel path and
 * article path, opening a stream through the injected provider and parsing it with the injected
 * reader. Every public entry point ends in GetWebCmsArticle(string, bool), which times each
 * request and writes the result to Debug output. An HTTP 404 becomes a null result. Other web
 * errors, and a null parse result, reach the caller as exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.WCMS.Web.Mvc.IO.Contract;
using ArticleWrapper = DRCMSRedesign.Contracts.ArticleWrapper;

namespace EVVEVAN.FV2016.Service
{
    public class ArticleService : IArticleService
    {
        private readonly string _webCmsHostName;
        private readonly string _webCmsElectionChannelPath;
        private readonly IJsonStreamProvider _jsonStreamProvider;
        private readonly IArticleJsonStreamReader _articleJsonStreamReader;

        public ArticleService(string webCmsHostName, string webCmsElectionChannelPath, IJsonStreamProvider jsonStreamProvider, IArticleJsonStreamReader articleJsonStreamReader)
        {
            // Whitespace-only host or channel values are also rejected, because both are
            // concatenated into every request URL.
            if (string.IsNullOrWhiteSpace(webCmsHostName)) throw new ArgumentNullException("webCmsHostName", "webCmsHostName may not be null or empty.");
            if (string.IsNullOrWhiteSpace(webCmsElectionChannelPath)) throw new ArgumentNullException("webCmsElectionChannelPath", "webCmsElectionChannelPath may not be null or empty.");
            if (jsonStreamProvider == null) throw new ArgumentNullException("jsonStreamProvider", "jsonStreamProvider may not be null or empty");
            if (articleJsonStreamReader == null) throw new ArgumentNullException("articleJsonStreamReader", "articleJsonStreamReader may not be null or empty");

            _webCmsHostName = webCmsHostName;
            _webCmsElectionChannelPath = webCmsElectionChannelPath;
            _jsonStreamProvider = jsonStreamProvider;
            _articleJsonStreamReader = articleJsonStreamReader;
        }

        public ArticleWrapper GetWebCmsArticle(string articleUrl)
        {
            return GetWebCmsArticle(articleUrl, false);
        }

        public ArticleWrapper GetDefaultArticleWrapper()
        {
            // Always requests the channel index without agents; Path is overwritten afterwards,
            // unless the index page returns 404 and the wrapper is null.
            ArticleWrapper articleWrapper = GetArticleWrapper("/index.htm", true);
            if (articleWrapper != null)
                articleWrapper.Path = "DefaultWrapper";
            return articleWrapper;
        }

        public ArticleWrapper GetArticleWrapper(string url, bool noAgents = false)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentException("url is null or empty", "url");
            }
            return GetWebCmsArticle(url, noAgents);
        }

        public ArticleWrapper GetWebCmsArticle(string articleUrl, bool noAgents)
        {
            if (string.IsNullOrEmpty(articleUrl)) throw new ArgumentException("articleUrl is null or empty", "articleUrl");

            var url = string.Format("{0}/{1}{2}?getdata=json", _webCmsHostName, _webCmsElectionChannelPath, articleUrl);
            // The flag is appended after the existing query string, so the example becomes
            // "...?getdata=json&noagents=true".
            if (noAgents)
                url = string.Format("{0}&noagents=true", url);

            Debug.WriteLine("START GetWebCmsArticle url: {0}", url);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            try
            {
                // The using block disposes the stream both on return and when the reader or the
                // null check throws.
                using (Stream jsonStream = _jsonStreamProvider.GetStream(url))
                {
                    ArticleWrapper articleWrapper = _articleJsonStreamReader.GetArticle(jsonStream);

                    // A null parse result is not caught by the WebException handler below, so
                    // callers get an exception naming the URL rather than null.
                    if (articleWrapper == null)
                    {
                        throw new Exception("articleWrapper is null (url: " + url + " )");
                    }
                    sw.Stop();
                    Debug.WriteLine("[OK] {0,-6} {1}", sw.ElapsedMilliseconds, url);

                    return articleWrapper;
                }
            }
            catch (WebException ex)
            {
                sw.Stop();
                Debug.WriteLine("[!!] {0,-6} {1}", sw.ElapsedMilliseconds, url);

                // Only a 404 response is mapped to null. Other status codes, and web errors that
                // carry no HTTP response, are rethrown with their original stack.
                var response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }

        }
    }
}
