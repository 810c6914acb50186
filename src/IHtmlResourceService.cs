/*
 * Contract for fetching the text of a page at a given absolute URI.
 */
using System;

namespace EVVEVAN.FV2016.Service
{
    public interface IHtmlResourceService
    {
        string GetHtml(Uri url);
    }
}
