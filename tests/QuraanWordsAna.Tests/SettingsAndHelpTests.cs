/*
 * Drives the settings page, the help page and the prayer-times popup through taps, typed entries
 * and picker choices. It then checks three things: what lands in Settings, what the pages show,
 * and which lines appear in the Phone log. SettingsTests reaches the settings through LoginPage's
 * gear. HelpTests pushes AAPageInfo after storing a page's guide from the backend. PrayerTests
 * opens APopupPrayer from LoginPage. Expected values are mostly read back from the same backend
 * paths the pages use, so the checks follow the served data. Settings is reached through static
 * members shared by every test, so most tests that change it put known values back in finally
 * blocks.
 */
using Android.App;
using Newtonsoft.Json.Linq;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    public class SettingsTests
    {
        /// <summary>Starts the app and opens the settings from LoginPage's gear, as a person does.</summary>
        internal static async Task<SettingsPage> OpenSettings()
        {
            LoginPage login = await Launch();
            await On(() => Tap(Named<ImageButton>(login, "PgSetting")));
            // The lambda yields null until the current page is a SettingsPage, so the page
            // returned is the one the gear opened.
            return await WaitFor(() => StandIn.CurrentPage as SettingsPage);
        }

        /// <summary>
        /// Leaves the settings by the back arrow and opens them again from LoginPage. The returned
        /// page is a new instance, so its controls must be filled from what was saved rather than
        /// from the old page's state.
        /// </summary>
        static async Task<SettingsPage> CloseAndReopen(SettingsPage page)
        {
            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            LoginPage login = await WaitFor(() => StandIn.CurrentPage as LoginPage);
            await On(() => Tap(Named<ImageButton>(login, "PgSetting")));
            // The lambda yields null while the old instance is still current, so only a different
            // SettingsPage is returned.
            return await WaitFor(() => StandIn.CurrentPage is SettingsPage p && p != page ? p : null);
        }

        /// <summary>Types each text into its entry and completes it, as a person does.</summary>
        static void Type(SettingsPage page, params (string name, string text)[] entries)
        {
            foreach (var (name, text) in entries)
            {
                var entry = Named<Entry>(page, name);
                entry.Text = text;
                // SendCompleted raises Entry.Completed, the event the keyboard's done key raises.
                // Setting Text alone would not reach the page's Completed handlers.
                entry.SendCompleted();
            }
        }

        [Fact]
        public async Task ChoosingTheNightThemeSavesItAndEveryColourComesFromIt()
        {
            try
            {
                SettingsPage page = await OpenSettings();
                var picker = Named<Picker>(page, "slcTheme");
                // Before any choice the picker must show the light theme's caption, which is the
                // value the finally block puts back for later tests.
                Assert.Equal("نهار", await On(() => ((Theme)picker.SelectedItem).Namex));

                // Index 1 is the second theme in the picker. Choosing it must store the text Dark
                // in Settings.svDF_Theme.
                await On(() => picker.SelectedIndex = 1);

                Assert.Equal("Dark", Settings.svDF_Theme);
                var dark = new Themes.Dark();
                // Only the Color entries of the Dark dictionary are compared. NotEmpty keeps the
                // loop below from passing with nothing to check.
                var colours = dark.Keys.Where(k => dark[k] is Color).ToList();
                Assert.NotEmpty(colours);
                foreach (string key in colours)
                    Assert.Equal(dark[key], await On(() => Application.Current.Resources[key]));
                // The page's own background must also follow the theme, not only the application
                // resources.
                Assert.Equal(dark["DrkMinClr"], await On(() => page.BackgroundColor));

                // The reopened page must select the night caption from the saved Dark value.
                page = await CloseAndReopen(page);
                Assert.Equal("ليل", await On(() => ((Theme)Named<Picker>(page, "slcTheme").SelectedItem).Namex));
            }
            finally
            {
                // Both steps are needed: the stored value is what the next launch reads, and
                // ChangeTheme resets the resources of the app that is still running.
                Settings.svDF_Theme = "Light";
                await On(() => ThemeManager.ChangeTheme("Light"));
            }
        }

        [Fact]
        public async Task TheSwitchesAreSavedAndShownAgainOnTheNextOpeningAndTheDefaultsPutEverythingBack()
        {
            // The order matters: switch i is matched to the i-th stored value checked below. The
            // first two are stored as text, the other three as bools.
            string[] names = { "NoAnimi", "ChkKeepScreenOn", "SWShwCpyB4Cpy", "SWSPkrInfoShw", "SWDrewShowPath" };
            // The original values are kept so finally can put each switch setting back whatever
            // the test did.
            string anim = Settings.svSYS_UsrAllowAnimiBegin, keep = Settings.svSYS_KeepScreenOn;
            bool cpy = Settings.svSYS_ShwCpyB4Cpy, hints = Settings.svSYS_PkrInfoShw, path = Settings.svSYS_DrewShowPath;
            try
            {
                SettingsPage page = await OpenSettings();
                // The starting states are the baseline. Every switch is flipped, so the checks
                // hold whether a value starts true or false.
                bool[] before = await On(() => names.Select(n => Named<Switch>(page, n).IsToggled).ToArray());

                await On(() => { foreach (string n in names) Named<Switch>(page, n).IsToggled = !Named<Switch>(page, n).IsToggled; });
                page = await CloseAndReopen(page);

                // The new page must show each flipped state. The first two settings are then
                // compared as bool.ToString text, such as True, and the other three as bools.
                Assert.Equal(before.Select(b => !b), await On(() => names.Select(n => Named<Switch>(page, n).IsToggled).ToArray()));
                Assert.Equal((!before[0]).ToString(), Settings.svSYS_UsrAllowAnimiBegin);
                Assert.Equal((!before[1]).ToString(), Settings.svSYS_KeepScreenOn);
                Assert.Equal(!before[2], Settings.svSYS_ShwCpyB4Cpy);
                Assert.Equal(!before[3], Settings.svSYS_PkrInfoShw);
                Assert.Equal(!before[4], Settings.svSYS_DrewShowPath);

                // The night theme, a font offset, a switch and the prayer city, then the defaults.
                await On(() =>
                {
                    Named<Picker>(page, "slcTheme").SelectedIndex = 1;
                    Named<Switch>(page, "SWSPkrInfoShw").IsToggled = false;
                    Type(page, ("EntDeviceUsrFntSzDegAdd", "3"), ("entPrayerCity", "aden"));
                });
                // The tuple shows that each change was saved at once, before the defaults button
                // is tapped.
                Assert.Equal(("Dark", 3, "aden"), (Settings.svDF_Theme, Settings.svSYS_DeviceUsrFntSzDegAdd, Settings.svSYS_PrayerCity));
                await On(() => Tap(Find<Button>(page, b => b.Text == "الإعدادات الافتراضية")));

                // The defaults in order: the light theme caption, the five switches as True False
                // False True False, both font offsets 0, prayer method 3, city sanaa, country ye
                // and Hijri adjustment 0.
                async Task ShowsTheDefaults(SettingsPage p) => Assert.Equal(
                    ("نهار", "True False False True False", "0", "0", "3", "sanaa", "ye", "0"),
                    await On(() => (((Theme)Named<Picker>(p, "slcTheme").SelectedItem).Namex, string.Join(" ", names.Select(n => Named<Switch>(p, n).IsToggled)),
                        Named<Entry>(p, "EntDeviceUsrFntSzDegAdd").Text, Named<Entry>(p, "EntDeviceUsrFntSzDegAddLndW").Text, Named<Entry>(p, "entPrayerMethod").Text,
                        Named<Entry>(p, "entPrayerCity").Text, Named<Entry>(p, "entPrayerCountry").Text, Named<Entry>(p, "entHjryAddMin").Text)));
                await ShowsTheDefaults(page);
                // DrkMinClr in the resources must match the Light dictionary, so the defaults
                // apply the theme as well as selecting it.
                Assert.Equal(new Themes.Light()["DrkMinClr"], await On(() => Application.Current.Resources["DrkMinClr"]));   // the day theme applied
                await On(() => Tap(Named<ImageButton>(page, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage as LoginPage);

                // OpenSettings launches the app again, so the defaults must come back from storage
                // rather than from the page that set them.
                page = await OpenSettings();                  // a relaunch reads them
                await ShowsTheDefaults(page);
                Assert.Equal(("Light", 0, 0, 3, "sanaa", "ye", "0"), (Settings.svDF_Theme, Settings.svSYS_DeviceUsrFntSzDegAdd, Settings.svSYS_DeviceUsrFntSzDegAddLndW,
                    Settings.svSYS_PrayerMethod, Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_HjryAddMin));
                Assert.Equal(("True", "False", false, true, false), (Settings.svSYS_UsrAllowAnimiBegin, Settings.svSYS_KeepScreenOn,
                    Settings.svSYS_ShwCpyB4Cpy, Settings.svSYS_PkrInfoShw, Settings.svSYS_DrewShowPath));
            }
            finally
            {
                Settings.svDF_Theme = "Light";
                await On(() => ThemeManager.ChangeTheme("Light"));
                // The app is shut down before the stored values are reset, and the five switch
                // settings get back what they held before the test.
                await StandIn.ShutdownAsync();
                (Settings.svSYS_DeviceUsrFntSzDegAdd, Settings.svSYS_DeviceUsrFntSzDegAddLndW, Settings.svSYS_FontOpcDisplyUsrFSz) = (0, 0, 0);
                (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_PrayerMethod, Settings.svSYS_HjryAddMin) = ("sanaa", "ye", 3, "0");
                Settings.svSYS_UsrAllowAnimiBegin = anim;
                Settings.svSYS_KeepScreenOn = keep;
                Settings.svSYS_ShwCpyB4Cpy = cpy;
                Settings.svSYS_PkrInfoShw = hints;
                Settings.svSYS_DrewShowPath = path;
            }
        }

        [Fact]
        public async Task FontOffsetsByEntryAndButtonsAreSavedAndTheSnackBarSaysToRotate()
        {
            try
            {
                SettingsPage page = await OpenSettings();
                var portrait = Named<Entry>(page, "EntDeviceUsrFntSzDegAdd");
                var landscape = Named<Entry>(page, "EntDeviceUsrFntSzDegAddLndW");

                // Completing the portrait entry with 3 stores the int 3 and must log a snackbar
                // whose text starts with the rotate message.
                await On(() => { portrait.Text = "3"; portrait.SendCompleted(); });
                Assert.Equal(3, Settings.svSYS_DeviceUsrFntSzDegAdd);
                await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: أدر الهاتف لتفعيل القيمة الجديدة")));
                // ImgSigAdd raises the portrait offset by one: 3 becomes 4 in Settings and in the
                // entry's text.
                await On(() => Tap(Named<ImageButton>(page, "ImgSigAdd")));
                await WaitFor(() => Settings.svSYS_DeviceUsrFntSzDegAdd == 4);
                Assert.Equal("4", await On(() => portrait.Text));

                await On(() => { landscape.Text = "2"; landscape.SendCompleted(); });
                Assert.Equal(2, Settings.svSYS_DeviceUsrFntSzDegAddLndW);
                // ImgSigDiscLndW lowers the landscape offset by one, from 2 to 1, and the portrait
                // value of 4 must stay as it was.
                await On(() => Tap(Named<ImageButton>(page, "ImgSigDiscLndW")));
                await WaitFor(() => Settings.svSYS_DeviceUsrFntSzDegAddLndW == 1);
                Assert.Equal("1", await On(() => landscape.Text));
                Assert.Equal(4, Settings.svSYS_DeviceUsrFntSzDegAdd);
            }
            finally
            {
                // Shuts the app down, then zeroes both offsets and svSYS_FontOpcDisplyUsrFSz,
                // which the offset changes may have touched.
                await StandIn.ShutdownAsync();
                Settings.svSYS_DeviceUsrFntSzDegAdd = 0;
                Settings.svSYS_DeviceUsrFntSzDegAddLndW = 0;
                Settings.svSYS_FontOpcDisplyUsrFSz = 0;
            }
        }

        [Fact]
        public async Task PrayerSettingsAreSavedAndThePrayerTimesUseThem()
        {
            try
            {
                SettingsPage page = await OpenSettings();
                // The Hijri adjustment is typed as the text +1 and stored as that text, while the
                // method is stored as the int 4.
                await On(() => Type(page, ("entPrayerMethod", "4"), ("entPrayerCity", "makkah"), ("entPrayerCountry", "sa"), ("entHjryAddMin", "+1")));
                Assert.Equal((4, "makkah", "sa", "+1"), (Settings.svSYS_PrayerMethod, Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_HjryAddMin));

                await On(() => Tap(Named<ImageButton>(page, "PrayerLst")));
                var popup = await WaitFor(() => TopPopup as APopupPrayer);
                // The popup shows the day held in Settings.svSYS_DatSlct. The expected row is
                // taken from that month's calendarByCity data, whose array is indexed by day minus
                // one.
                DateTime day = Convert.ToDateTime(Settings.svSYS_DatSlct);
                JToken expected = JObject.Parse(await Backend($"/v1/calendarByCity?city=makkah&country=sa&method=4&month={day.Month}&year={day.Year}"))["data"][day.Day - 1];
                // The backend's Fajr timing is cut to its first five characters, the HH:mm part,
                // to match the label's text.
                Assert.Equal(((string)expected["timings"]["Fajr"]).Substring(0, 5), await On(() => Named<Label>(popup, "Fajrbox").Text));
                // With the adjustment of +1, the popup's Hijri day must be the backend's Hijri day
                // plus one.
                Assert.Equal(int.Parse((string)expected["date"]["hijri"]["day"]) + 1, popup.HjryDayGetN);
                await On(() => PopupNavigation.Instance.PopAllAsync());

                await On(() => Tap(Find<Button>(page, b => b.Text == "مصدر المواقيت")));
                // The source button must open App.PrayerWAPI, which shows up as a browser line in
                // the log.
                await WaitFor(() => Lines.Contains("browser: " + App.PrayerWAPI));
            }
            finally
            {
                await StandIn.ShutdownAsync();
                Settings.svSYS_PrayerMethod = 3;
                Settings.svSYS_PrayerCity = "sanaa";
                Settings.svSYS_PrayerCountry = "ye";
                Settings.svSYS_HjryAddMin = "0";
            }
        }

        [Fact]
        public async Task TheResearchersNameIsSavedAndComesBackAtTheNextPublicLogin()
        {
            SettingsPage page = await OpenSettings();
            // Typing starts only once a public user number above zero is stored, because the name
            // is checked later through a public login.
            await WaitFor(() => Settings.svSYSpub_PubPageUser > 0);
            // Ticks modulo 100000 gives a name that a value left by an earlier run is unlikely to
            // match, so the final check cannot pass on old data.
            string name = "باحث" + DateTime.Now.Ticks % 100000;

            await On(() => { var entry = Named<Entry>(page, "EntUserName"); entry.Text = name; entry.SendCompleted(); });
            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ"));

            // A second launch and the public login button must bring the saved name back into
            // Settings.svSYS_LoginUsrNam.
            LoginPage login = await Launch();
            await On(() => Tap(Find<Button>(login, b => b.Text == "دخول")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            Assert.Equal(name, Settings.svSYS_LoginUsrNam);
        }

        [Fact]
        public async Task DeletingOfflineDataAfterConfirmingClearsTheCachedMenu()
        {
            // Logging in fills the cached menu stream, so there is something to delete and the
            // NotEqual check is meaningful.
            await LogIn(1, 1);
            string menu = Settings.svDF_AppUsrOpSStreem;
            Assert.NotEqual("", menu);
            SettingsPage page = await OpenSettings();
            var delete = Find<Button>(page, b => b.Text == "حذف البيانات المؤقتة");

            // The first tap comes before any Answer, so the warning is not confirmed and the menu
            // cache must remain unchanged.
            await On(() => Tap(delete));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تحذير")));
            Assert.Equal(menu, Settings.svDF_AppUsrOpSStreem);

            // With the yes reply given through Answer, the second tap goes through, and the cache
            // must become the empty string.
            Answer("نعم");
            await On(() => Tap(delete));
            // The expected alert text is matched exactly, including its doubled space and trailing
            // dots.
            await WaitFor(() => Lines.Contains("alert: إشعار |  تم حذف البيانات المؤقتة ... "));
            Assert.Equal("", Settings.svDF_AppUsrOpSStreem);
        }

        [Fact]
        public async Task TheLinksOpenTheInfoShowsTheUserAndHelpAndBackWork()
        {
            // The PDF address is cleared first so the wait below can end only after the launch
            // stores the address again.
            Settings.svSYS_AppInfoPDF = "";
            LoginPage login = await Launch();
            // The three addresses come from the seed through op 0.
            await WaitFor(() => Settings.svSYS_AppInfoPDF == "https://example.org/download/guide.pdf");
            await On(() => Tap(Named<ImageButton>(login, "PgSetting")));
            SettingsPage page = await WaitFor(() => StandIn.CurrentPage as SettingsPage);

            // Each button is paired with the address it must open. The video button's address is
            // whatever Settings holds at this point.
            foreach (var (button, url) in new[] { ("btnDscLinkWin", "https://example.org/download/windows"), ("btnDscLinkMac", "https://example.org/download/mac"), ("BtnInfoPDF", "https://example.org/download/guide.pdf"), ("BtnInfoYTub", Settings.svSYS_SchoVideoLnkDesc) })
            {
                await On(() => Tap(Named<ImageButton>(page, button)));
                await WaitFor(() => Lines.Contains("browser: " + url));
            }
            // The three info labels must show the public user number, the user type and the login
            // name as stored in Settings.
            Assert.Equal(Settings.svSYSpub_PubPageUser.ToString(), await On(() => Named<Label>(page, "appUsrInfo_1").Text));
            Assert.Equal(Settings.svSYS_UsrTyp.ToString(), await On(() => Named<Label>(page, "appUsrInfo_2").Text));
            Assert.Equal(Settings.svSYS_LoginUsrNam, await On(() => Named<Label>(page, "appUsrInfo_3").Text));
            Assert.Equal(App.lastUpd, await On(() => Named<Label>(page, "applastUpd").Text));
            string version = await On(() => Named<Label>(page, "AppVer").Text);
            // The version label must contain both the app's version string and its build string,
            // each in its own format.
            Assert.Contains("V " + Xamarin.Essentials.AppInfo.VersionString, version);
            Assert.Contains("B ( " + Xamarin.Essentials.AppInfo.BuildString + " )", version);

            // PgInfo opens the help for this page, and its caption label must name the settings
            // screen.
            await On(() => Tap(Named<ImageButton>(page, "PgInfo")));
            var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            Assert.Equal("إعدادات التطبيق", await On(() => Named<Label>(help, "lblCurOpXno").Text));
            await On(() => Tap(Named<ImageButton>(help, "arr2back")));
            // Back from help must return to this same SettingsPage instance, and back again to the
            // original LoginPage.
            await WaitFor(() => StandIn.CurrentPage == page);
            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage == login);
        }
    }

    public class HelpTests
    {
        /// <summary>
        /// Base path of the guide rows for App.GuideSys. Appending a page key gives that page's
        /// rows.
        /// </summary>
        static readonly string Guide = "/api/SpAppUseGuide/" + App.GuideSys + "/";

        /// <summary>
        /// Reads a page's guide straight from the backend, so the tests can compare against what
        /// the app stored.
        /// </summary>
        static async Task<List<sp_appUseGuide>> GuideOf(string page) =>
            Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_appUseGuide>>(await Backend(Guide + page));

        /// <summary>Opens the help of a page as its help button does: the guide is fetched, then AAPageInfo is pushed.</summary>
        static async Task<AAPageInfo> OpenHelp(string pageKey)
        {
            LoginPage login = await Launch();
            // The guide text is stored before AAPageInfo is created, so the new page has this
            // page's rows as soon as it appears.
            Settings.svDF_AppUseGuideStreem = await Backend(Guide + pageKey);
            await On(() => login.Navigation.PushModalAsync(new AAPageInfo(pageKey, "صفحة تجربة")));
            AAPageInfo help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            // The lambda yields null until the list's ItemsSource is set, so the page is returned
            // only after it is filled.
            await WaitFor(() => Named<ListView>(help, "ItemsListView").ItemsSource);
            return help;
        }

        /// <summary>What the row of an item shows: the labels of the cell its template gives.</summary>
        static List<string> RowTexts(ListView list, int index)
        {
            // TemplatedItems gives the cell built for that index from the list's template or
            // selector, so the texts are the ones the row shows.
            Cell cell = ((ITemplatedItemsView<Cell>)list).TemplatedItems[index];
            var texts = new List<string>();
            // Walks the logical children depth-first and collects each non-null Label text in tree
            // order.
            void Walk(Element e)
            {
                if (e is Label l && l.Text != null) texts.Add(l.Text);
                foreach (Element c in ((IElementController)e).LogicalChildren) Walk(c);
            }
            // The cast assumes the row's template produces a ViewCell.
            Walk(((ViewCell)cell).View);
            return texts;
        }

        [Fact]
        public async Task ReadingTheHelpShowsSystemThenUserEntriesInTheirTemplatesAndOpensTheVideo()
        {
            string note = "شرح مستخدم " + DateTime.Now.Ticks % 100000;
            // A user entry with a video link (the app itself never sends a link), stored through the stand-in.
            Assert.True(int.Parse(await Backend($"/api/SpQuraanABCSET/1/50/1/{App.GuideSys}/0/0/0/0/0/998/LoginPage/زائر/0/0/0/0/https:_:-:__:-:_youtu.be_:-:_guide{note.GetHashCode() & 0xffff}/{note}/2022-09-29/2022-09-29")) > 0);
            // The expected video is the lowest-Id LoginPage row whose LinkPath contains http, so
            // an earlier row with a link would come before the user's.
            string video = (await GuideOf("LoginPage")).Where(g => g.LinkPath.Contains("http")).OrderBy(g => g.Id).First().LinkPath;

            LoginPage login = await Launch();
            await On(() => Tap(Named<ImageButton>(login, "PgInfo")));
            AAPageInfo help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            var list = Named<ListView>(help, "ItemsListView");
            var rows = await WaitFor(() => list.ItemsSource?.Cast<sp_appUseGuide>().ToList());

            // Row 0 must be a system row, with DescBy 0, holding LoginPage's first guide text.
            Assert.Equal((int?)0, rows[0].DescBy);
            Assert.Equal("ادخل برقم حسابك وكلمة المرور، أو ادخل زائرا دون حساب.", rows[0].useNotX);
            // The list must already be ordered by DescBy, then ordX, then Id, which puts system
            // rows (0) before user rows (1).
            Assert.Equal(rows.OrderBy(r => r.DescBy).ThenBy(r => r.ordX).ThenBy(r => r.Id), rows);
            int mine = rows.FindIndex(r => r.useNotX == note);
            Assert.Equal((int?)1, rows[mine].DescBy);
            var resources = help.Resources;
            // The selector must give SrsTemplate for the system row and UsrTemplate for the user
            // row. Assert.Same checks the exact resource instances.
            var selector = (DataTemplateSelector)resources["PgInfoSrsUsrDataTemplateSelector"];
            Assert.Same(resources["SrsTemplate"], await On(() => selector.SelectTemplate(rows[0], list)));
            Assert.Same(resources["UsrTemplate"], await On(() => selector.SelectTemplate(rows[mine], list)));
            // RowTexts reads the built cells, so these checks show the user row displaying both
            // the note and the author name sent with it.
            Assert.Contains(rows[0].useNotX, await On(() => RowTexts(list, 0)));
            Assert.Contains(note, await On(() => RowTexts(list, mine)));
            Assert.Contains("زائر", await On(() => RowTexts(list, mine)));

            // YTubeLnk must open the video link found above.
            await On(() => Tap(Named<ImageButton>(help, "YTubeLnk")));
            await WaitFor(() => Lines.Contains("browser: " + video));
        }

        [Fact]
        public async Task PostingACommentStoresItInThatPagesGuide()
        {
            // A key built from the current ticks gives a page with no guide rows yet, so the
            // single-row check below sees only this post.
            string key = "HelpPost" + DateTime.Now.Ticks;
            AAPageInfo help = await OpenHelp(key);
            string note = "تعليق على الشاشة";

            await On(() =>
            {
                Named<Editor>(help, "EntNotX").Text = note;
                Named<Entry>(help, "EntDescByNam").Text = "سالم";
                // Index 1 of slcDescTyp must be stored as DescTyp 1.
                Named<Picker>(help, "slcDescTyp").SelectedIndex = 1;
            });
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(help, "SendIcn")));
            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ"));

            // Exactly one row must exist for the new key: the posted one, with DescBy 1 marking a
            // user entry.
            var row = Assert.Single(await GuideOf(key));
            Assert.Equal((note, "سالم", (int?)1, (int?)1), (row.useNotX, row.DescByNam, row.DescTyp, row.DescBy));
        }

        [Fact]
        public async Task TheEditorChangesTheTextOfTheTappedEntry()
        {
            string key = "HelpEdit" + DateTime.Now.Ticks;
            // Seeds a single row with old text under a fresh key, so the edit can be told apart
            // from a new post.
            Assert.True(int.Parse(await Backend($"/api/SpQuraanABCSET/1/50/1/{App.GuideSys}/0/0/0/0/0/998/{key}/-/0/0/0/0/-/نص قديم/2022-09-29/2022-09-29")) > 0);
            AAPageInfo help = await OpenHelp(key);
            var list = Named<ListView>(help, "ItemsListView");
            var row = await On(() => list.ItemsSource.Cast<sp_appUseGuide>().Single());

            await On(() =>
            {
                var name = Named<Entry>(help, "EntDescByNam");
                // Completing the name entry with this number must make the key entry visible. Only
                // that visibility is checked.
                name.Text = "711311";
                name.SendCompleted();
            });
            Assert.True(await On(() => Named<Entry>(help, "EntKeyX").IsVisible));
            // Tapping the row loads its text into the editor, so the send that follows edits this
            // row rather than adding one.
            await On(() => TapRow(list, row));
            Assert.Equal("نص قديم", await On(() => Named<Editor>(help, "EntNotX").Text));
            await On(() =>
            {
                Named<Editor>(help, "EntNotX").Text = "نص جديد";
                Named<Entry>(help, "EntKeyX").Text = "4321";
                Tap(Named<ImageButton>(help, "SendIcn"));
            });
            await WaitFor(() => Lines.Contains("alert: تنبيه | تم حفظ التعديل"));

            // The key still has one row, so the text was changed in place rather than added.
            Assert.Equal("نص جديد", Assert.Single(await GuideOf(key)).useNotX);
        }

        [Fact]
        public async Task TheEditorZoomsInAndOutAndBackCloses()
        {
            AAPageInfo help = await OpenHelp("HelpZoom");
            var editor = Named<Editor>(help, "EntNotX");
            Assert.False(help.ShwZoom);

            // Typing text turns ShwZoom on and sets the editor's HeightRequest to 300.
            await On(() => editor.Text = "نص");
            Assert.True(help.ShwZoom);
            Assert.Equal(300, await On(() => editor.HeightRequest));
            // ShwScreen toggles the zoom: the first tap turns it off and changes the height from
            // 300, the second turns it back on.
            await On(() => Tap(Named<ImageButton>(help, "ShwScreen")));
            await WaitFor(() => !help.ShwZoom);
            Assert.NotEqual(300, await On(() => editor.HeightRequest));
            await On(() => Tap(Named<ImageButton>(help, "ShwScreen")));
            await WaitFor(() => help.ShwZoom);

            await On(() => Tap(Named<ImageButton>(help, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as LoginPage);
        }
    }

    public class PrayerTests
    {
        static async Task<APopupPrayer> OpenPrayer()
        {
            LoginPage login = await Launch();
            // Waits until svSYS_DatSlct holds today in yyyy-MM-dd form, so the popup is expected
            // to open on today.
            await WaitFor(() => Settings.svSYS_DatSlct == DateTime.Today.ToString("yyyy-MM-dd"));
            await On(() => Tap(Named<ImageButton>(login, "PrayerLst")));
            return await WaitFor(() => TopPopup as APopupPrayer);
        }

        /// <summary>
        /// The label order matches Expected: seven times, then the Hijri month name and year. Trim
        /// drops padding, and a null text stays null.
        /// </summary>
        static Task<string[]> Shown(APopupPrayer popup) => On(() =>
            new[] { "Fajrbox", "Sunrisebox", "Zuhrbox", "Asrbox", "Sunsetbox", "MaghribBox", "Ishabox", "HjryDayM", "HjryDayY" }
                .Select(n => Named<Label>(popup, n).Text?.Trim()).ToArray());

        /// <summary>
        /// Turns a 24-hour backend time into the popup's 12-hour text by subtracting 12 from the
        /// hour and keeping the colon and minutes. For example, 15:15 gives 03:15. It is meant for
        /// afternoon and evening times, whose hour is 12 or more.
        /// </summary>
        static string Twelve(JToken t) => (int.Parse(((string)t).Substring(0, 2)) - 12).ToString("00") + ((string)t).Substring(2, 3);

        /// <summary>
        /// Takes the first three timings as they are and converts the last four through Twelve,
        /// then adds the Arabic Hijri month name and the Hijri year.
        /// </summary>
        static async Task<string[]> Expected(string city, string country, int method, DateTime day)
        {
            // The data array is indexed by day minus one, so the first of the month is element 0.
            JToken d = JObject.Parse(await Backend($"/v1/calendarByCity?city={city}&country={country}&method={method}&month={day.Month}&year={day.Year}"))["data"][day.Day - 1];
            JToken t = d["timings"];
            return new[] { ((string)t["Fajr"]).Substring(0, 5), ((string)t["Sunrise"]).Substring(0, 5), ((string)t["Dhuhr"]).Substring(0, 5),
                Twelve(t["Asr"]), Twelve(t["Sunset"]), Twelve(t["Maghrib"]), Twelve(t["Isha"]), (string)d["date"]["hijri"]["month"]["ar"], (string)d["date"]["hijri"]["year"] };
        }

        [Fact]
        public async Task TheDaysTimesShowForTheSavedCityAndAnotherCityGivesOthers()
        {
            try
            {
                (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_PrayerMethod, Settings.svSYS_HjryAddMin) = ("sanaa", "ye", 3, "0");
                APopupPrayer popup = await OpenPrayer();
                string[] sanaa = await Shown(popup);
                Assert.Equal(await Expected("sanaa", "ye", 3, DateTime.Today), sanaa);
                // Maps today's weekday to the Arabic name the popup must hold, with Saturday as
                // the remaining arm.
                Assert.Equal(DateTime.Today.DayOfWeek switch
                {
                    DayOfWeek.Sunday => "الأحد", DayOfWeek.Monday => "الاثنين", DayOfWeek.Tuesday => "الثلاثاء", DayOfWeek.Wednesday => "الاربعاء",
                    DayOfWeek.Thursday => "الخميس", DayOfWeek.Friday => "الجمعة", _ => "السبت",
                }, popup.DayXnaM);
                // With an adjustment of 0, the popup's Hijri day must equal the Umm al-Qura
                // calendar's day of month for today.
                Assert.Equal(new System.Globalization.UmAlQuraCalendar().GetDayOfMonth(DateTime.Today), popup.HjryDayGetN);

                (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry) = ("aden", "ye");
                popup = await OpenPrayer();
                string[] aden = await Shown(popup);
                Assert.Equal(await Expected("aden", "ye", 3, DateTime.Today), aden);
                // Only the seven times are compared across the cities, since both cities share the
                // same Hijri month and year.
                Assert.NotEqual(sanaa.Take(7), aden.Take(7));

                (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry) = ("atlantis", "xx");
                // For an unknown city, once IsBusy ends every label must be empty or null.
                popup = await OpenPrayer();
                await WaitFor(() => !popup.IsBusy);
                Assert.All(await Shown(popup), s => Assert.True(string.IsNullOrEmpty(s)));
            }
            finally
            {
                // Closes any popup left open before shutting down, then restores the default city,
                // country and method.
                await On(() => PopupNavigation.Instance.PopAllAsync());
                await StandIn.ShutdownAsync();
                (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_PrayerMethod) = ("sanaa", "ye", 3);
            }
        }

        [Fact]
        public async Task ChoosingAnotherDateShowsThatDaysTimesAlsoOnReopening()
        {
            (Settings.svSYS_PrayerCity, Settings.svSYS_PrayerCountry, Settings.svSYS_PrayerMethod, Settings.svSYS_HjryAddMin) = ("sanaa", "ye", 3, "0");
            APopupPrayer popup = await OpenPrayer();

            // Picking a fixed past date must switch the popup to that day. The expected values
            // below are fixed for sanaa with method 3.
            await On(() => Named<DatePicker>(popup, "slcDat").Date = new DateTime(2022, 9, 29));

            // Times after noon appear in 12-hour form, for example 03:15, as in Twelve.
            Assert.Equal(new[] { "04:42", "05:53", "11:54", "03:15", "05:54", "05:54", "07:01", "رَبيع الأوَّل", "1444" }, await Shown(popup));
            Assert.Equal(3, popup.HjryDayGetN);
            Assert.Equal("الخميس", popup.DayXnaM);

            // Closed and opened again, the picker shows the picked day beside that day's times.
            await On(() => Tap(Named<ImageButton>(popup, "arr2back")));
            await WaitFor(() => TopPopup == null);
            // Reopens from the LoginPage left current after the popup closed.
            await On(() => Tap(Named<ImageButton>((LoginPage)StandIn.CurrentPage, "PrayerLst")));
            popup = await WaitFor(() => TopPopup as APopupPrayer);
            // The reopened picker must keep the picked date, and the first time must still be that
            // day's Fajr.
            Assert.Equal(new DateTime(2022, 9, 29), await On(() => Named<DatePicker>(popup, "slcDat").Date));
            Assert.Equal("04:42", (await Shown(popup))[0]);
            await On(() => PopupNavigation.Instance.PopAllAsync());
        }

        [Fact]
        public async Task CloseShutsThePopup()
        {
            APopupPrayer popup = await OpenPrayer();

            await On(() => Tap(Named<ImageButton>(popup, "arr2back")));

            await WaitFor(() => TopPopup == null);
            // The last popup log line must report APopupPrayer closing.
            Assert.Equal("popup closed: APopupPrayer", Lines.Last(l => l.StartsWith("popup")));
        }
    }
}
