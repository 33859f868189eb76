// Stand-in for the app's web API: §3.4 Word notes ("مرجعيات"): SET 2 (one note per account and word), GET 3, R-row lists 5, 6, 7, 8 and counts 25, 27.
namespace Backend;

static class NoteOps
{
    static List<Reference> Refs => Store.S.Reference;
    static bool Pub(Reference r) => r.IsPublic && r.Approved;

    /// R-row (§3.0).
    static Row R(Reference r)
    {
        bool ok = Quran.ValidPos(r.Pos);
        var w = ok ? Quran.Words[r.Pos] : null;
        var cat = Store.S.Lookup.FirstOrDefault(l => l.Kind == 3 && l.Row.INTX_A == r.Category)?.Row.STRX_A;
        return new Row
        {
            Id = r.Id, INTX_A = r.Pos, INTX_B = r.IsPublic ? 1 : 0, INTX_C = r.Owner, INTX_D = r.Approved ? 1 : 0, INTX_E = r.Id,
            INTX_F = w?.Sura ?? 0, INTX_G = Pub(r) ? 1 : 0, INTX_H = r.Category, INTX_I = r.IsLink ? 1 : 0,
            STRX_A = w?.Text ?? "-", STRX_B = Store.Acc(r.Owner)?.Name ?? "-", STRX_D = cat ?? "-", STRX_E = r.Text,
            STRX_F = ok ? $"سورة {Quran.Suras[w.Sura].Name} – آية {w.Aya}" : "-", STRX_G = r.Source,
            STRX_Q = r.IsLink ? r.Source : "-", datXA = r.Created, datXB = r.ApprovedAt,
        };
    }
    static IEnumerable<Row> List(Func<Reference, bool> f) => Refs.Where(f).OrderBy(r => r.Pos).ThenBy(r => r.Id).Select(R).ToList();

    [Get(3)]
    static IEnumerable<Row> MyNote(GetArgs a)
    {
        var r = Refs.FirstOrDefault(x => x.Pos == a.A && x.Owner == a.B);
        if (r == null) return Rows.Empty;
        return new[] { new Row { Id = r.Id, STRX_A = r.Text, INTX_B = r.IsPublic ? 1 : 0, INTX_C = r.Approved ? 1 : 0, INTX_D = r.Category, STRX_C = r.Source, INTX_E = r.IsLink ? 1 : 0 } };
    }

    [Get(5)] static IEnumerable<Row> MineOnWord(GetArgs a) => List(r => r.Pos == a.A && r.Owner == a.B);
    [Get(8)] static IEnumerable<Row> PubOnWord(GetArgs a) => List(r => r.Pos == a.A && Pub(r));
    [Get(6)] static IEnumerable<Row> AllMine(GetArgs a) => List(r => r.Owner == a.B);
    [Get(7)] static IEnumerable<Row> AllPub(GetArgs a) => List(Pub);
    [Get(25)] static IEnumerable<Row> CntMine(GetArgs a) => Rows.Count(Refs.Count(r => r.Owner == a.A));
    [Get(27)] static IEnumerable<Row> CntPub(GetArgs a) => Rows.Count(Refs.Count(Pub));

    /// Upsert Reference(B, A); approval recomputed on every save (editing unpublishes unless the saver is a publisher).
    [Set(2)]
    static int Save(SetArgs a)
    {
        if (!Quran.ValidPos(a.A) || a.B == 0) return 0;
        var r = Refs.FirstOrDefault(x => x.Pos == a.A && x.Owner == a.B);
        if (r == null) Refs.Add(r = new Reference { Id = Store.NextId("Reference", Refs.Select(x => x.Id)), Owner = a.B, Pos = a.A });
        var src = Store.AppDecode(a.SA);
        r.Text = string.IsNullOrWhiteSpace(a.NotX) ? "-" : a.NotX.Trim();
        r.Source = string.IsNullOrWhiteSpace(src) ? "-" : src.Trim();
        r.IsLink = a.E == 1; r.Category = a.F; r.IsPublic = a.C == 1;
        r.Approved = Store.Approve(r.IsPublic, a.D);
        r.Created = DateTime.Now; r.ApprovedAt = r.Approved ? r.Created : null;
        return 1;
    }
}
