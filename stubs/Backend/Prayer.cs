// §5 Prayer-times stand-in: GET /v1/calendarByCity?city=&country=&method=&month=&year= (Aladhan-shaped reply),
// computed with the standard sun-angle method (as PrayTimes.org) and UmAlQuraCalendar for the Hijri date.
using System.Globalization;
using static System.Math;

namespace Backend;

public static class Prayer
{
    // id -> (name, fajr angle, isha angle or null, isha minutes after maghrib or 0)
    static readonly Dictionary<int, (string Name, double Fajr, double? Isha, int IshaMin)> Methods = new()
    {
        [1] = ("University of Islamic Sciences, Karachi", 18, 18, 0),
        [2] = ("Islamic Society of North America (ISNA)", 15, 15, 0),
        [3] = ("Muslim World League", 18, 17, 0),
        [4] = ("Umm Al-Qura University, Makkah", 18.5, null, 90),
        [5] = ("Egyptian General Authority of Survey", 19.5, 17.5, 0),
        [8] = ("Gulf Region", 19.5, null, 90),
        [9] = ("Kuwait", 18, 17.5, 0),
        [10] = ("Qatar", 18, null, 90),
        [12] = ("Union Organization islamic de France", 12, 12, 0),
        [13] = ("Diyanet İşleri Başkanlığı, Turkey", 18, 17, 0),
        [14] = ("Spiritual Administration of Muslims of Russia", 16, 15, 0),
    };
    static readonly string[] HijriAr = { "مُحَرَّم", "صَفَر", "رَبيع الأوَّل", "رَبيع الثاني", "جُمادى الأولى", "جُمادى الآخرة", "رَجَب", "شَعْبان", "رَمَضان", "شَوّال", "ذوالقعدة", "ذوالحجة" };
    static readonly string[] HijriEn = { "Muḥarram", "Ṣafar", "Rabīʿ al-awwal", "Rabīʿ al-thānī", "Jumādá al-ūlá", "Jumādá al-ākhirah", "Rajab", "Shaʿbān", "Ramaḍān", "Shawwāl", "Dhū al-Qaʿdah", "Dhū al-Ḥijjah" };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static IResult Handle(HttpContext ctx)
    {
        var q = ctx.Request.Query;
        string city = q["city"].ToString().Trim(), country = q["country"].ToString().Trim();
        City c;
        // In this stub a city is found only in the store's own city list, matched by name and
        // country; Aladhan geocodes free-form city and country names, so names missing from that
        // list get the 400 reply here.
        lock (Store.Lock)
            c = Store.S.City.FirstOrDefault(x => x.Keys.Any(k => string.Equals(k, city, StringComparison.OrdinalIgnoreCase))
                                              && x.Countries.Any(k => string.Equals(k, country, StringComparison.OrdinalIgnoreCase)));
        int.TryParse(q["method"], out var mid);
        // Aladhan also defines method ids this table lacks, such as 0, 7, 11 and 15. In this stub
        // those ids, like any unknown id, quietly become method 3 instead of selecting the
        // requested method.
        if (!Methods.ContainsKey(mid)) mid = 3;
        var now = DateTime.Today;
        int month = int.TryParse(q["month"], out var mm) ? mm : now.Month, year = int.TryParse(q["year"], out var yy) ? yy : now.Year;
        TimeZoneInfo zone = null;
        try { if (c != null) zone = TimeZoneInfo.FindSystemTimeZoneById(c.Zone); } catch { }
        if (c == null || zone == null || month < 1 || month > 12 || year < 1901 || year > 2076)
            return Wire.Json(new { code = 400, status = "BAD_REQUEST", data = "Unable to find city" });
        var m = Methods[mid];
        var days = Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Select(d => Day(new DateTime(year, month, d), c, zone, mid, m)).ToList();
        return Wire.Json(new { code = 200, status = "OK", data = days });
    }

    static object Day(DateTime date, City c, TimeZoneInfo zone, int mid, (string Name, double Fajr, double? Isha, int IshaMin) m)
    {
        var off = zone.GetUtcOffset(DateTime.SpecifyKind(date.AddHours(12), DateTimeKind.Unspecified));
        // This stub reads no school argument, so Asr always uses a shadow factor of 1. Aladhan
        // accepts school=1 for the Hanafi Asr.
        var t = Times(date.Year, date.Month, date.Day, c.Lat, c.Lon, off.TotalHours, m.Fajr, m.Isha, m.IshaMin);
        string sfx = $" ({(off < TimeSpan.Zero ? "-" : "+")}{Abs(off.Hours):00}{(off.Minutes != 0 ? Abs(off.Minutes).ToString("00") : "")})";
        string F(double h) { h = Fix(h + 0.5 / 60, 24); int hh = (int)Floor(h); int mi = (int)Floor((h - hh) * 60); return $"{hh:00}:{mi:00}{sfx}"; }
        var cal = new UmAlQuraCalendar();
        int hy = cal.GetYear(date), hm = cal.GetMonth(date), hd = cal.GetDayOfMonth(date);
        // Midnight is computed here as halfway from sunset to the next Fajr, which is the Jafari
        // rule. Aladhan's default midnight mode takes the midpoint from sunset to sunrise instead.
        return new
        {
            timings = new
            {
                Fajr = F(t.fajr), Sunrise = F(t.sunrise), Dhuhr = F(t.dhuhr), Asr = F(t.asr), Sunset = F(t.sunset), Maghrib = F(t.maghrib),
                Isha = F(t.isha), Imsak = F(t.fajr - 10 / 60.0), Midnight = F(t.sunset + (t.fajr + 24 - t.sunset) / 2),
            },
            date = new
            {
                readable = date.ToString("dd MMM yyyy", Inv),
                gregorian = new { date = date.ToString("dd-MM-yyyy", Inv), day = date.ToString("dd", Inv), month = new { number = date.Month, en = date.ToString("MMMM", Inv) }, year = date.Year.ToString() },
                hijri = new { date = $"{hd:00}-{hm:00}-{hy}", day = hd.ToString("00"), month = new { number = hm, en = HijriEn[hm - 1], ar = HijriAr[hm - 1] }, year = hy.ToString() },
            },
            meta = new
            {
                latitude = c.Lat, longitude = c.Lon, timezone = c.Zone,
                method = new { id = mid, name = m.Name, @params = new Dictionary<string, object> { ["Fajr"] = m.Fajr, ["Isha"] = m.Isha.HasValue ? m.Isha.Value : $"{m.IshaMin} min" } },
                school = "STANDARD",
            },
        };
    }

    // ---- sun-angle computation (hours, local time, unrounded) ----
    static double Rad(double d) => d * PI / 180; static double Deg(double r) => r * 180 / PI;
    static double Fix(double a, double b) { a -= b * Floor(a / b); return a < 0 ? a + b : a; }

    static double Julian(int y, int m, int d)
    {
        if (m <= 2) { y--; m += 12; }
        double A = Floor(y / 100.0), B = 2 - A + Floor(A / 4);
        return Floor(365.25 * (y + 4716)) + Floor(30.6001 * (m + 1)) + d + B - 1524.5;
    }

    static (double decl, double eqt) Sun(double jd)
    {
        double D = jd - 2451545.0;
        double g = Fix(357.529 + 0.98560028 * D, 360), q = Fix(280.459 + 0.98564736 * D, 360);
        double L = Fix(q + 1.915 * Sin(Rad(g)) + 0.020 * Sin(Rad(2 * g)), 360), e = 23.439 - 0.00000036 * D;
        double ra = Deg(Atan2(Cos(Rad(e)) * Sin(Rad(L)), Cos(Rad(L)))) / 15;
        return (Deg(Asin(Sin(Rad(e)) * Sin(Rad(L)))), q / 15 - Fix(ra, 24));
    }

    public static (double fajr, double sunrise, double dhuhr, double asr, double sunset, double maghrib, double isha) Times(
        int y, int mo, int d, double lat, double lon, double tz, double fajrAngle, double? ishaAngle, int ishaMin)
    {
        double jd = Julian(y, mo, d) - lon / (15 * 24);
        double MidDay(double t) => Fix(12 - Sun(jd + t).eqt, 24);
        double AngleTime(double angle, double t, bool ccw)
        {
            var decl = Sun(jd + t).decl;
            double v = Deg(Acos((-Sin(Rad(angle)) - Sin(Rad(decl)) * Sin(Rad(lat))) / (Cos(Rad(decl)) * Cos(Rad(lat))))) / 15;
            return MidDay(t) + (ccw ? -v : v);
        }
        double Asr(double t)
        {
            var decl = Sun(jd + t).decl;
            double angle = -Deg(Atan(1 / (1 + Tan(Rad(Abs(lat - decl))))));
            return AngleTime(angle, t, false);
        }
        // one refinement from the usual first guesses (fajr 5, sunrise 6, dhuhr 12, asr 13, sunset 18, isha 18), as day fractions
        double fajr = AngleTime(fajrAngle, 5 / 24.0, true), sunrise = AngleTime(0.833, 6 / 24.0, true), dhuhr = MidDay(12 / 24.0),
               asr = Asr(13 / 24.0), sunset = AngleTime(0.833, 18 / 24.0, false);
        double isha = ishaAngle.HasValue ? AngleTime(ishaAngle.Value, 18 / 24.0, false) : 0;
        double adj = tz - lon / 15;
        fajr += adj; sunrise += adj; dhuhr += adj; asr += adj; sunset += adj; isha += adj;
        double maghrib = sunset;
        if (!ishaAngle.HasValue) isha = maghrib + ishaMin / 60.0;
        return (fajr, sunrise, dhuhr, asr, sunset, maghrib, isha);
    }
}
