/*
 * Wires one JSON-backed store into StructureMap and starts AutoMapper's maps. It then prints one
 * line for each candidate of the constituency given by slug. When a third argument is present,
 * each line also shows the candidate's agreement with that answer string. Every service is
 * resolved from the container that Register builds, so Register has to run before the first
 * ObjectFactory lookup. A KeyNotFoundException or ArgumentException thrown inside the try prints
 * its message and gives exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EVVEVAN.FV2016.Data.Altinget;
using EVVEVAN.FV2016.Data.JsonDataStore;
using EVVEVAN.FV2016.Data.Politik;
using EVVEVAN.FV2016.Data.Results;
using EVVEVAN.FV2016.Service;
using EVVEVAN.FV2016.Service.App_Start;
using EVVEVAN.FV2016.Service.Helpers;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.MemoryServices;
using StructureMap;

namespace Example
{
    /// <summary>
    /// Does the site's part: loads the data file, registers the services, starts the maps, and
    /// prints the candidates of one constituency with their agreement with an answer string.
    /// Usage: Example.exe DATA.json CONSTITUENCY-SLUG [ANSWERS]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The file is read and parsed once. The resulting store instance then serves all four
            // repository interfaces that Register maps.
            Register(new JsonDataStore(File.ReadAllText(args[0])));
            AutoMapperInit.Start();

            var candidateService = ObjectFactory.GetInstance<ICompositeCandidateService>();
            var agreementService = new EuclideanDistanceMethod();
            try
            {
                // The parsed array is discarded. The call only validates the string before any
                // output, so a malformed answer string stops the run before the first candidate
                // line is printed.
                if (args.Length > 2)
                    AgreementHelper.AnswerStringToIntArray(args[2]);

                foreach (var candidate in candidateService.GetCandidatesByConstituency(args[1]))
                {
                    Console.Write("{0} ({1})  {2}  {3}  votes: {4}", candidate.Name, candidate.Party.Letter, candidate.CandidatePageUrl, candidate.ImageUrl, candidate.Votes);
                    if (args.Length > 2)
                        Console.Write("  agreement: {0}%", agreementService.Agreement(args[2], candidate.AnswerString));
                    Console.WriteLine();
                }
                return 0;
            }
            catch (Exception e) when (e is KeyNotFoundException || e is ArgumentException)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Registers the data store and the services in ObjectFactory, as the site does.
        /// </summary>
        public static void Register(JsonDataStore store)
        {
            // Initialize replaces the whole container, so a second Register call discards the
            // earlier registrations. The repositories are bound to the given instance, while the
            // services are registered by type for the container to construct.
            ObjectFactory.Initialize(x =>
            {
                x.For<IAltingetRepository>().Use(store);
                x.For<IGeographyRepository>().Use(store);
                x.For<IResultsRepository>().Use(store);
                x.For<IFVConfigurationRepository>().Use(store);
                x.For<IMemoryConstituencyService>().Use<MemoryConstituencyService>();
                x.For<ICandidateService>().Use<CandidateService>();
                x.For<IPartyService>().Use<PartyService>();
                x.For<IResultsService>().Use<ResultsService>();
                x.For<IConstituencyService>().Use<ConstituencyService>();
                x.For<ICompositeCandidateService>().Use<CompositeCandidateService>();
            });
        }
    }
}
