/*
 * Tests Op_page_9 by comparing its captions, rows, counts and sums with SpAdABCGet ops 161, 162
 * and 31, read directly through Get. The page is reached either by tapping op 9 on the menu or by
 * pushing Op_page_9 over the menu after storing the op 10/9 stream. Both ways end in Settled,
 * since several loads start as the page opens. The sort checks read the list in the same On call
 * as the slcAZtyp change, so the list must already be reordered without waiting for a load.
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
    /// <summary>Op_page_9, the letter and word statistics by type (op 9 on the menu).</summary>
    public class StatisticsTests
    {
        [Fact]
        public async Task PickingATypeAppliesItsCaptionsAndLoadsItsSortedListWithCountAndSums()
        {
            // Op 161 with sura 0 gives the letter rows for the whole mushaf.
            var letters = await Get(161);
            var page = await OpenFromMenu();
            await Settled(page, letters.Count);
            var types = Named<Picker>(page, "slcXtypX");

            await On(() => types.SelectedIndex = 1);          // a word across the suras: waits for a word

            await WaitFor(() => page.XtpCap_1 == "السورة");
            Assert.Equal(new[] { "التكرار", "في الألف", "-" }, new[] { page.XtpCap_2, page.XtpCap_3, page.XtpCap_4 });
            Assert.False(page.ShwSuraID);
            Assert.True(page.ShwOrdWay);
            // Until a word is picked, the list stays null and the first sum stays 0.
            Assert.Null(await On(() => Named<ListView>(page, "ItemsListView").ItemsSource));
            Assert.Equal(0, page.APIsumB);

            await On(() => types.SelectedIndex = 0);          // letter frequency: loads at once

            await WaitFor(() => page.ListRCcnt == letters.Count);
            Assert.Equal(new[] { "الحرف", "العدد", "في المكية", "في المدنية" }, new[] { page.XtpCap_1, page.XtpCap_2, page.XtpCap_3, page.XtpCap_4 });
            Assert.True(page.ShwSuraID);
            // The letters must be listed by INTX_I, then STRX_Q.
            Assert.Equal(letters.OrderBy(r => r.INTX_I).ThenBy(r => r.STRX_Q).Select(r => r.STRX_A), await Rows(page));
            Assert.Equal("( " + letters.Count + " )", await On(() => Named<Label>(page, "ListCnt").Text));
            // APIsumB must be the fixed whole-mushaf total 325386, the same value the help test
            // waits for. APIsumC and APIsumD must be the sums of INTX_G and INTX_H.
            Assert.Equal(new[] { 325386, letters.Sum(r => r.INTX_G), letters.Sum(r => r.INTX_H) }, new[] { page.APIsumB, page.APIsumC, page.APIsumD });
        }

        [Fact]
        public async Task FilteringBySuraReloadsItsLettersAndTheSortsChangeWithoutANewRequest()
        {
            var letters = await Get(161, 108);
            var page = await Open();

            // The sura is picked by finding INTX_A 108 among the picker's items rather than by a
            // fixed position.
            await On(() => { var p = Named<Picker>(page, "slcSuraID"); p.SelectedIndex = p.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(s => s.INTX_A == 108); });

            await WaitFor(() => page.ListRCcnt == letters.Count);
            Assert.Equal(letters.OrderBy(r => r.INTX_I).ThenBy(r => r.STRX_Q).Select(r => r.STRX_A), await Rows(page));
            // With a sura picked, APIsumB and APIsumC must both be the sum of INTX_F, and APIsumD
            // must be 0.
            Assert.Equal(new[] { letters.Sum(r => r.INTX_F), letters.Sum(r => r.INTX_F), 0 }, new[] { page.APIsumB, page.APIsumC, page.APIsumD });

            // Index 0 of slcAZtyp sorts by STRX_Q alone, and index 1 by INTX_I descending, then
            // STRX_Q.
            var az = await On(() => { Named<Picker>(page, "slcAZtyp").SelectedIndex = 0; return Current(page); });
            Assert.Equal(letters.OrderBy(r => r.STRX_Q).Select(r => r.STRX_A), az);
            var often = await On(() => { Named<Picker>(page, "slcAZtyp").SelectedIndex = 1; return Current(page); });
            Assert.Equal(letters.OrderByDescending(r => r.INTX_I).ThenBy(r => r.STRX_Q).Select(r => r.STRX_A), often);
            Assert.Equal(("ن", 5), (often[0], letters.Single(r => r.STRX_A == "ن").INTX_F));   // the most frequent letter first
            Assert.Equal("( " + letters.Count + " )", await On(() => Named<Label>(page, "ListCnt").Text));
        }

        [Fact]
        public async Task FindingWordsByAFragmentAndPickingOneShowsItAcrossTheSuras()
        {
            // Op 31 finds the words that contain the typed fragment.
            var found = await Get(31, 0, "رحمن");
            var page = await Open();
            await On(() => Named<Picker>(page, "slcXtypX").SelectedIndex = 1);
            await WaitFor(() => page.XtpCap_1 == "السورة");
            var words = Named<Picker>(page, "slcFindX");

            await On(() => { var e = Named<Entry>(page, "entFind"); e.Text = "رحمن"; e.SendCompleted(); });

            await WaitFor(() => page.ShwXpik && words.IsVisible);
            var items = await On(() => words.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList());
            // The picker must list the found words ordered by STRX_A.
            Assert.Equal(found.Select(w => w.STRX_A).OrderBy(w => w), items.Select(w => w.STRX_A));

            var word = items.First(w => w.STRX_Q == "الرحمن");
            // Op 162 gives the suras that hold the chosen word, with the word's count per sura in
            // INTX_F.
            var suras = await Get(162, 0, word.STRX_A);
            await On(() => words.SelectedIndex = items.IndexOf(word));

            await WaitFor(() => page.ListRCcnt == suras.Count);
            Assert.Equal(word.STRX_A, await On(() => Named<Label>(page, "EntslcFindX").Text));
            Assert.True(page.FindShwX);
            // After a word is picked, the find entry must be emptied and the chosen word shown in
            // EntslcFindX.
            Assert.Equal("", await On(() => Named<Entry>(page, "entFind").Text));
            Assert.Equal(suras.OrderBy(r => r.INTX_I).ThenBy(r => r.STRX_Q).Select(r => r.STRX_A), await Rows(page));
            // The chosen word must appear in 17 suras with a total of 45.
            Assert.Equal((17, 45), (suras.Count, page.APIsumB));

            var often = await On(() => { Named<Picker>(page, "slcAZtyp").SelectedIndex = 1; return Current(page); });
            Assert.Equal("مريم", often[0]);                   // the sura where the word is most frequent (11) first
            Assert.Equal(11, suras.Single(r => r.STRX_A == "مريم").INTX_F);
        }

        [Fact]
        public async Task AnEmptyOrUnknownFragmentSaysSoAndListsNothing()
        {
            var page = await Open();
            var entry = Named<Entry>(page, "entFind");

            // An empty fragment and a fragment with no match each raise their own alert.
            await On(() => { entry.Text = ""; entry.SendCompleted(); });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | لم تقم بتحديد جزء من كلمة")));

            await On(() => { entry.Text = "ظظظظ"; entry.SendCompleted(); });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ |  البيانات غير متوفرة لعنصر البحث")));
            // The failed search must leave the word picker hidden and without items.
            Assert.False(page.ShwXpik);
            Assert.Null(await On(() => Named<Picker>(page, "slcFindX").ItemsSource));
        }

        [Fact]
        public async Task HelpShowsThePagesGuideAndBackReturnsToTheMenu()
        {
            var fatiha = await Get(161, 1);
            var page = await Open();
            var suras = Named<Picker>(page, "slcSuraID");
            await On(() => suras.SelectedIndex = 0);
            // Index 0 is the first sura. The wait ends when its letter total replaces the
            // whole-mushaf total.
            await WaitFor(() => page.APIsumB == fatiha.Sum(r => r.INTX_F));

            await On(() => Tap(Named<ImageButton>(page, "PgInfo")));

            var guide = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            Assert.False(string.IsNullOrEmpty(Settings.svDF_AppUseGuideStreem));
            await On(() => guide.Navigation.PopModalAsync());
            await WaitFor(() => page.APIsumB == 325386);      // back on the page: the whole mushaf again, with no sura picked
            Assert.Equal(-1, await On(() => suras.SelectedIndex));

            await On(() => Tap(Named<ImageButton>(page, "arr2back")));

            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        // ---- steps ----

        /// <summary>Logs in as the publisher, closes the account's popups and taps the statistics op on the menu.</summary>
        static async Task<Op_page_9> OpenFromMenu()
        {
            Op_page_0 menu = await MenuTests.OpenMenu(1, 1);
            return await TapOp<Op_page_9>(menu, 9);
        }

        /// <summary>Opens the page over the menu as Op_page_0 does, after its prefetch of op 10/9, and waits for the letters.</summary>
        static async Task<Op_page_9> Open()
        {
            // The letter count is read before launching, so Settled knows how many rows mark a
            // finished load.
            int count = (await Get(161)).Count;
            LoginPage login = await MenuTests.Start();
            Op_page_0 menu = await MenuTests.Enter(login, "1", "1");
            // Pops the account's popups without animation so the menu is the page being pushed
            // over.
            await StandIn.RunOnMainAsync((Func<Task>)(() => PopupNavigation.Instance.PopAllAsync(false)));
            // Stores the op 10/9 stream as Op_page_0 would, before the page is created.
            Settings.svDF_XTyp10x9_Streem = await Backend(MenuTests.Path(10, 9));
            await On(() => menu.Navigation.PushModalAsync(new Op_page_9()));
            var page = await WaitFor(() => StandIn.CurrentPage as Op_page_9);
            await Settled(page, count);
            return page;
        }

        /// <summary>Waits for the page's opening loads (OnAppearing, the type picker's own handler and the first layout each start one) to be over.</summary>
        static async Task Settled(Op_page_9 page, int count)
        {
            // The first wait needs the full row count, DirRunLoad set and IsBusy clear. The pause
            // gives any later load time to start, and the second wait checks again once it ends,
            // so a quiet moment between two loads is not taken as the end.
            await WaitFor(() => page.ListRCcnt == count && page.DirRunLoad && !page.IsBusy);
            await Task.Delay(500);
            await WaitFor(() => page.ListRCcnt == count && !page.IsBusy);
        }

        /// <summary>
        /// Only op, sura and the text argument vary. The other path segments are fixed, and the
        /// text is URL-escaped so Arabic fragments survive the path.
        /// </summary>
        static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a = 0, string sA = "A") =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend(
                $"/api/SpAdABCGet/1/{op}/{a}/0/0/0/0/{Uri.EscapeDataString(sA)}/B/C/D/E/2024-05-01/2024-05-01/1"));

        /// <summary>
        /// Reads the list directly, so callers run it inside On, as Rows does.
        /// </summary>
        static List<string> Current(Op_page_9 page) =>
            Named<ListView>(page, "ItemsListView").ItemsSource.Cast<sp_MobApp_ABC_Get>().Select(r => r.STRX_A).ToList();

        static Task<List<string>> Rows(Op_page_9 page) => On(() => Current(page));
    }
}
