/*
 * Tests the comparative word search: Op_page_5 with its add and update popups, the Op_page_5_show
 * results page, and Op_page_17. Fixtures are built straight through the backend. Set calls the SET
 * route and parses its reply as an int, Get reads rows from the GET route, and NewSearch chains
 * the two into a titled search with words in lists A and B. Each test then logs in, opens the page
 * from the menu and often picks the search with PickOwn. It acts through taps, entries, pickers
 * and swipe items, then checks both the UI and the stored backend rows. Titles from Title differ
 * per run, so each test finds its own search.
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
    /// <summary>Op_page_5 (comparative word search), its add/update popups, Op_page_5_show and Op_page_17.</summary>
    public class ComparativeSearchTests
    {
        // ---------- helpers ----------

        static string Day => Settings.svSYS_DatSlct;

        /// <summary>
        /// Fills the SET route's fixed slots in order: op, a fixed 1, the three ints, two zeros, f,
        /// a zero, the three strings, five dashes and the date twice. The reply body is parsed as
        /// an int, so a reply that is not a number throws FormatException.
        /// </summary>
        static async Task<int> Set(int op, int a = 0, int b = 0, int c = 0, int f = 0, string sa = "-", string sb = "-", string sc = "-") =>
            int.Parse(await Backend($"/api/SpQuraanABCSET/{App.SchoXno}/{op}/1/{a}/{b}/{c}/0/0/{f}/0/{sa}/{sb}/{sc}/-/-/-/-/-/{Day}/{Day}"));

        /// <summary>
        /// Turns the reply into rows; the zeros, dashes and trailing 1 fill fixed slots of the
        /// route.
        /// </summary>
        static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a = 0, int b = 0, int c = 0) =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend($"/api/SpAdABCGet/{App.SchoXno}/{op}/{a}/{b}/{c}/0/0/-/-/-/-/-/{Day}/{Day}/1"));

        /// <summary>
        /// A t followed by eight hex characters of a new Guid, so each run's title differs from
        /// earlier ones.
        /// </summary>
        static string Title() => "t" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A comparison search of the owner with the words of lists A and B, made through the backend.</summary>
        static async Task<int> NewSearch(int owner, string title, string[] listA, string[] listB)
        {
            // Set needs the backend address, so the app is launched first when no Url is known
            // yet.
            if (Url == null)
                await Launch();
            // The reply to op 12 is used as the search id. Each word is then added under that id
            // with op 13, with 1 for list A and 2 for list B.
            int id = await Set(12, owner, 0, 0, sa: title);
            foreach (string w in listA)
                await Set(13, owner, id, 1, sa: w);
            foreach (string w in listB)
                await Set(13, owner, id, 2, sa: w);
            return id;
        }

        /// <summary>Logs in and taps op 5 on the menu, as a person does; waits for the own-search picker.</summary>
        static async Task<Op_page_5> OpenPage5(int account = 1)
        {
            Op_page_0 menu = await LogIn(account, account);
            var page = await TapOp<Op_page_5>(menu, 5);
            // A visible picker together with tmpCtmp at 1 is taken as the page having loaded the
            // account's own searches.
            await WaitFor(() => Named<Picker>(page, "slcSrchNo").IsVisible && page.tmpCtmp == 1);
            return page;
        }

        /// <summary>Picks an own search in the picker, confirming the replace question, and waits for its lists.</summary>
        static async Task PickOwn(Op_page_5 page, int id)
        {
            var picker = Named<Picker>(page, "slcSrchNo");
            // The reply is set before the selection, because the selection raises the replace
            // question.
            Answer("نعم");
            await On(() => picker.SelectedItem = picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().First(r => r.INTX_A == id));
            // Done once SrchFilNo equals the picked id and tmpCtmp reaches 2, the state reached
            // after the lists load.
            await WaitFor(() => page.SrchFilNo == id && page.tmpCtmp == 2);
        }

        /// <summary>
        /// Returns the topmost open popup of that type, or null when none is open, so waits can
        /// test for both open and closed.
        /// </summary>
        static T Popup<T>() where T : class => PopupNavigation.Instance.PopupStack.OfType<T>().LastOrDefault();

        /// <summary>
        /// A list with no source gives an empty list rather than null, so counts can be awaited
        /// before anything loads.
        /// </summary>
        static List<string> Words(ListView list) =>
            list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().Select(r => r.STRX_A).ToList() ?? new List<string>();

        static bool Shows(Element root, string text) => Find<Label>(root, l => l.Text == text) != null;

        static T InCell<T>(ListView list, int index) where T : Element =>
            Find<T>(list.TemplatedItems[index]);

        /// <summary>
        /// TemplatedItems is cast to reach a group's cells. match narrows which descendant is
        /// returned when a cell holds several of that type.
        /// </summary>
        static T InGroupCell<T>(ListView list, int group, int index, Func<T, bool> match = null) where T : Element =>
            Find(((ITemplatedItemsList<Cell>)list.TemplatedItems).GetGroup(group)[index], match);

        static async Task<Op_page_5_show> ShowResults(Op_page_5 page, string button)
        {
            await On(() => Tap(Named<ImageButton>(page, button)));
            return await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
        }

        // ---------- job 1: open ----------

        [Fact]
        public async Task OpeningShowsTheSearchCountsAndTheOwnSearches()
        {
            string title = Title();
            await NewSearch(1, title, new string[0], new string[0]);
            // The counts are read after the new search exists, so the expected labels include it.
            int own = (await Get(23, 1))[0].INTX_A;
            int pub = (await Get(26))[0].INTX_A;

            Op_page_5 page = await OpenPage5();

            Assert.Contains("page: Op_page_5", Lines);
            // Both count labels are matched by their exact text, including spaces and parentheses.
            await WaitFor(() => Shows(page, $"ملف بحث ( {own} )") && Shows(page, $"المشاركات العامة ( {pub} )"));
            var own28 = await On(() => Named<Picker>(page, "slcSrchNo").ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList());
            Assert.Contains(own28, r => r.STRX_A == title);
            // Every listed own search is expected to carry INTX_F 0.
            Assert.All(own28, r => Assert.Equal(0, r.INTX_F));
        }

        // ---------- job 2: new search, pick an own search ----------

        [Fact]
        public async Task NewSearchIsSavedAndBecomesTheCurrentSearch()
        {
            Op_page_5 page = await OpenPage5();
            // The title includes a space and a slash, so the stored text must keep both.
            string title = Title() + " 1/2";

            // This reply answers the question raised by the refx tap and is set before it.
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "refx")));
            var add = await WaitFor(() => Popup<Op_page_5_addSrch>());
            await On(() =>
            {
                Named<Entry>(add, "TPgNotXBy").Text = title;
                Tap(Named<ImageButton>(add, "SendIcn"));
            });

            await WaitFor(() => Popup<Op_page_5_addSrch>() == null && Shows(page, title));
            Assert.Contains("alert: إشعار | تم الحفظ", Lines);
            // The stored row is looked up by the page's new SrchFilNo, which shows the page
            // switched to the saved search.
            var stored = (await Get(21, 1, page.SrchFilNo)).Single();
            Assert.Equal(title, stored.STRX_A);
            Assert.Equal(0, stored.INTX_F);
            Assert.Equal(1, stored.INTX_C);
        }

        [Fact]
        public async Task PickingAnOwnSearchLoadsItsTwoWordLists()
        {
            int id = await NewSearch(1, Title(), new[] { "سندس", "والمرجان" }, new[] { "الياقوت" });
            Op_page_5 page = await OpenPage5();

            await PickOwn(page, id);

            Assert.Equal(new[] { "سندس", "والمرجان" }, await On(() => Words(Named<ListView>(page, "ItemsListViewA"))));
            Assert.Equal(new[] { "الياقوت" }, await On(() => Words(Named<ListView>(page, "ItemsListViewB"))));
            // The labels put two spaces between the list letter and its count.
            Assert.True(await On(() => Shows(page, "أ  ( 2 )") && Shows(page, "ب  ( 1 )")));
        }

        // ---------- job 3: find, tick and add, remove ----------

        [Fact]
        public async Task FoundWordsAreTickedAndAddedThenOneIsRemoved()
        {
            int id = await NewSearch(1, Title(), new[] { "سندس" }, new string[0]);
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);
            var found = Named<ListView>(page, "ItemsListViewWFnd");
            var listA = Named<ListView>(page, "ItemsListViewA");

            await On(() =>
            {
                Named<Entry>(page, "entFindA").Text = "زخرف";
                // SendCompleted starts the search, as pressing enter in the entry would.
                Named<Entry>(page, "entFindA").SendCompleted();
            });
            await WaitFor(() => page.ShwListWFnd);
            Assert.Equal(3, await On(() => found.ItemsSource.Cast<object>().Count()));
            string ticked = await On(() =>
            {
                // Only the first found row is ticked, so exactly one word joins list A, taking it
                // from one word to two.
                InCell<CheckBox>(found, 0).IsChecked = true;
                return ((sp_MobApp_ABC_Get)found.ItemsSource.Cast<object>().First()).STRX_A;
            });
            await On(() => Tap(Named<ImageButton>(page, "btnSndOk")));

            await WaitFor(() => !page.ShwListWFnd && Words(listA).Count == 2);
            Assert.Contains(ticked, await On(() => Words(listA)));
            // The backend read shows the added word was saved, not only displayed.
            Assert.Equal(2, (await Get(36, 1, id, 1)).Count);

            Answer("نعم");
            // With the reply set, tapping a row of list A removes that word after confirmation.
            await On(() => TapRow(listA, listA.ItemsSource.Cast<sp_MobApp_ABC_Get>().First(r => r.STRX_A == "سندس")));
            await WaitFor(() => Words(listA).Count == 1);
            Assert.Equal(new[] { ticked }, (await Get(36, 1, id, 1)).Select(r => r.STRX_A));
            Assert.True(await On(() => Shows(page, "أ  ( 1 )")));
        }

        [Fact]
        public async Task FindingWithNoSearchOffersANewOneAndAFragmentWithNoWordsSaysSo()
        {
            int id = await NewSearch(1, Title(), new string[0], new string[0]);
            Op_page_5 page = await OpenPage5();
            var entry = Named<Entry>(page, "entFindB");

            // With no search picked, the find first asks about a new search; the reply accepts,
            // and the add popup opens.
            Answer("نعم");
            await On(() => { entry.Text = "زخرف"; entry.SendCompleted(); });
            await WaitFor(() => Popup<Op_page_5_addSrch>() != null);
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | لم تقم باختيار ملف بحث"));
            // The popup is closed without saving, so the test can go on with an own search.
            await On(() => Tap(Named<ImageButton>(Popup<Op_page_5_addSrch>(), "arr2back")));
            await WaitFor(() => Popup<Op_page_5_addSrch>() == null);

            await PickOwn(page, id);
            // A fragment with no matches ends in an error alert, and the found list stays hidden.
            await On(() => { entry.Text = "ككككك"; entry.SendCompleted(); });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ |  البيانات غير متوفرة")));
            Assert.False(page.ShwListWFnd);
        }

        // ---------- job 4: Op_page_5_show ----------

        [Fact]
        public async Task ResultsAreGroupedInTheFourModesWithWordTotals()
        {
            // list A: والمرجان (2, sura 55); list B: سندس (3, sura 18) and a word found nowhere
            int id = await NewSearch(1, Title(), new[] { "والمرجان" }, new[] { "سندس", "ككككك" });
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);

            Op_page_5_show show = await ShowResults(page, "btnShowStatus");
            var picker = Named<Picker>(show, "slcAZtyp");
            // Renders each group key with its row count in the page's order, so one string
            // comparison checks both the grouping and the order.
            string Keys() => string.Join(",", show.Items.Select(g => g.Key + ":" + g.Count()));

            await WaitFor(() => Keys() == "سندس:3,والمرجان:2");   // by appearance
            Assert.Equal("2", await On(() => Named<Label>(show, "ListCntA").Text));
            Assert.Equal("3", await On(() => Named<Label>(show, "ListCntB").Text));

            await On(() => picker.SelectedIndex = 1);
            await WaitFor(() => Keys() == "والمرجان:2,سندس:3");   // by list

            await On(() => picker.SelectedIndex = 2);
            await WaitFor(() => Keys() == "س:3,و:2");              // by the key's first letter

            await On(() => picker.SelectedIndex = 3);              // word totals (op 71)
            // Waits for three groups, as many as the search has words, and for the changed second
            // caption, so the new load is known to have replaced the grouped one.
            await WaitFor(() => show.Items.Count == 3 && Named<Label>(show, "Ccap2").Text == "اللفظ");
            Assert.Equal("2", await On(() => Named<Label>(show, "ListCntA").Text));
            Assert.Equal("3", await On(() => Named<Label>(show, "ListCntB").Text));
            Assert.Equal("2", await On(() => Named<Label>(show, "ListCntAC").Text));
            Assert.Equal("1", await On(() => Named<Label>(show, "ListCntBC").Text));
        }

        [Fact]
        public async Task ResultsWithVersesCarryTheVerseTextAndTheTogglesFlipIt()
        {
            // The line-analysis setting is global, so it is forced off at the start and set back
            // off at the end.
            Settings.svDF_ShwLinAna = false;
            int id = await NewSearch(1, Title(), new[] { "زنجبيلا" }, new string[0]);
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);

            Op_page_5_show show = await ShowResults(page, "btnAya2shw");

            await WaitFor(() => show.Items.Count == 1);
            var row = show.Items[0].Single();
            // STRX_D carries the vowelled verse text that contains the word.
            Assert.Contains("زَنجَبِيلًا", row.STRX_D);
            var list = Named<ListView>(show, "ItemsListView");
            // Both labels are matched by text and by a StackLayout parent, so the label inside the
            // cell is picked and not another with the same text.
            Label Verse() => InGroupCell<Label>(list, 0, 0, l => l.Text == row.STRX_D && l.Parent is StackLayout);
            Label Key() => InGroupCell<Label>(list, 0, 0, l => l.Text == row.STRX_C && l.Parent is StackLayout);
            // By default the verse is shown and the key label is hidden.
            Assert.True(await On(() => Named<ImageButton>(show, "ShwAya").IsVisible && Verse().IsVisible && !Key().IsVisible));

            await On(() => Tap(Named<ImageButton>(show, "ShwAya")));
            await WaitFor(() => !Verse().IsVisible);
            await On(() => Tap(Named<ImageButton>(show, "ShwLinX")));
            await WaitFor(() => Key().IsVisible);
            // The toggles write through to the settings: line analysis ends on and verse-in-list
            // ends off.
            Assert.True(Settings.svDF_ShwLinAna && !Settings.svDF_ShwAyaNList);
            Settings.svDF_ShwLinAna = false;
        }

        [Fact]
        public async Task SwipingARowShowsItsVerseOrExcludesItAndTappingOpensTheWord()
        {
            int id = await NewSearch(1, Title(), new[] { "والمرجان" }, new string[0]);
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);
            Op_page_5_show show = await ShowResults(page, "btnShowStatus");
            var list = Named<ListView>(show, "ItemsListView");
            await WaitFor(() => show.Items.Count == 1);
            var first = show.Items[0].First();

            // The first right swipe item opens the verse zoom; the last one, used below, excludes
            // the occurrence.
            await On(() => InGroupCell<SwipeView>(list, 0, 0).RightItems.OfType<SwipeItem>().First().OnInvoked());
            await WaitFor(() => show.ShwAyazooM);
            Assert.Contains("وَٱلۡمَرۡجَانُ", show.ShwAyaText);

            Answer("نعم");
            await On(() => InGroupCell<SwipeView>(list, 0, 0).RightItems.OfType<SwipeItem>().Last().OnInvoked());
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: إشعار | تم استثناء الموضع")));
            // After exclusion, op 37 no longer lists a row with the excluded occurrence's INTX_C.
            Assert.DoesNotContain((await Get(37, 1, id)), r => r.INTX_C == first.INTX_C);

            // Taps group 0, row 0, which opens the word page on that occurrence with CurWOxR set
            // to its INTX_C.
            await On(() => list.NotifyRowTapped(0, 0, null));
            var word = await WaitFor(() => StandIn.CurrentPage as Op_page_1);
            Assert.Equal(first.INTX_C, word.CurWOxR);
        }

        [Fact]
        public async Task APublicSearchRefusesToExcludeAnOccurrence()
        {
            int id = await NewSearch(1, Title(), new[] { "والمرجان" }, new string[0]);
            // This op 19 call is what the test relies on to make the search public before the
            // exclude is tried.
            await Set(19, 1, id, 1, 5, "pub", "note", "src");
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);
            Op_page_5_show show = await ShowResults(page, "btnShowStatus");
            var list = Named<ListView>(show, "ItemsListView");
            await WaitFor(() => show.Items.Count == 1);

            await On(() => InGroupCell<SwipeView>(list, 0, 0).RightItems.OfType<SwipeItem>().Last().OnInvoked());

            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه |  البحث عام فلا يمكن التعديل")));
            // Both occurrences are still stored after the refusal.
            Assert.Equal(2, (await Get(37, 1, id)).Count);
        }

        // ---------- job 5: public searches; edit, publish, delete ----------

        [Fact]
        public async Task APublicSearchOfAnotherUserOpensItsResults()
        {
            string title = Title();
            // The search is owned by account 2, while the page is opened as account 1.
            int id = await NewSearch(2, title, new[] { "سندس" }, new string[0]);
            await Set(19, 2, id, 1, 5, title, "note", "src");
            Op_page_5 page = await OpenPage5();

            // refxPub loads the public list, and the picker is polled until the new search appears
            // in it.
            await On(() => Tap(Named<ImageButton>(page, "refxPub")));
            var pub = Named<Picker>(page, "slcSrchNoPub");
            var row = await WaitFor(() => pub.ItemsSource?.Cast<sp_MobApp_ABC_Get>().FirstOrDefault(r => r.INTX_A == id));
            // Selecting a public search goes straight to the results page, with no PickOwn step.
            await On(() => pub.SelectedItem = row);

            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
            await WaitFor(() => show.Items.Count == 1);
            Assert.Equal(3, show.Items[0].Count());
            Assert.True(await On(() => Shows(show, title)));
        }

        [Fact]
        public async Task EditingPublishesTheSearchWithItsNoteAndSource()
        {
            int id = await NewSearch(1, Title(), new[] { "سندس" }, new string[0]);
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);
            string title = Title();

            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            var upd = await WaitFor(() => Popup<Op_page_5_upd>());
            // The popup fills its fields after it opens, so a non-null source entry marks it ready
            // for editing.
            await WaitFor(() => Named<Entry>(upd, "entFilBy").Text != null);
            // Two replies, one for each question the save raises.
            Answer("نعم", "نعم");
            await On(() =>
            {
                Named<Entry>(upd, "TPgNotXBy").Text = title;
                Named<Editor>(upd, "TPgNotX").Text = "بيان";
                Named<Entry>(upd, "entFilBy").Text = "https://example.org/a?b=1";
                Named<Picker>(upd, "slcDescTyp").SelectedIndex = 1;
                Tap(Named<ImageButton>(upd, "SendIcn"));
            });

            await WaitFor(() => Popup<Op_page_5_upd>() == null && Lines.Contains("alert: إشعار | تم الحفظ"));
            var stored = (await Get(21, 1, id)).Single();
            Assert.Equal(title, stored.STRX_A);
            Assert.Equal("بيان", stored.STRX_B);
            Assert.Equal("https://example.org/a?b=1", stored.STRX_C);
            Assert.Equal(1, stored.INTX_B);
            Assert.Equal(1, stored.INTX_D);
            // Op 22 lists the search once it is published.
            Assert.Contains(await Get(22), r => r.INTX_A == id);
            await WaitFor(() => Shows(page, title));
        }

        [Fact]
        public async Task DeletingTheSearchRemovesItAndClearsThePage()
        {
            int id = await NewSearch(1, Title(), new[] { "سندس" }, new string[0]);
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);

            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            var upd = await WaitFor(() => Popup<Op_page_5_upd>());
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(upd, "SendDel")));

            // SrchFilNo falling to 0 marks the page as cleared of the deleted search.
            await WaitFor(() => Popup<Op_page_5_upd>() == null && page.SrchFilNo == 0);
            Assert.Contains("alert: إشعار | تم الحذف", Lines);
            Assert.Empty(await Get(21, 1, id));
            Assert.Null(await On(() => Named<ListView>(page, "ItemsListViewA").ItemsSource));
        }

        [Fact]
        public async Task APublicOwnSearchOfAResearcherGoesStraightToItsOwnResults()
        {
            string title = Title();
            int id = await NewSearch(2, title, new[] { "والمرجان" }, new string[0]);
            await Set(19, 2, id, 1, 0, title, "note", "src");
            Op_page_0 menu = await LogIn(2, 2);
            // The researcher flag is restored in finally; the OpVS stream is set to an empty JSON
            // array.
            Settings.svSYS_op43vs1op0vt2 = 1;
            Settings.svDF_OpVS_Streem = "[]";
            try
            {
                var ops = Named<ListView>(menu, "ItemsListView");
                await On(() => TapRow(ops, ops.ItemsSource.Cast<sp_MobApp_ABC_Get>().First(r => r.INTX_B == 5)));
                var page = await WaitFor(() => StandIn.CurrentPage as Op_page_5);
                var picker = Named<Picker>(page, "slcSrchNo");
                // Returns null while the picker is hidden, so WaitFor keeps polling until the row
                // is there.
                var row = await WaitFor(() => picker.IsVisible ? picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().FirstOrDefault(r => r.INTX_A == id) : null);

                await On(() => picker.SelectedItem = row);

                var show = await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
                await WaitFor(() => show.Items.Count == 1);
                Assert.Equal(2, show.Items[0].Count());
                Assert.True(await On(() => Shows(show, "note")));
            }
            finally
            {
                Settings.svSYS_op43vs1op0vt2 = 0;
            }
        }

        // ---------- job 6: Op_page_17 ----------

        [Fact]
        public async Task Page17OpensHelpGoesBackAndARowOpensItsWord()
        {
            Op_page_0 menu = await LogIn(1, 1);
            var ops = Named<ListView>(menu, "ItemsListView");
            await On(() => TapRow(ops, ops.ItemsSource.Cast<sp_MobApp_ABC_Get>().First(r => r.INTX_B == 17)));
            var page = await WaitFor(() => StandIn.CurrentPage as Op_page_17);

            await HelpAndBack(page);

            // Page 17 opens with no source, so the test supplies one row itself to have a cell to
            // swipe.
            var list = await On(() => Find<ListView>(page));
            Assert.Null(list.ItemsSource);
            // The row's INTX_H of 7 is expected to become the word page's CurWOxR.
            await On(() => list.ItemsSource = new[] { new sp_MobApp_ABC_Get { STRX_A = "x", INTX_H = 7 } });
            await On(() => InCell<SwipeView>(list, 0).RightItems.OfType<SwipeItem>().First().OnInvoked());
            var word = await WaitFor(() => StandIn.CurrentPage as Op_page_1);
            Assert.Equal(7, word.CurWOxR);
            await On(() => word.Navigation.PopModalAsync());
            await WaitFor(() => StandIn.CurrentPage == page);

            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage is Op_page_0);
        }

        // ---------- job 7: link, help, back ----------

        [Fact]
        public async Task TheLinkHelpAndBackWorkOnEachPage()
        {
            int id = await NewSearch(1, Title(), new[] { "سندس" }, new string[0]);
            // This op 19 call stores the source in an encoded form; the test expects the link
            // button to open it as the URL on the browser line.
            await Set(19, 1, id, 0, 0, "l", "note", "https:_:-:__:-:_example.org_:-:_s");
            Op_page_5 page = await OpenPage5();
            await PickOwn(page, id);

            // The link button has no name, so it is found by its visibility and its image file.
            await On(() => Tap(Find<ImageButton>(page, b => b.IsVisible && b.Source is FileImageSource f && f.File == "OpnLnkW.png")));
            await WaitFor(() => Lines.Contains("browser: https://example.org/s"));

            await HelpAndBack(page);

            Op_page_5_show show = await ShowResults(page, "btnShowStatus");
            Assert.True(await On(() => Shows(show, "note")));
            await On(() => Tap(Named<ImageButton>(show, "btnZoom")));
            await WaitFor(() => show.ShwNotXzooM);
            await On(() => Tap(Find<ImageButton>(show, b => b.Source is FileImageSource f && f.File == "OpnLnkW.png")));
            // A count of 2 shows that the second tap, from the zoomed note, opened the same URL.
            await WaitFor(() => Lines.Count(l => l == "browser: https://example.org/s") == 2);
            await On(() => Tap(Named<ImageButton>(show, "arrHid")));
            await WaitFor(() => !show.ShwNotXzooM);

            await HelpAndBack(show);
            await On(() => Tap(Named<ImageButton>(show, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage == page);

            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            var upd = await WaitFor(() => Popup<Op_page_5_upd>());
            // The update popup is closed through its back button without saving.
            await On(() => Tap(Named<ImageButton>(upd, "arr2back")));
            await WaitFor(() => Popup<Op_page_5_upd>() == null);

            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage is Op_page_0);
        }
    }
}
