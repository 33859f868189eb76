/*
 * Drives the login screen end to end through the Phone helpers. Each test calls Launch to restart
 * the app with the settings file kept, acts on the main thread through On, and polls with WaitFor
 * until a page, setting or printed line appears. Results are read from the Settings the app
 * writes, the page or popup now on top, and Lines, whose entries begin with their kind, such as
 * "alert:", "browser:" or "snackbar:". Settings outlive each launch and the tests run one at a
 * time, so several tests set a value first or restore it afterwards to leave the usual state for
 * the next test.
 */
using Android.App;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    public class LoginTests
    {
        [Fact]
        public async Task FirstRunRegistersThePublicUserAndOffersTheGuideVideo()
        {
            // Zero means no public user id is stored yet, so this launch has to register one; the
            // last assertion expects the new id to be above 1000.
            Settings.svSYSpub_PubPageUser = 0;

            // The single answer goes to the first dialog the app raises, and the test then expects
            // that dialog's acceptance to open an http link.
            await Launch("نعم");

            // WaitFor keeps polling, for up to its default 30 seconds, until some printed line
            // starts with "browser: http".
            await WaitFor(() => Lines.Any(l => l.StartsWith("browser: http")));
            Assert.Contains(Lines, l => l.StartsWith("alert: ترحيب"));
            Assert.True(Settings.svSYSpub_PubPageUser > 1000);
        }

        [Fact]
        public async Task StartUpGetsTheDataDateAndTheCachedListsAndKeepsTheScreenOn()
        {
            // Each value is put into a known stale state so start-up visibly changes it: the old
            // date must become today's and the emptied cached list must be filled.
            Settings.svSYS_KeepScreenOn = "True";
            Settings.svSYS_DatSlct = "2022-09-29";
            Settings.svSYS_SchoV5nApp = 0;
            Settings.svDF_SuraNamS_Streem = "";
            // The finally block turns keep-screen-on back off even if an assertion fails, because
            // the settings file is shared by every later test in the run.
            try
            {
                await Launch();

                await WaitFor(() => Settings.svDF_SuraNamS_Streem.Length > 0);
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Settings.svSYS_DatSlct);
                // The cached list is JSON, and start-up is expected to fill it with exactly 114
                // rows.
                Assert.Equal(114, Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem).Count);
                Assert.True(DeviceDisplay.KeepScreenOn);
            }
            finally
            {
                Settings.svSYS_KeepScreenOn = "False";
            }
        }

        [Fact]
        public async Task ChoosingTheAnalysisSourceStoresItAndShowsItsNameAndDetail()
        {
            LoginPage login = await Launch();
            var list = Named<ListView>(login, "ItemsListViewWFnd");
            // The ?. makes the probe return null until the list's ItemsSource has arrived, so
            // WaitFor keeps waiting for the first row.
            var source = await WaitFor(() => list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().FirstOrDefault());
            // Fixed values from the backend data pin the row that the rest of the test relies on.
            Assert.Equal(77429, source.INTX_E);
            Assert.Equal("6236", source.STRX_C);

            // Tapping the step button should show the list; the check covers the list's parent as
            // well because that container is what shows and hides.
            await On(() => Tap(Named<Button>(login, "btnAnaStep")));
            Assert.True(await On(() => list.IsVisible && list.Parent is VisualElement v && v.IsVisible));
            // After a row is tapped, its INTX_A goes to the setting, STRX_A becomes the button
            // caption, STRX_H fills the detail label, and the container closes.
            await On(() => TapRow(list, source));

            Assert.Equal(source.INTX_A, Settings.svSYS_CurAnaStep);
            Assert.Equal(source.STRX_A, await On(() => Named<Button>(login, "btnAnaStep").Text));
            Assert.Equal(source.STRX_H, await On(() => Named<Label>(login, "lblStepXdtl").Text));
            Assert.False(await On(() => ((VisualElement)list.Parent).IsVisible));

            // The list is opened again and closed with its back button without choosing, which
            // must hide the container as well.
            await On(() => Tap(Named<Button>(login, "btnAnaStep")));
            await On(() => Tap(Named<Button>(login, "ShwListWFndback")));
            Assert.False(await On(() => ((VisualElement)list.Parent).IsVisible));
        }

        [Fact]
        public async Task LoggingInOpensTheOperationsMenu()
        {
            // LogIn launches the app, waits for the source list, enters account 1 with password 1,
            // taps the login button and returns once Op_page_0 is on top.
            Op_page_0 menu = await LogIn(1, 1);

            // Account 1 is expected to be user type 2, with a name containing the given word and
            // 15 operations cached, the same 15 that MenuTests lists.
            Assert.Equal(1, Settings.svSYS_AccNo);
            Assert.Equal(2, Settings.svSYS_UsrTyp);
            Assert.Contains("المشرف", Settings.svSYS_LoginUsrNam);
            Assert.Equal(15, Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_AppUsrOpSStreem).Count);
        }

        [Fact]
        public async Task EmptyFieldsLogInAsThePublicUser()
        {
            LoginPage login = await Launch();
            // The test waits for a public user id before tapping, because a login with empty
            // fields uses that id as the account number checked below.
            await WaitFor(() => Settings.svSYSpub_PubPageUser > 0);

            await On(() => Tap(Find<Button>(login, b => b.Text == "دخول")));

            // The cast gives null until the operations menu is on top.
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            Assert.Equal(Settings.svSYSpub_PubPageUser, Settings.svSYS_AccNo);
        }

        [Fact]
        public async Task AWrongPasswordIsRefusedAndOpensNothing()
        {
            LoginPage login = await Launch();

            // Account 1 with a wrong password must raise an error alert and leave LoginPage on
            // top.
            await On(() =>
            {
                Named<Entry>(login, "EntUserName").Text = "1";
                Named<Entry>(login, "EntUserPass").Text = "999";
                Tap(Find<Button>(login, b => b.Text == "دخول"));
            });

            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ")));
            Assert.Same(login, StandIn.CurrentPage);

            // Only the user name changes, to a non-numeric value, while the wrong password stays;
            // this attempt must give the exact error text.
            await On(() =>
            {
                Named<Entry>(login, "EntUserName").Text = "abc";
                Tap(Find<Button>(login, b => b.Text == "دخول"));
            });
            await WaitFor(() => Lines.Contains("alert: خطأ | تأكد من اسم المستخدم أو كلمة المرور"));
            Assert.Same(login, StandIn.CurrentPage);
        }

        [Fact]
        public async Task RememberMeRestoresTheFieldsOnTheNextStart()
        {
            LoginPage login = await Launch();
            await On(() =>
            {
                Named<Entry>(login, "EntUserName").Text = "2";
                Named<Entry>(login, "EntUserPass").Text = "2";
                Named<Switch>(login, "Sw_RememberMe").IsToggled = true;
                Tap(Find<Button>(login, b => b.Text == "دخول"));
            });
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);

            // The relaunch keeps the settings file, so the remembered name, password and switch
            // should come back filled in.
            login = await Launch();

            Assert.Equal("2", await On(() => Named<Entry>(login, "EntUserName").Text));
            Assert.Equal("2", await On(() => Named<Entry>(login, "EntUserPass").Text));
            Assert.True(await On(() => Named<Switch>(login, "Sw_RememberMe").IsToggled));
            // Turning remember-me off again lets later launches start with empty fields.
            Settings.svDF_RemMe = "0";
        }

        [Fact]
        public async Task HelpSettingsAndPrayerTimesOpenTheirPages()
        {
            LoginPage login = await Launch();

            // Each image button opens its own page, and PopModalAsync returns to login before the
            // next tap so that each CurrentPage check refers to the newly opened page.
            await On(() => Tap(Named<ImageButton>(login, "PgInfo")));
            await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            await On(() => login.Navigation.PopModalAsync());

            await On(() => Tap(Named<ImageButton>(login, "PgSetting")));
            await WaitFor(() => StandIn.CurrentPage as SettingsPage);
            await On(() => login.Navigation.PopModalAsync());

            // The prayer times open as a popup rather than a modal page, so the test checks
            // TopPopup and clears it with PopAllAsync.
            await On(() => Tap(Named<ImageButton>(login, "PrayerLst")));
            await WaitFor(() => TopPopup as APopupPrayer);
            await On(() => PopupNavigation.Instance.PopAllAsync());
        }

        [Fact]
        public async Task TheSourceHintsShowAnAlertAndASnackBar()
        {
            LoginPage login = await Launch();

            // The two touch commands run directly rather than through a gesture, and each must
            // print its own line: a hint alert and a snack bar.
            await On(() => login.TouchCommandB.Execute(null));
            await On(() => login.TouchCommandXSTRXN.Execute(null));

            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تلميح")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: المصدر الحالي")));
        }

        [Fact]
        public async Task UpdateAppOpensTheStoreLink()
        {
            LoginPage login = await Launch();

            await On(() => Tap(Find<Button>(login, b => b.Text == "تحديث التطبيق")));

            await WaitFor(() => Lines.Any(l => l.StartsWith("browser: market://details") && l.EndsWith(Settings.svSYS_AppPkgeNam)));
        }

        [Fact]
        public async Task ExitAfterConfirmingEndsTheProcess()
        {
            LoginPage login = await Launch();
            // The answer is queued before the tap so that the exit confirmation dialog receives
            // it.
            Answer("نعم");

            await On(() => Tap(Named<ImageButton>(login, "ExitPtn")));

            // This loop polls every 50 ms for up to 20 seconds until the app stops running, then
            // asserts that it stopped and that the kill line was printed.
            DateTime until = DateTime.UtcNow.AddSeconds(20);
            while (StandIn.IsRunning && DateTime.UtcNow < until)
                await Task.Delay(50);
            Assert.False(StandIn.IsRunning);
            Assert.Contains("process killed", Lines);
        }

        [Fact]
        public async Task OfflineTheNoticeShowsAndHelpIsNotFetched()
        {
            LoginPage login = await Launch();
            try
            {
                // With network access set to none, the label's Opacity reaching 1 is the sign that
                // the offline notice is showing.
                await On(() => Connectivity.SetNetworkAccess(NetworkAccess.None));
                await WaitFor(() => Named<Label>(login, "lblConnct").Opacity == 1);

                // While offline, tapping help must raise the connection alert and leave LoginPage
                // on top instead of opening the help page.
                await On(() => Tap(Named<ImageButton>(login, "PgInfo")));

                await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | لايتوفر اتصال بالانترنت")));
                Assert.Same(login, StandIn.CurrentPage);
            }
            finally
            {
                // The finally block restores Internet access so that later tests have a network.
                Connectivity.SetNetworkAccess(NetworkAccess.Internet);
            }
        }
    }
}
