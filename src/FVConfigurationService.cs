/*
 * Stores configuration objects as JSON text in a repository keyed by id. Update serializes the
 * whole model into a new record. Get reads the record back and deserializes it into the requested
 * type.
 */
using EVVEVAN.FV2016.Service.Interfaces;
using Newtonsoft.Json;
using EVVEVAN.FV2016.Data.Politik;

namespace EVVEVAN.FV2016.Service
{
    public class FVConfigurationService : IFVConfigurationService
    {
        private readonly IFVConfigurationRepository _configurationRepository;

        public FVConfigurationService(IFVConfigurationRepository configurationRepository)
        {
            _configurationRepository = configurationRepository;
        }

        public T Get<T>(string id)
        {
            var configuration = _configurationRepository.Get(id);
            // T should match the shape that was serialized. With default settings, missing JSON
            // properties leave their defaults, and extra properties are ignored.
            return JsonConvert.DeserializeObject<T>(configuration.Value);
        }

        public void Update(string id, object model)
        {
            _configurationRepository.Update(new Data.Politik.Models.Configuration{ Id = id, Value = JsonConvert.SerializeObject(model) });
        }
    }
}
