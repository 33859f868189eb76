// Stand-in for Xamarin.Forms' Android platform: the platform services Xamarin.Forms calls
// (main thread, timers, ticker, named sizes, measuring, opening links) on the stand-in device.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient s_http = new HttpClient();

        public string RuntimePlatform => Device.Android;

        public bool IsInvokeRequired => !MainLooper.Instance.IsMainThread;

        /// <summary>
        /// Always Light here, whatever the device's night mode; Xamarin.Forms on Android reads the
        /// theme from the device configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainLooper.Instance.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            MainLooper looper = MainLooper.Instance;
            Task.Delay(interval).ContinueWith(_ => looper.Post(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }), TaskScheduler.Default);
        }

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Only writes the link to standard output, where Xamarin.Forms on Android starts an
        /// activity to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.Out.WriteLine("browser: " + uri);

        public void QuitApplication() => MainLooper.Instance.Quit();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>Estimates a native view's size: text by its length and font size, controls at Android's usual sizes.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            switch (view)
            {
                case Switch _:
                    return new SizeRequest(new Size(51, 31));
                case ActivityIndicator _:
                    return new SizeRequest(new Size(48, 48));
                case ProgressBar _:
                    return new SizeRequest(new Size(Finite(widthConstraint, 100), 4));
                case Slider _:
                    return new SizeRequest(new Size(Finite(widthConstraint, 100), 48));
                case Image _:
                case ImageButton _:
                    return new SizeRequest(new Size(40, 40));
                case WebView _:
                    return new SizeRequest(new Size(Finite(widthConstraint, 100), Finite(heightConstraint, 100)));
            }

            string text = TextOf(view);
            if (text == null)
                return new SizeRequest(new Size(40, 40));
            // Estimates size instead of measuring a native Android view. At the default font size
            // of 14, line height is ceil(18.9) = 19 and each character is 7.7 wide, so a
            // 10-character line is 77 wide.
            double fontSize = view.GetType().GetProperty("FontSize")?.GetValue(view) is double size && size > 0 ? size : 14;
            double lineHeight = Math.Ceiling(fontSize * 1.35);
            double charWidth = fontSize * 0.55;
            string[] lines = text.Split('\n');
            double natural = Math.Ceiling(lines.Max(l => l.Length) * charWidth);

            if (view is Label)
            {
                double width = Math.Min(natural, widthConstraint);
                // For example, a 77-wide line under a 40-wide constraint wraps to ceil(77 / 40) =
                // 2 rows, which is 38 high at font size 14.
                int rows = width <= 0 ? lines.Length : lines.Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length * charWidth / width)));
                return new SizeRequest(new Size(width, rows * lineHeight), new Size(Math.Min(natural, charWidth), lineHeight));
            }
            if (view is Button)
                return new SizeRequest(new Size(Math.Max(88, natural + 32), Math.Max(48, lineHeight + 16)));
            if (view is Editor)
                return new SizeRequest(new Size(Math.Max(48, natural + 16), Math.Max(48, lines.Length * lineHeight + 16)));
            // Entry, SearchBar, pickers: one line in a 48-unit touch target.
            return new SizeRequest(new Size(Math.Max(48, natural + 16), Math.Max(48, lineHeight + 16)));
        }

        static double Finite(double value, double fallback) => double.IsInfinity(value) ? fallback : value;

        static string TextOf(VisualElement view)
        {
            switch (view)
            {
                case Label label when label.FormattedText != null:
                    return string.Concat(label.FormattedText.Spans.Select(s => s.Text));
                case Label label:
                    return label.Text ?? "";
                case Button button:
                    return button.Text ?? "";
                case Entry entry:
                    return string.IsNullOrEmpty(entry.Text) ? entry.Placeholder ?? "" : entry.Text;
                case Editor editor:
                    return string.IsNullOrEmpty(editor.Text) ? editor.Placeholder ?? "" : editor.Text;
                case SearchBar searchBar:
                    return string.IsNullOrEmpty(searchBar.Text) ? searchBar.Placeholder ?? "" : searchBar.Text;
                case Picker picker:
                    return picker.SelectedItem?.ToString() ?? picker.Title ?? "";
                case DatePicker datePicker:
                    return datePicker.Date.ToString(datePicker.Format ?? "d");
                case TimePicker timePicker:
                    return DateTime.Today.Add(timePicker.Time).ToString(timePicker.Format ?? "t");
                default:
                    return null;
            }
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = await s_http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return null;
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Files go to a folder under the system temp directory, not to the app's isolated storage
        /// as on Android.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();
    }

    /// <summary>Animations and scrolling ticks. The device's system animations are off, so Xamarin.Forms animations complete at once.</summary>
    internal sealed class AndroidTicker : Ticker
    {
        Timer _timer;

        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
            MainLooper looper = MainLooper.Instance;
            // Ticks come from a thread-pool timer every 16 ms, with each tick posted to the main
            // looper.
            _timer = new Timer(_ => looper.Post(() => SendSignals(-1)), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        public AndroidDeviceInfo() => CurrentOrientation = DeviceOrientation.Portrait;

        /// <summary>
        /// Pixel size and scaling factor are fixed values where Xamarin.Forms on Android reads the
        /// display metrics, and orientation always stays portrait.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2160);

        public override Size ScaledScreenSize => new Size(AndroidPlatform.Screen.Width, AndroidPlatform.Screen.Height);

        public override double ScalingFactor => 2.625;
    }

    /// <summary>The device's text styles behind Device.Styles.</summary>
    internal sealed class AndroidSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = TextStyle(24),
                [Device.Styles.SubtitleStyleKey] = TextStyle(16),
                [Device.Styles.BodyStyleKey] = TextStyle(16),
                [Device.Styles.CaptionStyleKey] = TextStyle(12),
                [Device.Styles.ListItemTextStyleKey] = TextStyle(16),
                [Device.Styles.ListItemDetailTextStyleKey] = TextStyle(14)
            };
        }

        static Style TextStyle(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } }
            };
        }
    }

    /// <summary>The app's private files (Xamarin.Forms' image cache), kept in a folder of the temp directory.</summary>
    internal sealed class AppStorage : IIsolatedStorageFile
    {
        static readonly string s_root = Path.Combine(Path.GetTempPath(), "android-standin", "files");

        static string Full(string path) => Path.Combine(s_root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) =>
            Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
