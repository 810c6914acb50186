// Stand-in for the maker's EVVEVAN.Common.RESTClient library, which is not served:
// the members that ApiMethodsWrapper uses, and no more.
using System;

namespace EVVEVAN.Common.RESTClient
{
    public interface IRESTClient
    {
        string Get(string url);
    }

    public class RESTClientException : Exception
    {
        public RESTClientException(string url, Exception inner)
            : base("Request failed: " + url, inner)
        {
        }
    }
}
