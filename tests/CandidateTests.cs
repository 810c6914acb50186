/*
 * Drives CompositeCandidateService through the shared test data. It covers the full list, single
 * profiles, lists by constituency with and without a party filter, lists by greater constituency,
 * party leaders and the banner rows. Each query is checked for ids, the party and geography joined
 * onto each candidate, the result fields and ordering. Site.Ids turns a result into a list of ids,
 * so some checks also index positions.
 */
using System.Collections.Generic;
using System.Linq;
using EVVEVAN.FV2016.Service.Exceptions;
using EVVEVAN.FV2016.Service.Interfaces;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class CandidateTests
    {
        /// <summary>
        /// Cast to the concrete class, because the refresh argument used at the end is called on
        /// this type.
        /// </summary>
        private readonly CompositeCandidateService _service = (CompositeCandidateService)Site.Get<ICompositeCandidateService>();

        [Fact]
        public void CandidateListCarriesPartyConstituencyAndResultsAndIsCached()
        {
            var candidates = _service.GetCandidates();

            // Independent 900 is absent, so the full list holds only party candidates. Both sides
            // are sorted because only membership is checked here.
            Assert.Equal(new[] { 1137, 2, 3, 4, 5, 6, 7, 478, 495, 1 }.OrderBy(i => i), Site.Ids(candidates).OrderBy(i => i));
            var soeren = candidates.Single(c => c.Id == 1);
            Assert.Equal("A", soeren.Party.Letter);
            Assert.Equal("oesterbro", soeren.Constituency.Slug);
            Assert.Equal("koebenhavns-storkreds", soeren.Constituency.GreaterConstituency.Slug);
            // The page path ends with the URL-friendly name, then the candidate id.
            Assert.Equal("/nyheder/politik/valg2016/kandidater/soeren-aeroe/1", soeren.CandidatePageUrl);
            Assert.Equal(1200, soeren.Votes);
            Assert.True(soeren.IsElected);
            // Where nobody in the greater constituency has votes yet, the votes are not shown.
            var viggo = candidates.Single(c => c.Id == 495);
            Assert.True(viggo.IsElected);
            Assert.False(viggo.PersonalVotesAvailable);
            // PreviousVotes is null rather than 0 when no votes are available.
            Assert.Null(viggo.PreviousVotes);
            // A confirmed election clears IsElected.
            var anne = candidates.Single(c => c.Id == 1137);
            Assert.False(anne.IsElected);
            Assert.True(anne.IsElectedConfirmed);

            // The list is cached: a plain second call returns the same instance, while passing
            // true builds a new one.
            Assert.Same(candidates, _service.GetCandidates());
            Assert.NotSame(candidates, _service.GetCandidates(true));
        }

        [Fact]
        public void CandidateServiceSortsByLastName()
        {
            // Built directly on the repository, outside the container. Comparing the list with its
            // own sorted copy lets equal last names pass in any order.
            var names = new CandidateService(Site.Get<Data.Altinget.IAltingetRepository>()).GetCandidates().Select(c => c.LastName).ToList();
            Assert.Equal(names.OrderBy(n => n), names);
        }

        [Fact]
        public void CandidateProfileHasPartyAnswersKeyIssuesWebsiteAndVotes()
        {
            var candidate = _service.GetCandidate(1137);

            Assert.Equal("Rosepartiet", candidate.Party.Name);
            Assert.Equal(new[] { 1, 2 }, candidate.Answers.Select(a => a.QuestionId));
            Assert.Equal("Skole", candidate.KeyIssues.First().Title);
            Assert.Equal("Flere lærere", candidate.KeyIssues.First().Description);
            Assert.Equal(3, candidate.KeyIssues.Count());
            Assert.Equal("http://anne.example.org", candidate.Website);
            Assert.False(candidate.IsElected);
            Assert.True(candidate.IsElectedConfirmed);
            Assert.True(candidate.PersonalVotesAvailable);
            Assert.Equal(5000, candidate.Votes);
            Assert.Equal(4000, candidate.PreviousVotes);

            var beforeVotes = _service.GetCandidate(495);
            Assert.True(beforeVotes.IsElected);
            Assert.False(beforeVotes.PersonalVotesAvailable);
            Assert.Null(beforeVotes.PreviousVotes);

            // An unknown id throws DataNotFoundException here, whereas the constituency service
            // returns null for an unknown id.
            Assert.Throws<DataNotFoundException>(() => _service.GetCandidate(999));
        }

        [Fact]
        public void ConstituencyListsLocalCandidatesThenIndependentsThenTheRestOnce()
        {
            // Greater constituency 11 holds 1, 2, 3, 5 and 1137 plus independent 900. So
            // oesterbro's own 1 and 1137 come first, then 900, then 2, 3 and 5, with no candidate
            // repeated.
            var ids = Site.Ids(_service.GetCandidatesByConstituency("oesterbro"));

            Assert.Equal(new[] { 1, 1137 }, ids.Take(2).OrderBy(i => i));
            Assert.Equal(900, ids[2]);
            Assert.Equal(new[] { 2, 3, 5 }, ids.Skip(3).OrderBy(i => i));
            // An unknown slug throws KeyNotFoundException, which the example program reports with
            // exit code 1.
            Assert.Throws<KeyNotFoundException>(() => _service.GetCandidatesByConstituency("nowhere"));
        }

        [Fact]
        public void ConstituencyPartyFilterOrdersLeadCandidateFirstAndBringsIndependentsAsParty10()
        {
            // The exact order is checked, so 1137 must come before 1 and 5.
            Assert.Equal(new[] { 1137, 1, 5 }, Site.Ids(_service.GetCandidatesByConstituency("oesterbro", 1)));
            Assert.Equal(new[] { 2 }, Site.Ids(_service.GetCandidatesByConstituency("oesterbro", 2)));
            // Party id 10 selects the independents, even though they have no party record of their
            // own.
            Assert.Equal(new[] { 900 }, Site.Ids(_service.GetCandidatesByConstituency("oesterbro", 10)));
        }

        [Fact]
        public void GreaterConstituencyCandidatesBySlugAndByIdAndIndependents()
        {
            Assert.Equal(new[] { 4, 6, 7, 478, 495 }, Site.Ids(_service.GetCandidatesByGreaterConstituency("fyns-storkreds")).OrderBy(i => i));
            // The Altinget id 11 gives the same five party candidates as oesterbro's greater
            // constituency. Independent 900 comes only from the independents query.
            Assert.Equal(new[] { 1, 2, 3, 5, 1137 }, Site.Ids(_service.GetCandidatesByGreaterConstituency(11)).OrderBy(i => i));

            var independent = _service.GetIndependentsByGreaterConstituency(11).Single();
            Assert.Equal(900, independent.Id);
            Assert.Equal(10, independent.Party.Id);
            Assert.True(independent.IsElected);
            Assert.True(independent.PersonalVotesAvailable);
            Assert.Equal(300, independent.Votes);
            // A greater constituency without independents gives an empty sequence, not null.
            Assert.Empty(_service.GetIndependentsByGreaterConstituency(12));
        }

        [Fact]
        public void PartyLeaders()
        {
            Assert.Equal(new[] { 478, 495, 1137 }, Site.Ids(_service.GetPartyLeaders()).OrderBy(i => i));
        }

        [Fact]
        public void BannerRowsStartWithLeadersThenEachRowOnePartyFurther()
        {
            // Row 0 holds the party leaders in a fixed order. Row 1 starts with a party-2
            // candidate, one party further. Across the later rows no candidate appears twice, and
            // candidate 2 appears in none of them.
            var rows = _service.GetBannerCandidates();

            Assert.Equal(5, rows.Count);
            Assert.Equal(new[] { 1137, 495, 478 }, Site.Ids(rows[0]));
            Assert.Equal(2, rows[1][0].Party.Id);
            var chosen = rows.Skip(1).SelectMany(r => r).Select(c => c.Id).ToList();
            Assert.Equal(chosen.Distinct().Count(), chosen.Count);
            Assert.DoesNotContain(2, chosen);
        }
    }
}
