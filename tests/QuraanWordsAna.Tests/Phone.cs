using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Android.App;
using QuraanWordsAna.Droid;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuraanWordsAna.Tests
{
    /// <summary>
    /// The app as a person has it: the backend stand-in on a free loopback port, a settings file of
    /// this run's own, the app launched through MainActivity on the stand-in device, and what the
    /// device prints.
    /// </summary>
    public static class Phone
    {
        /// <summary>Gives this run its own settings file before anything reads a setting.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void OwnSettingsFile() =>
            Environment.SetEnvironmentVariable("PLUGIN_SETTINGS_FILE", Path.Combine(Directory.CreateTempSubdirectory("qwa-tests-").FullName, "settings.json"));

        static readonly object Gate = new object();
        static readonly HttpClient Http = new HttpClient();
        static Process backend;
        static PrintedLines printed;

        public static string Url { get; private set; }

        static void Init()
        {
            lock (Gate)
            {
                if (backend != null)
                    return;
                string bin = AppContext.BaseDirectory.TrimEnd('/');
                string config = Path.GetFileName(Path.GetDirectoryName(bin));
                string root = bin;
                while (!Directory.Exists(Path.Combine(root, "stubs", "Backend")))
                    root = Path.GetDirectoryName(root);
                string tmp = Path.GetDirectoryName(Environment.GetEnvironmentVariable("PLUGIN_SETTINGS_FILE"));

                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Url = "http://127.0.0.1:" + port;

                string dir = Path.Combine(root, "stubs", "Backend");
                var start = new ProcessStartInfo("dotnet")
                {
                    WorkingDirectory = dir,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                foreach (string arg in new[] { Path.Combine(dir, "bin", config, "net10.0", "Backend.dll"), "--urls", Url, "--data", Path.Combine(tmp, "data"), "--quran", Path.Combine(dir, "node_modules", "quran-json", "dist", "quran.json") })
                    start.ArgumentList.Add(arg);
                backend = Process.Start(start);
                backend.OutputDataReceived += (s, e) => { };
                backend.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("backend: " + e.Data); };
                backend.BeginOutputReadLine();
                backend.BeginErrorReadLine();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { backend.Kill(true); } catch (Exception) { } };

                DateTime until = DateTime.UtcNow.AddSeconds(90);
                while (true)
                {
                    try
                    {
                        Http.GetStringAsync(Url + "/api/SpAdABCGet/1/214/0/0/0/0/0/-/-/-/-/-/2022-09-29/2022-09-29/1").Wait();
                        break;
                    }
                    catch (Exception) when (DateTime.UtcNow < until && !backend.HasExited)
                    {
                        Thread.Sleep(200);
                    }
                }

                App.AzureBackendUrl = Url;
                App.PrayerWAPI = Url + "/v1/calendarByCity";
                printed = new PrintedLines(Console.Out);
                Console.SetOut(printed);
            }
        }

        /// <summary>Starts the app afresh (settings kept, as on a phone), with answers for its first dialogs, and waits for LoginPage over PubPage.</summary>
        public static async Task<LoginPage> Launch(params string[] answers)
        {
            Init();
            if (StandIn.IsRunning)
                await On(() => PopupNavigation.Instance.PopAllAsync());
            await StandIn.ShutdownAsync();
            printed.Clear();
            StandIn.Answer(answers);
            await StandIn.StartAsync<MainActivity>();
            return await WaitFor(() => StandIn.CurrentPage as LoginPage);
        }

        /// <summary>Launches the app and logs in with the given account, as a person would; returns the operations menu.</summary>
        public static async Task<Op_page_0> LogIn(int account = 1, int password = 1)
        {
            LoginPage login = await Launch();
            await WaitFor(() => Named<ListView>(login, "ItemsListViewWFnd").ItemsSource != null);
            await On(() =>
            {
                Named<Entry>(login, "EntUserName").Text = account.ToString();
                Named<Entry>(login, "EntUserPass").Text = password.ToString();
                Tap(Find<Button>(login, b => b.Text == "دخول"));
            });
            return await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        /// <summary>Taps the operation's row on the operations menu, as a person does, and waits for its page.</summary>
        public static async Task<T> TapOp<T>(Op_page_0 menu, int op) where T : Page
        {
            var list = Named<ListView>(menu, "ItemsListView");
            var row = await WaitFor(() => list.ItemsSource?.Cast<QuraanWordsAna.Models.sp_MobApp_ABC_Get>().FirstOrDefault(r => r.INTX_B == op));
            await On(() => TapRow(list, row));
            return await WaitFor(() => StandIn.CurrentPage as T);
        }

        /// <summary>Taps the page's help button, waits for the help page, goes back from it and waits for the page again.</summary>
        public static async Task<AAPageInfo> HelpAndBack(Page page)
        {
            await On(() => Tap(Named<ImageButton>(page, "PgInfo")));
            var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            await On(() => help.Navigation.PopModalAsync());
            await WaitFor(() => StandIn.CurrentPage == page);
            return help;
        }

        public static Task On(Action action) => StandIn.RunOnMainAsync(action);

        public static Task<T> On<T>(Func<T> func) => StandIn.RunOnMainAsync(func);

        /// <summary>Waits (bounded) on the main thread until the probe gives a value (not null, not false).</summary>
        public static async Task<T> WaitFor<T>(Func<T> probe, int seconds = 30)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                T value = await On(() =>
                {
                    try { return probe(); }
                    catch (Exception) { return default(T); }
                });
                if (value != null && !(value is bool b && !b))
                    return value;
                if (DateTime.UtcNow > until)
                    throw new TimeoutException("Waited " + seconds + " s; on top: " + StandIn.CurrentPage?.GetType().Name + "; last lines: " + string.Join(" / ", Lines.TakeLast(5)));
                await Task.Delay(50);
            }
        }

        /// <summary>A control by its x:Name: from the XAML name scope, else the page's field of that name.</summary>
        public static T Named<T>(Element page, string name) where T : class
        {
            if (page.FindByName(name) is T found)
                return found;
            for (Type type = page.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(page) as T;
            }
            return null;
        }

        /// <summary>The first element of type T below root that matches.</summary>
        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            foreach (Element child in ((IElementController)root).LogicalChildren)
            {
                if (child is T t && (match == null || match(t)))
                    return t;
                T deeper = Find(child, match);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }

        public static void Tap(IButtonController button) => button.SendClicked();

        /// <summary>Taps a view through its first tap gesture.</summary>
        public static void TapGesture(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);

        /// <summary>Taps the row that holds the item, as a finger would.</summary>
        public static void TapRow(ListView list, object item) =>
            list.NotifyRowTapped(list.ItemsSource.Cast<object>().ToList().IndexOf(item), null);

        public static PopupPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>Answers the next dialogs, in order.</summary>
        public static void Answer(params string[] answers) => StandIn.Answer(answers);

        /// <summary>What the device printed since the app was launched: a line for each page, dialog, snack bar, popup or link shown.</summary>
        public static IReadOnlyList<string> Lines => printed.Snapshot();

        /// <summary>Asks the backend stand-in directly, to see what it stored.</summary>
        public static Task<string> Backend(string path)
        {
            Init();
            return Http.GetStringAsync(Url + path);
        }

        sealed class PrintedLines : TextWriter
        {
            readonly TextWriter inner;
            readonly List<string> lines = new List<string>();
            readonly StringBuilder current = new StringBuilder();

            public PrintedLines(TextWriter inner) => this.inner = inner;

            public override Encoding Encoding => Encoding.UTF8;

            public override void Write(char value)
            {
                inner.Write(value);
                lock (lines)
                {
                    if (value == '\n')
                    {
                        lines.Add(current.ToString().TrimEnd('\r'));
                        current.Clear();
                    }
                    else
                        current.Append(value);
                }
            }

            public void Clear()
            {
                lock (lines)
                    lines.Clear();
            }

            public IReadOnlyList<string> Snapshot()
            {
                lock (lines)
                    return lines.ToArray();
            }
        }
    }
}
