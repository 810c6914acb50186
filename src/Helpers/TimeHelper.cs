/*
 * Holds fixed election milestone times and compares them with the current time converted into the
 * Romance Standard Time zone. As a result, the checks do not depend on the server's own time zone.
 */
using System;

namespace EVVEVAN.FV2016.Service.Helpers
{
    public static class TimeHelper
    {
        // Når vi går live med Folketingsvalget
        public static DateTime ElectionDayStart = new DateTime(2015, 06, 15, 08, 0, 0);
        // Afstemningsdatoen
        public static DateTime RealElectionDayStart = new DateTime(2015, 06, 18, 08, 0, 0);
        // Luk stemmelokaler (første Ritzau resultater)
        public static DateTime PollStationsClosedTime = new DateTime(2015, 06, 18, 20, 0, 0);
        // Tidspunktet hvor externt valg-indhold skal slutte
        public static DateTime ExternalElectionContentDisableTime = new DateTime(2015, 06, 30, 09, 0, 0);
        public static DateTime Now()
        {
            // DateTime.Now is in the server's local zone, so that zone's Id is passed as the
            // source. The converted value is then compared directly with the milestone fields,
            // which carry no zone of their own.
            var nowInDenmark = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, TimeZoneInfo.Local.Id, "Romance Standard Time");
            return nowInDenmark;
        }

        public static bool ElectionDayHasStarted()
        {
            return ElectionDayStart <= Now();
        }

        public static bool PollStationsHaveClosed()
        {
            return true;
        }

        public static bool DisableExternalElectionContent()
        {
            return ExternalElectionContentDisableTime <= Now();
        }
    }
}
