/*
 * Turns repository results data into service result models. CandidateResultsByGreaterConstituency
 * returns an empty list in three cases: before polling stations close, while no candidate is
 * elected, confirmed or has votes, and on any exception. GetBannerData first sets the election
 * state from the fixed times in TimeHelper. Only between poll closing and the content disable time
 * does it read banner data from the repository, choose a state and map the area results. It adds
 * the national block split when a whole-country result exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using EVVEVAN.FV2016.Data.Results;
using EVVEVAN.FV2016.Service.Helpers;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;
using EVVEVAN.FV2016.Service.Models.Results;
using BannerMode = EVVEVAN.FV2016.Data.Results.Models.banner.BannerMode;

namespace EVVEVAN.FV2016.Service
{
    public class ResultsService : IResultsService
    {
        private readonly IResultsRepository _resultsRepository;

        public ResultsService(IResultsRepository resultsRepository)
        {
            if (resultsRepository == null)
            {
                throw new ArgumentNullException("resultsRepository");
            }

            _resultsRepository = resultsRepository;
        }

        public IEnumerable<CandidateResult> CandidateResultsByGreaterConstituency(int greaterConstituencyId)
        {
            try
            {
                // Starts empty so that the repository is not queried before polls close; the empty
                // list then reaches the early empty return below.
                IEnumerable<Data.Results.Models.Candidate> candidates = new List<Data.Results.Models.Candidate>();
                if (TimeHelper.PollStationsHaveClosed())
                    candidates = _resultsRepository.CandidatesByGreaterConstituency(greaterConstituencyId);

                // Returns an empty result while nothing has been counted, meaning no candidate is
                // elected, none is confirmed and none has votes.
                if (!candidates.Any(r => r.IsElected) && !candidates.Any(r => r.IsElectedConfirmed) && !candidates.Any(r => r.Votes > 0))
                    return new List<CandidateResult>();
                return Mapper.Map<IEnumerable<CandidateResult>>(candidates);
            }
            catch (Exception)
            {
                return new List<CandidateResult>();
            }
        }

        public Models.Results.Result GetBannerData(DateTime currentTime)
        {
			// The checks run in this order: before the day starts the state is PreElection, from
			// the start up to and including poll closing it is ElectionDay, and at or after the
			// disable time it is ElectionClosed. Only the window between poll closing and the
			// disable time reaches the repository.
			if (TimeHelper.RealElectionDayStart > currentTime)
				return new Models.Results.Result { ElectionState = ElectionState.PreElection };
            if (TimeHelper.RealElectionDayStart <= currentTime && TimeHelper.PollStationsClosedTime >= currentTime)
                return new Models.Results.Result { ElectionState = ElectionState.ElectionDay };
            if (TimeHelper.ExternalElectionContentDisableTime <= currentTime)
                return new Models.Results.Result { ElectionState = ElectionState.ElectionClosed };
            

            var bannerData = _resultsRepository.GetBannerData();

            // Election mode still counts as ElectionDay, even after polls have closed.
            if(bannerData.CurrentMode == BannerMode.Election)
                return new Models.Results.Result{ElectionState = ElectionState.ElectionDay};
            var isResults = bannerData.CurrentMode == BannerMode.Results;
            var isElectedCandidates = bannerData.CurrentMode == BannerMode.Elected;

            // Elected mode gives ElectedCandidatesIn; Results mode and any other mode keep this
            // default of ResultsIn.
            ElectionState state = ElectionState.ResultsIn;
            if (isResults && !isElectedCandidates)
                state = ElectionState.ResultsIn;
            else if (isElectedCandidates)
                state = ElectionState.ElectedCandidatesIn;

            // The whole-country entry, if present, supplies the block split and the result type
            // further down.
            var result = bannerData.Results.FirstOrDefault(r => r.AreaType == EVVEVAN.FV2016.Data.Results.Models.banner.AreaType.Landet);

            var resultContainer = new Models.Results.Result(){
                ElectionState = state,
                CountedPercent = bannerData.CountedPercent,
                Results = Mapper.Map<List<AreaResult>>(bannerData.Results)
            };
            // Elected areas go into the same Results list, after the mapped result areas.
            if(bannerData.Elected != null)
            { 
                var electedAreas = Mapper.Map<List<AreaResult>>(bannerData.Elected);
                resultContainer.Results.AddRange(electedAreas);
			}


            // Without a whole-country result the container keeps its default shares and result
            // type.
            if(result == null)
                return resultContainer;

            resultContainer.ShareRed = result.BlockSplit.Red;
            resultContainer.ShareBlue = result.BlockSplit.Blue;
            resultContainer.ResultType = result.ResultType;

            return resultContainer;
        }
    }
}
