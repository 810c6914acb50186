/*
 * Builds candidate view models by combining the candidate, party, constituency and results
 * services, and keeps them in static caches shared by every instance. GetCandidate assembles one
 * full candidate with party, answers and results. GetCandidates maps all candidates, overlays each
 * greater constituency's results, and caches the list for 15 minutes; most other queries filter
 * that list, and several force a reload first. GetCandidatesByConstituency keeps a separate
 * per-slug-and-party cache over LoadCandidatesByConstituency. GetBannerCandidates turns the cached
 * list plus independents into rows with at most one candidate per party.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Service.Exceptions;
using EVVEVAN.FV2016.Service.Extensions;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.MemoryServices;
using EVVEVAN.FV2016.Service.Models;
using AltingetBasicCandidate = EVVEVAN.FV2016.Data.Altinget.Models.BasicCandidate;

namespace EVVEVAN.FV2016.Service
{
    public class CompositeCandidateService : ICompositeCandidateService
    {
        private readonly IPartyService _partyService;
        private readonly IMemoryConstituencyService _memoryConstituencyService;
        private readonly ICandidateService _candidateService;
        private readonly IResultsService _resultsService;
        private readonly IConstituencyService _constituencyService;
        private static DateTime CandidatesLoaded;
        /// <summary>
        /// GetCandidates returns this list instance itself, so every caller shares the same list
        /// and candidate objects.
        /// </summary>
        private static List<BasicCandidate> CandidateCache = null;
        /// <summary>
        /// Keyed by slug and party id, for example "aarhus:4", or "aarhus:" when partyId is null.
        /// Stale entries are replaced, never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CacheEntry<List<BasicCandidate>>> CandidatesByConstCache = new ConcurrentDictionary<string, CacheEntry<List<BasicCandidate>>>();

        public CompositeCandidateService(IPartyService partyService, IMemoryConstituencyService memoryConstituencyService, ICandidateService memoryCandidateService, IResultsService resultsService, IConstituencyService constituencyService)
        {
            if (partyService == null) throw new ArgumentNullException("partyService");
            if (memoryConstituencyService == null) throw new ArgumentNullException("memoryConstituencyService");
            if (memoryCandidateService == null) throw new ArgumentNullException("memoryCandidateService");
            if (resultsService == null) throw new ArgumentNullException("resultsService");
            if (constituencyService == null) throw new ArgumentNullException("constituencyService");

            _partyService = partyService;
            _memoryConstituencyService = memoryConstituencyService;
            _candidateService = memoryCandidateService;
            _resultsService = resultsService;
            _constituencyService = constituencyService;
        }

        /// <summary>
        /// Throws DataNotFoundException for an unknown id. If no greater constituency matches the
        /// candidate's Amtskreds, the candidate is returned with no result fields set.
        /// </summary>
        public Candidate GetCandidate(int id)
        {
            var dbCandidate = _candidateService.GetCandidateById(id);

            if (dbCandidate == null)
                throw new DataNotFoundException("Candidate with ID: " + id + " could not be found");

            var party = _partyService.GetPartyById(dbCandidate.PartyId);
            var answers = _candidateService.GetCandidateAnswers(id);

            var candidate = Mapper.Map<Candidate>(dbCandidate);
            candidate.Party = Mapper.Map<Party>(party);
            candidate.Answers = Mapper.Map<IEnumerable<Answer>>(answers);

            var greaterConstituency = _constituencyService.GetGreaterConstituencies().FirstOrDefault(gc => gc.AltingetId == dbCandidate.Amtskreds);

            if (greaterConstituency == null)
                return candidate;

            var results = _resultsService.CandidateResultsByGreaterConstituency(greaterConstituency.Id).ToList();
            // Results are matched on AltingetId against the mapped candidate's Id.
            var result = results.FirstOrDefault(r => r.AltingetId == candidate.Id);

            candidate.IsElected = result != null && result.IsElected;
            candidate.IsElectedConfirmed = result != null && result.IsElectedConfirmed;

            if (candidate.IsElected && candidate.IsElectedConfirmed)
            {
                candidate.IsElected = false;
            }

            // if results exist from this constituency set personal votes to be available
            if (results.Any(r => r.Votes > 0) && result != null)
            {
                candidate.PersonalVotesAvailable = true;
                candidate.Votes = result.Votes;
                candidate.PreviousVotes = result.PreviousVotes;
            }
            else
            {
                // Votes and PreviousVotes keep their mapped values when no result in the greater
                // constituency has votes yet.
                candidate.PersonalVotesAvailable = false;
            }

            return candidate;
        }

        /// <summary>
        /// Reloads when omitCache is true, when the cache is older than 15 minutes by local time,
        /// or when it was never loaded. A forced reload also replaces the shared cache for every
        /// later caller.
        /// </summary>
        public List<BasicCandidate> GetCandidates(bool omitCache = false)
        {
            if (omitCache || CandidatesLoaded.AddMinutes(15) < DateTime.Now || CandidateCache == null)
            {
                var candidates = _candidateService.GetCandidates();
                var constituencies = _memoryConstituencyService.GetConstituencies();
                var parties = _partyService.GetParties();

                // Candidates whose constituency cannot be found map to null and are dropped here.
                var candidateCache = candidates.Select(a => MapCandidate(a, constituencies, parties)).Where(c => c != null).ToList();
                
                var greaterConstituencies = _memoryConstituencyService.GetGreaterConstituencies();

                foreach (var gc in greaterConstituencies)
                {
                    var candidateResults = _resultsService.CandidateResultsByGreaterConstituency(gc.Id).ToList();

                    // One flag per greater constituency: if any result there has more than zero
                    // votes, every matched candidate in it gets personal votes.
                    var personalVotesAvailable = candidateResults.Any(r => r.Votes > 0);

                    foreach (var candidateResult in candidateResults)
                    {
                        // Every cached candidate with this Id is updated. Candidates with no
                        // result keep their mapped defaults.
                        var resultCandidates = candidateCache.Where(c => c.Id == candidateResult.AltingetId);

                        foreach (var candidate in resultCandidates)
                        {
                            candidate.PersonalVotesAvailable = personalVotesAvailable;
                            candidate.IsElected = candidateResult.IsElected;
                            candidate.IsElectedConfirmed = candidateResult.IsElectedConfirmed;

                            if (candidate.IsElected && candidate.IsElectedConfirmed)
                            {
                                candidate.IsElected = false;
                            }

                            if (personalVotesAvailable)
                            {
                                candidate.Votes = candidateResult.Votes;
                                candidate.PreviousVotes = candidateResult.PreviousVotes;
                            }
                        }
                    }
                }

                // Shared only once votes and election flags are set.
                CandidateCache = candidateCache;
                CandidatesLoaded = DateTime.Now;
            }

            return CandidateCache;
        }

        /// <summary>
        /// Returns null for null input or when no constituency has an AltingetId equal to the
        /// candidate's ConstituencyId. SingleOrDefault throws if two constituencies match, and
        /// Single throws unless exactly one party has the candidate's PartyId.
        /// </summary>
        private BasicCandidate MapCandidate(AltingetBasicCandidate candidate, IEnumerable<Constituency> constituencies, IEnumerable<Party> parties)
        {
            if (candidate == null)
                return null;

            if (constituencies == null)
                return null;

            if (parties == null)
                return null;

            var constituency = constituencies.SingleOrDefault(c => c.AltingetId == candidate.ConstituencyId);

            if (constituency == null)
                return null;

            var mappedCandidate = Mapper.Map<BasicCandidate>(candidate);
            mappedCandidate.Party = parties.Single(a => a.Id == candidate.PartyId);
            mappedCandidate.Constituency = constituency;

            return mappedCandidate;
        }

        public List<BasicCandidate> GetCandidatesByConstituency(string constituencySlug, int? partyId = null)
        {
            var key = constituencySlug + ":" + partyId;
            CacheEntry<List<BasicCandidate>> entry;
            // A missing or older-than-15-minutes entry is rebuilt and stored. Argument checks run
            // only during that load, so a cached key returns without them.
            if (!CandidatesByConstCache.TryGetValue(key, out entry) || entry.Created.AddMinutes(15) < DateTime.Now)
            {
                entry = new CacheEntry<List<BasicCandidate>>
                {
                    Item = LoadCandidatesByConstituency(constituencySlug, partyId),
                    Created = DateTime.Now
                };
                CandidatesByConstCache[key] = entry;
            }
            return entry.Item;
        }

        private List<BasicCandidate> LoadCandidatesByConstituency(string constituencySlug, int? partyId = null)
        {
            // An empty slug raises ArgumentNullException as well as a null one.
            if (String.IsNullOrEmpty(constituencySlug))
                throw new ArgumentNullException("constituencySlug", "constituencySlug cannot be null or empty!!!");

            var constituencies = _memoryConstituencyService.GetConstituencies();

            var constituency = constituencies.FirstOrDefault(c => c.Slug == constituencySlug);

            if (constituency == null)
                throw new KeyNotFoundException("Unable to find constituency with the slug: " + constituencySlug);

            var greaterCandidates = GetCandidatesByGreaterConstituency(constituency.GreaterConstituency.AltingetId).GroupBy(c => c.Id).Select(c => c.FirstOrDefault()).ToList();
            // This forces a second full reload, then keeps only candidates in this exact
            // constituency.
            var localCandidates = GetCandidates(true).Where(c => c.Constituency.Slug == constituencySlug).ToList();
            
            var orderedCandidates = new List<BasicCandidate>();

            if (partyId != null)
            {
                // 10 is the placeholder party id that GetIndependentsByGreaterConstituency
                // assigns, so independents are added only when that id is requested.
                if (partyId.Value == 10)
                {
                    var independents = GetIndependentsByGreaterConstituency(constituency.GreaterConstituency.AltingetId);
                    localCandidates.AddRange(independents);
                }

                orderedCandidates.AddRange(localCandidates.Where(c => c.Party.Id == partyId.Value));
                // Sorted by Spidskandidat descending, then list priority, last name and first
                // name.
                orderedCandidates = orderedCandidates.OrderByDescending(c => c.Spidskandidat).ThenBy(c => c.PartyListPriority).ThenBy(c => c.LastName).ThenBy(c => c.FirstName).ToList();

                // Keeps only the requested party and skips ids already listed, so each candidate
                // appears once, with local candidates first.
                greaterCandidates = greaterCandidates.Where(c => c.Party.Id == partyId.Value && 
                    !orderedCandidates.Select(o => o.Id).Contains(c.Id)).ToList();
                
                greaterCandidates = greaterCandidates.OrderByDescending(c => c.Spidskandidat).ThenBy(c => c.PartyListPriority).ThenBy(c => c.LastName).ThenBy(c => c.FirstName).ToList();
                orderedCandidates.AddRange(greaterCandidates);
            }
            else
            {
                // Without a party filter, independents follow the local candidates in service
                // order with no sorting.
                var independents = GetIndependentsByGreaterConstituency(constituency.GreaterConstituency.AltingetId);
                localCandidates.AddRange(independents);

                // From here orderedCandidates and localCandidates refer to the same list.
                orderedCandidates = localCandidates;

                greaterCandidates = greaterCandidates.Where(c => !orderedCandidates.Select(o => o.Id).Contains(c.Id)).ToList();
                orderedCandidates.AddRange(greaterCandidates);
            }

            return orderedCandidates;
        }

        /// <summary>
        /// Returns the party count plus one rows. The first row holds party leaders in size order,
        /// and each later row holds at most one other candidate per party.
        /// </summary>
        public List<List<BasicCandidate>> GetBannerCandidates()
        {
            var candidates = GetCandidates();
            // Regular banner candidates need an image URL, a file name and an answer string. The
            // leader lookup uses unfilteredCandidates, which needs only the image fields.
            var combinedCandidates = candidates.Where(c => !String.IsNullOrEmpty(c.ImageUrl) && !String.IsNullOrEmpty(c.ImageFileName) && !String.IsNullOrEmpty(c.AnswerString)).ToList();
            var unfilteredCandidates = candidates.Where(c => !String.IsNullOrEmpty(c.ImageUrl) && !String.IsNullOrEmpty(c.ImageFileName));

            var independentCandidates = _candidateService.GetIndependentCandidates().Where(c => !String.IsNullOrEmpty(c.ImageFileName));

            var constituencies = _memoryConstituencyService.GetConstituencies();
            var parties = _partyService.GetParties();

            // Independents with no matching constituency are dropped, and a PartyId that matches
            // no party throws inside MapCandidate.
            var mappedIndependentCandidates = independentCandidates.Select(c => MapCandidate(c, constituencies, parties)).Where(c => c != null).ToList();

            var partiesBySize = parties.OrderBy(p => p.PartySizeOrder).ToList();

            var partiesCount = partiesBySize.Count;
            // For example, 9 parties give 10 rows: one leader row and 9 rotating rows.
            var loopCount = partiesCount + 1;

            combinedCandidates.AddRange(mappedIndependentCandidates);
            combinedCandidates.Shuffle();

            // Records every candidate placed in a rotating row, so no candidate is used twice
            // across rows.
            var chosenCandidateIds = new List<int>();

            var bannerRows = new List<List<BasicCandidate>>();

            for (int lc = 1; lc <= loopCount; lc++)
            {
                var rowCandidates = new List<BasicCandidate>();

                // True only when lc is 1, as long as loopCount is above 1. With 10 rows, lc 10
                // gives 0. With zero parties, loopCount is 1, 1 % 1 is 0, and the else branch
                // runs.
                if (lc % loopCount == 1)
                {
                    // A party whose leader is absent from the list or has no image is left out of
                    // this row.
                    rowCandidates =
                        partiesBySize.Select(
                            p => unfilteredCandidates.FirstOrDefault(c => c.Id == p.PartyLeaderId))
                            .Where(candidate => candidate != null)
                            .ToList();
                }
                else
                {
                    try
                    {
                        // Each row starts one party further on than the row before. If there
                        // are no parties, the modulo by zero throws DivideByZeroException, which
                        // the catch below does not handle.
                        var partyRowIndex = (lc - 1) % partiesCount;

                        for (int i = 0; i < partiesCount; i++)
                        {
                            // For example, with 9 parties, lc 3 and i 8, the index is (2 + 8) % 9
                            // = 1, wrapping around to the second party.
                            var partyIndex = (partyRowIndex + i) % partiesCount;

                            // Independents are matched here by the party that MapCandidate gave
                            // them from the parties list.
                            var rowCandidate =
                                combinedCandidates.FirstOrDefault(
                                    c =>
                                        c.Party.Id == partiesBySize[partyIndex].Id &&
                                        c.Id != partiesBySize[partyIndex].PartyLeaderId &&
                                        !chosenCandidateIds.Contains(c.Id));

                            // A party with no unchosen candidates is skipped, so later rows can be
                            // shorter or empty.
                            if (rowCandidate == null)
                            {
                                continue;
                            }

                            chosenCandidateIds.Add(rowCandidate.Id);
                            rowCandidates.Add(rowCandidate);
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }

                // Every row is added, even an empty one, so the row count stays fixed.
                bannerRows.Add(rowCandidates);
            }

            return bannerRows;
        }

        /// <summary>
        /// Reads the cache without forcing a reload and compares greater-constituency slugs.
        /// </summary>
        public IEnumerable<BasicCandidate> GetCandidatesByGreaterConstituency(string greaterConstituencySlug)
        {
            return GetCandidates().Where(c => c.Constituency.GreaterConstituency.Slug == greaterConstituencySlug).ToList();
        }

        /// <summary>
        /// Independents are mapped directly rather than through MapCandidate, so this method does
        /// not set their constituency.
        /// </summary>
        public IEnumerable<BasicCandidate> GetIndependentsByGreaterConstituency(int greaterConstituencyId)
        {
            var independentCandidates = _candidateService.GetIndependentCandidates();

            var candidates = Mapper.Map<IEnumerable<BasicCandidate>>(independentCandidates.Where(c => c.Amtskreds == greaterConstituencyId)).ToList();

            // Every independent gets the same placeholder party with Id 10.
            // LoadCandidatesByConstituency matches on that id.
            candidates.ForEach(c => c.Party = new Party{Id = 10,Letter = "1",Name = "Udenfor Partierne"});

            // map candidates with results
            var gc = _constituencyService.GetGreaterConstituencies().FirstOrDefault(c => c.AltingetId == greaterConstituencyId);
            // Results are applied only if the greater constituency exists and at least one
            // independent is in it.
            if (gc != null && candidates.Any())
            {
                var candidateResults = _resultsService.CandidateResultsByGreaterConstituency(gc.Id).ToList();

                var personalVotesAvailable = candidateResults.Any(r => r.Votes > 0);

                foreach (var candidate in candidates)
                {
                    var r = candidateResults.FirstOrDefault(cr => cr.AltingetId == candidate.Id);
                    if (r == null)
                    {
                        // Unlike GetCandidates, which leaves unmatched candidates untouched, an
                        // independent with no result is explicitly marked as having no personal
                        // votes.
                        candidate.PersonalVotesAvailable = false;
                        continue;
                    }

                    candidate.PersonalVotesAvailable = personalVotesAvailable;
                    candidate.IsElected = r.IsElected;
                    candidate.IsElectedConfirmed = r.IsElectedConfirmed;

                    if (candidate.IsElected && candidate.IsElectedConfirmed)
                    {
                        candidate.IsElected = false;
                    }

                    if (personalVotesAvailable)
                    {
                        candidate.Votes = r.Votes;
                        candidate.PreviousVotes = r.PreviousVotes;
                    }
                }
            }

            return candidates;
        }

        public IEnumerable<BasicCandidate> GetCandidatesByGreaterConstituency(int greaterConstituencyId)
        {
            // Always reloads through GetCandidates(true), then filters on Amtskreds.
            return GetCandidates(true).Where(c => c.Amtskreds == greaterConstituencyId).ToList();
        }

        public IEnumerable<BasicCandidate> GetPartyLeaders()
        {
            // The filter is deferred and runs over the list returned by GetCandidates when the
            // result is enumerated.
            return GetCandidates().Where(c => c.IsPartyLeader);
        }
    }
}
