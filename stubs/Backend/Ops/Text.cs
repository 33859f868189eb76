// Stand-in for the app's web API: §3.2 Quran-text ops: all computed from the text, nothing stored.
namespace Backend;

public static class TextOps
{
    static WordInfo[] W => Quran.Words;
    static SuraInfo[] Su => Quran.Suras;

    /// Range bounds: 0 (or past the end) is open; swapped when from > to.
    public static (int from, int to) Range(int a, int b)
    {
        int f = a < 1 ? 1 : Math.Min(a, Quran.TotalWords), t = b < 1 || b > Quran.TotalWords ? Quran.TotalWords : b;
        return f <= t ? (f, t) : (t, f);
    }

    // ---------- word card (SpQuraanABCDGet op 1) ----------
    [DGet(1)]
    static IEnumerable<Row> WordCard(GetArgs a)
    {
        int p = Quran.ClampPos(a.A);
        var w = W[p]; var s = Su[w.Sura]; var v = Quran.Verses[w.AbsVerse]; var k = w.Key;
        var occ = Quran.PosOf(k); int idx = Array.BinarySearch(occ, p), n = occ.Length;
        int first = occ[0], last = occ[^1], prev = idx > 0 ? occ[idx - 1] : 0, next = idx < n - 1 ? occ[idx + 1] : 0;
        int inSura = Quran.KeySura[w.Sura].GetValueOrDefault(k);
        var r = new Row
        {
            Id = p, STRX_A = w.Text, INTX_A = p, INTX_B = w.Sura, INTX_C = w.Aya, INTX_D = w.InAya, INTX_E = w.InSura,
            STRX_B = s.Name, STRX_C = v.Text, STRX_E = s.Words.ToString(), STRX_M = v.Words.ToString(), STRX_N = v.DistinctWords.ToString(),
            STRX_I = v.Letters.ToString(), STRX_J = v.DistinctLetters.ToString(),
            STRX_P = Quran.Pct(n, Quran.TotalWords), STRX_Q = Quran.Pct(n - inSura, Quran.TotalWords - s.Words), STRX_O = Quran.Pct(inSura, s.Words),
            INTX_F = prev, INTX_H = next, INTX_G = prev > 0 ? p - prev : 0, INTX_I = next > 0 ? next - p : 0,
            STRX_D = s.Type, STRX_F = s.Verses.ToString(), STRX_G = w.Letters.ToString(), STRX_H = w.Plain,
        };
        for (int i = 10; i <= 70; i++) r.N(i, 0);
        void Place(int pos, int sura, int aya, int wInSura, int wInAya)
        {
            if (pos == 0) return;
            var x = W[pos]; r.N(sura, x.Sura).N(aya, x.Aya).N(wInSura, x.InSura).N(wInAya, x.InAya);
        }
        r.N(21, first).N(22, last).N(28, p - first).N(33, last - p);
        Place(first, 24, 25, 26, 27); Place(prev, 34, 35, 36, 37); Place(next, 39, 40, 41, 42); Place(last, 29, 30, 31, 32);
        r.N(12, idx).N(13, n - 1 - idx)
         .N(15, Quran.CountIn(k, 1, s.FirstPos - 1)).N(16, Quran.CountIn(k, s.LastPos + 1, Quran.TotalWords))
         .N(18, Quran.CountIn(k, s.FirstPos, p - 1)).N(19, Quran.CountIn(k, p + 1, s.LastPos))
         .N(44, Quran.CountIn(k, 1, Quran.Half1End));
        yield return r;
    }

    // ---------- positions and labels ----------
    [Get(19)]
    static IEnumerable<Row> VerseWords(GetArgs a) => Rows.Count(Quran.Verse(a.A, a.B).Words);

    [Get(20)]
    static IEnumerable<Row> SuraEnd(GetArgs a)
    {
        var s = Su[Quran.ClampSura(a.A)];
        yield return new Row { INTX_C = s.Verses, INTX_D = Quran.Verse(s.No, s.Verses).Words };
    }

    [Get(29)]
    static IEnumerable<Row> PosOf(GetArgs a)
    {
        int p = Quran.Pos(a.A, a.B, a.C);
        yield return new Row { Id = p, INTX_A = p, STRX_A = W[p].Text };
    }

    [Get(67)]
    static IEnumerable<Row> PosLabel(GetArgs a)
    {
        if (!Quran.ValidPos(a.A)) yield break;
        var w = W[a.A]; var s = Su[w.Sura];
        yield return new Row
        {
            Id = w.Pos, INTX_A = w.Pos, STRX_A = w.Text, STRX_C = $"سورة {s.Name} ({s.No}) – آية {w.Aya} – كلمة {w.InAya}",
            INTX_B = w.Sura, INTX_C = w.Aya, INTX_D = w.InSura, INTX_E = w.InAya,
        };
    }

    [Get(261)]
    static IEnumerable<Row> AbsVerse(GetArgs a) => Rows.Count(Quran.Verse(a.A, a.B).AbsNo);

    [Get(246)]
    static IEnumerable<Row> WordsOfVerse(GetArgs a)
    {
        var v = Quran.Verse(a.A, a.B);
        for (int p = v.FirstPos; p <= v.LastPos; p++) yield return new Row { Id = p, INTX_A = p, INTX_B = W[p].InAya, STRX_A = W[p].Text };
    }

    [Get(45)]
    static IEnumerable<Row> VerseOfPos(GetArgs a)
    {
        if (!Quran.ValidPos(a.A)) yield break;
        var w = W[a.A];
        yield return new Row { Id = w.Pos, STRX_C = Quran.Verses[w.AbsVerse].Text, STRX_B = Su[w.Sura].Name, INTX_B = w.Sura, INTX_C = w.Aya, STRX_A = w.Text };
    }

    // ---------- word searches ----------
    [Get(31)]
    static IEnumerable<Row> KeysContaining(GetArgs a)
    {
        var f = Quran.Key(a.SA);
        if (f.Length == 0) return Rows.Empty;
        return Quran.Keys.Where(k => k.Contains(f, StringComparison.Ordinal))
            .Select(k => new Row { STRX_A = Quran.DisplayOf(k), INTX_A = Quran.Count(k), STRX_Q = k });
    }

    [Get(32)]
    static IEnumerable<Row> Occurrences(GetArgs a) => Quran.PosOf(Quran.Key(a.SA)).Select(p => Rows.W(p));

    [Get(33)]
    static IEnumerable<Row> OccurrencesIn(GetArgs a)
    {
        var (f, t) = Range(a.A, a.B);
        var occ = Quran.PosOf(Quran.Key(a.SA));
        for (int i = Quran.LowerBound(occ, f); i < occ.Length && occ[i] <= t; i++) yield return Rows.W(occ[i], f, t);
    }

    [Get(34)]
    static IEnumerable<Row> RangeWords(GetArgs a)
    {
        var (f, t) = Range(a.A, a.B);
        int cap = Store.S.AppInfo.RowCap > 0 ? Store.S.AppInfo.RowCap : int.MaxValue;
        for (int p = f; p <= t && p - f < cap; p++) yield return Rows.W(p, f, t);
    }

    [Get(251)]
    static IEnumerable<Row> WordNo(GetArgs a) => Quran.ValidPos(a.A) ? new[] { Rows.W(a.A) } : Rows.Empty;

    [Get(252)]
    static IEnumerable<Row> LetterNo(GetArgs a) { int p = Quran.PosOfLetter(a.A); return p > 0 ? new[] { Rows.W(p) } : Rows.Empty; }

    /// Op 242: tokens in [from,to] whose key contains key(fragment), INTX_D = serial (also used by op 36 kind 16).
    public static List<Row> Fragment(string fragment, int from, int to)
    {
        var f = Quran.Key(fragment); var res = new List<Row>();
        if (f.Length == 0) return res;
        (from, to) = Range(from, to);
        for (int p = from; p <= to; p++)
            if (W[p].Key.Contains(f, StringComparison.Ordinal)) { var r = Rows.W(p); r.INTX_D = res.Count + 1; res.Add(r); }
        return res;
    }

    /// Op 247: as 242, one row per key: first pos, sura, aya, INTX_D = count in the range (also used by op 36 kind 16).
    public static List<Row> FragmentDistinct(string fragment, int from, int to)
    {
        var f = Quran.Key(fragment); var res = new Dictionary<string, Row>();
        if (f.Length == 0) return new();
        (from, to) = Range(from, to);
        for (int p = from; p <= to; p++)
        {
            var w = W[p];
            if (!w.Key.Contains(f, StringComparison.Ordinal)) continue;
            if (res.TryGetValue(w.Key, out var r)) r.INTX_D++;
            else res[w.Key] = new Row { Id = p, INTX_A = p, INTX_B = w.Sura, INTX_C = w.Aya, INTX_D = 1, STRX_A = Quran.DisplayOf(w.Key), STRX_Q = w.Key };
        }
        return res.Values.ToList();
    }

    [Get(242)]
    static IEnumerable<Row> Fragment242(GetArgs a) => Fragment(a.SA, a.A, a.B);

    [Get(247)]
    static IEnumerable<Row> Fragment247(GetArgs a) => FragmentDistinct(a.SA, a.A, a.B);

    // ---------- letters ----------
    [Get(68)]
    static IEnumerable<Row> SuraLetters(GetArgs a)
    {
        int sn = Quran.ClampSura(a.A); var s = Su[sn];
        var rows = Quran.LetterSymbols.Select(c =>
        {
            int inS = Quran.LetterSura[sn].GetValueOrDefault(c), before = 0, after = 0;
            for (int i = 1; i < Su.Length; i++) if (i < sn) before += Quran.LetterSura[i].GetValueOrDefault(c); else if (i > sn) after += Quran.LetterSura[i].GetValueOrDefault(c);
            int total = Quran.LetterTotal[c];
            return new Row
            {
                STRX_A = c.ToString(), INTX_B = inS, INTX_D = before, INTX_E = after, INTX_C = total,
                STRX_B = Quran.Pct(inS, s.Letters), STRX_C = Quran.Pct(total, Quran.TotalLetters), INTX_H = inS > 0 ? 1 : 2,
            };
        }).ToList();
        return rows.Where(r => r.INTX_H == 1).OrderByDescending(r => r.INTX_B).ThenBy(r => r.STRX_A, StringComparer.Ordinal)
            .Concat(rows.Where(r => r.INTX_H == 2).OrderBy(r => r.STRX_A, StringComparer.Ordinal))
            .Select((r, i) => { r.Id = i + 1; return r; });
    }

    [Get(256)]
    static IEnumerable<Row> VerseLetters(GetArgs a)
    {
        var v = Quran.Verse(a.A, a.B); int rank = 0;
        foreach (var (c, n) in v.LetterCounts.OrderByDescending(x => x.Value).ThenBy(x => x.Key))
            yield return new Row { Id = ++rank, INTX_A = 1, STRX_A = c.ToString(), INTX_B = n, INTX_I = rank, STRX_Q = c.ToString() };
        foreach (var c in Quran.LetterSymbols.Where(c => !v.LetterCounts.ContainsKey(c)))
            yield return new Row { Id = ++rank, INTX_A = 2, STRX_G = c.ToString(), INTX_B = 0, INTX_I = rank, STRX_Q = c.ToString() };
    }

    [Get(130)]
    static IEnumerable<Row> WordLetters(GetArgs a)
    {
        if (!Quran.ValidPos(a.A)) yield break;
        var w = W[a.A]; int i = 0;
        foreach (var c in w.Plain)
            yield return new Row { Id = ++i, INTX_A = i, STRX_A = c.ToString(), INTX_B = Quran.LetterTotal[c], INTX_C = Quran.LetterSura[w.Sura].GetValueOrDefault(c) };
    }

    [Get(73)]
    static IEnumerable<Row> WordAcrossSuras(GetArgs a)
    {
        var k = Quran.Key(a.SA);
        if (k.Length == 0) yield break;
        foreach (var s in Su.Skip(1))
        {
            int n = Quran.KeySura[s.No].GetValueOrDefault(k);
            if (n == 0) continue;
            yield return new Row { Id = s.No, INTX_A = s.No, STRX_B = s.Name, INTX_B = s.Verses, INTX_C = s.Words, INTX_F = n, STRX_D = Quran.Pct(n, s.Words), INTX_H = s.No == a.A ? 1 : 0 };
        }
    }

    // ---------- facts (209) and sections (210) ----------
    static string Place(int pos) { var w = W[pos]; return $"{pos} – سورة {Su[w.Sura].Name} آية {w.Aya} كلمة {w.InAya}"; }

    [Get(209)]
    static IEnumerable<Row> WordFacts(GetArgs a)
    {
        if (!Quran.ValidPos(a.A)) return Rows.Empty;
        var w = W[a.A]; var s = Su[w.Sura]; var occ = Quran.PosOf(w.Key);
        var items = new (string, string)[]
        {
            ("الموضع في المصحف", w.Pos.ToString()), ("السورة", $"{s.Name} ({s.No})"), ("نوع السورة", s.Type), ("الآية", w.Aya.ToString()),
            ("الترتيب في الآية", w.InAya.ToString()), ("الترتيب في السورة", w.InSura.ToString()), ("عدد الأحرف", w.Letters.ToString()),
            ("التكرار في المصحف", occ.Length.ToString()), ("التكرار في السورة", Quran.KeySura[w.Sura].GetValueOrDefault(w.Key).ToString()),
            ("أول ظهور", Place(occ[0])), ("آخر ظهور", Place(occ[^1])),
        };
        return items.Select((x, i) => new Row { Id = i + 1, STRX_A = x.Item1, STRX_B = x.Item2, INTX_I = i + 1 });
    }

    [Get(210)]
    static IEnumerable<Row> WordSection(GetArgs a)
    {
        if (!Quran.ValidPos(a.A)) return Rows.Empty;
        var w = W[a.A]; var s = Su[w.Sura]; var v = Quran.Verses[w.AbsVerse]; var occ = Quran.PosOf(w.Key);
        (string, string, string)[] items = a.B switch
        {
            1 => new[] { ("الرسم العثماني", w.Text, "-"), ("الكلمة مجردة", w.Plain, "-"), ("عدد الأحرف", w.Letters.ToString(), "-"),
                         ("التكرار في المصحف", occ.Length.ToString(), "-"), ("أول ظهور", Place(occ[0]), "-"), ("آخر ظهور", Place(occ[^1]), "-") },
            2 => new[] { ("نص الآية", v.Text, $"سورة {s.Name} – آية {v.Aya}"), ("عدد الكلمات", v.Words.ToString(), "-"),
                         ("عدد الأحرف", v.Letters.ToString(), "-"), ("الكلمات المختلفة", v.DistinctWords.ToString(), "-") },
            3 => new[] { ("اسم السورة", s.Name, s.Translit), ("نوع السورة", s.Type, "-"), ("عدد الآيات", s.Verses.ToString(), "-"),
                         ("عدد الكلمات", s.Words.ToString(), "-"), ("عدد الأحرف", s.Letters.ToString(), "-") },
            _ => Array.Empty<(string, string, string)>(),
        };
        return items.Select((x, i) => new Row { Id = i + 1, STRX_A = x.Item1, STRX_B = x.Item2, STRX_C = x.Item3, INTX_I = i + 1 });
    }

    // ---------- verse searches (59, 259, 58, 258) ----------
    static IEnumerable<Row> VerseSearch(string w1, string w2, bool startsEnds, int fromV, int toV)
    {
        var k1 = Quran.Key(w1); var k2 = Quran.IsNone(w2) ? "" : Quran.Key(w2);
        if (k1.Length == 0) yield break;
        int last = 0;
        foreach (var p in Quran.PosOf(k1))
        {
            var v = Quran.Verses[W[p].AbsVerse];
            if (v.AbsNo == last || v.AbsNo < fromV || v.AbsNo > toV) continue;
            if (startsEnds)
            {
                if (p != v.FirstPos) continue;
                if (k2.Length > 0 && W[v.LastPos].Key != k2) continue;
            }
            else if (k2.Length > 0 && !Enumerable.Range(v.FirstPos, v.Words).Any(q => W[q].Key == k2)) continue;
            last = v.AbsNo;
            yield return Rows.V(v, p);
        }
    }

    static (int, int) VRange(int a, int b)
    {
        int f = a < 1 ? 1 : a, t = b < 1 || b > Quran.TotalVerses ? Quran.TotalVerses : b;
        return f <= t ? (f, t) : (t, f);
    }

    [Get(59)]
    static IEnumerable<Row> VersesWith(GetArgs a) => VerseSearch(a.SA, a.SB, false, 1, Quran.TotalVerses);

    [Get(259)]
    static IEnumerable<Row> VersesWithIn(GetArgs a) { var (f, t) = VRange(a.A, a.B); return VerseSearch(a.SA, a.SB, false, f, t); }

    [Get(58)]
    static IEnumerable<Row> VersesStarting(GetArgs a) => VerseSearch(a.SA, a.SB, true, 1, Quran.TotalVerses);

    [Get(258)]
    static IEnumerable<Row> VersesStartingIn(GetArgs a) { var (f, t) = VRange(a.A, a.B); return VerseSearch(a.SA, a.SB, true, f, t); }
}
