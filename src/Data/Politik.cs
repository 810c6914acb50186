// Contracts of the FV2016 geography and settings database (the data layer), as the services call them.
using System.Collections.Generic;
using EVVEVAN.FV2016.Data.Politik.Models;

namespace EVVEVAN.FV2016.Data.Politik
{
    public interface IGeographyRepository
    {
        IEnumerable<Constituency> GetConstituencies();
        IEnumerable<GreaterConstituency> GetGreaterConstituencies();
    }

    public interface IFVConfigurationRepository
    {
        Configuration Get(string id);
        void Update(Configuration configuration);
    }
}

namespace EVVEVAN.FV2016.Data.Politik.Models
{
    public class Constituency
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
        public int AltingetId { get; set; }
        public int GreaterConstituencyId { get; set; }
    }

    public class GreaterConstituency
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
        public int AltingetId { get; set; }
    }

    /// <summary>
    /// A stored setting: its id and its value as JSON.
    /// </summary>
    public class Configuration
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
