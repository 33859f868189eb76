// Stand-in for the app's web API: §3.6 Messages (132, 133, SET 48), questionnaires (202, 200, SET 203) and word review (149, 150, SET 56).
namespace Backend;

static class MessageOps
{
    static State St => Store.S;
    static string Dash(string s) => string.IsNullOrWhiteSpace(s) ? "-" : s.Trim();
    static bool Http(string s) => s != null && (s.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || s.StartsWith("https://", StringComparison.OrdinalIgnoreCase));

    // ---------- messages ----------
    static IEnumerable<Message> Unread(int acc) =>
        St.Message.Where(m => (m.Target == 0 || m.Target == acc) && !St.MessageSeen.Any(s => s.MessageId == m.Id && s.Account == acc));

    [Get(132)] static IEnumerable<Row> CntUnread(GetArgs a) => Rows.Count(Unread(a.A).Count());

    [Get(133)]
    static IEnumerable<Row> UnreadRows(GetArgs a) => Unread(a.A).OrderBy(m => m.Order).ThenBy(m => m.Id).Select(m =>
    {
        bool link = m.ShowLink && Http(m.LinkUrl);
        return new Row
        {
            Id = m.Id, INTX_A = m.Order, INTX_B = m.Id, INTX_C = m.ShowImg && Http(m.ImageUrl) ? 1 : 0, INTX_F = link ? 1 : 0,
            STRX_A = Dash(m.Caption), STRX_B = Dash(m.Text), STRX_C = Dash(m.Note), STRX_D = Http(m.ImageUrl) ? m.ImageUrl : "-", STRX_E = "-",
            STRX_F = link ? m.LinkUrl : "-", STRX_G = Dash(m.LinkCaption),
        };
    }).ToList();

    /// B is the message (0: every message A has not yet seen); it becomes seen, with the reply.
    [Set(48)]
    static int MarkSeen(SetArgs a)
    {
        var now = DateTime.Now; var reply = Dash(Store.AppDecode(a.NotX));
        foreach (var m in Unread(a.A).Where(m => a.B == 0 || m.Id == a.B).ToList()) St.MessageSeen.Add(new MessageSeen { MessageId = m.Id, Account = a.A, Reply = reply, At = now });
        return 1;
    }

    // ---------- questionnaires ----------
    static IEnumerable<Question> Open(int acc) =>
        St.Question.Where(q => q.Active && !St.Answer.Any(x => x.QuestionId == q.Id && x.Account == acc));

    [Get(202)] static IEnumerable<Row> CntOpen(GetArgs a) => Rows.Count(Open(a.A).Count());

    [Get(200)]
    static IEnumerable<Row> OpenRows(GetArgs a) => Open(a.A).OrderBy(q => q.Order).ThenBy(q => q.Id).Select(q => new Row
    {
        Id = q.Id, INTX_A = q.Id, INTX_B = q.QuestionnaireId, INTX_C = a.A, INTX_H = q.Order, STRX_A = Dash(q.Text),
        STRX_B = Dash(q.Opt1), STRX_C = Dash(q.Opt2), STRX_D = Dash(q.Opt3), STRX_E = Dash(q.Opt4), STRX_F = Dash(q.Opt5), STRX_N = "",
        poll_a_b1 = false, poll_a_b2 = false, poll_a_b3 = false, poll_a_b4 = false, poll_a_b5 = false,
    }).ToList();

    /// A is the user type (ignored); B question, C questionnaire, D account; sA..sE the ticks; strNotX the text ("0" = none).
    [Set(203)]
    static int Answer(SetArgs a)
    {
        if (!St.Question.Any(q => q.Id == a.B)) return 0;
        var x = St.Answer.FirstOrDefault(r => r.Account == a.D && r.QuestionId == a.B);
        if (x == null) St.Answer.Add(x = new Answer { Account = a.D, QuestionId = a.B });
        x.P1 = a.SA == "1"; x.P2 = a.SB == "1"; x.P3 = a.SC == "1"; x.P4 = a.SD == "1"; x.P5 = a.SE == "1";
        x.Text = a.NotX == "0" ? "-" : Dash(Store.AppDecode(a.NotX)); x.At = DateTime.Now;
        return 1;
    }

    // ---------- word review ----------
    [Get(149)]
    static IEnumerable<Row> Categories(GetArgs a) => St.ReviewCategory.OrderBy(c => c.Order).ThenBy(c => c.Id).Select(c => new Row
    {
        Id = c.Id, INTX_A = c.Id, STRX_A = Dash(c.Name), STRX_B = Dash(c.Cap1), STRX_C = Dash(c.Cap2), STRX_D = Dash(c.Cap3), STRX_E = Dash(c.Cap4),
        STRX_F = Dash(c.Cap5), STRX_G = Dash(c.Cap6), STRX_H = Dash(c.Cap7), INTX_B = c.AnswerType, INTX_C = c.Single, INTX_D = c.Order, STRX_Q = Dash(c.Note),
    }).ToList();

    /// One row always: STRX_B..H = a1..a7, "" where nothing is stored.
    [Get(150)]
    static IEnumerable<Row> LastAnswers(GetArgs a)
    {
        var x = St.ReviewAnswer.FirstOrDefault(r => r.Pos == a.A && r.Account == a.B && r.CategoryId == a.C);
        string E(string s) => s is null or "-" ? "" : s;
        var r = new Row { Id = a.A, INTX_A = a.A, INTX_B = a.B, INTX_C = a.C };
        var v = x == null ? new string[7] : new[] { x.A1, x.A2, x.A3, x.A4, x.A5, x.A6, x.A7 };
        for (int i = 0; i < 7; i++) r.S((char)('B' + i), E(v[i]));
        if (x != null) r.datXA = x.At;
        return new[] { r };
    }

    [Set(56)]
    static int Review(SetArgs a)
    {
        if (!Quran.ValidPos(a.A) || !St.ReviewCategory.Any(c => c.Id == a.C)) return 0;
        var x = St.ReviewAnswer.FirstOrDefault(r => r.Pos == a.A && r.Account == a.B && r.CategoryId == a.C);
        if (x == null) St.ReviewAnswer.Add(x = new ReviewAnswer { Pos = a.A, Account = a.B, CategoryId = a.C });
        (x.A1, x.A2, x.A3, x.A4, x.A5, x.A6, x.A7) = (Dash(a.SA), Dash(a.SB), Dash(a.SC), Dash(a.SD), Dash(a.SE), Dash(a.SF), Dash(a.SG));
        x.At = DateTime.Now;
        return 1;
    }
}
