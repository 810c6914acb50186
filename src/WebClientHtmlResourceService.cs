/*
 * Downloads a page as a UTF-8 string, using a new WebClient for each call.
 */
using System;
using System.Net;

namespace EVVEVAN.FV2016.Service
{
    public class WebClientHtmlResourceService : IHtmlResourceService
    {
        public string GetHtml(Uri url)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (WebException ex)
            {
                // A 404 response returns an empty string; every other failure, other HTTP errors
                // included, is rethrown with its stack trace intact.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = ex.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                        return string.Empty;
                }

                throw;
            }
        }
    }
}
