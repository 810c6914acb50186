/*
 * Exercises the text and URL extension helpers, the request-path helper, the election clock and
 * candidate image URLs. Tests that depend on application-domain settings run through
 * Site.InOwnDomain. The path test sets ".appVPath", the key ASP.NET reads for the application's
 * virtual path.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using EVVEVAN.FV2016.Service.Helpers;
using EVVEVAN.FV2016.Service.Interfaces;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class HelperTests
    {
        [Fact]
        public void UrlFriendlySpellsOutDanishLettersAndJoinsWordsWithOneDash()
        {
            // Lowercased, with ø, æ and å written as oe, ae and aa. The space and the hyphen each
            // become one dash.
            Assert.Equal("soeren-aeroe-aas", "Søren Ærø-Ås".UrlFriendly());
            // Outer spaces are trimmed and é becomes e. The apostrophe separates words. "--"
            // collapses to one dash and "!" is dropped, giving "rene-o-brien-2".
            Assert.Equal("rene-o-brien-2", "  René O'Brien -- 2!".UrlFriendly());
            Assert.Equal("http://www.example.org/valg/kandidater/eva-eriksen/5", UrlHelpers.CandidateProfileUrl(5, "Eva Eriksen"));
            // A null candidate throws ArgumentNullException rather than giving an empty path.
            Assert.Throws<ArgumentNullException>(() => CandidateHelpers.GetCandidatePageUrl(null));
        }

        [Fact]
        public void CleanUrlEmbedifyAndToRelative()
        {
            Site.InOwnDomain(CleanUrlEmbedifyAndToRelativeInOwnDomain, "", null);
        }

        private static void CleanUrlEmbedifyAndToRelativeInOwnDomain()
        {
            // A bare scheme or blank input cleans to an empty string.
            Assert.Equal(string.Empty, "http://".CleanUrl());
            Assert.Equal(string.Empty, " ".CleanUrl());
            // A doubled scheme collapses to one, and the trailing slash is dropped.
            Assert.Equal("http://www.example.org/valg", "http://http://www.example.org/valg/".CleanUrl());
            // Only the v parameter survives; the result is a scheme-relative embed path.
            Assert.Equal("//www.youtube.com/embed/abc", "https://www.youtube.com/watch?v=abc&t=1".YoutubeEmbedify());
            Assert.Equal("//www.youtube.com/embed/xyz", "https://youtu.be/xyz".YoutubeEmbedify());
            Assert.Equal(string.Empty, "https://www.example.org/video".YoutubeEmbedify());
            // Without a scheme, even a YouTube address gives an empty string.
            Assert.Equal(string.Empty, "www.youtube.com/watch?v=abc".YoutubeEmbedify());
            Assert.Equal("/nyhed/a?side=1", "http://www.example.org/nyhed/a?side=1".ToRelative());
            // Input that is already relative comes back unchanged.
            Assert.Equal("nyhed/a?side=1", "nyhed/a?side=1".ToRelative());
        }

        [Fact]
        public void CurrentRelativePathLeavesOutTheApplicationPath()
        {
            Site.InOwnDomain(RelativePathOfARequest, ".appVPath", "/valg");
        }

        private static void RelativePathOfARequest()
        {
            // Fakes a current request below /valg, the application path set for this domain.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://www.example.org/valg/kandidater/eva-eriksen/5", ""), new HttpResponse(TextWriter.Null));
            Assert.Equal("/kandidater/eva-eriksen/5", UrlHelpers.GetCurrentRelativePath());
        }

        [Fact]
        public void ElectionClockRunsOnDanishTime()
        {
            // Allows a minute either way around UTC plus the current Copenhagen offset, so the
            // check holds in both summer and winter time.
            var danishOffset = TimeZoneInfo.FindSystemTimeZoneById("Europe/Copenhagen").GetUtcOffset(DateTime.UtcNow);
            Assert.InRange((TimeHelper.Now() - DateTime.UtcNow - danishOffset).TotalSeconds, -60, 60);
            // These must hold whenever the tests run, so they rely on the configured election
            // moments lying in the past.
            Assert.True(TimeHelper.ElectionDayHasStarted());
            Assert.True(TimeHelper.PollStationsHaveClosed());
            Assert.True(TimeHelper.DisableExternalElectionContent());
        }

        [Fact]
        public void CandidateImageUrlsByTemplateAndFileName()
        {
            var candidates = Site.Get<ICompositeCandidateService>().GetCandidates();
            Func<int, string> imageOf = id => candidates.Single(c => c.Id == id).ImageUrl;

            // A listed party leader gets the party-leader photo, the others the election template.
            Assert.Equal("/images/partiformaend/A.jpg", imageOf(1137));
            Assert.Equal("http://images.example.org/fv2016/soeren.jpg?lastmodified=20160503140709", imageOf(1));
            // Candidate 2 gives an empty string and candidate 3 gives null, so callers must handle
            // both.
            Assert.Equal(string.Empty, imageOf(2));
            Assert.Null(imageOf(3));
        }
    }
}
