// Stand-in for the app's web API: Row shapes sent to the app (BACKEND.md §1.3, rule R0).
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Backend;

/// One sp_MobApp_ABC_Get row. R0: Id, STRX_A..Q ("-") and INTX_A..I (0) are always sent;
/// N10..N70 (via N()), datXA/datXB and poll_a_b1..5 only when set.
public class Row
{
    string[] s = Enumerable.Repeat("-", 17).ToArray();
    int[] n = new int[9];
    public int Id { get; set; }
    public string STRX_A { get => s[0]; set => s[0] = value; }
    public string STRX_B { get => s[1]; set => s[1] = value; }
    public string STRX_C { get => s[2]; set => s[2] = value; }
    public string STRX_D { get => s[3]; set => s[3] = value; }
    public string STRX_E { get => s[4]; set => s[4] = value; }
    public string STRX_F { get => s[5]; set => s[5] = value; }
    public string STRX_G { get => s[6]; set => s[6] = value; }
    public string STRX_H { get => s[7]; set => s[7] = value; }
    public string STRX_I { get => s[8]; set => s[8] = value; }
    public string STRX_J { get => s[9]; set => s[9] = value; }
    public string STRX_K { get => s[10]; set => s[10] = value; }
    public string STRX_L { get => s[11]; set => s[11] = value; }
    public string STRX_M { get => s[12]; set => s[12] = value; }
    public string STRX_N { get => s[13]; set => s[13] = value; }
    public string STRX_O { get => s[14]; set => s[14] = value; }
    public string STRX_P { get => s[15]; set => s[15] = value; }
    public string STRX_Q { get => s[16]; set => s[16] = value; }
    public int INTX_A { get => n[0]; set => n[0] = value; }
    public int INTX_B { get => n[1]; set => n[1] = value; }
    public int INTX_C { get => n[2]; set => n[2] = value; }
    public int INTX_D { get => n[3]; set => n[3] = value; }
    public int INTX_E { get => n[4]; set => n[4] = value; }
    public int INTX_F { get => n[5]; set => n[5] = value; }
    public int INTX_G { get => n[6]; set => n[6] = value; }
    public int INTX_H { get => n[7]; set => n[7] = value; }
    public int INTX_I { get => n[8]; set => n[8] = value; }
    public DateTime? datXA { get; set; }
    public DateTime? datXB { get; set; }
    public bool? poll_a_b1 { get; set; }
    public bool? poll_a_b2 { get; set; }
    public bool? poll_a_b3 { get; set; }
    public bool? poll_a_b4 { get; set; }
    public bool? poll_a_b5 { get; set; }
    /// N10..N70 (int?), emitted only when set.
    [JsonExtensionData] public Dictionary<string, object> NX { get; set; }

    /// STRX_{c} getter/setter by letter, e.g. row.S('B', "1"). A null value becomes "-".
    public string S(char c) => s[c - 'A'];
    public Row S(char c, string v) { s[c - 'A'] = v ?? "-"; return this; }
    /// INTX_{c} getter/setter by letter.
    public int I(char c) => n[c - 'A'];
    public Row I(char c, int v) { n[c - 'A'] = v; return this; }
    /// N{k} (10..70).
    public Row N(int k, int? v) { NX ??= new(); NX["N" + k] = v; return this; }
    public Row Copy() { var r = (Row)MemberwiseClone(); r.s = s.ToArray(); r.n = n.ToArray(); if (NX != null) r.NX = new(NX); return r; }
}

/// One sp_appUseGuide row (all fields always sent).
public class GuideRow
{
    public int Id { get; set; }
    public string useNotX { get; set; } = "-";
    public int ordX { get; set; }
    public string LinkPath { get; set; } = "-";
    public int LinkTyp { get; set; }
    public int DescBy { get; set; }
    public string DescByNam { get; set; } = "-";
    public string OpXno { get; set; } = "-";
    public int VoteStarRate { get; set; }
    public int shwLvl { get; set; }
    public int DescTyp { get; set; }
    public int sysPerNo { get; set; }
}

public static class Rows
{
    /// Wire JSON: exact property names, nulls omitted, Arabic unescaped.
    public static readonly JsonSerializerOptions Json = new()
    {
        PropertyNamingPolicy = null,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };
    public static Row New(int id = 0) => new() { Id = id };
    /// Count reply: exactly one row [{INTX_A: n}].
    public static List<Row> Count(int n) => new() { new Row { INTX_A = n } };
    public static readonly List<Row> Empty = new();

    /// W-row (§3.0) for pos; from/to give the STRX_P / STRX_Q range markers.
    public static Row W(int pos, int from = -1, int to = -1)
    {
        var w = Quran.Words[pos]; var v = Quran.Verses[w.AbsVerse];
        return new Row
        {
            Id = pos, INTX_A = pos, INTX_B = w.Sura, INTX_C = w.Aya, INTX_D = w.InAya, INTX_E = w.Letters, INTX_F = w.InSura, INTX_G = w.AbsVerse,
            STRX_A = w.Text, STRX_B = Quran.Suras[w.Sura].Name, STRX_C = v.Text, STRX_D = w.Plain,
            STRX_P = pos == from ? "1" : "-", STRX_Q = pos == to ? "1" : "-",
        };
    }

    /// V-row (§3.0) for a verse; h = INTX_H (pos of the first word matching w1).
    public static Row V(VerseInfo v, int h = 0) => new()
    {
        Id = v.AbsNo, INTX_A = v.AbsNo, INTX_B = v.Sura, INTX_C = v.Aya, INTX_D = v.Words, INTX_E = v.Letters, INTX_F = v.DistinctLetters, INTX_H = h,
        STRX_A = v.Text, STRX_B = Quran.Suras[v.Sura].Name,
    };
}
