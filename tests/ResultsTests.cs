/*
 * Checks ResultsService on the shared test data and on small inline JsonDataStore documents. It
 * covers candidate results per greater constituency and the banner's election state, chosen by
 * time and by stored mode. It also covers the block-split shares and the elected areas appended
 * after the result areas. The inline JSON uses single quotes, which Json.NET accepts.
 */
using System;
using System.Linq;
using EVVEVAN.FV2016.Data.JsonDataStore;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;
using EVVEVAN.FV2016.Service.Models.Results;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class ResultsTests
    {
        private readonly IResultsService _service = Site.Get<IResultsService>();

        [Fact]
        public void CandidateResultsOfAGreaterConstituency()
        {
            // Uses greater-constituency id 1, which holds the candidates the candidate tests reach
            // through Altinget id 11.
            var results = _service.CandidateResultsByGreaterConstituency(1).ToList();

            // Order is kept, and independent 900 is included, unlike in the full candidate list.
            Assert.Equal(new[] { 1137, 1, 2, 900 }, results.Select(r => r.AltingetId));
            Assert.True(results[0].IsElectedConfirmed);
            // results[1] is candidate 1; the 900 here is a vote count, not candidate 900.
            Assert.Equal(900, results[1].PreviousVotes);
            // An id with no stored rows gives an empty sequence.
            Assert.Empty(_service.CandidateResultsByGreaterConstituency(3));
            // Rows where nobody is elected or has votes yet are not shown.
            var store = new JsonDataStore("{'CandidateResults':{'3':[{'AltingetId':4,'PreviousVotes':10}]}}");
            // The only row has 10 previous votes, no current votes and no election, so it is
            // dropped.
            Assert.Empty(new ResultsService(store).CandidateResultsByGreaterConstituency(3));
        }

        [Fact]
        public void BannerStatesByTime()
        {
            // The boundary is 8:00 sharp: 7:59 gives PreElection and 8:00 gives ElectionDay.
            Assert.Equal(ElectionState.PreElection, _service.GetBannerData(new DateTime(2015, 6, 18, 7, 59, 0)).ElectionState);
            Assert.Equal(ElectionState.ElectionDay, _service.GetBannerData(new DateTime(2015, 6, 18, 8, 0, 0)).ElectionState);
            Assert.Equal(ElectionState.ElectionDay, _service.GetBannerData(new DateTime(2015, 6, 18, 20, 0, 0)).ElectionState);
            // Later dates give ElectionClosed, whereas the day after the election follows the
            // stored mode, as the next tests show.
            Assert.Equal(ElectionState.ElectionClosed, _service.GetBannerData(new DateTime(2015, 6, 30, 9, 0, 0)).ElectionState);
        }

        [Fact]
        public void BannerWithElectedAddsTheElectedAreasAfterTheResultAreas()
        {
            var banner = _service.GetBannerData(new DateTime(2015, 6, 19));

            Assert.Equal(ElectionState.ElectedCandidatesIn, banner.ElectionState);
            Assert.Equal(100m, banner.CountedPercent);
            Assert.Equal(85, banner.ShareRed);
            Assert.Equal(90, banner.ShareBlue);
            Assert.Equal(ResultType.Resultat, banner.ResultType);
            // One result area from the data, followed by one elected area appended by the service.
            Assert.Equal(new[] { "Landet", "Storkreds" }, banner.Results.Select(r => r.AreaType.ToString()));
            Assert.Equal("Anne Andersen", banner.Results[0].Results[0].PartyLeader.Name);
            var elected = banner.Results[1];
            Assert.Equal(ResultType.Valgte, elected.ResultType);
            // The banner makes the party-leader photo absolute on the media host, while the
            // candidate list gives the same photo as a relative path.
            Assert.Equal("http://www.media-site.example/images/partiformaend/A.jpg", elected.Elected[0].ImageUrl);
            Assert.Equal("http://images.example.org/fv2016/soeren.jpg?lastmodified=20160503140709", elected.Elected[1].ImageUrl);
        }

        [Fact]
        public void BannerStatesByMode()
        {
            Assert.Equal(ElectionState.ElectionDay, BannerOf("{'CurrentMode':'Election'}").ElectionState);
            var results = BannerOf("{'CurrentMode':'Results','Results':[{'AreaType':'Storkreds'}]}");
            Assert.Equal(ElectionState.ResultsIn, results.ElectionState);
            // Without a nationwide area there is no block split.
            Assert.Equal(0, results.ShareRed);
            // The single Storkreds area passes through as is, and nothing is appended because the
            // banner has no Elected list.
            Assert.Single(results.Results);
        }

        private static Result BannerOf(string bannerJson)
        {
            // Wraps the given JSON as the Banner section and uses the day after the election, so
            // the stored mode decides the state.
            var store = new JsonDataStore("{'Banner':" + bannerJson + "}");
            return new ResultsService(store).GetBannerData(new DateTime(2015, 6, 19));
        }
    }
}
