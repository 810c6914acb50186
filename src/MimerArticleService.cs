/*
 * Assembles an ArticleWrapper for a web CMS path from a static mapping entry plus data from the
 * Mimer service. The mapped site supplies two newsroom contact persons, a linked Mimer article
 * (when set) supplies images, and each list mapping becomes an agent holding mapped postings. The
 * other public methods all route to GetWebCmsArticle(string, bool), and GetDefaultArticleWrapper
 * uses the path "/index".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models.Mimer;
using EVVEVAN.WCMS.Web.Mvc.IO;
using DRCMSRedesign.Contracts;
using Person = DRCMSRedesign.Contracts.Person;

namespace EVVEVAN.FV2016.Service
{
    public class MimerArticleService : IArticleService
    {
        private readonly IMimerService _mimerService;
        private readonly IMapper _mapper;

        public MimerArticleService(IMimerService mimerService, IMapper mapper)
        {
            _mimerService = mimerService;
            _mapper = mapper;
        }

        public ArticleWrapper GetWebCmsArticle(string articleUrl)
        {
            return GetWebCmsArticle(articleUrl, false);
        }

        public ArticleWrapper GetArticleWrapper(string url, bool noAgents = false)
        {
            return GetWebCmsArticle(url, noAgents);
        }

        public ArticleWrapper GetWebCmsArticle(string articleUrl, bool noAgents)
        {
            var mapping = WebCmsToMimerMappingCollection.FindMapping(articleUrl);

            // First throws when no site returned by GetSites has the mapping's MimerSiteId.
            MimerSite siteInfo = _mimerService.GetSites().First(x => x.Id == mapping.MimerSiteId);

            // Splits the site's Author text into the contact name and email used for the first
            // person below.
            Tuple<string, string> manualContact = SiteInfoCollectionSanitized(siteInfo);

            var webCmsArticle = new ArticleWrapper
            {
                Path = mapping.Path,
                PostingGuid = mapping.PostingGuid,
                Title = mapping.Title,
                TemplateName = mapping.TemplateName,
                MetaTags = mapping.MetaTags,
                NewsroomOnDutyStaff = new List<Person>()
                {
                    new Person()
                    {
                        Role = siteInfo.SiteInfoCollection.Title,
                        Name = manualContact.Item1,
                        Email = manualContact.Item2
                    },
                    new Person()
                    {
                        Role = "KONTAKT REDAKTIONEN",
                        Email = siteInfo.SiteInfoCollection.Body, 
                        Name = siteInfo.SiteInfoCollection.Body
                    }
                }
            };

            // Removes whatever meta tags came from the mapping, leaving only the two og tags added
            // next.
            webCmsArticle.MetaTags.Clear();
            webCmsArticle.MetaTags.Add(MetatagGenerator("og:url", mapping.GetCanonicalUrl()));
            webCmsArticle.MetaTags.Add(MetatagGenerator("og:image", "http://www.broadcaster.example/design/www/global/img/global/logos/site_logo_new2.jpg"));

            if (mapping.MimerArticleId != Guid.Empty)
            {
                var mimerArticle = _mimerService.GetArticle(mapping.MimerArticleId);
                webCmsArticle.Images = _mapper.Map<List<Image>>(mimerArticle.Images);
            }

            // When noAgents is true, no list mapping's GetItems is called and Agents is left as it
            // was.
            if (!noAgents)
            foreach (var listMapping in mapping.ListMappings)
            {
              webCmsArticle.Agents.Add(new Agent()
              {
                  Postings = _mapper.Map<List<AgentPosting>>(listMapping.GetItems(_mimerService)),
                  Name = listMapping.WebCmsName
              });
            }

            return webCmsArticle;
        }

        private static Dictionary<string, string> MetatagGenerator(string property, string content)
        {
            return new Dictionary<string, string>
            {
                {"property", property},
                {"content", content}
            };
        }

        private static Tuple<string, string> SiteInfoCollectionSanitized(MimerSite siteInfo)
        {
            // Author text of the form "Name <mail>" becomes "Name|mail" and splits into name
            // "Name" and email "mail". Without " <" there is a single element, so name and email
            // are the same string.
            var authorElements = siteInfo.SiteInfoCollection.Author.Replace(" <", "|").Replace(">", string.Empty).Split(new[] { '|' });
            return new Tuple<string, string>(authorElements.FirstOrDefault(), authorElements.LastOrDefault());
        }

        public ArticleWrapper GetDefaultArticleWrapper()
        {
            return GetWebCmsArticle("/index");
        }
    }
}
