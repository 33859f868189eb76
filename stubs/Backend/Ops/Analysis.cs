// Stand-in for the app's web API: §3.3 Analysis pages: Op_page_2 tables (15, 17, 18, 47, 48), Op_page_9 charts (161, 162), Op_page_6 ready forms (301-303)
// and the query builder (135, read by a small reader over the word table; no SQL is ever executed). All T-rows, computed.
using System.Globalization;
using System.Text;

namespace Backend;

static class AnalysisOps
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static int Cap => Store.S.AppInfo.RowCap > 0 ? Store.S.AppInfo.RowCap : int.MaxValue;
    static string Str(int v) => v.ToString(Inv);
    static int Bar(double v, double max) => max <= 0 ? 0 : (int)Math.Round(200 * v / max);
    static int Permille(long part, long whole) => whole == 0 ? 0 : (int)Math.Round(1000.0 * part / whole);

    /// Word-list T-row: STRX_A display word, INTX_B count, INTX_C suras, STRX_B/C "1", INTX_G first pos, INTX_I rank, STRX_Q key.
    static Row KeyRow(string k, int rank) => new()
    {
        Id = rank, INTX_A = rank, STRX_A = Quran.DisplayOf(k), INTX_B = Quran.Count(k), INTX_C = Quran.KeySuraCnt.GetValueOrDefault(k),
        STRX_B = "1", STRX_C = "1", INTX_G = Quran.PosOf(k).FirstOrDefault(), INTX_H = 0, INTX_I = rank, STRX_Q = k,
    };
    /// Keys by count descending, then key (ordinal): the rank order of 47, 301, 303.
    static IEnumerable<string> ByFreq(IEnumerable<string> keys) => keys.OrderByDescending(Quran.Count).ThenBy(k => k, StringComparer.Ordinal);

    // ---------- Op_page_2 types ----------
    [Get(15)]
    static IEnumerable<Row> AllWords(GetArgs a) => Quran.Keys.Select((k, i) =>
    {
        int n = Quran.Count(k), h1 = Quran.CountIn(k, 1, Quran.Half1End);
        return new Row { Id = i + 1, INTX_A = i + 1, STRX_A = Quran.DisplayOf(k), INTX_B = n, INTX_C = h1, INTX_D = n - h1, STRX_B = "1", STRX_C = "1", STRX_D = "1", INTX_I = n, STRX_Q = k };
    });

    [Get(17)]
    static IEnumerable<Row> SuraWords(GetArgs a)
    {
        if (a.A < 1 || a.A >= Quran.Suras.Length) return Rows.Empty;
        return Quran.KeySura[a.A].OrderBy(x => x.Key, StringComparer.Ordinal).Select((x, i) => new Row
        {
            Id = i + 1, INTX_A = i + 1, STRX_A = Quran.DisplayOf(x.Key), INTX_B = x.Value, INTX_C = Quran.Count(x.Key), INTX_D = Quran.KeySuraCnt.GetValueOrDefault(x.Key),
            STRX_B = "1", STRX_C = "1", STRX_D = "1", INTX_I = x.Value, STRX_Q = x.Key,
        });
    }

    [Get(18)]
    static IEnumerable<Row> SuraLetters(GetArgs a)
    {
        if (a.A < 1 || a.A >= Quran.Suras.Length) return Rows.Empty;
        int total = Quran.Suras[a.A].Letters;
        return Quran.LetterSura[a.A].OrderBy(x => x.Key).Select((x, i) => new Row
        {
            Id = i + 1, INTX_A = i + 1, STRX_A = x.Key.ToString(), INTX_B = x.Value, INTX_C = Quran.LetterTotal.GetValueOrDefault(x.Key), INTX_D = Permille(x.Value, total),
            STRX_B = "1", STRX_C = "1", STRX_D = "1", INTX_I = x.Value, STRX_Q = x.Key.ToString(),
        });
    }

    [Get(47)]
    static IEnumerable<Row> MostFrequent(GetArgs a) => ByFreq(Quran.Keys).Take(200).Select((k, i) => { var r = KeyRow(k, i + 1); r.INTX_I = r.INTX_B; r.INTX_G = 0; return r; });

    [Get(48)]
    static IEnumerable<Row> Hapax(GetArgs a) => Quran.Keys.Where(k => Quran.Count(k) == 1).Select(k =>
    {
        var w = Quran.Words[Quran.PosOf(k)[0]];
        return new Row { Id = w.Pos, INTX_A = w.Pos, STRX_A = w.Text, INTX_B = w.Sura, INTX_C = w.Aya, STRX_B = "1", STRX_C = "1", INTX_I = 1, STRX_Q = k };
    });

    // ---------- Op_page_9 charts ----------
    [Get(161)]
    static IEnumerable<Row> LetterChart(GetArgs a)
    {
        bool one = a.A >= 1 && a.A < Quran.Suras.Length;
        var src = one ? Quran.LetterSura[a.A] : Quran.LetterTotal;
        bool mec = one && Quran.Suras[a.A].Meccan;
        var data = src.Select(x => (c: x.Key, f: x.Value,
            g: one ? (mec ? x.Value : 0) : Quran.LetterMeccan.GetValueOrDefault(x.Key),
            h: one ? (mec ? 0 : x.Value) : Quran.LetterMedinan.GetValueOrDefault(x.Key)))
            .OrderByDescending(x => x.f).ThenBy(x => x.c).ToList();
        if (data.Count == 0) return Rows.Empty;
        double mf = data.Max(x => x.f), mg = data.Max(x => x.g), mh = data.Max(x => x.h);
        return data.Select((x, i) => new Row
        {
            Id = i + 1, INTX_A = i + 1, STRX_A = x.c.ToString(), INTX_F = x.f, INTX_G = x.g, INTX_H = x.h,
            STRX_B = Str(x.f), STRX_C = Str(x.g), STRX_D = Str(x.h), INTX_B = Bar(x.f, mf), INTX_C = Bar(x.g, mg), INTX_D = Bar(x.h, mh),
            INTX_I = x.f, STRX_Q = x.c.ToString(),
        }).ToList();
    }

    [Get(162)]
    static IEnumerable<Row> WordChart(GetArgs a)
    {
        if (Quran.IsNone(a.SA)) return Rows.Empty;
        var k = Quran.Key(a.SA); if (k.Length == 0) return Rows.Empty;
        var data = Enumerable.Range(1, Quran.Suras.Length - 1).Select(s => (s, n: Quran.KeySura[s].GetValueOrDefault(k)))
            .Where(x => x.n > 0).Select(x => (x.s, x.n, pm: 1000.0 * x.n / Quran.Suras[x.s].Words)).ToList();
        if (data.Count == 0) return Rows.Empty;
        double mn = data.Max(x => x.n), mp = data.Max(x => x.pm);
        return data.Select(x => new Row
        {
            Id = x.s, INTX_A = x.s, STRX_A = Quran.Suras[x.s].Name, INTX_F = x.n, INTX_G = (int)Math.Round(x.pm),
            STRX_B = Str(x.n), STRX_C = Quran.Pct(x.pm), STRX_D = "-", INTX_B = Bar(x.n, mn), INTX_C = Bar(x.pm, mp),
            INTX_I = x.n, STRX_Q = x.s.ToString("000", Inv),
        }).ToList();
    }

    // ---------- Op_page_6 ready forms (seed Lookup 7) ----------
    [Get(301)]
    static IEnumerable<Row> ExactCount(GetArgs a) => ByFreq(Quran.Keys.Where(k => Quran.Count(k) == a.A)).Select((k, i) => KeyRow(k, i + 1));

    [Get(302)]
    static IEnumerable<Row> VersesByWords(GetArgs a)
    {
        int lo = Math.Min(a.A, a.B), hi = Math.Max(a.A, a.B);
        return Quran.Verses.Skip(1).Where(v => v.Words >= lo && v.Words <= hi).Select(v => new Row
        {
            Id = v.AbsNo, INTX_A = v.AbsNo, STRX_A = $"{Quran.Suras[v.Sura].Name} {v.Aya}", INTX_B = v.Words, INTX_C = v.Letters,
            STRX_B = "1", STRX_C = "1", STRX_G = v.Text, INTX_G = v.FirstPos, INTX_I = v.AbsNo, STRX_Q = v.AbsNo.ToString("0000", Inv),
        });
    }

    [Get(303)]
    static IEnumerable<Row> ContainsMoreThan(GetArgs a)
    {
        var t = Quran.IsNone(a.SA) ? "" : Quran.Key(a.SA);
        return ByFreq(Quran.Keys.Where(k => Quran.Count(k) > a.A && k.Contains(t, StringComparison.Ordinal))).Select((k, i) => KeyRow(k, i + 1));
    }

    // ---------- op 135: the query builder, read over the virtual word table ----------
    readonly record struct Val(double? N, string T)
    {
        public string Text => N.HasValue ? N.Value.ToString(Inv) : T ?? "";
        /// Comparison form of text: key() when it has letters, else the trimmed text.
        public string K { get { var k = Quran.Key(Text); return k.Length > 0 ? k : Text.Trim(); } }
    }
    static Val Num(double v) => new(v, null);
    static Val Txt(string s) => new(null, s ?? "");

    static Dictionary<string, int> ayaCnt;
    static int AyaCnt(string k)
    {
        ayaCnt ??= Quran.KeyPos.ToDictionary(x => x.Key, x => x.Value.Select(p => Quran.Words[p].AbsVerse).Distinct().Count());
        return ayaCnt.GetValueOrDefault(k);
    }

    /// The columns of the virtual table (Lookup-8 names plus anaStep, [mid], WOneAppear).
    static readonly Dictionary<string, Func<WordInfo, Val>> Cols = new(StringComparer.OrdinalIgnoreCase)
    {
        ["W_OxR"] = w => Num(w.Pos), ["mid"] = w => Num(w.Pos), ["anaStep"] = w => Num(1),
        ["SuraNo"] = w => Num(w.Sura), ["AyaNo"] = w => Num(w.Aya), ["WInAya"] = w => Num(w.InAya), ["WInSura"] = w => Num(w.InSura),
        ["LtrCnt"] = w => Num(w.Letters), ["AyaWCnt"] = w => Num(Quran.Verses[w.AbsVerse].Words), ["AyaLCnt"] = w => Num(Quran.Verses[w.AbsVerse].Letters),
        ["SuraType"] = w => Txt(Quran.Suras[w.Sura].Type), ["SuraName"] = w => Txt(Quran.Suras[w.Sura].Name),
        ["Word"] = w => Txt(w.Text), ["WordPlain"] = w => Txt(w.Plain),
        ["FirstLtr"] = w => Txt(w.Plain.Length > 0 ? w.Plain[..1] : ""), ["LastLtr"] = w => Txt(w.Plain.Length > 0 ? w.Plain[^1..] : ""),
        ["WFreq"] = w => Num(Quran.Count(w.Key)), ["WFreqMakki"] = w => Num(Quran.KeyMeccan.GetValueOrDefault(w.Key)),
        ["WFreqMadani"] = w => Num(Quran.KeyMedinan.GetValueOrDefault(w.Key)), ["WSuraCnt"] = w => Num(Quran.KeySuraCnt.GetValueOrDefault(w.Key)),
        ["WAyaCnt"] = w => Num(AyaCnt(w.Key)), ["WOneAppear"] = w => Num(Quran.Count(w.Key) == 1 ? 1 : 0),
    };
    static Func<WordInfo, Val> Col(string name)
    {
        name = name.Trim();
        if (name.StartsWith('[') && name.EndsWith(']')) name = name[1..^1];
        if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name[4..];
        return Cols.TryGetValue(name, out var f) ? f : throw new FormatException("unknown column " + name);
    }

    enum Tk { Id, Num, Str, Op }
    /// Tokens of a WHERE text: identifiers ([x] too), numbers, N'…'/'…' strings ('' = quote), comparison operators.
    static List<(Tk k, string v)> Lex(string s)
    {
        var t = new List<(Tk, string)>(); int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                i += c == '\'' ? 1 : 2; var sb = new StringBuilder();
                while (true)
                {
                    if (i >= s.Length) throw new FormatException("open string");
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                t.Add((Tk.Str, sb.ToString()));
            }
            else if (char.IsDigit(c) || (c is '-' or '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
            {
                int st = i++; while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                t.Add((Tk.Num, s[st..i]));
            }
            else if (c == '[') { int e = s.IndexOf(']', i); if (e < 0) throw new FormatException("open ["); t.Add((Tk.Id, s[(i + 1)..e])); i = e + 1; }
            else if (char.IsLetter(c) || c == '_')
            {
                int st = i; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '.')) i++;
                t.Add((Tk.Id, s[st..i]));
            }
            else if (c is '<' or '>' or '=' or '!')
            {
                var two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                if (two is "<>" or ">=" or "<=" or "!=") { t.Add((Tk.Op, two == "!=" ? "<>" : two)); i += 2; }
                else if (c == '!') throw new FormatException("bad operator");
                else { t.Add((Tk.Op, c.ToString())); i++; }
            }
            else throw new FormatException("unexpected " + c);
        }
        return t;
    }

    static bool Is(List<(Tk k, string v)> t, int i, string word) => i < t.Count && t[i].k == Tk.Id && t[i].v.Equals(word, StringComparison.OrdinalIgnoreCase);

    /// WHERE → predicate: "[source] [AND] clause AND clause …", clause = operand op operand | operand [NOT] LIKE 'pattern'.
    static Func<WordInfo, bool> Where(string sd)
    {
        var preds = new List<Func<WordInfo, bool>>();
        if (Quran.IsNone(sd)) return _ => true;
        var t = Lex(sd); int i = 0;
        if (t.Count > 0 && t[0].k == Tk.Num) i++; // the leading source number
        Func<WordInfo, Val> Operand()
        {
            if (i >= t.Count) throw new FormatException("operand expected");
            var (k, v) = t[i++];
            switch (k)
            {
                case Tk.Id: return Col(v);
                case Tk.Num: { var d = double.Parse(v, Inv); return _ => Num(d); }
                case Tk.Str: { var s = Txt(v); return _ => s; }
                default: throw new FormatException("operand expected");
            }
        }
        bool first = true;
        while (i < t.Count)
        {
            if (Is(t, i, "AND")) i++; else if (!first) throw new FormatException("AND expected");
            first = false;
            if (i >= t.Count) break; // a trailing AND
            var left = Operand();
            bool not = Is(t, i, "NOT"); if (not) i++;
            if (Is(t, i, "LIKE"))
            {
                i++;
                if (i >= t.Count || t[i].k != Tk.Str) throw new FormatException("pattern expected");
                var p = t[i++].v; bool st = p.StartsWith('%'), en = p.Length > 1 && p.EndsWith('%') || (p == "%");
                var mid = Txt(p.Trim('%')).K;
                Func<string, bool> m = st && en ? x => x.Contains(mid, StringComparison.Ordinal) : st ? x => x.EndsWith(mid, StringComparison.Ordinal)
                    : en ? x => x.StartsWith(mid, StringComparison.Ordinal) : x => x == mid;
                preds.Add(w => m(left(w).K) != not);
                continue;
            }
            if (not || i >= t.Count || t[i].k != Tk.Op) throw new FormatException("operator expected");
            var op = t[i++].v; var right = Operand();
            preds.Add(w =>
            {
                Val l = left(w), r = right(w);
                int c = l.N.HasValue && r.N.HasValue ? l.N.Value.CompareTo(r.N.Value) : string.CompareOrdinal(l.K, r.K);
                return op switch { "=" => c == 0, "<>" => c != 0, ">" => c > 0, "<" => c < 0, ">=" => c >= 0, _ => c <= 0 };
            });
        }
        return w => preds.All(p => p(w));
    }

    [Get(135)]
    static IEnumerable<Row> Query(GetArgs a)
    {
        if (Quran.IsNone(a.SE)) return Rows.Empty;
        var items = a.SE.Split(',').Select(x => x.Trim()).ToList();
        if (items.Count == 7 && items[0].Length == 0) items[0] = "anaStep"; // column A left empty by the page
        var sel = items.Where(x => x.Length > 0).Select(Col).ToList();
        var where = Where(a.SD);
        var order = Quran.IsNone(a.SB) ? null : Col(a.SB);
        var hits = Quran.Words.Skip(1).Where(where);
        if (order != null)
        {
            var list = hits.Select(w => (w, v: order(w))).ToList();
            hits = list.OrderBy(x => x.v.N ?? 0).ThenBy(x => x.v.N.HasValue ? "" : x.v.K, StringComparer.Ordinal).ThenBy(x => x.w.Pos).Select(x => x.w);
        }
        return hits.Take(Cap).Select((w, i) =>
        {
            var r = new Row { Id = w.Pos, INTX_A = a.A, INTX_B = a.B, INTX_C = a.C, INTX_D = a.D, INTX_E = a.E, INTX_G = w.Pos, INTX_I = i + 1 };
            for (int c = 0; c < 5 && c < sel.Count; c++) r.S((char)('A' + c), sel[c](w).Text);
            if (sel.Count > 5) r.INTX_F = (int)Math.Round(sel[5](w).N ?? 0);
            return r;
        }).ToList();
    }
}
