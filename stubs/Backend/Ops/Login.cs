// Stand-in for the app's web API: §3.1 Login, app settings, accounts.
using System.Globalization;

namespace Backend;

static class LoginOps
{
    static AppInfo App => Store.S.AppInfo;

    public static DateTime DataDate() =>
        DateTime.TryParse(App.DataDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) && App.DataDate != "today" ? d.Date : DateTime.Today;

    [Get(214)]
    static IEnumerable<Row> DataDateRow(GetArgs a)
    {
        var d = DataDate();
        yield return new Row { STRX_A = d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), STRX_C = d.ToString("dddd", CultureInfo.InvariantCulture) };
    }

    [Get(0)]
    static IEnumerable<Row> AppInfoRow(GetArgs a)
    {
        var i = App;
        yield return new Row
        {
            Id = 1, INTX_A = i.ListsVersion, INTX_B = i.SwitchesVersion, INTX_F = i.BuildAndroid, INTX_H = i.BuildIos, INTX_G = i.UrgeAndroid, INTX_I = i.UrgeIos,
            INTX_D = i.ShowLetterAna, STRX_A = i.AppName, STRX_B = i.AppNameEn, STRX_C = i.PackageId, STRX_E = i.VideoUrl,
            STRX_F = i.WinUrl, STRX_G = i.MacUrl, STRX_J = i.PdfUrl,
        };
    }

    [Get(9)]
    static IEnumerable<Row> SuraTable(GetArgs a)
    {
        foreach (var s in Quran.Suras.Skip(1))
            yield return new Row
            {
                Id = s.No, INTX_A = s.No, STRX_A = s.Name, INTX_B = s.Verses, INTX_C = s.Words, INTX_D = s.Letters, INTX_E = s.DistinctLetters,
                INTX_F = s.DistinctKeys, INTX_G = s.Meccan ? 1 : 2, STRX_G = s.Type, STRX_B = "1", STRX_C = "1", STRX_D = "1", STRX_E = "1", STRX_F = "1",
                INTX_I = s.No, STRX_Q = s.No.ToString("000"),
            };
    }

    [Get(10)]
    static IEnumerable<Row> Lookup(GetArgs a)
    {
        if (a.A == 0)
            return Store.S.SourceInfo.OrderBy(x => x.Order).Select(x => new Row
            {
                Id = x.Id, INTX_A = x.Id, STRX_A = x.Name, STRX_H = x.Detail, INTX_E = Quran.TotalWords, STRX_C = Quran.TotalVerses.ToString(),
                STRX_B = Quran.TotalLetters.ToString(), STRX_F = x.Caption, INTX_D = x.Order,
            });
        if (a.A == 4) return Rows.Empty;
        return Store.S.Lookup.Where(l => l.Kind == a.A).Select(l => { var r = l.Row.Copy(); if (r.Id == 0) r.Id = r.INTX_A; return r; });
    }

    [Get(11)]
    static IEnumerable<Row> Switches(GetArgs a) =>
        Store.S.Switch.Select(s => new Row { INTX_A = s.Value, INTX_B = 1, INTX_C = s.Op, INTX_D = s.Variant });

    [Get(1)]
    static IEnumerable<Row> LogIn(GetArgs a)
    {
        var acc = Store.Acc(a.A);
        if (acc == null && a.A > 0 && a.A == a.B && a.A == a.E)
        {   // anonymous login of a public user whose record was lost: re-create it
            acc = NewPublicUser(a.A, "-");
            Store.Save();
        }
        if (acc == null || acc.Password != a.B) return Rows.Empty;
        return new[] { new Row { Id = acc.Id, INTX_A = acc.Id, STRX_A = acc.Name, INTX_C = acc.Type } };
    }

    static Account NewPublicUser(int id, string device)
    {
        var acc = new Account { Id = id, Password = id, Type = 0, Name = $"زائر {id}", DeviceInfo = device, IsPublicUser = true, Created = DateTime.Now };
        Store.S.Account.Add(acc);
        return acc;
    }

    [Get(2)]
    static IEnumerable<Row> Menu(GetArgs a)
    {
        var acc = Store.Acc(a.A);
        if (acc == null) return Rows.Empty;
        return Store.S.TypeOp.Where(t => t.UserType == acc.Type)
            .Join(Store.S.OpType, t => t.OpId, o => o.Id, (t, o) => new Row { Id = o.Id, INTX_A = o.Order, INTX_B = o.Id, STRX_A = o.Name, INTX_C = o.AllowChange })
            .OrderBy(r => r.INTX_A).ThenBy(r => r.INTX_B);
    }

    [Get(24)]
    static IEnumerable<Row> AccountInfo(GetArgs a)
    {
        var acc = Store.Acc(a.A);
        if (acc == null) return Rows.Empty;
        return new[] { new Row { Id = acc.Id, INTX_A = acc.Id, STRX_A = acc.Name, STRX_B = acc.Address, INTX_C = acc.Type, INTX_D = acc.Password } };
    }

    [Get(30)]
    static IEnumerable<Row> OpsPerType(GetArgs a) =>
        Store.S.TypeOp.Join(Store.S.OpType, t => t.OpId, o => o.Id, (t, o) => new Row { Id = o.Id, INTX_A = o.Id, INTX_B = o.Order, INTX_C = 0, INTX_D = t.UserType, STRX_A = o.Name })
            .OrderBy(r => r.INTX_D).ThenBy(r => r.INTX_B);

    [Set(1)]
    static int RegisterPublicUser(SetArgs a)
    {
        var id = Store.NextId("Account", Store.S.Account.Select(x => x.Id), 1001);
        NewPublicUser(id, Store.AppDecode(a.NotX) ?? "-");
        return id;
    }

    [Set(24)]
    static int LogUsage(SetArgs a)
    {
        Store.S.UsageLog.Add(new UsageLog { Account = a.A, OpType = a.B, PubUser = a.E, At = DateTime.Now });
        return 1;
    }

    [Set(54)]
    static int RenamePublicUser(SetArgs a)
    {
        var acc = Store.Acc(a.A);
        if (acc == null || string.IsNullOrWhiteSpace(a.SA)) return 0;
        acc.Name = a.SA;
        return 1;
    }

    [Set(17)]
    static int ChangePassword(SetArgs a)
    {
        var acc = Store.Acc(a.A);
        if (acc == null || acc.Password != a.B) return 0;
        acc.Password = a.C;
        return 1;
    }

    [Set(15)]
    static int SaveAccount(SetArgs a)
    {
        if (a.A <= 0) return 0;
        var acc = Store.Acc(a.A);
        if (acc == null) Store.S.Account.Add(acc = new Account { Id = a.A, Created = DateTime.Now });
        acc.Type = a.B; acc.Password = a.C;
        acc.Name = string.IsNullOrEmpty(a.SA) ? "-" : a.SA;
        acc.Address = string.IsNullOrEmpty(a.SB) ? "-" : a.SB;
        return 1;
    }

    [Set(16)]
    static int AddTypeDefaults(SetArgs a) => 1; // the menu follows the type: nothing to store

    [Set(14)]
    static int AllowOp(SetArgs a)
    {
        if (!Store.S.OpType.Any(o => o.Id == a.A) || !Store.S.UserType.Any(u => u.Id == a.B)) return 0;
        if (!Store.S.TypeOp.Any(t => t.OpId == a.A && t.UserType == a.B)) Store.S.TypeOp.Add(new TypeOp { UserType = a.B, OpId = a.A });
        return 1;
    }
}
