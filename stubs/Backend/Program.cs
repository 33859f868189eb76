// Stand-in for QuraanWordsAna's web API (App.AzureBackendUrl) and for the prayer-times API (App.PrayerWAPI).
// This is NOT the real server: it answers the app's calls from the Quran text of npm quran-json 3.1.2 and a
// small JSON store, following the design note BACKEND.md. Options: --urls (default http://localhost:5000),
// --quran <path to quran.json> (env QWA_QURAN), --data <folder for state.json> (env QWA_DATA).
using System.Reflection;
using System.Text.Json;
using Backend;
using Microsoft.AspNetCore.Http.Features;

var builder = WebApplication.CreateBuilder(args);
var cfg = builder.Configuration;
if (string.IsNullOrEmpty(cfg["urls"])) builder.WebHost.UseUrls("http://localhost:5000");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var root = builder.Environment.ContentRootPath;

string FirstExisting(params string[] paths) => paths.FirstOrDefault(File.Exists) ?? paths[0];
var quranPath = cfg["quran"] ?? cfg["QWA_QURAN"] ?? FirstExisting(
    Path.Combine(root, "node_modules/quran-json/dist/quran.json"),
    Path.Combine(Directory.GetCurrentDirectory(), "node_modules/quran-json/dist/quran.json"),
    Path.Combine(AppContext.BaseDirectory, "node_modules/quran-json/dist/quran.json"));
var dataDir = cfg["data"] ?? cfg["QWA_DATA"] ?? Path.Combine(root, "data");
var seedPath = FirstExisting(Path.Combine(root, "seed.json"), Path.Combine(AppContext.BaseDirectory, "seed.json"));

if (!File.Exists(quranPath))
{
    Console.Error.WriteLine($"quran.json not found at {quranPath}: run `npm install --no-save --no-package-lock quran-json@3.1.2` in stubs/Backend, or pass --quran <path>.");
    return 1;
}
Quran.Load(quranPath);
Store.Load(seedPath, dataDir);
Ops.Discover();
Console.WriteLine($"Quran: {Quran.TotalWords} words, {Quran.KeyPos.Count} keys, {Quran.TotalLetters} letters; {Ops.Count} ops; data in {dataDir}");

var app = builder.Build();
app.MapGet("/api/{endpoint}/{**rest}", (HttpContext ctx, string endpoint) => Wire.Handle(ctx, endpoint));
app.MapGet("/v1/calendarByCity", (HttpContext ctx) => Prayer.Handle(ctx));
app.Run();
return 0;

namespace Backend
{
    public enum Ep { Get, Set, DGet, MobSet }

    /// GET-form arguments (15 segments): SchoXno is dropped; strings are decoded once.
    public record GetArgs(int Op, int A, int B, int C, int D, int E, string SA, string SB, string SC, string SD, string SE, string DatA, string DatB, int AnaStep);
    /// SET-form arguments (20 segments, anaStep third).
    public record SetArgs(int Op, int AnaStep, int A, int B, int C, int D, int E, int F, int G,
        string SA, string SB, string SC, string SD, string SE, string SF, string SG, string NotX, string DatA, string DatB);

    /// Marks a static handler. GET-kind handlers: static IEnumerable&lt;Row&gt; M(GetArgs a). SET-kind: static int M(SetArgs a).
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class OpAttribute(Ep ep, int op) : Attribute { public Ep Ep = ep; public int Op = op; }
    public class GetAttribute(int op) : OpAttribute(Ep.Get, op) { }        // SpAdABCGet
    public class SetAttribute(int op) : OpAttribute(Ep.Set, op) { }        // SpQuraanABCSET
    public class DGetAttribute(int op) : OpAttribute(Ep.DGet, op) { }      // SpQuraanABCDGet
    public class MobSetAttribute(int op) : OpAttribute(Ep.MobSet, op) { }  // SpMobAppABCSET

    /// The op registry: (endpoint kind, op) -> handler, filled by reflection from [Get]/[Set]/[DGet]/[MobSet] methods.
    public static class Ops
    {
        static readonly Dictionary<(Ep, int), MethodInfo> map = new();
        public static int Count => map.Count;

        public static void Discover()
        {
            foreach (var t in typeof(Ops).Assembly.GetTypes())
                foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    foreach (var at in m.GetCustomAttributes<OpAttribute>())
                        if (!map.TryAdd((at.Ep, at.Op), m))
                            throw new InvalidOperationException($"op {at.Ep} {at.Op} registered twice: {map[(at.Ep, at.Op)].DeclaringType?.Name}.{map[(at.Ep, at.Op)].Name} and {t.Name}.{m.Name}");
        }

        /// Runs a GET handler under the store lock; unknown op or any failure -> [].
        public static List<Row> Get(Ep ep, GetArgs a)
        {
            if (!map.TryGetValue((ep, a.Op), out var m)) return new();
            try { lock (Store.Lock) return ((IEnumerable<Row>)m.Invoke(null, new object[] { a }))?.ToList() ?? new(); }
            catch (Exception e) { Console.Error.WriteLine($"GET {a.Op}: {(e.InnerException ?? e).Message}"); return new(); }
        }

        /// Runs a SET handler under the store lock and persists the state; unknown op or any failure -> 0.
        public static int Set(Ep ep, SetArgs a)
        {
            if (!map.TryGetValue((ep, a.Op), out var m)) return 0;
            lock (Store.Lock)
            {
                int r;
                try { r = (int)m.Invoke(null, new object[] { a }); }
                catch (Exception e) { Console.Error.WriteLine($"SET {a.Op}: {(e.InnerException ?? e).Message}"); r = 0; }
                try { Store.Save(); } catch (Exception e) { Console.Error.WriteLine("save: " + e.Message); }
                return r;
            }
        }
    }

    /// Wire format (§1): raw-target splitting, decoding, replies (always 200).
    public static class Wire
    {
        public static IResult Handle(HttpContext ctx, string endpoint)
        {
            var raw = ctx.Features.Get<IHttpRequestFeature>()?.RawTarget ?? (ctx.Request.Path + ctx.Request.QueryString);
            var prefix = "/api/" + endpoint + "/";
            int at = raw.IndexOf(prefix, StringComparison.OrdinalIgnoreCase);
            var segs = (at < 0 ? "" : raw[(at + prefix.Length)..]).Split('/').Select(Unescape).ToArray();
            switch (endpoint.ToLowerInvariant())
            {
                case "spadabcget": return Json(segs.Length == 15 ? Ops.Get(Ep.Get, ParseGet(segs)) : new());
                case "spquraanabcdget": return Json(segs.Length == 15 ? Ops.Get(Ep.DGet, ParseGet(segs)) : new());
                case "spquraanabcset": return Int(segs.Length == 20 ? Ops.Set(Ep.Set, ParseSet(segs)) : 0);
                case "spmobappabcset": return Int(segs.Length == 20 ? Ops.Set(Ep.MobSet, ParseSet(segs)) : 0);
                case "spappuseguide": return Json(segs.Length == 2 ? GuideOps.Rows(segs[0], segs[1]) : new List<GuideRow>());
                default: return Json(new List<Row>());
            }
        }

        static string Unescape(string s) { try { return Uri.UnescapeDataString(s); } catch { return s; } }
        static int N(string s) => int.TryParse(s, out var v) ? v : 0;

        static GetArgs ParseGet(string[] g) => new(N(g[1]), N(g[2]), N(g[3]), N(g[4]), N(g[5]), N(g[6]),
            g[7], g[8], g[9], g[10], g[11], g[12], g[13], N(g[14]));

        static SetArgs ParseSet(string[] g) => new(N(g[1]), N(g[2]), N(g[3]), N(g[4]), N(g[5]), N(g[6]), N(g[7]), N(g[8]), N(g[9]),
            g[10], g[11], g[12], g[13], g[14], g[15], g[16], g[17], g[18], g[19]);

        public static IResult Json<T>(T value) => Results.Text(JsonSerializer.Serialize(value, Rows.Json), "application/json; charset=utf-8");
        static IResult Int(int v) => Results.Text(v.ToString(), "text/plain; charset=utf-8");
    }
}
