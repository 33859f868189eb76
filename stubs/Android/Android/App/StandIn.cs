// Stand-in for the Android device: its launcher (Android's part in starting an app) and the
// handle a test holds on the device: start an activity in-process, run work on the main thread,
// answer dialogs, see the page on top, shut the device down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    public static class StandIn
    {
        static readonly List<Exception> s_crashes = new List<Exception>();
        static bool s_crashEndsProcess;

        /// <summary>True while the device's main loop runs (false after KillProcess, Quit or ShutdownAsync).</summary>
        public static bool IsRunning => MainLooper.Instance?.IsRunning == true;

        /// <summary>The page on top: the top modal page, else MainPage (null before LoadApplication).</summary>
        public static Page CurrentPage => AndroidPlatform.Current?.CurrentPage;

        /// <summary>The platform's modal stack, bottom first.</summary>
        public static IReadOnlyList<Page> ModalStack => AndroidPlatform.Current?.ModalStack ?? Array.Empty<Page>();

        /// <summary>Exceptions that escaped to the main loop (in a test run they are printed and kept here).</summary>
        public static IReadOnlyList<Exception> Crashes
        {
            get
            {
                lock (s_crashes)
                    return s_crashes.ToArray();
            }
        }

        /// <summary>Queues answers for the next dialogs, in order: an alert's Accept text (anything else cancels), an action sheet's button, a prompt's text.</summary>
        public static void Answer(params string[] answers)
        {
            foreach (string answer in answers)
                DialogAnswers.Enqueue(answer);
        }

        public static int PendingAnswers => DialogAnswers.Count;

        public static void ClearAnswers() => DialogAnswers.Clear();

        /// <summary>Starts the device's main loop, creates the activity on it and calls OnCreate(null); returns once OnCreate and the application's start have run.</summary>
        public static async Task<Activity> StartAsync(Type activityType)
        {
            if (!typeof(Activity).IsAssignableFrom(activityType))
                throw new ArgumentException(activityType + " is not an Activity", nameof(activityType));
            if (IsRunning)
                throw new InvalidOperationException("The stand-in device is already running; call ShutdownAsync first.");
            MainLooper.Start();
            Activity activity = await RunOnMainAsync(() => Create(activityType));
            await RunOnMainAsync(() => { });
            return activity;
        }

        public static async Task<TActivity> StartAsync<TActivity>() where TActivity : Activity =>
            (TActivity)await StartAsync(typeof(TActivity));

        public static Task RunOnMainAsync(Action action) =>
            RunOnMainAsync<bool>(() =>
            {
                action();
                return Task.FromResult(true);
            });

        public static Task<T> RunOnMainAsync<T>(Func<T> func) => RunOnMainAsync(() => Task.FromResult(func()));

        public static Task RunOnMainAsync(Func<Task> func) =>
            RunOnMainAsync<bool>(async () =>
            {
                await func();
                return true;
            });

        /// <summary>Runs the work on the main thread (awaits inside it come back there) and completes with its result.</summary>
        public static async Task<T> RunOnMainAsync<T>(Func<Task<T>> func)
        {
            MainLooper looper = MainLooper.Instance;
            if (looper == null || !looper.IsRunning)
                throw new InvalidOperationException("The stand-in device is not running.");
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            looper.Post(async () =>
            {
                try
                {
                    done.SetResult(await func());
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            await Task.WhenAny(done.Task, looper.Ended);
            if (!done.Task.IsCompleted)
                throw new InvalidOperationException("The stand-in device stopped before the work completed.");
            return await done.Task;
        }

        /// <summary>Waits (bounded) until a page of type TPage is on top.</summary>
        public static async Task<TPage> WaitForPageAsync<TPage>(TimeSpan timeout) where TPage : Page
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                if (CurrentPage is TPage page)
                    return page;
                if (DateTime.UtcNow >= deadline)
                    throw new TimeoutException("Waited " + timeout + " for " + typeof(TPage).Name + "; on top: " + CurrentPage?.GetType().Name);
                await Task.Delay(20);
            }
        }

        /// <summary>Stops the device: the platform lets go of the application, the main loop ends, queued answers are dropped.</summary>
        public static async Task ShutdownAsync()
        {
            MainLooper looper = MainLooper.Instance;
            if (looper != null && looper.IsRunning)
            {
                await RunOnMainAsync(() =>
                {
                    AndroidPlatform.Current?.Dispose();
                    Application.ClearCurrent();
                    // The process ends on a device: no page of this run keeps its MessagingCenter subscriptions.
                    typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.Static | BindingFlags.NonPublic)?.Invoke(null, null);
                });
                looper.Quit();
                await looper.Ended;
            }
            else
            {
                AndroidPlatform.Current?.Dispose();
            }
            DialogAnswers.Clear();
            lock (s_crashes)
                s_crashes.Clear();
        }

        /// <summary>
        /// The process entry of a head: creates the entry assembly's [Activity(MainLauncher = true)]
        /// activity on the main thread, calls OnCreate(null) and runs the main loop until the process
        /// ends. Redirected standard input answers dialogs, one line an answer.
        /// </summary>
        public static int Launch(string[] args)
        {
            Assembly entry = Assembly.GetEntryAssembly();
            Type launcher = entry?.GetTypes().FirstOrDefault(t =>
                typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
            {
                Console.Error.WriteLine("No activity marked [Activity(MainLauncher = true)] in " + entry?.GetName().Name);
                return 1;
            }
            s_crashEndsProcess = true;
            if (Console.IsInputRedirected)
                DialogAnswers.ReadStandardInput();
            MainLooper looper = MainLooper.Start();
            looper.Post(() => Create(launcher));
            looper.Ended.Wait();
            Console.Out.Flush();
            return Crashes.Count == 0 ? 0 : 1;
        }

        static Activity Create(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.PerformCreate(null);
            return activity;
        }

        /// <summary>An exception escaped to the main loop: printed; in a launched process it ends the app, as on a device.</summary>
        internal static void ReportCrash(Exception ex)
        {
            lock (s_crashes)
                s_crashes.Add(ex);
            Console.Out.WriteLine("crash: " + ex.GetType().Name + ": " + ex.Message);
            Console.Error.WriteLine(ex);
            if (s_crashEndsProcess)
                MainLooper.Instance?.Quit();
        }
    }
}
