// Stand-in for the maker's DRCMSRedesign.Contracts library, which is not served: the page-wrapper
// types that ArticleService, MimerArticleService and AutoMapperInit fill in, with those members only.
using System;
using System.Collections.Generic;

namespace DRCMSRedesign.Contracts
{
    public class ArticleWrapper
    {
        public string Path { get; set; }
        public string PostingGuid { get; set; }
        public string Title { get; set; }
        public string TemplateName { get; set; }
        public List<Dictionary<string, string>> MetaTags { get; set; }
        public List<Person> NewsroomOnDutyStaff { get; set; }
        public List<Image> Images { get; set; }
        public List<Agent> Agents { get; set; } = new List<Agent>();
    }

    public class Person
    {
        public string Role { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }

    public class Image
    {
        public string ImageUrl { get; set; }
        public string ImageText { get; set; }
        public string AltTexts { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }

    public class Agent
    {
        public string Name { get; set; }
        public List<AgentPosting> Postings { get; set; }
    }

    public class AgentPosting
    {
        public string PostingGuid { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string TeaserText { get; set; }
        public DateTime PublishTime { get; set; }
        public List<Image> Images { get; set; }
    }
}
