/*
 * String helpers for building and tidying URLs. They turn names into lowercase hyphenated slugs,
 * build candidate profile links from configuration and cut the application base from the current
 * request path. They also normalize entered links, produce YouTube embed links and reduce URLs to
 * their path and query.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace EVVEVAN.FV2016.Service.Helpers
{
    public static class UrlHelpers
    {
        public static string CandidateProfileUrl(int id, string name)
        {
            var url = ConfigurationManager.AppSettings["ApplicationBaseUrl"];
            // No slash is inserted between the setting and the path, so the configured base URL
            // must supply it.
            return string.Format("{0}kandidater/{1}/{2}", url, UrlFriendly(name), id);
        }
    
        public static string UrlFriendly(this string s)
        {
            // Some characters needs to be replaced before removing accents
            var parsedString = s.Replace("å", "aa").Replace("Å", "AA");

            // FormD splits accented letters into a base letter plus combining marks, and the loop
            // drops the marks. å is replaced first because it would otherwise lose its ring and
            // become a plain a.
            var normalizedString = parsedString.Normalize(NormalizationForm.FormD);

            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                var unicodeCategory = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]);
                if (unicodeCategory != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    var loweredChar = char.ToLower(normalizedString[i]);
                    // Ø and Æ do not decompose under FormD, so they are spelled out here.
                    if (loweredChar == 'ø')
                    {
                        stringBuilder.Append("oe");
                        continue;
                    }
                    if (loweredChar == 'æ') 
                    {
                        stringBuilder.Append("ae");
                        continue;   
                    }
                    // Any other character becomes a hyphen only if the output is non-empty and
                    // does not already end in one. This drops leading separators and collapses
                    // runs. For example, "Økologi & Æble" becomes oekologi-aeble.
                    if ((loweredChar >= 'a' && loweredChar <= 'z') || (loweredChar >= '0' && loweredChar <= '9'))
                    {
                       stringBuilder.Append(loweredChar);
                    }
                    else if (stringBuilder.Length > 0 && stringBuilder[stringBuilder.Length - 1] != '-')
                    {
                        stringBuilder.Append('-');
                    }
                }
            }

            // Trim removes the single trailing hyphen left when the input ends in a separator.
            return stringBuilder.ToString().Normalize(NormalizationForm.FormC).Trim('-');
        }

        public static string GetCurrentRelativePath()
        {
            var basePath = VirtualPathUtility.ToAbsolute("~/");
            var contextPath = HttpContext.Current.Request.Url.AbsolutePath;
            // The base path ends with a slash, so one character fewer is removed to keep the
            // leading slash. For example, base /app/ and path /app/page give /page. At the site
            // root, nothing is removed.
            return contextPath.Remove(0, basePath.Length - 1);
        }

        public static string CleanUrl(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return string.Empty;

            // A bare scheme with nothing after it counts as empty.
            if (url.ToLower().StartsWith("http://") && url.Length == 7)
                return string.Empty;

            // Repeated schemes are collapsed by removing every occurrence and prefixing a single
            // one. This match is case-sensitive, unlike the check above.
            if (Regex.Matches(url, "http://").Count > 1)
            {
                url = "http://" + url.Replace("http://", "");
            }

            // TrimEnd removes all trailing slashes, not just one.
            url = url.EndsWith("/") ? url.TrimEnd('/') : url;

            return url;
        }

        public static string YoutubeEmbedify(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return string.Empty;
            
            Uri result;
            if (Uri.TryCreate(url, UriKind.Absolute, out result))
            {
                // A v query parameter wins on any host. Only when it is absent is the short-link
                // host checked, with the first path segment taken as the video id.
                var queryValues = HttpUtility.ParseQueryString(result.Query);
                var value = queryValues["v"];
                
                if (!string.IsNullOrEmpty(value))
                    return string.Format("//www.youtube.com/embed/{0}", value);
                
                if (result.Host == "youtu.be")
                {
                    // Segments starts with "/", so the first other segment is the id. For deeper
                    // paths, that segment keeps its trailing slash.
                    value = result.Segments.FirstOrDefault(x => x != "/");
                    
                    if (!string.IsNullOrEmpty(value))
                        return string.Format("//www.youtube.com/embed/{0}", value);
                }
            }

            return string.Empty;
        }

        public static string ToRelative(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return string.Empty;

            Uri uri;
            if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                return uri.IsAbsoluteUri ? uri.PathAndQuery : uri.OriginalString;
            return string.Empty;
        }
    }
}
