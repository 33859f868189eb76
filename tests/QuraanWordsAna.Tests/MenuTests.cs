/*
 * Tests the operations menu Op_page_0 that opens after a login. Data is seeded into the local
 * backend process through its SET route and read back through its GET route, then compared with
 * what the menu shows and stores in Settings. Tests reach the menu through Start, Enter or
 * OpenMenu; OpenMenu uses backend counts to predict how many popups the account receives, waits
 * for exactly that many, then clears them. The helpers at the end are internal so that
 * MessageTests can reuse them.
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
    /// <summary>Op_page_0, the operations menu a logged-in user sees.</summary>
    public class MenuTests
    {
        [Fact]
        public async Task OpeningTheMenuShowsTheCountsAndTheWaitingMessageAndQuestionnaire()
        {
            // A new visitor gets a fresh public user id, so the data seeded next is the only data
            // that user owns.
            LoginPage login = await Start(newVisitor: true);
            int me = Settings.svSYSpub_PubPageUser;
            await Set(2, new[] { 7, me, 0, 0, 0, 1, 0 }, "ملاحظة");              // a note of my own
            await Set(12, new[] { me, 0, 0, 0, 0, 0, 0 }, "-", "بحثي");         // a comparison search of my own

            // Minus one cannot come from the backend, so the zero asserted below proves the menu
            // wrote its own count.
            Settings.svSYS_SpSrch3Cnt = -1;

            Op_page_0 menu = await Enter(login);

            // The own word-search button must end up hidden because this user has none, which
            // leaves a count of 0.
            await WaitFor(() => !Named<ImageButton>(menu, "srchx3Sp").IsVisible);   // the last of the six counts
            Assert.True(await On(() => Named<ImageButton>(menu, "refxSp").IsVisible && Named<ImageButton>(menu, "srchxSp").IsVisible));
            Assert.Equal(1, Settings.svSYS_SpWOxRefNo);
            Assert.Equal(1, Settings.svSYS_SpSrchNo);
            Assert.Equal(0, Settings.svSYS_SpSrch3Cnt);
            // Public counts are compared with backend ops 27, 41 and 60 rather than with
            // constants, so they hold whatever public data earlier tests have added.
            Assert.Equal(await Count(27), Settings.svSYS_PubWOxRefNo);
            Assert.Equal(await Count(41), Settings.svSYS_PubSrchNo);
            Assert.Equal(await Count(60), Settings.svSYS_PubSrch3Cnt);
            // The public references button must be visible exactly when the public reference count
            // is above zero.
            Assert.Equal(Settings.svSYS_PubWOxRefNo > 0, await On(() => Named<ImageButton>(menu, "refxPub").IsVisible));

            // A new visitor is expected to get a message popup holding one greeting message, and
            // then a questionnaire popup.
            var message = await WaitFor(() => PopupNavigation.Instance.PopupStack.OfType<APopupMsgAlarm>().FirstOrDefault());
            Assert.Equal("مرحبا", await On(() => Named<CarouselView>(message, "ItemsListView").ItemsSource.Cast<sp_MobApp_ABC_Get>().Single().STRX_A));
            await WaitFor(() => PopupNavigation.Instance.PopupStack.OfType<APopupQuestionnaire>().FirstOrDefault());
        }

        [Fact]
        public async Task ChoosingAnOperationPrefetchesWhatItNeedsAndOpensItsPage()
        {
            // Emptying this cache first means the later Contains check proves that tapping
            // operation 2 fetched it.
            Settings.svDF_XTyp10x2_Streem = "";
            Op_page_0 menu = await OpenMenu(1, 1);
            var list = Named<ListView>(menu, "ItemsListView");
            var rows = await WaitFor(() => list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList());
            // The account's operations arrive in this order: 1 to 13, then 16 and 17, with no 14
            // or 15.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 16, 17 }, rows.Select(r => r.INTX_B));

            // Tapping operation 2 must open Op_page_2, store the operation's display name, fill
            // the prefetched list and clear the row selection.
            await On(() => TapRow(list, rows.Single(r => r.INTX_B == 2)));

            await WaitFor(() => StandIn.CurrentPage as Op_page_2);
            Assert.Equal("جداول الإحصاء", Settings.svDF_OpraTYPNamShW);
            Assert.Contains("إحصاء السور", Settings.svDF_XTyp10x2_Streem);
            Assert.Null(await On(() => list.SelectedItem));

            // After returning to the menu, operation 1 must open its own page as well.
            await On(() => menu.Navigation.PopModalAsync());
            await On(() => TapRow(list, list.ItemsSource.Cast<sp_MobApp_ABC_Get>().Single(r => r.INTX_B == 1)));

            await WaitFor(() => StandIn.CurrentPage as Op_page_1);
        }

        [Fact]
        public async Task AnOperationThisVersionHasNoPageForShowsTheOperationMissingAlert()
        {
            Op_page_0 menu = await OpenMenu(1, 1);
            // A row for operation 14 is appended to the cached list, since the line above showed
            // the account lacks it, and a new Op_page_0 is pushed so that it reads the altered
            // cache.
            var ops = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_AppUsrOpSStreem);
            ops.Add(new sp_MobApp_ABC_Get { INTX_A = 14, INTX_B = 14, STRX_A = "عملية أحدث من التطبيق", STRX_B = "-" });
            Settings.svDF_AppUsrOpSStreem = JsonConvert.SerializeObject(ops);
            await On(() => menu.Navigation.PopModalAsync());
            await On(() => StandIn.CurrentPage.Navigation.PushModalAsync(new Op_page_0(1, 2)));   // as LoginPage does
            menu = await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            var list = Named<ListView>(menu, "ItemsListView");
            var newer = await WaitFor(() => list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().FirstOrDefault(r => r.INTX_B == 14));

            await On(() => TapRow(list, newer));

            // Tapping that row must raise the missing-operation alert and keep the menu on top.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه!! |") && l.Contains("العملية غير موجودة")));
            Assert.Same(menu, StandIn.CurrentPage);
        }

        [Fact]
        public async Task MyAndPublicReferencesOpenTheReferenceList()
        {
            LoginPage login = await Start();
            // Both notes belong to account 1 and differ in their first int (11 and 12) and third
            // int (0 and 1); the test later looks for the first in the own list and the second in
            // the public list.
            await Set(2, new[] { 11, 1, 0, 5, 0, 1, 0 }, "ملاحظة خاصة");
            await Set(2, new[] { 12, 1, 1, 5, 0, 1, 0 }, "ملاحظة عامة");
            Op_page_0 menu = await OpenMenu(1, 1, login);
            await WaitFor(() => Named<ImageButton>(menu, "refxSp").IsVisible && Named<ImageButton>(menu, "refxPub").IsVisible);

            await On(() => Tap(Named<ImageButton>(menu, "refxSp")));

            // The own-references button opens APopupRefXList with its own title, and the rows it
            // loaded are cached in svDF_ABC_R_Streem.
            var mine = await WaitFor(() => StandIn.CurrentPage as APopupRefXList);
            Assert.Equal("مرجعياتي", mine.PgShwNam);
            Assert.Contains(JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem), r => r.INTX_A == 11 && r.INTX_C == 1);

            await On(() => menu.Navigation.PopModalAsync());
            await On(() => Tap(Named<ImageButton>(menu, "refxPub")));

            // The p != mine check skips the first list page in case it is still the current page.
            var pub = await WaitFor(() => StandIn.CurrentPage is APopupRefXList p && p != mine ? p : null);
            Assert.Equal("مرجعيات عامة", pub.PgShwNam);
            Assert.Contains(JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem), r => r.INTX_A == 12);
        }

        [Fact]
        public async Task APublicComparisonSearchOpensItsRangedResultsWithTheRangeCaptions()
        {
            LoginPage login = await Start();
            // Set returns the new search's id; the next two calls attach two words to it, and the
            // op 19 row gives it the ranges 1–100 and 101–200.
            int id = await Set(12, new[] { 1, 0, 4, 0, 0, 0, 0 }, "-", "بحث عام بنطاقين");
            await Set(13, new[] { 1, id, 1, 0, 0, 0, 0 }, "-", "الله");
            await Set(13, new[] { 1, id, 2, 0, 0, 0, 0 }, "-", "رب");
            await Set(19, new[] { 1, id, 1, 0, 0, 5, 0 }, "-", "بحث عام بنطاقين", "-", "-", "1", "100", "101", "200");
            Op_page_0 menu = await OpenMenu(1, 1, login);
            await WaitFor(() => Named<ImageButton>(menu, "srchxPub").IsVisible);

            await On(() => Tap(Named<ImageButton>(menu, "srchxPub")));
            await Choose(Named<Picker>(menu, "slcSrchNoPub"), id);

            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
            Assert.Equal("بحث عام بنطاقين", show.SrchFilNam);
            // The caption is built from the op 67 text at 1 and the op 67 text at 100, joined by "
            // || ".
            Assert.Equal((await Get(67, 1))[0].STRX_C + " || " + (await Get(67, 100))[0].STRX_C, show.SrchFilAtxt);
            var rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_OpVS_Streem);
            Assert.NotEmpty(rows);
            // Each result must fall inside its range: a row with INTX_B 1 needs INTX_C of 100 or
            // less, and any other row needs INTX_C from 101 to 200.
            Assert.All(rows, r => Assert.True(r.INTX_B == 1 ? r.INTX_C <= 100 : r.INTX_C >= 101 && r.INTX_C <= 200));
        }

        [Fact]
        public async Task MyComparisonSearchOpensItsResultsOrSaysThereAreNone()
        {
            LoginPage login = await Start();
            // One search has no words and the other has a single word, so choosing each one covers
            // the error path and the results path.
            int empty = await Set(12, new[] { 1, 0, 0, 0, 0, 0, 0 }, "-", "بحث بلا كلمات");
            int full = await Set(12, new[] { 1, 0, 0, 0, 0, 0, 0 }, "-", "بحث بكلمة");
            await Set(13, new[] { 1, full, 1, 0, 0, 0, 0 }, "-", "كتب");
            Op_page_0 menu = await OpenMenu(1, 1, login);
            // The own-search button uses this same picker as the public one.
            var picker = Named<Picker>(menu, "slcSrchNoPub");
            await WaitFor(() => Named<ImageButton>(menu, "srchxSp").IsVisible);

            await On(() => Tap(Named<ImageButton>(menu, "srchxSp")));
            await Choose(picker, empty);

            // Choosing the search with no words must raise the no-data error and keep the menu on
            // top.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ |") && l.Contains("البيانات غير متوفرة")));
            Assert.Same(menu, StandIn.CurrentPage);

            await Choose(picker, full);

            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
            Assert.Equal("بحث بكلمة", show.SrchFilNam);
            // The stored results must match exactly what backend op 37 returns for the search with
            // a word.
            Assert.Equal(await Backend(Path(37, 1, full)), Settings.svDF_OpVS_Streem);
        }

        [Fact]
        public async Task PublicAndOwnWordSearchesOpenTheSearchPage()
        {
            LoginPage login = await Start();
            // Op 41 creates a word search, and the test opens it through both the public button
            // and the own button.
            int id = await Set(41, new[] { 1, 1, 5, 0, 1, 1, 20 }, "ملاحظة", "بحث كلمات عام", "-", "1", "0", "1", "-", "1");
            Op_page_0 menu = await OpenMenu(1, 1, login);
            await WaitFor(() => Named<ImageButton>(menu, "srchx3Pub").IsVisible && Named<ImageButton>(menu, "srchx3Sp").IsVisible);

            await On(() => Tap(Named<ImageButton>(menu, "srchx3Pub")));
            await Choose(Named<Picker>(menu, "slcSrch3No"), id);

            var pub = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);
            Assert.Equal("بحث كلمات عام", pub.SrchFilNam);

            await On(() => menu.Navigation.PopModalAsync());
            await On(() => Tap(Named<ImageButton>(menu, "srchx3Sp")));
            // The picker must go back to index -1 before the same id is chosen again, so that
            // setting that index counts as a new change.
            await WaitFor(() => Named<Picker>(menu, "slcSrch3No").SelectedIndex == -1);
            await Choose(Named<Picker>(menu, "slcSrch3No"), id);

            // The p != pub check makes sure a second results page opened.
            await WaitFor(() => StandIn.CurrentPage is Op_page_3_show p && p != pub);
        }

        [Fact]
        public async Task HelpShowsTheMenusGuideAndBackLeavesTheMenu()
        {
            Op_page_0 menu = await OpenMenu(1, 1);

            await On(() => Tap(Named<ImageButton>(menu, "PgInfo")));

            await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            // The help page must load the menu's own guide, which contains the given heading text.
            Assert.Contains("القائمة الرئيسية", Settings.svDF_AppUseGuideStreem);
            await On(() => menu.Navigation.PopModalAsync());

            // The back arrow must leave the menu and return to LoginPage.
            await On(() => Tap(Named<ImageButton>(menu, "arr2back")));

            await WaitFor(() => StandIn.CurrentPage as LoginPage);
        }

        // ---- steps shared with MessageTests ----

        /// <summary>Starts the app with no popups left from an earlier run; a new visitor gets a fresh public user id.</summary>
        internal static async Task<LoginPage> Start(bool newVisitor = false)
        {
            // Zero makes the launch register a new public user id, as in the first login test.
            if (newVisitor)
                Settings.svSYSpub_PubPageUser = 0;
            LoginPage login = await Launch();
            // PopAllAsync(false) clears popups left over from earlier runs without animation; the
            // cast selects the RunOnMainAsync overload that takes a Func<Task>.
            await StandIn.RunOnMainAsync((Func<Task>)(() => PopupNavigation.Instance.PopAllAsync(false)));
            // Start returns only once the source list has arrived and a public user id exists, the
            // two things a login relies on.
            await WaitFor(() => Named<ListView>(login, "ItemsListViewWFnd").ItemsSource != null && Settings.svSYSpub_PubPageUser > 0);
            return login;
        }

        /// <summary>Logs in (empty fields: as the public user) and returns the operations menu.</summary>
        internal static async Task<Op_page_0> Enter(LoginPage login, string account = "", string password = "")
        {
            // With the default empty account and password, this logs in as the public user.
            await On(() =>
            {
                Named<Entry>(login, "EntUserName").Text = account;
                Named<Entry>(login, "EntUserPass").Text = password;
                Tap(Find<Button>(login, b => b.Text == "دخول"));
            });
            return await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        /// <summary>Logs in and closes the message and questionnaire popups the account gets, as a person does first.</summary>
        internal static async Task<Op_page_0> OpenMenu(int account, int password, LoginPage login = null)
        {
            // ??= reuses the caller's login page, which tests that seed data before logging in
            // pass in.
            login ??= await Start();
            // Backend op 132 decides the message popup and op 202 the questionnaire popup, adding
            // one each when nonzero; for example, messages without a questionnaire give 1.
            int popups = (await Count(132, account) > 0 ? 1 : 0) + (await Count(202, account) > 0 ? 1 : 0);
            Op_page_0 menu = await Enter(login, account.ToString(), password.ToString());
            // Waiting for the expected number before clearing keeps a popup that arrives late from
            // landing over the menu afterwards.
            await WaitFor(() => PopupNavigation.Instance.PopupStack.Count == popups);
            await StandIn.RunOnMainAsync((Func<Task>)(() => PopupNavigation.Instance.PopAllAsync(false)));
            return menu;
        }

        /// <summary>Picks, in the (opened) picker, the search with this id once its list has arrived.</summary>
        static async Task Choose(Picker picker, int id)
        {
            // Polls until the picker's list has arrived and contains the search with this id.
            var item = await WaitFor(() => picker.ItemsSource?.Cast<sp_MobApp_ABC_Get>().FirstOrDefault(x => x.INTX_A == id));
            // Setting SelectedIndex is the selection change that the menu reacts to by opening the
            // search.
            await On(() => picker.SelectedIndex = picker.ItemsSource.IndexOf(item));
        }

        /// <summary>
        /// Only op, a and b vary in this GET route; every other segment, including the dates, is
        /// fixed.
        /// </summary>
        internal static string Path(int op, int a = 0, int b = 0) =>
            $"/api/SpAdABCGet/1/{op}/{a}/{b}/0/0/0/-/-/-/-/-/2024-05-01/2024-05-01/1";

        internal static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a = 0, int b = 0) =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend(Path(op, a, b)));

        /// <summary>
        /// A count is the INTX_A of the first returned row, so an empty reply throws here.
        /// </summary>
        internal static async Task<int> Count(int op, int a = 0) => (await Get(op, a))[0].INTX_A;

        /// <summary>Stores test data through the backend stand-in's SET route (ints A..G, strNotX, texts sA..sG); returns its reply.</summary>
        internal static async Task<int> Set(int op, int[] ints, string notX, params string[] texts)
        {
            // Texts are padded with "-" and cut to exactly seven, each URL-escaped; for example
            // ("-", "x") becomes "-", "x", "-", "-", "-", "-", "-".
            var s = texts.Concat(Enumerable.Repeat("-", 7)).Take(7).Select(Uri.EscapeDataString);
            string reply = await Backend($"/api/SpQuraanABCSET/1/{op}/1/{string.Join("/", ints)}/{string.Join("/", s)}/{Uri.EscapeDataString(notX)}/2024-05-01/2024-05-01");
            // The reply must be a positive number, the new row's id; a reply that is not a number
            // makes int.Parse throw.
            Assert.True(int.Parse(reply) > 0, "SET " + op + " refused");
            return int.Parse(reply);
        }
    }
}
