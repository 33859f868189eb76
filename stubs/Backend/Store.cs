// Stand-in for the app's web API: Stored tables (BACKEND.md §2.2): in memory, one lock, persisted to data/state.json after every SET, started from seed.json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Backend;

public class AppInfo
{
    public string AppName, AppNameEn, PackageId, VideoUrl, WinUrl, MacUrl, PdfUrl, DataDate = "today";
    public int ListsVersion, SwitchesVersion, BuildAndroid, BuildIos, UrgeAndroid, UrgeIos, ShowLetterAna, AdminKey, RowCap = 5000;
    public bool AutoApprove;
}
public class SourceInfo { public int Id, Order; public string Name, Detail, Caption; }
public class UserType { public int Id, Order; public string Name; }
public class Account { public int Id, Password, Type; public string Name = "-", Address = "-", DeviceInfo = "-"; public bool IsPublicUser; public DateTime Created; }
public class OpType { public int Id, Order, AllowChange; public string Name; }
public class TypeOp { public int UserType, OpId; }
public class SwitchRow { public int Op, Variant, Value; }
/// A Lookup row for op 10 kind Kind; Row holds the row as sent (R0 defaults fill the rest).
public class LookupRow { public int Kind; public Row Row; }
public class Reference { public int Id, Owner, Pos, Category; public string Text = "-", Source = "-"; public bool IsLink, IsPublic, Approved; public DateTime Created; public DateTime? ApprovedAt; }
/// Saved searches of every kind (0, 3, 4, 6, 7, 16); searches and saved queries share one id sequence.
public class Search
{
    public int Id, Owner, Kind; public string Title = "-", Note = "-", Source = "-"; public bool IsPublic, Approved; public DateTime Created, Updated;
    // kind 3
    public string Word = "-"; public int Mode, From, To, N, SuraF, AyaF, WordF;
    // kinds 4 / 16
    public int FA, TA, FB, TB;
    // kind 16
    public string WordA = "-", WordB = "-"; public int GroupA, GroupB;
    // kinds 6 / 7
    public string Columns = "-", Where = "-", SumCaption = "-";
    public string[] Captions = { "-", "-", "-", "-", "-" };
    public int[] FieldIds = new int[5];
}
public class SearchWord { public int SearchId, List; public string Word, Key; public DateTime Added; }
public class Excluded { public int SearchId, Pos; }
public class UsageLog { public int Account, OpType, PubUser; public DateTime At; }
public class Message { public int Id, Target, Order; public string Caption = "-", Text = "-", Note = "-", ImageUrl = "-", LinkUrl = "-", LinkCaption = "-"; public bool ShowImg, ShowLink; }
public class MessageSeen { public int MessageId, Account; public string Reply = "-"; public DateTime At; }
public class Question { public int Id, QuestionnaireId, Order; public string Text, Opt1 = "-", Opt2 = "-", Opt3 = "-", Opt4 = "-", Opt5 = "-"; public bool Active = true; }
public class Answer { public int Account, QuestionId; public bool P1, P2, P3, P4, P5; public string Text = "-"; public DateTime At; }
public class ReviewCategory { public int Id, AnswerType, Single, Order; public string Name, Cap1 = "-", Cap2 = "-", Cap3 = "-", Cap4 = "-", Cap5 = "-", Cap6 = "-", Cap7 = "-", Note = "-"; }
public class ReviewAnswer { public int Account, CategoryId, Pos; public string A1 = "-", A2 = "-", A3 = "-", A4 = "-", A5 = "-", A6 = "-", A7 = "-"; public DateTime At; }
public class Guide { public int Id, OrdX, LinkTyp, DescBy, DescTyp, Account; public string Page = "*", Text = "-", LinkPath = "-", DescByName = "-"; public DateTime Created; }
public class City { public string[] Keys, Countries; public double Lat, Lon; public string Zone; }

public class State
{
    public AppInfo AppInfo = new();
    public List<SourceInfo> SourceInfo = new();
    public List<UserType> UserType = new();
    public List<Account> Account = new();
    public List<OpType> OpType = new();
    public List<TypeOp> TypeOp = new();
    public List<SwitchRow> Switch = new();
    public List<LookupRow> Lookup = new();
    public List<Reference> Reference = new();
    public List<Search> Search = new();
    public List<SearchWord> SearchWord = new();
    public List<Excluded> Excluded = new();
    public List<UsageLog> UsageLog = new();
    public List<Message> Message = new();
    public List<MessageSeen> MessageSeen = new();
    public List<Question> Question = new();
    public List<Answer> Answer = new();
    public List<ReviewCategory> ReviewCategory = new();
    public List<ReviewAnswer> ReviewAnswer = new();
    public List<Guide> Guide = new();
    public List<City> City = new();
    /// Last id handed out per sequence name ("Account", "Search", ...), so deleted ids are not reused.
    public Dictionary<string, int> Seq = new();
}

public static class Store
{
    /// The one lock. The dispatcher holds it around every handler call, so handlers need not lock.
    public static readonly object Lock = new();
    public static State S = new();
    static string statePath;

    static readonly JsonSerializerOptions FileJson = new()
    {
        IncludeFields = true, PropertyNameCaseInsensitive = true, WriteIndented = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true,
    };

    public static void Load(string seedPath, string dataDir)
    {
        Directory.CreateDirectory(dataDir);
        statePath = Path.Combine(dataDir, "state.json");
        var seed = JsonSerializer.Deserialize<State>(File.ReadAllText(seedPath), FileJson);
        if (File.Exists(statePath))
        {
            S = JsonSerializer.Deserialize<State>(File.ReadAllText(statePath), FileJson);
            // A newer seed (bumped listsVersion/switchesVersion) refreshes the seed-only lists; user data stays.
            if (seed.AppInfo.ListsVersion != S.AppInfo.ListsVersion || seed.AppInfo.SwitchesVersion != S.AppInfo.SwitchesVersion)
            {
                S.AppInfo = seed.AppInfo; S.SourceInfo = seed.SourceInfo; S.UserType = seed.UserType; S.OpType = seed.OpType;
                S.Switch = seed.Switch; S.Lookup = seed.Lookup; S.City = seed.City; S.ReviewCategory = seed.ReviewCategory;
                Save();
            }
        }
        else { S = seed; Save(); }
    }

    /// Write the state (call with the lock held; the dispatcher does it after every SET).
    public static void Save()
    {
        var tmp = statePath + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(S, FileJson));
        File.Move(tmp, statePath, true);
    }

    /// Next id of a sequence: above both the stored counter and every existing id (min = lowest allowed id).
    public static int NextId(string seq, IEnumerable<int> existing, int min = 1)
    {
        int last = Math.Max(S.Seq.GetValueOrDefault(seq), existing.DefaultIfEmpty(0).Max());
        int id = Math.Max(last + 1, min);
        S.Seq[seq] = id;
        return id;
    }

    /// Decode the app's own escapes before storing free text (§1.2 rule 3).
    public static string AppDecode(string s) => s?.Replace("_:-:p:-:_", "+").Replace("_:-:h:-:_", "#").Replace("_:-: :-:_", "\n")
        .Replace("_:-:_", "/").Replace("-:_:-", "?");

    public static AppInfo App => S.AppInfo;
    public static Account Acc(int id) => S.Account.FirstOrDefault(a => a.Id == id);
    /// The approval rule of §3.4/§3.5.
    public static bool Approve(bool isPublic, int publisherCode) => isPublic && (publisherCode == 5 || S.AppInfo.AutoApprove);
}
