/*
 * Configures AutoMapper once at startup to turn data-layer candidates, parties, areas, results and
 * Mimer feed items into service-layer models. Start first copies three image and election settings
 * from app config into static fields, then registers every map in one Mapper.Initialize call.
 * Several maps compute members through the private helpers below: candidate image URLs are built
 * from those static settings, and elected-candidate images come from a candidate service resolved
 * through StructureMap. Start must run before any Mapper.Map call that relies on these maps.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using AutoMapper;
using EVVEVAN.FV2016.Data.Altinget.Models;
using EVVEVAN.FV2016.Data.Politik.Models;
using EVVEVAN.FV2016.Data.Results.Models.banner;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;
using EVVEVAN.FV2016.Service.Models.Mimer;
using EVVEVAN.FV2016.Service.Models.Results;
using StructureMap;
using AreaResult = EVVEVAN.FV2016.Service.Models.Results.AreaResult;
using BasicCandidate = EVVEVAN.FV2016.Data.Altinget.Models.BasicCandidate;
using Candidate = EVVEVAN.FV2016.Data.Altinget.Models.Candidate;
using Party = EVVEVAN.FV2016.Data.Altinget.Models.Party;
using Question = EVVEVAN.FV2016.Data.Altinget.Models.Question;
using Answer = EVVEVAN.FV2016.Data.Altinget.Models.Answer;
using Constituency = EVVEVAN.FV2016.Data.Politik.Models.Constituency;
using GreaterConstituency = EVVEVAN.FV2016.Data.Politik.Models.GreaterConstituency;
using Result = EVVEVAN.FV2016.Data.Results.Models.banner.Result;
using EVVEVAN.FV2016.Service.Helpers;
using DRCMSRedesign.Contracts;

namespace EVVEVAN.FV2016.Service.App_Start
{
    public static class AutoMapperInit
    {
        /// <summary>
        /// Candidate ids found here skip the per-file image URL and instead get the
        /// PartiFormaendImageUrl template with its {fileName} placeholder replaced by the mapped
        /// code.
        /// </summary>
        public static readonly IDictionary<int, string> Topcandidates  = new Dictionary<int, string>
            {
                {478, "O"},
                {495, "V"},
                {604, "B"},
                {1137, "A"},
                {1174, "F"},
                {1895, "OE"},
                {2001, "K"},
                {2105, "C"},
                {2343, "AA"},
                {2097, "I"}
            };
        /// <summary>
        /// Null until Start runs; while any of these three is null, CandidateImageUrlByFileName
        /// returns null.
        /// </summary>
        public static string PartiFormaendImageUrl;
        public static string AltingetImageUrl;
        public static string ElectionName;

        public static void Start()
        {
            PartiFormaendImageUrl = ConfigurationManager.AppSettings["PartiFormaendImageUrl"];
            AltingetImageUrl = ConfigurationManager.AppSettings["AltingetImageUrl"];
            ElectionName = ConfigurationManager.AppSettings["ElectionName"];

            Mapper.Initialize(cfg =>
            {
            cfg.CreateMap<Data.Results.Models.Candidate, CandidateResult>();
            cfg.CreateMap<Question, Models.Question>();
            cfg.CreateMap<Party, Models.Party>();
            cfg.CreateMap<GreaterConstituency, Models.GreaterConstituency>();
            // GreaterConstituency is left unset here, so whoever maps a constituency must fill it
            // in separately.
            cfg.CreateMap<Constituency, Models.Constituency>()
                .ForMember(a => a.GreaterConstituency, b => b.Ignore());
            // Include makes the Candidate map below inherit these member rules and the AfterMap.
            // Name joins first and last name with one space, and the six ignored members stay at
            // their defaults for other code to set.
            cfg.CreateMap<BasicCandidate, Models.BasicCandidate>()
                .Include<Candidate, Models.Candidate>()
                .ForMember(a => a.Name, b => b.MapFrom(c => string.Format("{0} {1}", c.FirstName, c.LastName)))
                .ForMember(a => a.ImageUrl, b => b.MapFrom(c => CandidateImageUrlByFileName(c.Id, c.ImageFileName, c.LastModified)))
                .ForMember(a => a.ImageFileName, b => b.MapFrom(c => c.ImageFileName))
                .ForMember(a => a.Party, b => b.Ignore())
                .ForMember(a => a.Constituency, b => b.Ignore())
                .ForMember(a => a.MatchResult, b => b.Ignore())
                .ForMember(a => a.PreviousVotes, b => b.Ignore())
                .ForMember(a => a.Votes, b => b.Ignore())
                .ForMember(a => a.IsElected, b => b.Ignore())
                .AfterMap((candidate, basicCandidate) =>
                {
                    // AfterMap runs after the member mapping, so the page URL helper sees the
                    // already mapped Name and other fields.
                    basicCandidate.CandidatePageUrl = CandidateHelpers.GetCandidatePageUrl(basicCandidate);
                });                
            cfg.CreateMap<Candidate, Models.Candidate>()
                .ForMember(a => a.Website, b => b.MapFrom(c => c.Url))
                .ForMember(a => a.KeyIssues, b => b.MapFrom(c => new List<KeyIssue>
                {
                    new KeyIssue {Title = c.FirstIssueTitle, Description = c.FirstIssue},
                    new KeyIssue {Title = c.SecondIssueTitle, Description = c.SecondIssue},
                    new KeyIssue {Title = c.ThirdIssueTitle, Description = c.ThirdIssue}
                }))
                .ForMember(a => a.Answers, b => b.Ignore());
            cfg.CreateMap<Answer, Models.Answer>();

            cfg.CreateMap<Result, AreaResult>()
                .ForMember(a => a.AreaType, b => b.MapFrom(c => c.AreaType))
                .ForMember(a => a.ResultType, b => b.MapFrom(c => c.ResultType))
                .ForMember(a => a.ResultGenerated, b => b.MapFrom(c => c.ResultGenerated))
                .ForMember(a => a.Results, b => b.MapFrom(c => c.Results));

            cfg.CreateMap<MimerListItem, AgentPosting>()
                .ForMember(a => a.PostingGuid, b => b.MapFrom(c => c.Id))
                .ForMember(a => a.Url, b => b.MapFrom(c => c.Url.ToRelative()))
                .ForMember(a => a.Title, b => b.MapFrom(c => HttpUtility.HtmlDecode(c.Title)))
                .ForMember(a => a.TeaserText, b => b.MapFrom(c => HttpUtility.HtmlDecode(c.Summary)))
                .ForMember(a => a.PublishTime, b => b.MapFrom(c => c.StartDate))
                .ForMember(a => a.Images, b => b.MapFrom(c => c.Images.Where(x => x.MimeType == "image")))
                ;

            cfg.CreateMap<MimerImage, Image>()
                .ForMember(a => a.ImageUrl, b => b.MapFrom(c => c.Url))
                .ForMember(a => a.ImageText, b => b.MapFrom(c => c.Title))
                .ForMember(a => a.AltTexts, b => b.MapFrom(c => c.AltText))
                .ForMember(a => a.Height, b => b.MapFrom(c => 349))
                .ForMember(a => a.Width, b => b.MapFrom(c => 620))
                ;

            cfg.CreateMap<Data.Results.Models.banner.PromotedElected, Models.Results.AreaResult>()
                .ForMember(a => a.ResultType, o => o.MapFrom(c => Models.Results.ResultType.Valgte));
            cfg.CreateMap<Data.Results.Models.banner.PartyResult, Models.Results.PartyResult>()
                .ForMember(a => a.PartyLeader, b => b.MapFrom(c => c.PartyLeader));
            cfg.CreateMap<Data.Results.Models.banner.Candidate, Models.Results.ElectedCandidate>()
                .ForMember(a => a.ImageUrl, b => b.MapFrom(c => GetImageUrl(c.AltingetID)));
            });
        }

        private static string GetImageUrl(int id)
        {
            // The service is resolved from the StructureMap container on every call.
            var candidate = ObjectFactory.GetInstance<ICompositeCandidateService>().GetCandidate(id);
            // Party leaders' ImageUrl gets a fixed host prefix; other candidates' URLs are
            // returned unchanged.
            return candidate.IsPartyLeader ? string.Format("http://www.media-site.example{0}", candidate.ImageUrl) : candidate.ImageUrl;
        }

        private static string CandidateImageUrlByFileName(int id, string fileName, DateTime lastModified)
        {
            // A null file name returns null even for a listed top candidate, as does any setting
            // that Start has not yet loaded.
            if (fileName == null || Topcandidates == null || AltingetImageUrl == null || PartiFormaendImageUrl == null || ElectionName == null)
                return null;
            if (Topcandidates.ContainsKey(id))
                return PartiFormaendImageUrl.Replace("{fileName}", Topcandidates[id]);
            // Reached only for candidates not in Topcandidates, so an empty or blank file name
            // yields an empty string, not null.
            if (string.IsNullOrWhiteSpace(fileName))
                return string.Empty;

            // For example, with file name "a.jpg", {fileName} becomes "a.jpg?lastmodified=" plus
            // the 14-digit year-month-day-hour-minute-second stamp, and {electionName} becomes the
            // lower-cased election name.
            var url = AltingetImageUrl.Replace("{electionName}", ElectionName.ToLowerInvariant()).Replace("{fileName}", fileName + "?lastmodified=" + lastModified.ToString("yyyyMMddHHmmss"));

            return string.Format(url);
        }
    }
}
