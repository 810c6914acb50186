/*
 * Checks the constituency, party, question and settings services over the shared test data. It
 * covers lookups by id and slug and the order of the lists. It also pins down how a missing item
 * behaves: null, a plain Exception or DataNotFoundException depending on the lookup. Settings are
 * expected to round-trip as JSON into whatever type the caller asks for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVVEVAN.FV2016.Service.Exceptions;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;
using Newtonsoft.Json;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class GeographyTests
    {
        [Fact]
        public void ConstituenciesByIdBySlugAndAsLists()
        {
            var service = Site.Get<IConstituencyService>();

            Assert.Equal("Odense Øst", service.GetConstituency(3).Name);
            // A missing id gives null, while a missing slug throws.
            Assert.Null(service.GetConstituency(99));
            var noerrebro = service.GetConstituencyBySlug("noerrebro");
            Assert.Equal(102, noerrebro.AltingetId);
            Assert.Equal("Københavns Storkreds", noerrebro.GreaterConstituency.Name);
            Assert.Equal(new[] { "oesterbro", "noerrebro", "odense-oest" }, service.GetConstituencies().Select(c => c.Slug));
            Assert.Equal(new[] { 11, 12 }, service.GetGreaterConstituencies().Select(g => g.AltingetId));
            // Assert.Throws demands exactly Exception, so a derived exception type would fail this
            // check.
            Assert.Throws<Exception>(() => service.GetConstituencyBySlug("nowhere"));
            // The JSON property must be spelt Consistences to bind. The nested constituency keeps
            // its AltingetId when serialized again.
            var stored = JsonConvert.DeserializeObject<GreaterConstituency>("{\"Consistences\":[{\"Slug\":\"noerrebro\",\"AltingetId\":102}]}");
            Assert.Contains("\"AltingetId\":102", JsonConvert.SerializeObject(stored.Consistences));
        }

        [Fact]
        public void OnlyAnUnsetConstituencyIsEmpty()
        {
            // A default instance counts as empty; one loaded from the data does not.
            Assert.True(new Constituency().IsEmpty());
            Assert.False(Site.Get<IConstituencyService>().GetConstituency(1).IsEmpty());
        }

        [Fact]
        public void PartiesByIdAndAsList()
        {
            var service = Site.Get<IPartyService>();

            Assert.Equal("V", service.GetPartyById(2).Letter);
            Assert.Equal(495, service.GetPartyById(2).PartyLeaderId);
            // The list includes party 10, which the candidate services give to independents.
            Assert.Equal(new[] { 1, 2, 3, 10 }, service.GetParties().Select(p => p.Id));
            Assert.Throws<DataNotFoundException>(() => service.GetPartyById(99));
        }

        [Fact]
        public void CandidateTestQuestions()
        {
            var questions = new MatchService(Site.Get<Data.Altinget.IAltingetRepository>()).GetQuestions().ToList();

            // Twenty questions, one for each character of an answer string.
            Assert.Equal(20, questions.Count);
            Assert.Equal("Spørgsmål 3", questions[2].Title);
            Assert.Equal("Tekst til spørgsmål 3", questions[2].Text);
        }

        [Fact]
        public void StoredSettingsAreReadBackAsTheTypeAsked()
        {
            var service = new FVConfigurationService(Site.Get<Data.Politik.IFVConfigurationRepository>());

            // The stored value is JSON text, parsed into the type given to Get.
            Assert.Equal("Valgaften", service.Get<Dictionary<string, string>>("topbannerConfig")["Headline"]);
            // An anonymous object goes in and a Dictionary<string, int> comes out, which shows
            // Update stores JSON text rather than the object.
            service.Update("testConfig", new { Count = 3 });
            Assert.Equal(3, service.Get<Dictionary<string, int>>("testConfig")["Count"]);
        }
    }
}
