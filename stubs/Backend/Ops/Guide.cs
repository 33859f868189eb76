// Stand-in for the app's web API: §3.7 Page guide (AAPageInfo): GET /api/SpAppUseGuide/{GuideSys}/{PGnAM}, SET 50, SpMobAppABCSET 99599.
namespace Backend;

public static class GuideOps
{
    /// Guide rows of a page, or the "*" fallback rows when the page has none.
    public static List<GuideRow> Rows(string guideSys, string page)
    {
        lock (Store.Lock)
        {
            var g = Store.S.Guide.Where(x => string.Equals(x.Page, page, StringComparison.OrdinalIgnoreCase)).ToList();
            if (g.Count == 0) g = Store.S.Guide.Where(x => x.Page == "*").ToList();
            return g.OrderBy(x => x.DescBy).ThenBy(x => x.OrdX).ThenBy(x => x.Id).Select(x => new GuideRow
            {
                Id = x.Id, useNotX = x.Text ?? "-", ordX = x.OrdX, LinkPath = string.IsNullOrEmpty(x.LinkPath) ? "-" : x.LinkPath, LinkTyp = x.LinkTyp,
                DescBy = x.DescBy, DescByNam = x.DescByName ?? "-", OpXno = page, DescTyp = x.DescTyp, sysPerNo = x.Account,
            }).ToList();
        }
    }

    [Set(50)]
    static int AddComment(SetArgs a)
    {
        if (string.IsNullOrWhiteSpace(a.SA) || a.SA == "-" || string.IsNullOrWhiteSpace(a.NotX)) return 0;
        var id = Store.NextId("Guide", Store.S.Guide.Select(x => x.Id));
        Store.S.Guide.Add(new Guide
        {
            Id = id, Page = a.SA, OrdX = Store.S.Guide.Where(x => x.Page == a.SA).Select(x => x.OrdX).DefaultIfEmpty(0).Max() + 1,
            Text = Store.AppDecode(a.NotX), LinkPath = string.IsNullOrWhiteSpace(a.SG) ? "-" : Store.AppDecode(a.SG), LinkTyp = a.B,
            DescBy = 1, DescByName = string.IsNullOrEmpty(a.SB) ? "-" : a.SB, DescTyp = a.F, Account = a.E, Created = DateTime.Now,
        });
        return id;
    }

    [MobSet(99599)]
    static int EditText(SetArgs a)
    {
        var g = Store.S.Guide.FirstOrDefault(x => x.Id == a.B);
        if (g == null || a.G != Store.S.AppInfo.AdminKey || string.IsNullOrEmpty(a.NotX)) return 0;
        g.Text = Store.AppDecode(a.NotX);
        return 1;
    }
}
