// Stand-in for the app's web API: Quran text tables and indexes (BACKEND.md §2.1), all computed at start-up from quran-json's dist/quran.json.
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Backend;

public class SuraInfo
{
    public int No, Verses, Words, Letters, FirstPos, LastPos, FirstVerse, DistinctLetters, DistinctKeys;
    public string Name, Translit, Type; // Type: "مكية" / "مدنية"
    public bool Meccan;
}

public class VerseInfo
{
    public int AbsNo, Sura, Aya, Words, Letters, DistinctLetters, DistinctWords, FirstPos;
    public string Text;
    public Dictionary<char, int> LetterCounts = new();
    public int LastPos => FirstPos + Words - 1;
}

public class WordInfo
{
    public int Pos, Sura, Aya, AbsVerse, InAya, InSura, Letters;
    public string Text, Plain, Key;
}

public static class Quran
{
    public const int WordCount = 77429;
    public static int Half1End => (WordCount + 1) / 2; // 38715: half 1 = pos <= this
    public static SuraInfo[] Suras;      // [1..114]
    public static VerseInfo[] Verses;    // [1..6236]
    public static WordInfo[] Words;      // [1..77429]
    public static int[] LetterEnd;       // [pos] = letters in words 1..pos (LetterEnd[0] = 0)
    public static int TotalLetters, TotalVerses, TotalWords;
    public static Dictionary<string, int[]> KeyPos = new();            // key -> sorted positions
    public static Dictionary<string, string> Display = new();          // key -> most frequent text form
    public static string[] Keys;                                       // distinct keys, ordinal order
    public static Dictionary<string, int>[] KeySura;                   // [sura] key -> count
    public static Dictionary<string, int> KeyMeccan = new(), KeyMedinan = new();
    public static Dictionary<string, int> KeySuraCnt = new();          // key -> number of suras containing it
    public static Dictionary<char, int>[] LetterSura;                  // [sura] letter -> count
    public static Dictionary<char, int> LetterTotal = new(), LetterMeccan = new(), LetterMedinan = new();
    public static char[] LetterSymbols;                                // the 36 letter symbols, by code point

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static string Plain(string s)
    {
        if (string.IsNullOrEmpty(s)) return "";
        var sb = new StringBuilder(s.Length);
        foreach (var ch in s)
            if (char.GetUnicodeCategory(ch) == UnicodeCategory.OtherLetter) sb.Append(ch);
        return sb.ToString();
    }

    /// Word identity: letters only, with أ إ آ ٱ folded to ا. Apply to every user string before matching.
    public static string Key(string s)
    {
        var p = Plain(s);
        var sb = new StringBuilder(p.Length);
        foreach (var ch in p) sb.Append(ch is 'أ' or 'إ' or 'آ' or 'ٱ' ? 'ا' : ch);
        return sb.ToString();
    }

    public static string Pct(double v) => v.ToString("0.00", Inv);
    public static string Pct(long part, long whole) => Pct(whole == 0 ? 0 : 100.0 * part / whole);

    public static void Load(string path)
    {
        using var doc = JsonDocument.Parse(File.ReadAllBytes(path));
        var chapters = doc.RootElement.EnumerateArray().ToList();
        Suras = new SuraInfo[chapters.Count + 1];
        var verses = new List<VerseInfo> { null };
        var words = new List<WordInfo> { null };
        foreach (var ch in chapters)
        {
            var s = new SuraInfo
            {
                No = ch.GetProperty("id").GetInt32(),
                Name = ch.GetProperty("name").GetString(),
                Translit = ch.GetProperty("transliteration").GetString(),
                Meccan = ch.GetProperty("type").GetString() == "meccan",
            };
            s.Type = s.Meccan ? "مكية" : "مدنية";
            s.FirstPos = words.Count; s.FirstVerse = verses.Count;
            int inSura = 0;
            foreach (var v in ch.GetProperty("verses").EnumerateArray())
            {
                var vi = new VerseInfo { AbsNo = verses.Count, Sura = s.No, Aya = v.GetProperty("id").GetInt32(), Text = v.GetProperty("text").GetString(), FirstPos = words.Count };
                var toks = vi.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries); // any whitespace (incl. U+2009)
                int inAya = 0;
                foreach (var t in toks)
                {
                    var text = t.Replace("\u06DE", "").Replace("\u06E9", "");
                    var plain = Plain(text);
                    var w = new WordInfo { Pos = words.Count, Sura = s.No, Aya = vi.Aya, AbsVerse = vi.AbsNo, InAya = ++inAya, InSura = ++inSura, Text = text, Plain = plain, Key = Key(plain), Letters = plain.Length };
                    words.Add(w);
                    foreach (var c in plain) vi.LetterCounts[c] = vi.LetterCounts.GetValueOrDefault(c) + 1;
                    vi.Letters += w.Letters;
                }
                vi.Words = inAya;
                vi.DistinctLetters = vi.LetterCounts.Count;
                vi.DistinctWords = words.Skip(vi.FirstPos).Take(vi.Words).Select(x => x.Key).Distinct().Count();
                verses.Add(vi);
                s.Verses++; s.Words += vi.Words; s.Letters += vi.Letters;
            }
            s.LastPos = words.Count - 1;
            Suras[s.No] = s;
        }
        Verses = verses.ToArray(); Words = words.ToArray();
        TotalVerses = Verses.Length - 1; TotalWords = Words.Length - 1;

        LetterEnd = new int[Words.Length];
        for (int p = 1; p < Words.Length; p++) LetterEnd[p] = LetterEnd[p - 1] + Words[p].Letters;
        TotalLetters = LetterEnd[^1];

        KeySura = new Dictionary<string, int>[Suras.Length];
        LetterSura = new Dictionary<char, int>[Suras.Length];
        for (int i = 1; i < Suras.Length; i++) { KeySura[i] = new(); LetterSura[i] = new(); }
        var posLists = new Dictionary<string, List<int>>();
        var forms = new Dictionary<string, Dictionary<string, (int n, int first)>>();
        for (int p = 1; p < Words.Length; p++)
        {
            var w = Words[p]; var k = w.Key; var meccan = Suras[w.Sura].Meccan;
            if (!posLists.TryGetValue(k, out var l)) posLists[k] = l = new List<int>();
            l.Add(p);
            if (!forms.TryGetValue(k, out var f)) forms[k] = f = new();
            f[w.Text] = f.TryGetValue(w.Text, out var e) ? (e.n + 1, e.first) : (1, p);
            KeySura[w.Sura][k] = KeySura[w.Sura].GetValueOrDefault(k) + 1;
            var km = meccan ? KeyMeccan : KeyMedinan; km[k] = km.GetValueOrDefault(k) + 1;
            foreach (var c in w.Plain)
            {
                LetterSura[w.Sura][c] = LetterSura[w.Sura].GetValueOrDefault(c) + 1;
                LetterTotal[c] = LetterTotal.GetValueOrDefault(c) + 1;
                var lm = meccan ? LetterMeccan : LetterMedinan; lm[c] = lm.GetValueOrDefault(c) + 1;
            }
        }
        foreach (var (k, l) in posLists) KeyPos[k] = l.ToArray();
        foreach (var (k, f) in forms) Display[k] = f.OrderByDescending(x => x.Value.n).ThenBy(x => x.Value.first).First().Key;
        Keys = KeyPos.Keys.OrderBy(k => k, StringComparer.Ordinal).ToArray();
        for (int i = 1; i < Suras.Length; i++)
        {
            Suras[i].DistinctKeys = KeySura[i].Count; Suras[i].DistinctLetters = LetterSura[i].Count;
            foreach (var k in KeySura[i].Keys) KeySuraCnt[k] = KeySuraCnt.GetValueOrDefault(k) + 1;
        }
        LetterSymbols = LetterTotal.Keys.OrderBy(c => c).ToArray();
    }

    // ---- helpers for handlers ----
    public static bool ValidPos(int p) => p >= 1 && p <= TotalWords;
    public static int ClampPos(int p) => Math.Clamp(p, 1, TotalWords);
    public static int ClampSura(int s) => Math.Clamp(s, 1, Suras.Length - 1);
    public static int ClampAya(int sura, int aya) => Math.Clamp(aya, 1, Suras[ClampSura(sura)].Verses);
    /// The verse (sura, aya) after clamping both.
    public static VerseInfo Verse(int sura, int aya) { sura = ClampSura(sura); return Verses[Suras[sura].FirstVerse + ClampAya(sura, aya) - 1]; }
    /// Position of (sura, aya, word-in-aya), each clamped (0 -> 1).
    public static int Pos(int sura, int aya, int word) { var v = Verse(sura, aya); return v.FirstPos + Math.Clamp(word, 1, v.Words) - 1; }
    public static int[] PosOf(string key) => key != null && KeyPos.TryGetValue(key, out var a) ? a : Array.Empty<int>();
    public static int Count(string key) => PosOf(key).Length;
    /// Occurrences of key with from <= pos <= to.
    public static int CountIn(string key, int from, int to)
    {
        var a = PosOf(key); if (a.Length == 0 || from > to) return 0;
        return LowerBound(a, to + 1) - LowerBound(a, from);
    }
    public static int LowerBound(int[] a, int v) { int lo = 0, hi = a.Length; while (lo < hi) { int m = (lo + hi) / 2; if (a[m] < v) lo = m + 1; else hi = m; } return lo; }
    /// Word holding letter number n (1-based, over plain letters), or 0.
    public static int PosOfLetter(int n)
    {
        if (n < 1 || n > TotalLetters) return 0;
        int lo = 1, hi = TotalWords;
        while (lo < hi) { int m = (lo + hi) / 2; if (LetterEnd[m] < n) lo = m + 1; else hi = m; }
        return lo;
    }
    public static string DisplayOf(string key) => Display.TryGetValue(key ?? "", out var d) ? d : key;
    /// User placeholder test: null, "", "-" or a single Latin capital "A".."E" mean none.
    public static bool IsNone(string s) => string.IsNullOrWhiteSpace(s) || s == "-" || (s.Length == 1 && s[0] >= 'A' && s[0] <= 'E');
}
