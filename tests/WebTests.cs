/*
 * Tests the site's web-facing services against LocalServer, which answers with canned bodies keyed
 * by path and query and with 404 for anything else. Each test fills the server's Bodies map,
 * builds a service pointed at server.Root, and then asserts two things: the results for mapped
 * resources, and what a missing resource yields, which is null, an empty list, an empty string or
 * an exception depending on the service. HttpStreamProvider supplies the HTTP streams. The archive
 * page test runs in a separate AppDomain and receives the server root as AppDomain data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using AutoMapper;
using DRCMSRedesign.Contracts;
using EVVEVAN.Common.RESTClient;
using EVVEVAN.FV2016.Service.Models.Mimer;
using EVVEVAN.WCMS.Web.Mvc.IO;
using EVVEVAN.WCMS.Web.Mvc.IO.Contract;
using Newtonsoft.Json;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Fixed ids, so the URLs built in ArchiveServer match the ids passed to the services;
        /// concatenating a Guid uses its hyphenated form.
        /// </summary>
        private static readonly Guid SiteId = new Guid("11111111-1111-1111-1111-111111111111");
        private static readonly Guid ArticleId = new Guid("22222222-2222-2222-2222-222222222222");

        [Fact]
        public void WebCmsArticlesAreReadFromTheElectionChannelAndA404GivesNull()
        {
            using (var server = new LocalServer())
            {
                // Keys must equal the request's PathAndQuery exactly, so the test pins down the
                // query each call sends: noagents=true only for the wrapper calls.
                server.Bodies["/valg/a.htm?getdata=json"] = "{'Title':'A'}";
                server.Bodies["/valg/b.htm?getdata=json&noagents=true"] = "{'Title':'B'}";
                server.Bodies["/valg/index.htm?getdata=json&noagents=true"] = "{'Title':'Forside'}";
                var provider = new HttpStreamProvider();
                var service = new ArticleService(server.Root, "valg", provider, provider);

                Assert.Equal("A", service.GetWebCmsArticle("/a.htm").Title);
                Assert.Equal("B", service.GetArticleWrapper("/b.htm", true).Title);
                var wrapper = service.GetDefaultArticleWrapper();
                Assert.Equal("Forside", wrapper.Title);
                Assert.Equal("DefaultWrapper", wrapper.Path);
                // No body is registered, so the server sends 404; with NotFoundAsCmsException off,
                // GetStream lets the WebException through, and the test expects null.
                Assert.Null(service.GetWebCmsArticle("/missing.htm"));
            }
        }

        [Fact]
        public void ArchiveCallsReadTheirResourcesAndA404GivesEmptyListsOrThrows()
        {
            using (var server = ArchiveServer())
            {
                // The flag turns 404s into CmsResourceNotFoundException, which the throwing
                // asserts below expect.
                var service = new MimerService(new HttpStreamProvider { NotFoundAsCmsException = true }, new Uri(server.Root + "/api"));

                Assert.Equal(new[] { "a" }, service.GetPriorityList(5).Select(i => i.Id));
                // The tags are expected to become repeated tags[] parameters, in the order given.
                Assert.Equal(new[] { "a", "b" }, service.GetLatestForSite(SiteId, new[] { "valg", "fv" }).Select(i => i.Id));
                Assert.Equal("Hans Hansen <hans@example.org>", service.GetSites().Single().SiteInfoCollection.Author);
                Assert.Equal(2, service.GetArticle(ArticleId).Images.Count());

                // Priority list 6 has no body (a 404) and latest without tags answers data [], yet
                // both are expected to come back empty, while a missing article throws.
                Assert.Empty(service.GetPriorityList(6));
                Assert.Empty(service.GetLatestForSite(SiteId));
                Assert.Throws<CmsResourceNotFoundException>(() => service.GetArticle(Guid.Empty));
                // With no bodies at all, sites.json also gets a 404, which shows that GetSites
                // throws rather than returning empty.
                server.Bodies.Clear();
                Assert.Throws<CmsResourceNotFoundException>(() => service.GetSites());
            }
        }

        [Fact]
        public void ArchivePageWrapperIsBuiltFromItsMapping()
        {
            using (var server = ArchiveServer())
            {
                // The server keeps running in this domain until the using block ends, which comes
                // after InOwnDomain has unloaded the child domain.
                Site.InOwnDomain(ArchivePageWrapperInOwnDomain, "root", server.Root);
            }
        }

        private static void ArchivePageWrapperInOwnDomain()
        {
            // The result is discarded; the call only triggers Site's static constructor in this
            // new domain, which registers the services and starts the AutoMapper maps used through
            // Mapper.Instance.
            Site.Get<Interfaces.IPartyService>();
            WebCmsToMimerMappingCollection.RegisterMappings(new WebCmsToMimerMapping("valg", ArticleId, SiteId)
            {
                SiteUrl = "http://www.example.org/",
                Title = "Valg",
                ListMappings = new ListMapping[]
                {
                    new AgentList("Seneste", SiteId, new[] { "valg", "fv" }),
                    new CompoundList("Alle", new ListMapping[] { new PriorityList("Top", 5), new AgentList("Nyt", SiteId, new[] { "valg", "fv" }) })
                }
            });

            // The static delegate carries no state across domains, so the server root is read from
            // the "root" datum.
            var service = new MimerArticleService(new MimerService(new HttpStreamProvider(), new Uri(AppDomain.CurrentDomain.GetData("root") + "/api")), Mapper.Instance);
            var page = service.GetWebCmsArticle("/valg");

            Assert.Equal("/valg", page.Path);
            Assert.Equal("Valg", page.Title);
            // Expected to be SiteUrl followed by the path without its leading slash.
            Assert.Equal("http://www.example.org/valg", page.MetaTags[0]["content"]);
            Assert.Equal("og:image", page.MetaTags[1]["property"]);
            Assert.Equal(2, page.MetaTags.Count);
            // Expected from site_info_collection: title becomes the role, and the author "Name
            // <email>" is split into name and email; the body supplies the second entry's email.
            Assert.Equal(new[] { "Vagthavende", "Hans Hansen", "hans@example.org" }, new[] { page.NewsroomOnDutyStaff[0].Role, page.NewsroomOnDutyStaff[0].Name, page.NewsroomOnDutyStaff[0].Email });
            Assert.Equal("redaktion@example.org", page.NewsroomOnDutyStaff[1].Email);
            Assert.Equal(new[] { "Foto", "Film" }, page.Images.Select(i => i.ImageText));
            Assert.Equal(349, page.Images[0].Height);
            Assert.Equal(new[] { "Seneste", "Alle" }, page.Agents.Select(a => a.Name));
            var posting = page.Agents[0].Postings[0];
            // Expected from item a: the URL reduced to its path and query, the title HTML-decoded
            // from "A &amp; B", and only the image whose mime_type is image kept.
            Assert.Equal("/nyhed/a?side=1", posting.Url);
            Assert.Equal("A & B", posting.Title);
            Assert.Equal(new[] { "Foto" }, posting.Images.Select(i => i.ImageText));
            // The compound list merges priority list 5 (item a) with the agent list (a, b), and
            // the expected ids are a then b.
            Assert.Equal(new[] { "a", "b" }, page.Agents[1].Postings.Select(p => p.PostingGuid));

            // With noagents set, the wrapper is expected to carry no agent lists.
            Assert.Empty(service.GetArticleWrapper("/valg", true).Agents);
        }

        [Fact]
        public void CommentIsPostedAsTheCreatedUserAndAnEmptyOneIsNot()
        {
            using (var server = new LocalServer())
            {
                // Spaces are encoded as %20; the created user's Auth value must come back as
                // Auth=key in the comment request.
                server.Bodies["/api/user/create?format=json&token=tok&name=bo%20b&ip=127.0.0.1"] = "{'Id':1,'Auth':'key'}";
                server.Bodies["/api/event/7?format=json&token=tok&content=Hej%20med%20dig&User=bo%20b&Auth=key"] = "{'Message':'ok'}";
                var service = new EventService(new ApiMethodsWrapper(null, server.Root + "/api", "tok"));

                // The empty comment returns false, yet one request is recorded, so the user is
                // created before the content is checked.
                Assert.False(service.PostComment(7, "bo b", "", "127.0.0.1"));
                Assert.Single(server.Requests);
                Assert.True(service.PostComment(7, "bo b", "Hej med dig", "127.0.0.1"));
                Assert.Equal(3, server.Requests.Count);
                // Event 8 has no body, so the 404 surfaces as a RESTClientException.
                Assert.Throws<RESTClientException>(() => service.PostComment(8, "bo b", "Hej med dig", "127.0.0.1"));
            }
        }

        [Fact]
        public void HtmlIsDownloadedAndA404GivesAnEmptyString()
        {
            using (var server = new LocalServer())
            {
                // The server writes the body as UTF-8, so the assert checks that the non-ASCII
                // letters are decoded correctly.
                server.Bodies["/side.html"] = "<p>Valg æøå</p>";
                var service = new WebClientHtmlResourceService();

                Assert.Equal("<p>Valg æøå</p>", service.GetHtml(new Uri(server.Root + "/side.html")));
                Assert.Equal(string.Empty, service.GetHtml(new Uri(server.Root + "/mangler.html")));
            }
        }

        private static LocalServer ArchiveServer()
        {
            const string items = "[{'id':'a','title':'A &amp; B','url':'http://www.example.org/nyhed/a?side=1','images':[{'mime_type':'image','title':'Foto'},{'mime_type':'video','title':'Film'}]},{'id':'b','title':'B'}]";
            var server = new LocalServer();
            server.Bodies["/api/priority-list/5.json"] = "{'status':'ok','data':[{'id':'a'}]}";
            server.Bodies["/api/site/" + SiteId + "/latest.json?tags[]=valg&tags[]=fv"] = "{'data':" + items + "}";
            // Latest without tags answers an empty list rather than a 404, unlike priority list 6.
            server.Bodies["/api/site/" + SiteId + "/latest.json"] = "{'data':[]}";
            server.Bodies["/api/sites.json"] = "{'data':[{'id':'" + SiteId + "','site_info_collection':{'title':'Vagthavende','body':'redaktion@example.org','author':'Hans Hansen <hans@example.org>'}}]}";
            server.Bodies["/api/article/" + ArticleId + ".json"] = "{'data':{'images':[{'url':'http://img.example.org/1.jpg','title':'Foto'},{'title':'Film'}]}}";
            return server;
        }
    }

    /// <summary>
    /// What the site hands in: streams read over HTTP, and an article reader that reads the
    /// wrapper as JSON; with NotFoundAsCmsException a 404 is reported as the archive reader does.
    /// </summary>
    internal class HttpStreamProvider : IJsonStreamProvider, IArticleJsonStreamReader
    {
        /// <summary>
        /// Off by default, so 404s reach callers as WebException.
        /// </summary>
        public bool NotFoundAsCmsException;

        public Stream GetStream(string url)
        {
            try
            {
                return new WebClient().OpenRead(url);
            }
            catch (WebException e) when (NotFoundAsCmsException && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.NotFound)
            {
                throw new CmsResourceNotFoundException();
            }
        }

        public ArticleWrapper GetArticle(Stream jsonStream)
        {
            // Reads the whole stream into an ArticleWrapper with default Json.NET settings, which
            // accept the single-quoted JSON used in these tests.
            return JsonSerializer.Create().Deserialize<ArticleWrapper>(new JsonTextReader(new StreamReader(jsonStream)));
        }
    }
}
