/*
 * Nested shapes for the prayer-times reply: data holds the days, and each day has its timing
 * strings and its Hijri date (day, year and Arabic month name).
 */
namespace QuraanWordsAna.ViewModels
{
    /// <summary>
    /// The prayer-times reply (calendarByCity): one entry a day of the month; only the members
    /// APopupPrayer reads.
    /// </summary>
    public class Rootobject
    {
        public Datum[] data { get; set; }
    }

    public class Datum
    {
        public Timings timings { get; set; }
        public DateInfo date { get; set; }
    }

    public class Timings
    {
        /// <summary>
        /// Times stay as the reply's text, unparsed; any conversion to a time is left to the code
        /// that reads them.
        /// </summary>
        public string Fajr { get; set; }
        public string Sunrise { get; set; }
        public string Dhuhr { get; set; }
        public string Asr { get; set; }
        public string Sunset { get; set; }
        public string Maghrib { get; set; }
        public string Isha { get; set; }
    }

    public class DateInfo
    {
        public Hijri hijri { get; set; }
    }

    public class Hijri
    {
        public string day { get; set; }
        public HMonth month { get; set; }
        public string year { get; set; }
    }

    public class HMonth
    {
        public string ar { get; set; }
    }
}
