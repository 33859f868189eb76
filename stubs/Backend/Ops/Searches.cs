// Stand-in for the app's web API: §3.5 Saved searches (kinds 0, 3, 4, 6, 7, 16): storing SETs, S-row lists and counts, word lists, occurrences, analysis tables.
using System.Globalization;

namespace Backend;

static class SearchOps
{
    static State St => Store.S;
    static int Cap => St.AppInfo.RowCap > 0 ? St.AppInfo.RowCap : int.MaxValue;
    static readonly string[] Sep = { "xx:_:xx" };

    // ---------- helpers ----------
    static Search Find(int id) => St.Search.FirstOrDefault(s => s.Id == id);
    /// The search B when A owns it (shared rule for SETs on an existing search), else null.
    static Search Owned(int owner, int id) { var s = Find(id); return s != null && s.Owner == owner ? s : null; }
    static bool Pub(Search s) => s.IsPublic && s.Approved;
    static string Txt(string s) => string.IsNullOrEmpty(s) ? "-" : Store.AppDecode(s);
    static int Num(string s) => int.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
    static bool IsNum(string s) => int.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
    static string Str(int v) => v.ToString(CultureInfo.InvariantCulture);
    static (string, string) Split2(string s)
    {
        var p = (s ?? "").Split(Sep, 2, StringSplitOptions.None);
        return (p[0].Trim(), p.Length > 1 ? p[1].Trim() : "");
    }
    static Search New(int owner, int kind)
    {
        var now = DateTime.Now;
        var s = new Search { Id = Store.NextId("Search", St.Search.Select(x => x.Id)), Owner = owner, Kind = kind, Created = now, Updated = now };
        St.Search.Add(s);
        return s;
    }
    static void Publish(Search s, bool isPublic, int code) { s.IsPublic = isPublic; s.Approved = Store.Approve(isPublic, code); s.Updated = DateTime.Now; }
    static List<SearchWord> Words(int id, int list) => St.SearchWord.Where(w => w.SearchId == id && w.List == list).ToList();
    static HashSet<int> ExcludedOf(int id) => St.Excluded.Where(e => e.SearchId == id).Select(e => e.Pos).ToHashSet();

    /// S-row (§3.0) of any kind.
    static Row SRow(Search s)
    {
        var r = new Row
        {
            Id = s.Id, INTX_A = s.Id, INTX_B = s.IsPublic ? 1 : 0, INTX_C = s.Owner, INTX_D = s.Approved ? 1 : 0,
            INTX_E = s.Source.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? 1 : 0, INTX_F = s.Kind,
            STRX_A = s.Title, STRX_B = s.Note, STRX_C = s.Source, datXA = s.Created, datXB = s.Updated,
            STRX_N = "0", STRX_O = "0", STRX_P = "0", STRX_Q = "0",
        };
        switch (s.Kind)
        {
            case 4 or 16:
                r.STRX_N = Str(s.FA); r.STRX_O = Str(s.TA); r.STRX_P = Str(s.FB); r.STRX_Q = Str(s.TB);
                if (s.Kind == 16) { r.STRX_D = s.WordA; r.STRX_E = s.WordB; r.STRX_L = Str(s.GroupA); r.STRX_M = Str(s.GroupB); }
                break;
            case 3:
                int to = s.To >= 1 && s.To <= Quran.TotalWords ? s.To : Quran.TotalWords;
                r.STRX_G = s.Word; r.STRX_H = Str(s.SuraF); r.STRX_I = Str(Quran.Words[to].Sura); r.STRX_J = Str(s.AyaF); r.STRX_L = Str(s.WordF);
                r.STRX_M = Str(s.N); r.STRX_K = s.SuraF >= 1 && Quran.Pos(s.SuraF, s.AyaF, s.WordF) == s.From ? "1" : "0";
                r.STRX_N = Str(s.From); r.STRX_O = Str(s.To); r.STRX_P = Str(s.Mode);
                break;
            case 7:
                for (int i = 0; i < 5; i++) r.S((char)('D' + i), s.Captions[i]);
                r.STRX_I = s.SumCaption; r.STRX_J = s.Columns;
                break;
        }
        return r;
    }
    static IEnumerable<Row> List(Func<Search, bool> f) => St.Search.Where(f).OrderByDescending(s => s.Id).Select(SRow).ToList();
    static IEnumerable<Row> Cnt(Func<Search, bool> f) => Rows.Count(St.Search.Count(f));

    // ---------- lists and counts ----------
    [Get(28)] static IEnumerable<Row> Mine(GetArgs a) => List(s => s.Owner == a.A && s.Kind is 0 or 3 or 4 or 7 or 16);
    [Get(22)] static IEnumerable<Row> Pub0(GetArgs a) => List(s => Pub(s) && s.Kind == 0);
    [Get(43)] static IEnumerable<Row> Pub04(GetArgs a) => List(s => Pub(s) && s.Kind is 0 or 4);
    [Get(64)] static IEnumerable<Row> Mine04(GetArgs a) => List(s => s.Owner == a.A && s.Kind is 0 or 4);
    [Get(62)] static IEnumerable<Row> Pub3(GetArgs a) => List(s => Pub(s) && s.Kind == 3);
    [Get(66)] static IEnumerable<Row> Mine3(GetArgs a) => List(s => s.Owner == a.A && s.Kind == 3);
    [Get(245)] static IEnumerable<Row> PubKind(GetArgs a) => List(s => Pub(s) && s.Kind == a.B);
    [Get(145)] static IEnumerable<Row> Pub7(GetArgs a) => List(s => Pub(s) && s.Kind == 7);
    [Get(148)] static IEnumerable<Row> Mine7(GetArgs a) => List(s => s.Owner == a.A && s.Kind == 7);

    [Get(23)] static IEnumerable<Row> CntMine0(GetArgs a) => Cnt(s => s.Owner == a.A && s.Kind == 0);
    [Get(26)] static IEnumerable<Row> CntPub0(GetArgs a) => Cnt(s => Pub(s) && s.Kind == 0);
    [Get(41)] static IEnumerable<Row> CntPub04(GetArgs a) => Cnt(s => Pub(s) && s.Kind is 0 or 4);
    [Get(65)] static IEnumerable<Row> CntMine04(GetArgs a) => Cnt(s => s.Owner == a.A && s.Kind is 0 or 4);
    [Get(60)] static IEnumerable<Row> CntPub3(GetArgs a) => Cnt(s => Pub(s) && s.Kind == 3);
    [Get(61)] static IEnumerable<Row> CntMine3(GetArgs a) => Cnt(s => s.Owner == a.A && s.Kind == 3);
    [Get(143)] static IEnumerable<Row> CntPub7(GetArgs a) => Cnt(s => Pub(s) && s.Kind == 7);
    [Get(144)] static IEnumerable<Row> CntMine7(GetArgs a) => Cnt(s => s.Owner == a.A && s.Kind == 7);
    [Get(244)] static IEnumerable<Row> CntPubKind(GetArgs a) => Cnt(s => Pub(s) && s.Kind == a.A);
    [Get(243)] static IEnumerable<Row> CntMine16(GetArgs a) => Cnt(s => s.Owner == a.A && s.Kind == 16);

    [Get(141)]
    static IEnumerable<Row> Queries(GetArgs a) => St.Search.Where(s => s.Owner == a.A && s.Kind == 6).OrderByDescending(s => s.Id).Select(s =>
    {
        var r = new Row { Id = s.Id, INTX_A = s.Id, STRX_A = s.Title, STRX_I = s.SumCaption, STRX_B = s.Where, STRX_C = s.Columns, datXA = s.Created, datXB = s.Updated };
        for (int i = 0; i < 5; i++) { r.I((char)('B' + i), s.FieldIds[i]); r.S((char)('D' + i), s.Captions[i]); }
        return r;
    }).ToList();

    // ---------- one search ----------
    [Get(21)]
    static IEnumerable<Row> One(GetArgs a) { var s = Find(a.B); return s == null || s.Kind == 6 ? Rows.Empty : new[] { SRow(s) }; }

    [Get(35)]
    static IEnumerable<Row> Header(GetArgs a)
    {
        var s = Find(a.B); if (s == null || s.Kind == 6) return Rows.Empty;
        var r = SRow(s); r.INTX_E = s.FA; r.INTX_F = s.TA; r.INTX_G = s.FB; r.INTX_H = s.TB;
        return new[] { r };
    }

    [Get(36)]
    static IEnumerable<Row> ListWords(GetArgs a)
    {
        var s = Find(a.B); if (s == null || a.C is not (1 or 2)) return Rows.Empty;
        if (s.Kind == 16)
        {
            var (word, f, t, g) = a.C == 1 ? (s.WordA, s.FA, s.TA, s.GroupA) : (s.WordB, s.FB, s.TB, s.GroupB);
            if (Quran.IsNone(word)) return Rows.Empty;
            return g == 1 ? TextOps.FragmentDistinct(word, f, t) : TextOps.Fragment(word, f, t);
        }
        return Words(s.Id, a.C).Select((w, i) => new Row { Id = i + 1, STRX_A = w.Word, INTX_A = Quran.Count(w.Key), INTX_B = w.List, STRX_Q = w.Key, datXA = w.Added });
    }

    // ---------- occurrences (O-rows) and totals ----------
    /// Occurrences of both lists, list 1 limited to r1 and list 2 to r2 (null = whole mushaf), in pos order, Excluded left out.
    static List<Row> Occ(Search s, bool verse, (int, int)? r1, (int, int)? r2)
    {
        var ex = ExcludedOf(s.Id); var res = new List<(int pos, int list, SearchWord w)>();
        foreach (var list in new[] { 1, 2 })
        {
            var (f, t) = (list == 1 ? r1 : r2) ?? (1, Quran.TotalWords);
            var seen = new HashSet<string>();
            foreach (var w in Words(s.Id, list).Where(w => seen.Add(w.Key)))
            {
                var occ = Quran.PosOf(w.Key);
                for (int i = Quran.LowerBound(occ, f); i < occ.Length && occ[i] <= t; i++)
                    if (!ex.Contains(occ[i])) res.Add((occ[i], list, w));
            }
        }
        return res.OrderBy(x => x.pos).ThenBy(x => x.list).Take(Cap).Select((x, i) =>
        {
            var q = Quran.Words[x.pos];
            return new Row
            {
                Id = i + 1, INTX_A = x.pos, INTX_B = x.list, INTX_C = x.pos, INTX_D = x.list, INTX_E = x.pos, INTX_F = q.Sura, INTX_G = q.Aya,
                INTX_H = s.Owner, INTX_I = s.Id, STRX_A = x.w.Word, STRX_B = Quran.Suras[q.Sura].Name, STRX_C = x.w.Key,
                STRX_D = verse ? Quran.Verses[q.AbsVerse].Text : "-", STRX_E = Str(q.InAya), STRX_F = Str(q.InSura), STRX_G = q.Text,
                STRX_H = x.list == 1 ? "أ" : "",
            };
        }).ToList();
    }

    /// Totals per list word (71/72), counted like the O-rows.
    static IEnumerable<Row> Totals(Search s, (int, int)? r1, (int, int)? r2)
    {
        var ex = ExcludedOf(s.Id); int id = 0;
        foreach (var list in new[] { 1, 2 })
        {
            var (f, t) = (list == 1 ? r1 : r2) ?? (1, Quran.TotalWords);
            foreach (var w in Words(s.Id, list))
            {
                var occ = Quran.PosOf(w.Key); int n = 0;
                for (int i = Quran.LowerBound(occ, f); i < occ.Length && occ[i] <= t; i++) if (!ex.Contains(occ[i])) n++;
                yield return new Row { Id = ++id, STRX_A = w.Word, INTX_A = n, INTX_B = list, STRX_H = list == 1 ? "أ" : "", STRX_I = n == 0 ? "undefined word" : "-", STRX_Q = w.Key };
            }
        }
    }

    static ((int, int), (int, int)) Ranges(GetArgs a) => (TextOps.Range(a.C, a.D), TextOps.Range(a.E, Num(a.SB)));

    [Get(37)] static IEnumerable<Row> Occ37(GetArgs a) { var s = Find(a.B); return s == null ? Rows.Empty : Occ(s, false, null, null); }
    [Get(69)] static IEnumerable<Row> Occ69(GetArgs a) { var s = Find(a.B); return s == null ? Rows.Empty : Occ(s, true, null, null); }
    [Get(38)] static IEnumerable<Row> Occ38(GetArgs a) { var s = Find(a.B); var (r1, r2) = Ranges(a); return s == null ? Rows.Empty : Occ(s, false, r1, r2); }
    [Get(70)] static IEnumerable<Row> Occ70(GetArgs a) { var s = Find(a.B); var (r1, r2) = Ranges(a); return s == null ? Rows.Empty : Occ(s, true, r1, r2); }
    [Get(71)] static IEnumerable<Row> Tot71(GetArgs a) { var s = Find(a.B); return s == null ? Rows.Empty : Totals(s, null, null); }
    [Get(72)] static IEnumerable<Row> Tot72(GetArgs a) { var s = Find(a.B); var (r1, r2) = Ranges(a); return s == null ? Rows.Empty : Totals(s, r1, r2); }

    [Get(142)]
    static IEnumerable<Row> ExcludedRows(GetArgs a) => St.Excluded.Where(e => e.SearchId == a.B && Quran.ValidPos(e.Pos)).Select(e =>
    {
        var w = Quran.Words[e.Pos];
        return new Row
        {
            Id = e.Pos, INTX_A = e.Pos, INTX_D = e.Pos, STRX_A = w.Text, STRX_B = Quran.Suras[w.Sura].Name, STRX_C = Quran.Verses[w.AbsVerse].Text,
            INTX_B = w.Aya, INTX_C = w.Sura, INTX_E = w.InAya, INTX_F = w.InSura,
        };
    }).ToList();

    // ---------- analysis table of a search file (146 / 147) ----------
    /// Value of one Lookup-8 column for a key (the word-view columns are taken at its first occurrence); unknown → 0.
    static int KeyValue(string col, string key)
    {
        var occ = Quran.PosOf(key);
        if (occ.Length == 0) return 0;
        var w = Quran.Words[occ[0]]; var v = Quran.Verses[w.AbsVerse];
        return col.Trim('[', ']').ToLowerInvariant() switch
        {
            "w_oxr" or "mid" => w.Pos, "surano" => w.Sura, "ayano" => w.Aya, "winaya" => w.InAya, "winsura" => w.InSura, "ltrcnt" => w.Letters,
            "ayawcnt" => v.Words, "ayalcnt" => v.Letters, "wfreq" => occ.Length, "wfreqmakki" => Quran.KeyMeccan.GetValueOrDefault(key),
            "wfreqmadani" => Quran.KeyMedinan.GetValueOrDefault(key), "wsuracnt" => Quran.KeySuraCnt.GetValueOrDefault(key),
            "wayacnt" => occ.Select(p => Quran.Words[p].AbsVerse).Distinct().Count(), "woneappear" => occ.Length == 1 ? 1 : 0,
            _ => 0,
        };
    }

    static IEnumerable<Row> Analysis(GetArgs a)
    {
        var s = Find(a.B); if (s == null) return Rows.Empty;
        var sel = Quran.IsNone(a.SE) ? s.Columns : a.SE;
        var cols = Quran.IsNone(sel) ? new List<string>() : sel.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).Take(5).ToList();
        return Words(s.Id, 1).Select((w, i) =>
        {
            var r = new Row { Id = i + 1, STRX_A = w.Word, STRX_Q = w.Key };
            for (int c = 0; c < 5; c++)
            {
                bool used = c < cols.Count && !cols[c].Equals("anaStep", StringComparison.OrdinalIgnoreCase);
                r.S((char)('B' + c), used ? Str(KeyValue(cols[c], w.Key)) : "0").I((char)('A' + c), used ? 1 : 0);
            }
            r.INTX_F = r.INTX_E;
            int n = Quran.Count(w.Key);
            r.INTX_G = n > 0 ? Quran.PosOf(w.Key)[0] : 0; r.INTX_I = n == 1 ? 1 : 0; r.INTX_H = n == 0 ? 1 : 0;
            return r;
        }).ToList();
    }
    [Get(146)] static IEnumerable<Row> Ana146(GetArgs a) => Analysis(a);
    [Get(147)] static IEnumerable<Row> Ana147(GetArgs a) => Analysis(a);

    // ---------- SETs ----------
    [Set(12)]
    static int Create(SetArgs a)
    {
        if (a.C is not (0 or 4 or 7)) return 0;
        var s = New(a.A, a.C);
        s.Title = string.IsNullOrWhiteSpace(a.SA) ? $"بحث {s.Id}" : Txt(a.SA); s.Note = Txt(a.SB);
        Publish(s, a.B == 1, 0);
        return s.Id;
    }

    [Set(13)]
    static int AddWord(SetArgs a)
    {
        var s = Owned(a.A, a.B); var k = Quran.Key(a.SA);
        if (s == null || a.C is not (1 or 2) || k.Length == 0) return 0;
        if (!St.SearchWord.Any(w => w.SearchId == s.Id && w.List == a.C && w.Key == k))
            St.SearchWord.Add(new SearchWord { SearchId = s.Id, List = a.C, Word = a.SA.Trim(), Key = k, Added = DateTime.Now });
        s.Updated = DateTime.Now;
        return 1;
    }

    [Set(18)]
    static int RemoveWord(SetArgs a)
    {
        var s = Owned(a.A, a.B); var k = Quran.Key(a.SA);
        if (s == null || k.Length == 0) return 0;
        return St.SearchWord.RemoveAll(w => w.SearchId == s.Id && w.List == a.C && w.Key == k) > 0 ? 1 : 0;
    }

    static int CopyList(SetArgs a, bool move)
    {
        var s = Owned(a.A, a.B);
        if (s == null || a.C is not (1 or 2) || a.D is not (1 or 2) || a.C == a.D) return 0;
        var target = Words(s.Id, a.D).Select(w => w.Key).ToHashSet();
        foreach (var w in Words(s.Id, a.C))
            if (target.Add(w.Key)) St.SearchWord.Add(new SearchWord { SearchId = s.Id, List = a.D, Word = w.Word, Key = w.Key, Added = DateTime.Now });
        if (move) St.SearchWord.RemoveAll(w => w.SearchId == s.Id && w.List == a.C);
        s.Updated = DateTime.Now;
        return 1;
    }
    [Set(47)] static int CopyWords(SetArgs a) => CopyList(a, false);
    [Set(46)] static int MoveWords(SetArgs a) => CopyList(a, true);

    [Set(19)]
    static int Edit(SetArgs a)
    {
        var s = Owned(a.A, a.B); if (s == null) return 0;
        s.Title = Txt(a.SA); s.Note = Txt(a.SB); s.Source = Txt(a.SC);
        if (s.Kind == 4 && new[] { a.SD, a.SE, a.SF, a.SG }.All(IsNum)) { s.FA = Num(a.SD); s.TA = Num(a.SE); s.FB = Num(a.SF); s.TB = Num(a.SG); }
        Publish(s, a.C == 1, a.F);
        return 1;
    }

    static void Fill3(Search s, SetArgs a)
    {
        s.Title = Txt(a.SA); s.Source = Txt(a.SB); s.Note = Txt(a.NotX);
        s.N = a.D; s.Mode = a.E; s.From = a.F; s.To = a.G;
        s.SuraF = Num(a.SC); s.AyaF = Num(a.SE); s.WordF = Num(a.SG); s.Word = Quran.IsNone(a.SF) ? "-" : a.SF.Trim();
        Publish(s, a.B == 1, a.C);
    }
    [Set(41)] static int Save3(SetArgs a) { var s = New(a.A, 3); Fill3(s, a); return s.Id; }
    [Set(42)]
    static int Update3(SetArgs a)
    {
        var s = Owned(a.A, Num(a.SD)); if (s == null || s.Kind != 3) return 0;
        Fill3(s, a); return 1;
    }

    [Set(205)]
    static int Save16(SetArgs a)
    {
        var s = a.B == 0 ? New(a.A, 16) : Owned(a.A, a.B);
        if (s == null || s.Kind != 16) return 0;
        s.Title = Txt(a.SA); s.Note = Txt(a.SB); s.Source = Txt(a.NotX);
        var (wa, wb) = Split2(a.SC); s.WordA = Quran.IsNone(wa) ? "-" : wa; s.WordB = Quran.IsNone(wb) ? "-" : wb;
        s.GroupA = a.D == 1 ? 1 : 0; s.GroupB = a.G == 1 ? 1 : 0;
        s.FA = Num(a.SD); s.TA = Num(a.SE); s.FB = Num(a.SF); s.TB = Num(a.SG);
        Publish(s, a.C == 1, a.F);
        return s.Id;
    }

    [Set(52)]
    static int SaveQuery(SetArgs a)
    {
        Search s; int reply;
        if (a.G == 0) { s = New(a.A, 6); reply = 1; }
        else { s = Owned(a.A, a.G); if (s == null || s.Kind != 6) return 0; reply = 2; s.Updated = DateTime.Now; }
        var (name, sum) = Split2(a.SA);
        s.Title = name.Length == 0 ? $"استعلام {s.Id}" : Txt(name); s.SumCaption = sum.Length == 0 ? "-" : Txt(sum);
        s.Captions = new[] { a.SB, a.SC, a.SD, a.SE, a.SF }.Select(Txt).ToArray();
        s.FieldIds = new[] { a.B, a.C, a.D, a.E, a.F };
        s.Columns = string.IsNullOrEmpty(a.SG) ? "-" : a.SG; s.Where = string.IsNullOrEmpty(a.NotX) ? "-" : a.NotX;
        return reply;
    }

    [Set(55)]
    static int SetAnalysis(SetArgs a)
    {
        var s = Owned(a.A, a.G); if (s == null || s.Kind != 7) return 0;
        if (!Quran.IsNone(a.SA)) s.Title = Txt(a.SA);
        s.Captions = new[] { a.SB, a.SC, a.SD, a.SE, a.SF }.Select(Txt).ToArray();
        s.FieldIds = new[] { a.B, a.C, a.D, a.E, a.F };
        s.Columns = string.IsNullOrEmpty(a.SG) ? "-" : a.SG; s.Updated = DateTime.Now;
        return 1;
    }

    [Set(45)]
    static int Delete(SetArgs a)
    {
        var s = Owned(a.A, a.B); if (s == null) return 0;
        St.Search.Remove(s);
        St.SearchWord.RemoveAll(w => w.SearchId == s.Id);
        St.Excluded.RemoveAll(e => e.SearchId == s.Id);
        return 1;
    }

    [Set(22)]
    static int Exclude(SetArgs a)
    {
        var s = Owned(a.A, a.B); if (s == null || !Quran.ValidPos(a.C)) return 0;
        if (!St.Excluded.Any(e => e.SearchId == s.Id && e.Pos == a.C)) St.Excluded.Add(new Excluded { SearchId = s.Id, Pos = a.C });
        return 1;
    }
}
