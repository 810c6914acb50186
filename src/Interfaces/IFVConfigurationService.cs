/*
 * Contract for reading a typed configuration value by id and updating it from a model.
 */
namespace EVVEVAN.FV2016.Service.Interfaces
{
    public interface IFVConfigurationService
    {
        T Get<T>(string id);
        void Update(string id, object model);
    }
}
