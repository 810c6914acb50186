/*
 * Calls a remote JSON API over HTTP GET and turns its replies into model objects. Each public
 * method builds a method path and an ampersand-prefixed query string. GetData<T> joins these with
 * the stored base URL and token, and RequestData<T> sends the request and deserializes the
 * response body. The base URL, token and REST client are set once at construction and shared by
 * every call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using EVVEVAN.Common.RESTClient;
using EVVEVAN.FV2016.Service.Interfaces;
using EVVEVAN.FV2016.Service.Models;
using Newtonsoft.Json;

namespace EVVEVAN.FV2016.Service
{
    public class ApiMethodsWrapper : IApiMethodsWrapper
    {
        private readonly string _apiUrl;
        private readonly string _token;
        private readonly IRESTClient _restClient;

        public ApiMethodsWrapper(IRESTClient restClient, string apiUrl, string token)
        {
            _apiUrl = apiUrl;
            _token = token;
            _restClient = restClient;
        }

        public User CreateUser(int id, string userName, string clientIp)
        {
            // The query starts with an ampersand because GetData<T> already ends the fixed part
            // with the token parameter. Values are escaped so that spaces or ampersands in a name
            // cannot split the query.
            return GetData<User>("user/create", "&name=" + Escape(userName) + "&ip=" + Escape(clientIp));
        }

        // Create content for an event
        public Comment PostContent(int id, string userName, string authKey, string content)
        {
            return GetData<Comment>(BuildBaseEventUrl(id), "&content=" + Escape(content) + "&User=" + Escape(userName) + "&Auth=" + Escape(authKey));
        }

        /// <summary>
        /// Null and empty both become an empty string, so the parameter is still sent, but with no
        /// value.
        /// </summary>
        private static string Escape(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : Uri.EscapeDataString(value);
        }

        private string BuildBaseEventUrl(int id)
        {
            return String.Format("event/{0}", id);
        }

        private string GetData(string methodUrl, string query = "")
        {
            return _restClient.Get(String.Format("{0}/{1}?format=json&token={2}{3}", _apiUrl, methodUrl, _token, query));
        }

        /// <summary>
        /// For methodUrl "event/7" and query "&amp;content=hi", this yields
        /// {apiUrl}/event/7?format=json&amp;token={token}&amp;content=hi.
        /// </summary>
        private T GetData<T>(string methodUrl, string query = "") where T : class
        {
            return RequestData<T>(String.Format("{0}/{1}?format=json&token={2}{3}", _apiUrl, methodUrl, _token, query));
        }

        private T RequestData<T>(string webRequestString)
        {
            try
            {
                JsonSerializer json = new JsonSerializer();
                var webRequest = (HttpWebRequest)WebRequest.Create(webRequestString);

                webRequest.UserAgent = "EVVEVAN-ScribbleLive-Service";

                // I know, I know, but DRs tag manager caches the WebRequest and do not like getting a new apikey from the API
                webRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

                // GetResponse throws for failed HTTP statuses and network errors. Those, a null
                // stream and JSON errors all end in the catch below, which wraps them in a
                // RESTClientException that carries the full request URL.
                using (var webResponse = webRequest.GetResponse())
                using (var stream = webResponse.GetResponseStream())
                {
                    if (stream == null)
                        throw new Exception("Repsonsetream is null");

                    using (var sr = new StreamReader(stream))
                    {
                        var jsonTextReader = new JsonTextReader(sr);
                        return json.Deserialize<T>(jsonTextReader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RESTClientException(webRequestString, ex);
            }
        }
    }
}
