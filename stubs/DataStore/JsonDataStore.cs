// Stand-in for the FV2016 data stores, which can't be had here: the candidate database (parties,
// candidates, independents, answers, test questions), the geography and settings database and the
// election-results store. One repository over the text of one JSON file; settings that Update
// stores are kept in memory, so a later Get returns them.
using System.Collections.Generic;
using System.Linq;
using EVVEVAN.FV2016.Data.Altinget;
using EVVEVAN.FV2016.Data.Altinget.Models;
using EVVEVAN.FV2016.Data.Politik;
using EVVEVAN.FV2016.Data.Politik.Models;
using EVVEVAN.FV2016.Data.Results;
using EVVEVAN.FV2016.Data.Results.Models.banner;
using Newtonsoft.Json;
using Candidate = EVVEVAN.FV2016.Data.Altinget.Models.Candidate;
using ResultCandidate = EVVEVAN.FV2016.Data.Results.Models.Candidate;

namespace EVVEVAN.FV2016.Data.JsonDataStore
{
    public class JsonDataStore : IAltingetRepository, IGeographyRepository, IResultsRepository, IFVConfigurationRepository
    {
        private readonly Content _content;

        public JsonDataStore(string json)
        {
            _content = JsonConvert.DeserializeObject<Content>(json);
        }

        /// <summary>
        /// The file's sections. Answers are keyed by candidate id, candidate results by the id of
        /// the greater constituency, and settings by their id.
        /// </summary>
        private class Content
        {
            public List<Party> Parties = new List<Party>();
            public List<Candidate> Candidates = new List<Candidate>();
            public List<Candidate> Independents = new List<Candidate>();
            public Dictionary<int, List<Answer>> Answers = new Dictionary<int, List<Answer>>();
            public List<Question> Questions = new List<Question>();
            public List<Constituency> Constituencies = new List<Constituency>();
            public List<GreaterConstituency> GreaterConstituencies = new List<GreaterConstituency>();
            public Dictionary<int, List<ResultCandidate>> CandidateResults = new Dictionary<int, List<ResultCandidate>>();
            public BannerData Banner { get; set; }
            public Dictionary<string, string> Configurations = new Dictionary<string, string>();
        }

        public IEnumerable<BasicCandidate> GetCandidates()
        {
            return _content.Candidates;
        }

        public Candidate GetCandidateById(int id)
        {
            return _content.Candidates.Concat(_content.Independents).FirstOrDefault(c => c.Id == id);
        }

        public IEnumerable<Answer> GetAnswers(int candidateId)
        {
            List<Answer> answers;
            return _content.Answers.TryGetValue(candidateId, out answers) ? answers : new List<Answer>();
        }

        public IEnumerable<BasicCandidate> GetIndependentCandidates()
        {
            return _content.Independents;
        }

        public Party GetPartyById(int id)
        {
            return _content.Parties.FirstOrDefault(p => p.Id == id);
        }

        public IEnumerable<Party> GetParties()
        {
            return _content.Parties;
        }

        public IEnumerable<Question> GetQuestions()
        {
            return _content.Questions;
        }

        public IEnumerable<Constituency> GetConstituencies()
        {
            return _content.Constituencies;
        }

        public IEnumerable<GreaterConstituency> GetGreaterConstituencies()
        {
            return _content.GreaterConstituencies;
        }

        public IEnumerable<ResultCandidate> CandidatesByGreaterConstituency(int greaterConstituencyId)
        {
            List<ResultCandidate> candidates;
            return _content.CandidateResults.TryGetValue(greaterConstituencyId, out candidates) ? candidates : new List<ResultCandidate>();
        }

        public BannerData GetBannerData()
        {
            return _content.Banner;
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public Configuration Get(string id)
        {
            return new Configuration { Id = id, Value = _content.Configurations[id] };
        }

        public void Update(Configuration configuration)
        {
            _content.Configurations[configuration.Id] = configuration.Value;
        }
    }
}
