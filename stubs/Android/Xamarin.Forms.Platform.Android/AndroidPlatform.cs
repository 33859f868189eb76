// Stand-in for Xamarin.Forms' Android platform: shows the application's pages on the stand-in
// device, keeps the modal stack (Appearing/Disappearing as on a device) and answers the app's
// dialogs from the stand-in's answer queue. What it shows it prints as one line.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatform : INavigation, IDisposable
    {
        /// <summary>A phone's screen in device-independent units.</summary>
        public static readonly Rectangle Screen = new Rectangle(0, 0, 411, 823);

        readonly Application _application;
        readonly List<Page> _modals = new List<Page>();
        readonly HashSet<Page> _tracked = new HashSet<Page>();
        readonly object _lock = new object();
        Page _mainPage;

        public AndroidPlatform(Application application)
        {
            Current?.Dispose();
            Current = this;
            _application = application;
            application.NavigationProxy.Inner = this;
            application.PropertyChanged += OnApplicationPropertyChanged;
            // Pages shown by others (popups) get their "renderers" once they appear.
            application.PageAppearing += OnPageAppearing;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, OnPrompt);
            SetMainPage(application.MainPage);
        }

        public static AndroidPlatform Current { get; private set; }

        /// <summary>The page on top: the top modal page, else MainPage.</summary>
        public Page CurrentPage
        {
            get
            {
                lock (_lock)
                    return _modals.Count > 0 ? _modals[_modals.Count - 1] : _mainPage;
            }
        }

        public IReadOnlyList<Page> ModalStack
        {
            get
            {
                lock (_lock)
                    return _modals.ToArray();
            }
        }

        // Android has no global navigation stack; pushes need a NavigationPage.
        public IReadOnlyList<Page> NavigationStack => Array.Empty<Page>();

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            _application.PropertyChanged -= OnApplicationPropertyChanged;
            _application.PageAppearing -= OnPageAppearing;
            if (_application.NavigationProxy.Inner == this)
                _application.NavigationProxy.Inner = null;
            if (Current == this)
                Current = null;
        }

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        /// <summary>
        /// Here animated is ignored and the returned task is already complete; Xamarin.Forms on
        /// Android animates the modal and completes the task after the animation.
        /// </summary>
        public Task PushModalAsync(Page modal, bool animated)
        {
            Page covered = CurrentPage;
            lock (_lock)
                _modals.Add(modal);
            covered?.SendDisappearing();
            Show(modal);
            modal.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        /// <summary>
        /// As with pushes, animated is ignored and nothing is animated, unlike Xamarin.Forms on
        /// Android.
        /// </summary>
        public Task<Page> PopModalAsync(bool animated)
        {
            Page modal;
            lock (_lock)
            {
                if (_modals.Count == 0)
                    throw new InvalidOperationException("PopModalAsync failed because the ModalStack is empty");
                modal = _modals[_modals.Count - 1];
                _modals.RemoveAt(_modals.Count - 1);
            }
            modal.SendDisappearing();
            Page top = CurrentPage;
            if (top != null)
            {
                Show(top);
                top.SendAppearing();
            }
            return Task.FromResult(modal);
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated) => throw NoNavigationPage("PushAsync");

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated) => throw NoNavigationPage("PopAsync");

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated) => throw NoNavigationPage("PopToRootAsync");

        public void InsertPageBefore(Page page, Page before) => throw NoNavigationPage("InsertPageBefore");

        public void RemovePage(Page page) => throw NoNavigationPage("RemovePage");

        static Exception NoNavigationPage(string operation) =>
            new InvalidOperationException(operation + " is not supported globally on Android, please use a NavigationPage.");

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage))
                return;
            Page previous = CurrentPage;
            SetMainPage(_application.MainPage);
            previous?.SendDisappearing();
            CurrentPage?.SendAppearing();
        }

        void SetMainPage(Page page)
        {
            lock (_lock)
            {
                _modals.Clear();
                _mainPage = page;
            }
            if (page != null)
                Show(page);
        }

        /// <summary>A page shown over the app by others (a popup) is full-screen, like the device's popup layer.</summary>
        void OnPageAppearing(object sender, Page page)
        {
            EnablePlatform(page);
            if (page.Width <= 0 || page.Height <= 0)
                page.Layout(Screen);
        }

        /// <summary>Gives the page its "renderers" (the platform is enabled), lays it out at a phone's size and prints it.</summary>
        void Show(Page page)
        {
            // Xamarin.Forms on Android creates native renderers for the page; this stub only marks
            // the page tree IsPlatformEnabled.
            EnablePlatform(page);
            // This stub uses a fixed 411 by 823 size; on Android the page fills the real screen.
            page.Layout(Screen);
            Console.Out.WriteLine("page: " + page.GetType().Name);
        }

        void EnablePlatform(Page page)
        {
            bool first;
            lock (_lock)
                first = _tracked.Add(page);
            if (first)
                page.DescendantAdded += (sender, e) => Enable(e.Element);
            Enable(page);
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
                visual.IsPlatformEnabled = true;
            foreach (Element child in ((IElementController)element).LogicalChildren.ToArray())
                Enable(child);
        }

        /// <summary>
        /// Xamarin.Forms on Android shows an AlertDialog and waits for a tap; this stub takes the
        /// next queued answer and returns true only when it equals Accept.
        /// </summary>
        async void OnAlert(Page sender, AlertArguments args)
        {
            Console.Out.WriteLine("alert: " + args.Title + " | " + args.Message);
            var (answered, answer) = await DialogAnswers.NextAsync();
            args.SetResult(answered && args.Accept != null && answer == args.Accept);
        }

        async void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var buttons = (args.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null);
            Console.Out.WriteLine("actionsheet: " + args.Title + " | " + string.Join(", ", buttons));
            var (answered, answer) = await DialogAnswers.NextAsync();
            // With no queued answer this stub picks the Cancel button, where a device would wait
            // for the user.
            args.SetResult(answered ? answer : args.Cancel);
        }

        async void OnPrompt(Page sender, PromptArguments args)
        {
            Console.Out.WriteLine("prompt: " + args.Title + " | " + args.Message);
            var (answered, answer) = await DialogAnswers.NextAsync();
            args.SetResult(answered ? answer : null);
        }
    }
}
