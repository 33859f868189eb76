/*
 * Drives the analysis page Op_page_2 through its UI and checks what it shows against the same
 * backend data, fetched directly through MenuTests.Get. Each test opens the page, either by the
 * menu tap or by pushing it modally over a logged-in menu, and waits for the 114-row sura table
 * that the page loads first. It then acts through PickType, picker indices and image-button taps.
 * Rows reads the first-column strings in display order, so each expected list is sorted by the
 * same keys the page is expected to use: STRX_Q, or INTX_I then STRX_Q. UI reads and writes go
 * through On, and settled state is awaited with WaitFor.
 */
using Android.App;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    /// <summary>Op_page_2, the analysis tables by type (op type 2 on the menu).</summary>
    public class AnalysisTests
    {
        [Fact]
        public async Task OpeningFromTheMenuLoadsTheSurasWithTheirCountAndColumnSums()
        {
            // Fetched before the page opens, so the expected rows and sums come from the same
            // backend data the page reads.
            var suras = await MenuTests.Get(9);

            var page = await OpenFromMenu();

            Assert.Equal("( 114 )", await On(() => Named<Label>(page, "ListCnt").Text));
            Assert.Equal(suras.Select(s => s.STRX_A), await Rows(page));
            Assert.Equal("الســـور", await On(() => Named<Button>(page, "btnSlcXtypX").Text));
            Assert.Equal(new[] { "السورة", "الآيات", "الكلمات", "الأحرف" }, new[] { page.XtpCap_1, page.XtpCap_2, page.XtpCap_3, page.XtpCap_4 });
            // The first expected total is a fixed number and the other four are column sums.
            // ListTotF is paired with the INTX_F sum and ListTotE with the INTX_E sum, so both
            // arrays list F before E.
            Assert.Equal(new[] { 6236, suras.Sum(s => s.INTX_C), suras.Sum(s => s.INTX_D), suras.Sum(s => s.INTX_F), suras.Sum(s => s.INTX_E) },
                new[] { page.ListTotB, page.ListTotC, page.ListTotD, page.ListTotF, page.ListTotE });
        }

        [Fact]
        public async Task PickingATypeAppliesItsCaptionsAndOptionsAndLoadsItAtOnce()
        {
            var page = await Open();
            // Fetched before type 5 is picked, so the expected order and the INTX_B total are
            // ready when the 200 rows arrive.
            var top = await MenuTests.Get(47);

            await PickType(page, 5);

            // Waiting on the row count rather than on the caption makes sure the type's rows have
            // loaded, not just its heading.
            await WaitFor(() => page.ListRCcnt == 200);
            Assert.Equal("الأكثر تكرارا", await On(() => Named<Button>(page, "btnSlcXtypX").Text));
            Assert.Equal(new[] { "الكلمة", "التكرار", "عدد السور", "-" }, new[] { page.XtpCap_1, page.XtpCap_2, page.XtpCap_3, page.XtpCap_4 });
            Assert.True(page.ShwOrdWay);
            Assert.False(page.ShwSuraID);
            Assert.False(page.ShwListPikr);
            // The default sort is STRX_Q ascending, so the expected list is ordered the same way
            // before it is projected to STRX_A.
            Assert.Equal(top.OrderBy(r => r.STRX_Q).Select(r => r.STRX_A), await Rows(page));
            Assert.Equal(top.Sum(r => r.INTX_B), page.ListTotB);
        }

        [Fact]
        public async Task ATypeThatWaitsForASuraShowsNoRowsOrSumsOfThePreviousType()
        {
            var page = await Open();
            await PickType(page, 5);
            await WaitFor(() => page.ListRCcnt == 200);
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 1);

            await PickType(page, 3);

            // Type 3 shows the sura picker and loads nothing until a sura is chosen, so ShwSuraID
            // is the state to wait on here.
            await WaitFor(() => page.ShwSuraID);
            Assert.Equal("في السورة", page.XtpCap_2);
            Assert.Null(await On(() => Named<ListView>(page, "ItemsListView").ItemsSource));
            Assert.Equal("", await On(() => Named<Label>(page, "ListCnt").Text));
            // All five totals are expected back at zero, not left at the previous type's sums.
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { page.ListTotB, page.ListTotC, page.ListTotD, page.ListTotF, page.ListTotE });
        }

        [Fact]
        public async Task TheLongListsAskFirstAndLoadOnlyWhenAccepted()
        {
            var page = await Open();

            await PickType(page, 1);              // every word: declined

            // Only the start of the alert line is matched; the rest of the message text is not
            // checked.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | لقد اخترت عرض جميع الكلمات")));
            await Task.Delay(500);                // declining sends nothing, so there is no reply to wait for
            Assert.Null(await On(() => Named<ListView>(page, "ItemsListView").ItemsSource));
            Assert.Equal(0, page.ListRCcnt);

            // The reply is set before type 6 is picked, so the confirmation that pick raises is
            // accepted; the earlier pick had no reply set and was declined.
            Answer("نعم");
            await PickType(page, 6);              // words that occur once: accepted

            await WaitFor(() => page.ListRCcnt > 0);
            // The accepted path still logs the size warning, and only its prefix is checked.
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | عدد الكلمات كبير 8000"));
            var once = await MenuTests.Get(48);
            Assert.Equal(once.Count, page.ListRCcnt);
            Assert.Equal("( " + once.Count + " )", await On(() => Named<Label>(page, "ListCnt").Text));
            // Only the first 20 rows are compared because the list is long; they are ordered by
            // STRX_Q like the other types.
            Assert.Equal(once.OrderBy(r => r.STRX_Q).Take(20).Select(r => r.STRX_A), (await Rows(page)).Take(20));
        }

        [Fact]
        public async Task PickingASuraLoadsItsWordsAndTheSortChangesWithoutANewRequest()
        {
            var page = await Open();
            var words = await MenuTests.Get(17, 112);
            await PickType(page, 3);

            // The sura is found by its INTX_A of 112 in the picker's own items, so the chosen
            // index does not depend on the order of the picker's items.
            await On(() => { var p = Named<Picker>(page, "slcSuraID"); p.SelectedIndex = p.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(s => s.INTX_A == 112); });

            await WaitFor(() => page.ListRCcnt == words.Count);
            Assert.Equal("الإخلاص", await On(() => Named<Label>(page, "LblSura4Scp").Text));
            Assert.Equal(words.OrderBy(r => r.STRX_Q).Select(r => r.STRX_A), await Rows(page));
            Assert.Equal(words.Sum(r => r.INTX_B), page.ListTotB);

            var resorted = await On(() =>           // the rows change within the tap: no request is awaited
            {
                Named<Picker>(page, "slcAZtyp").SelectedIndex = 1;
                return Named<ListView>(page, "ItemsListView").ItemsSource.Cast<sp_MobApp_ABC_Get>().Select(r => r.STRX_A).ToList();
            });
            // Sort index 1 orders by INTX_I descending and breaks ties with STRX_Q. The count
            // label is unchanged because only the order changed.
            Assert.Equal(words.OrderByDescending(r => r.INTX_I).ThenBy(r => r.STRX_Q).Select(r => r.STRX_A), resorted);
            Assert.Equal("( " + words.Count + " )", await On(() => Named<Label>(page, "ListCnt").Text));
        }

        [Fact]
        public async Task CopyingPutsTheTableOnTheClipboardWithAPreviewAndASnackBar()
        {
            // The copy-preview setting is global, so its value is saved here and restored in
            // finally.
            bool preview = Settings.svSYS_ShwCpyB4Cpy;
            try
            {
                Settings.svSYS_ShwCpyB4Cpy = true;
                var page = await Open();

                await On(() => Tap(Named<ImageButton>(page, "btnCpy")));

                // Waits for the snackbar line, then checks that the preview alert was logged as
                // well.
                await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز")));
                Assert.Contains(Lines, l => l.StartsWith("alert: عرض ما تم نسخه"));
                string text = await Xamarin.Essentials.Clipboard.GetTextAsync();
                Assert.Contains("السورة | الآيات | الكلمات | الأحرف", text);
                // A sura row is expected with its cells separated by pipes, in the same order as
                // the header line above it.
                Assert.Contains("الفاتحة ||   | 7 | 29 |", text);
                Assert.Contains("--- عدد<(( ( 114 ) ))> السجلات ---", text);
            }
            finally
            {
                Settings.svSYS_ShwCpyB4Cpy = preview;
            }
        }

        [Fact]
        public async Task ATypesInfoOpensAndClosesAndGoesWithAnotherType()
        {
            var types = await MenuTests.Get(10, 2);
            // Type 3 is given a known info text and the list is passed to Open as the prefetched
            // stream, so the info panel's text is predictable.
            types.Single(t => t.INTX_A == 3).STRX_I = "كلمات السورة مع تكرارها";
            var page = await Open(JsonConvert.SerializeObject(types));
            // The panel is reached as the grandparent of its hide button, so this cast depends on
            // that nesting in the layout.
            var panel = (Frame)Named<ImageButton>(page, "XtypPkrInfohid").Parent.Parent;
            var info = Named<ImageButton>(page, "BtnSlcXtypXInfo");
            await PickType(page, 3);
            await WaitFor(() => info.IsVisible);

            await On(() => Tap(info));

            await WaitFor(() => panel.IsVisible);
            Assert.Equal("كلمات السورة مع تكرارها", page.XtypPkrXInfo);

            await On(() => Tap(Named<ImageButton>(page, "XtypPkrInfohid")));
            await WaitFor(() => !panel.IsVisible);

            await On(() => Tap(info));
            await WaitFor(() => panel.IsVisible);
            // Picking type 5 while the panel is open is expected to hide both the info button and
            // the panel.
            await PickType(page, 5);
            await WaitFor(() => page.SlcXtypXCAP == "الأكثر تكرارا");
            Assert.False(await On(() => info.IsVisible));
            Assert.False(await On(() => panel.IsVisible));
        }

        [Fact]
        public async Task HelpShowsThePagesGuideAndBackReturnsToTheMenu()
        {
            var page = await Open();
            await PickType(page, 3);
            await WaitFor(() => page.ShwSuraID);

            await On(() => Tap(Named<ImageButton>(page, "PgInfo")));

            // WaitFor returns the page once it is not null, which gives the guide page to close.
            var guide = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            Assert.False(string.IsNullOrEmpty(Settings.svDF_AppUseGuideStreem));
            await On(() => guide.Navigation.PopModalAsync());
            await WaitFor(() => page.ListRCcnt == 114);          // back on the page: the sura table again, under its own heading
            Assert.Equal("الســـور", page.SlcXtypXCAP);
            Assert.False(page.ShwSuraID);

            await On(() => Tap(Named<ImageButton>(page, "arr2back")));

            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        // ---- steps ----

        /// <summary>Logs in as the publisher, closes the account's popups and taps the analysis op on the menu.</summary>
        static async Task<Op_page_2> OpenFromMenu()
        {
            Op_page_0 menu = await MenuTests.OpenMenu(1, 1);
            var page = await TapOp<Op_page_2>(menu, 2);
            await WaitFor(() => page.ListRCcnt == 114);
            return page;
        }

        /// <summary>Opens the page over the menu as Op_page_0 does, after its prefetch of op 10/2 (or the given types).</summary>
        static async Task<Op_page_2> Open(string types = null)
        {
            // Each call starts again from the login page, so every test enters its own menu.
            LoginPage login = await MenuTests.Start();
            Op_page_0 menu = await MenuTests.Enter(login, "1", "1");
            // Popups shown after entry are closed on the main thread, so none of them sits above
            // the page pushed next.
            await StandIn.RunOnMainAsync((Func<Task>)(() => PopupNavigation.Instance.PopAllAsync(false)));
            // The page reads its type list from this setting, which Op_page_0 fills by
            // prefetching. Here it gets the caller's JSON or else the backend's list.
            Settings.svDF_XTyp10x2_Streem = types ?? await Backend(MenuTests.Path(10, 2));
            await On(() => menu.Navigation.PushModalAsync(new Op_page_2()));
            var page = await WaitFor(() => StandIn.CurrentPage as Op_page_2);
            // Waiting for 114 rows makes sure the first load has finished before the test acts.
            await WaitFor(() => page.ListRCcnt == 114);
            return page;
        }

        /// <summary>Opens the type list and taps the type with this id.</summary>
        static async Task PickType(Op_page_2 page, int id)
        {
            await On(() => Tap(Named<Button>(page, "btnSlcXtypX")));
            var list = Named<ListView>(page, "ItemsListVPikr");
            // A row is tapped only after the picker is both flagged and visible.
            await WaitFor(() => page.ShwListPikr && list.IsVisible);
            await On(() => TapRow(list, list.ItemsSource.Cast<sp_MobApp_ABC_Get>().Single(t => t.INTX_A == id)));
            // Returning only after the picker closes lets the caller then wait on the picked
            // type's own load.
            await WaitFor(() => !page.ShwListPikr);
        }

        /// <summary>
        /// Reads the list on the UI thread and returns each row's STRX_A in display order.
        /// </summary>
        static Task<List<string>> Rows(Op_page_2 page) =>
            On(() => Named<ListView>(page, "ItemsListView").ItemsSource.Cast<sp_MobApp_ABC_Get>().Select(r => r.STRX_A).ToList());
    }
}
