/*
 * Drives the fragment-search screen and its save popup end to end, checking what the screen shows
 * against rows read straight from the backend. Helpers that call the backend directly (Get, Word,
 * Suras, Save) work out the expected positions, word lists and saved searches. The UI helpers read
 * controls on the UI thread through On, and WaitFor polls until asynchronous loads finish. Each
 * test sets the two word ranges A and B and their fragments, then asserts on list rows, count
 * labels and the positions kept in Settings. Dialog answers are queued with Answer before the tap
 * that raises the dialog, and alerts, snackbars and browser opens are checked as text in Lines.
 */
using Android.App;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    /// <summary>Op_page_16 and its popup Op_page_16_upd: two word ranges, each searched by a fragment, saved as a search.</summary>
    public class FragmentSearchTests
    {
        /// <summary>Logs in as the publisher and taps op 16 on the operations menu (Op_page_0 first fetches my searches, op 28).</summary>
        static async Task<Op_page_16> Open(Op_page_0 menu = null)
        {
            // LogIn(1, 1) runs only when no menu is passed, so a test that saved searches after
            // its own login can open the screen from that same menu.
            menu ??= await LogIn(1, 1);
            return await TapOp<Op_page_16>(menu, 16);
        }

        /// <summary>
        /// Both date segments of every request carry this one selected date.
        /// </summary>
        static string Date => Settings.svSYS_DatSlct;

        /// <summary>
        /// Fills the fixed route of the generic read: op picks the query, a, b and c are its
        /// integer arguments and sA its text argument, with "-" when unused. Rows come back as
        /// returned, so callers index [0] for single-row ops.
        /// </summary>
        static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a, int b = 0, int c = 0, string sA = "-") =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend($"/api/SpAdABCGet/{App.SchoXno}/{op}/{a}/{b}/{c}/0/0/{sA}/-/-/-/-/{Date}/{Date}/1"));

        /// <summary>The position (op 29) of a word given by sura, verse and word; 0 for the verse's last word.</summary>
        static async Task<sp_MobApp_ABC_Get> Word(int sura, int aya, int word = 1)
        {
            // Word 0 first asks op 19 for the number of the verse's last word. For example,
            // Word(5, 3, 0) reads INTX_A of op 19 for sura 5 verse 3 and then fetches that word by
            // op 29.
            if (word == 0)
                word = (await Get(19, sura, aya))[0].INTX_A;
            // INTX_A of this row is the word's global position and STRX_A its text, which the
            // assertions below compare with the screen.
            return (await Get(29, sura, aya, word))[0];
        }

        static async Task<(int fa, int ta, int fb, int tb)> Suras(int a, int b)
        {
            // Op 20 gives a sura's end: INTX_C is its last verse and INTX_D that verse's last
            // word.
            var ea = (await Get(20, a))[0];
            var eb = (await Get(20, b))[0];
            // Positions come back as (first word of a, last word of a, first word of b, last word
            // of b), the order of the page's FWOxRFGA, TWOxRTGA, FWOxRFGB, TWOxRTGB and of Save's
            // r. So Suras(2, 3) makes range A all of sura 2 and range B all of sura 3.
            return ((await Word(a, 1)).INTX_A, (await Word(a, ea.INTX_C, ea.INTX_D)).INTX_A, (await Word(b, 1)).INTX_A, (await Word(b, eb.INTX_C, eb.INTX_D)).INTX_A);
        }

        /// <summary>Stores a search of kind 16 as Op_page_16_upd does (SET 205); returns its number.</summary>
        static async Task<int> Save(int owner, string title, string source, string wordA, string wordB, int groupA, int groupB, (int fa, int ta, int fb, int tb) r, bool isPublic = false)
        {
            // Slashes and question marks in the source are swapped for marker strings before
            // escaping, so the text cannot split the route or start a query. The link test later
            // sees the original address opened, with them turned back.
            string notX = Uri.EscapeDataString(source.Replace("/", "_:-:_").Replace("?", "-:_:-"));
            // isPublic sets two segments to 1 and 5, otherwise both are 0. groupA and groupB come
            // back as the grouping checkboxes ChkA and ChkB on load, and both fragments travel in
            // one segment joined by " xx:_:xx ".
            string path = $"/api/SpQuraanABCSET/{App.SchoXno}/205/1/{owner}/0/{(isPublic ? 1 : 0)}/{groupA}/1/{(isPublic ? 5 : 0)}/{groupB}/{Uri.EscapeDataString(title)}/{Uri.EscapeDataString("بيان " + title)}/{wordA} xx:_:xx {wordB}/{r.fa}/{r.ta}/{r.fb}/{r.tb}/{notX}/{Date}/{Date}";
            // The response body is the new search's number. A non-numeric body makes int.Parse
            // throw, so the test fails here.
            return int.Parse(await Backend(path));
        }

        /// <summary>
        /// Six hex digits from a new GUID make each title unique per run, so lookups by title with
        /// Single or FindIndex match only this test's search.
        /// </summary>
        static string NewTitle(string kind) => kind + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>The word shown beside a bound's word entry.</summary>
        static string WordOf(Op_page_16 page, string wordEntry) =>
            ((StackLayout)Named<Entry>(page, wordEntry).Parent).Children.OfType<Label>().Last().Text;

        /// <summary>
        /// WordOf takes the last Label in the entry's parent StackLayout, the word text shown
        /// beside the word number; Shown reads it on the UI thread.
        /// </summary>
        static Task<string> Shown(Op_page_16 page, string wordEntry) => On(() => WordOf(page, wordEntry));

        /// <summary>
        /// Matches the group header by its opening letter and space, so it finds both the counted
        /// form and the cleared form ending in "-".
        /// </summary>
        static Task<string> Count(Op_page_16 page, string group) =>
            On(() => Find<Label>(page, l => l.Text != null && l.Text.StartsWith("مجموعة " + group + " ")).Text);

        /// <summary>
        /// Returns null while a list has no ItemsSource, which the tests read as not yet searched
        /// or cleared.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Rows(Op_page_16 page, string list) =>
            Named<ListView>(page, list).ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList();

        /// <summary>The texts a row shows (labels whose every container is visible).</summary>
        static List<string> Texts(ListView list, int i)
        {
            var texts = new List<string>();
            void Walk(Element e)
            {
                // A hidden element ends the walk for its whole subtree, so labels in collapsed
                // columns are skipped; this is how the preview toggle turns a row's two texts into
                // four.
                if (e is VisualElement v && !v.IsVisible)
                    return;
                if (e is Label l)
                    texts.Add(l.Text);
                // Children are visited in logical order, so texts come out in layout order.
                foreach (Element child in ((IElementController)e).LogicalChildren)
                    Walk(child);
            }
            // Reads the realized cell of row i through TemplatedItems; an index past the rows
            // throws.
            Walk(((ViewCell)list.TemplatedItems[i]).View);
            return texts;
        }

        static Task<List<string>> RowTexts(ListView list, int i) => On(() => Texts(list, i));

        /// <summary>
        /// Finds buttons that have no name by their image file; the first match wins.
        /// </summary>
        static ImageButton ImageOf(Element root, string file) =>
            Find<ImageButton>(root, b => b.Source is FileImageSource f && f.File == file);

        /// <summary>Chooses a saved search in a picker, as a person does, and waits until it is on screen.</summary>
        static async Task Load(Op_page_16 page, string title, string lastSura, params string[] answers)
        {
            var picker = Named<Picker>(page, "slcSrchNo");
            // tmpCtmp is read before selecting so the wait can require exactly one more load.
            int loads = page.tmpCtmp;
            // Answers are queued before the selection because choosing a search while another is
            // shown asks whether to replace it.
            Answer(answers);
            // FindIndex gives -1 for an unknown title, which clears the picker and never satisfies
            // the wait below.
            await On(() => picker.SelectedIndex = picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(s => s.STRX_A == title));
            // lastSura is the value expected in group B's to-sura entry. Waiting also for both
            // lists and for IsBusy false lets the load's searches finish before any assertion.
            await WaitFor(() => page.tmpCtmp == loads + 1 && Named<Entry>(page, "EntGBslcSuraT").Text == lastSura
                && Rows(page, "ItemsListViewA") != null && Rows(page, "ItemsListViewB") != null && !page.IsBusy);
        }

        /// <summary>
        /// Sets each of the four bounds a different way: A from by picker, A to by typed sura, B
        /// from by typing sura, verse and word in turn, and B to by picker, typed verse and then a
        /// word picked from the verse.
        /// </summary>
        [Fact]
        public async Task EachBoundIsSetBySuraVerseAndWordOrByPickingAWordOfTheVerse()
        {
            Op_page_16 page = await Open();

            // A from: Al-Baqara in the picker; verse 1, word 1 (op 29)
            var aFrom = await Word(2, 1, 1);
            // Picker index 1 is sura 2, as the label and entry asserted below show; a from-bound
            // given only a sura starts at verse 1, word 1.
            await On(() => Named<Picker>(page, "GAslcSuraF").SelectedIndex = 1);
            await WaitFor(() => WordOf(page, "GAentSuraFW") == aFrom.STRX_A);
            Assert.Equal(new[] { "البقرة", "2", "1", "1" }, await On(() => new[] { Named<Label>(page, "LblGAslcSuraF").Text, Named<Entry>(page, "EntGAslcSuraF").Text, Named<Entry>(page, "GAentSuraFAya").Text, Named<Entry>(page, "GAentSuraFW").Text }));
            // The chosen position is also kept in Settings.svSYS_FWOxRFGA, read back by the page
            // for its search.
            Assert.Equal(aFrom.INTX_A, Settings.svSYS_FWOxRFGA);

            // A to: sura 3 typed; its last verse and last word (op 20, then op 29)
            var end3 = (await Get(20, 3))[0];
            // A to-bound given only a sura moves to its last verse and that verse's last word, so
            // the expected row comes from op 20 then op 29; for sura 3 that verse is 200.
            var aTo = await Word(3, end3.INTX_C, end3.INTX_D);
            // SendCompleted raises the entry's Completed event as pressing Enter would, which is
            // what applies the typed sura.
            await On(() => { var e = Named<Entry>(page, "EntGAslcSuraT"); e.Text = "3"; e.SendCompleted(); });
            await WaitFor(() => WordOf(page, "GAentSuraTW") == aTo.STRX_A);
            Assert.Equal(new[] { "آل عمران", "200", end3.INTX_D.ToString() }, await On(() => new[] { Named<Label>(page, "LblGAslcSuraT").Text, Named<Entry>(page, "GAentSuraTAya").Text, Named<Entry>(page, "GAentSuraTW").Text }));
            Assert.Equal(aTo.INTX_A, Settings.svSYS_TWOxRTGA);

            // B from: sura 4, verse 5, word 3, each typed
            int b41 = (await Word(4, 1)).INTX_A, b45 = (await Word(4, 5)).INTX_A;
            await On(() => { var e = Named<Entry>(page, "EntGBslcSuraF"); e.Text = "4"; e.SendCompleted(); });
            // After the sura alone, B from sits at verse 1 word 1; after the verse is typed, at
            // word 1 of verse 5.
            await WaitFor(() => Settings.svSYS_FWOxRFGB == b41);
            await On(() => { var e = Named<Entry>(page, "GBentSuraFAya"); e.Text = "5"; e.SendCompleted(); });
            await WaitFor(() => Settings.svSYS_FWOxRFGB == b45);
            var bFrom = await Word(4, 5, 3);
            await On(() => { var e = Named<Entry>(page, "GBentSuraFW"); e.Text = "3"; e.SendCompleted(); });
            await WaitFor(() => WordOf(page, "GBentSuraFW") == bFrom.STRX_A);
            Assert.Equal("النساء", await On(() => Named<Label>(page, "LblGBslcSuraF").Text));
            Assert.Equal(bFrom.INTX_A, Settings.svSYS_FWOxRFGB);

            // B to: Al-Maida in the picker, verse 3 typed (op 19: its last word), then word 2 picked from the verse (op 246)
            var end5 = (await Get(20, 5))[0];
            var lastOf5 = await Word(5, end5.INTX_C, end5.INTX_D);
            // Index 4 is sura 5, whose last verse is 120.
            await On(() => Named<Picker>(page, "GBslcSuraT").SelectedIndex = 4);
            await WaitFor(() => WordOf(page, "GBentSuraTW") == lastOf5.STRX_A);
            Assert.Equal(new[] { "المائدة", "120" }, await On(() => new[] { Named<Label>(page, "LblGBslcSuraT").Text, Named<Entry>(page, "GBentSuraTAya").Text }));
            // Typing a verse for a to-bound moves the word to that verse's last one, so Word(5, 3,
            // 0) gives the expected row.
            var lastOf3 = await Word(5, 3, 0);
            await On(() => { var e = Named<Entry>(page, "GBentSuraTAya"); e.Text = "3"; e.SendCompleted(); });
            await WaitFor(() => WordOf(page, "GBentSuraTW") == lastOf3.STRX_A);
            Assert.Equal(lastOf3.INTX_A, Settings.svSYS_TWOxRTGB);

            var tw = Named<Entry>(page, "GBentSuraTW");
            // The search button beside the word entry opens the list of the verse's words, which
            // matches op 246 for sura 5 verse 3.
            await On(() => Tap(ImageOf(tw.Parent, "findX.png")));
            var verse = Named<ListView>(page, "ItemsListViewAyaW");
            // The list's grandparent is the picking panel; the poll returns null until that panel
            // is visible and the list filled.
            var words = await WaitFor(() => ((View)verse.Parent.Parent).IsVisible ? verse.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList() : null);
            Assert.Equal((await Get(246, 5, 3)).Select(w => w.STRX_A), words.Select(w => w.STRX_A));
            // Tapping the second word sets word 2, writes "2" into the entry and hides the panel,
            // as asserted next.
            await On(() => TapRow(verse, words[1]));
            var bTo = await Word(5, 3, 2);
            await WaitFor(() => WordOf(page, "GBentSuraTW") == bTo.STRX_A);
            Assert.Equal("2", await On(() => tw.Text));
            Assert.False(await On(() => ((View)verse.Parent.Parent).IsVisible));
            Assert.Equal(bTo.INTX_A, Settings.svSYS_TWOxRTGB);
        }

        [Fact]
        public async Task EachGroupIsSearchedByAFragmentInItsRangeAndThePreviewShowsSuraAndVerse()
        {
            // The preview choice is a saved setting, so it is switched off for a known start and
            // restored in finally.
            bool preview = Settings.svSYS_ShwABList;
            Settings.svSYS_ShwABList = false;
            try
            {
                Op_page_16 page = await Open();
                var r = await Suras(2, 3);
                // Both A pickers at index 1 and both B pickers at index 2 give ranges equal to
                // Suras(2, 3), which the wait compares with the page's four positions.
                await On(() => { Named<Picker>(page, "GAslcSuraF").SelectedIndex = 1; Named<Picker>(page, "GAslcSuraT").SelectedIndex = 1; });
                await On(() => { Named<Picker>(page, "GBslcSuraF").SelectedIndex = 2; Named<Picker>(page, "GBslcSuraT").SelectedIndex = 2; });
                await WaitFor(() => (page.FWOxRFGA, page.TWOxRTGA, page.FWOxRFGB, page.TWOxRTGB) == r);

                // group A: every occurrence (op 242)
                await On(() => { var e = Named<Entry>(page, "entFindA"); e.Text = "رحم"; e.SendCompleted(); });
                // Ungrouped, group A lists every occurrence in its range as op 242 returns them,
                // numbered 1 to n in INTX_D.
                var a = await WaitFor(() => Rows(page, "ItemsListViewA"));
                var all = await Get(242, r.fa, r.ta, 0, "رحم");
                Assert.Equal(all.Select(w => w.INTX_A), a.Select(w => w.INTX_A));
                Assert.Equal(Enumerable.Range(1, all.Count), a.Select(w => w.INTX_D));
                // The count label has two spaces after the letter and the total in parentheses.
                Assert.Equal("مجموعة أ  ( " + all.Count + " )", await Count(page, "أ"));

                // group B: grouped without repetition (op 247)
                await On(() => { var e = Named<Entry>(page, "entFindB"); e.Text = "علم"; e.SendCompleted(); });
                // The ungrouped list is awaited first; ticking ChkB then replaces it with op 247's
                // grouped rows.
                await WaitFor(() => Rows(page, "ItemsListViewB"));
                await On(() => Named<CheckBox>(page, "ChkB").IsChecked = true);
                var grouped = await Get(247, r.fb, r.tb, 0, "علم");
                // Polls until the row count equals the grouped count, because the ungrouped rows
                // stay until the regrouped search lands.
                var b = await WaitFor(() => Rows(page, "ItemsListViewB")?.Count == grouped.Count ? Rows(page, "ItemsListViewB") : null);
                Assert.Equal(grouped.Select(w => w.STRX_A + w.INTX_D), b.Select(w => w.STRX_A + w.INTX_D));
                // Grouping must merge repeats, so this fragment and range give fewer grouped rows
                // than ungrouped ones.
                Assert.True(grouped.Count < (await Get(242, r.fb, r.tb, 0, "علم")).Count);
                Assert.Equal("مجموعة ب  ( " + grouped.Count + " )", await Count(page, "ب"));

                // the rows show the word and its number; the preview adds sura and verse
                var listA = Named<ListView>(page, "ItemsListViewA");
                // Without preview a row shows only its number and its word.
                Assert.Equal(new[] { "1", a[0].STRX_A }, await RowTexts(listA, 0));
                Assert.Equal("معاينة", await On(() => Named<Label>(page, "FndEntryX").Text));
                // ChkA and ChkB differ, so turning on the preview raises a warning, and the queued
                // answer goes on anyway.
                Answer("لا.. فأنا أعرف ما أقوم به");   // the groups differ: go on anyway
                await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
                await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | اخترت خيارا مختلفا بتجميع الكلمات")));
                // With preview, rows in both lists show four texts: number, INTX_C, 2 (range A
                // lies in sura 2) and the word. The button label changes and the setting turns on.
                await WaitFor(() => Texts(listA, 0).Count == 4);
                Assert.Equal(new[] { "1", a[0].INTX_C.ToString(), "2", a[0].STRX_A }, await RowTexts(listA, 0));
                Assert.Equal(4, (await RowTexts(Named<ListView>(page, "ItemsListViewB"), 0)).Count);
                Assert.Equal("عودة", await On(() => Named<Label>(page, "FndEntryX").Text));
                Assert.True(Settings.svSYS_ShwABList);

                // A second tap hides the extra columns and leaves the rows as they were.
                await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
                await WaitFor(() => Texts(listA, 0).Count == 2);
                Assert.Equal("معاينة", await On(() => Named<Label>(page, "FndEntryX").Text));
                Assert.Equal(a.Select(w => w.INTX_A), Rows(page, "ItemsListViewA").Select(w => w.INTX_A));
            }
            finally
            {
                Settings.svSYS_ShwABList = preview;
            }
        }

        [Fact]
        public async Task MySavedSearchOrAPublicOneIsLoadedAndANewSearchClearsTheScreen()
        {
            // Two searches are saved through the backend before the screen opens: a private one
            // for owner 1 with grouping on B only, and a public one for owner 2 over suras 4 and
            // 5.
            string mine = NewTitle("محفوظ"), shared = NewTitle("عام");
            Op_page_0 menu = await LogIn(1, 1);
            var r = await Suras(2, 3);
            var p = await Suras(4, 5);
            await Save(1, mine, "http://example.org/16", "رحم", "علم", 0, 1, r);
            await Save(2, shared, "http://example.org/pub", "نور", "نور", 0, 0, p, isPublic: true);

            Op_page_16 page = await Open(menu);
            // Loading fills the title, fragments, checkboxes, all four bounds and both lists; "3"
            // is group B's last sura.
            await Load(page, mine, "3");

            Assert.NotNull(await On(() => Find<Label>(page, l => l.Text == mine)));
            Assert.Equal(new[] { "رحم", "علم" }, await On(() => new[] { Named<Entry>(page, "entFindA").Text, Named<Entry>(page, "entFindB").Text }));
            // ChkA false and ChkB true come from the groupA 0 and groupB 1 saved above.
            Assert.Equal(new[] { false, true }, await On(() => new[] { Named<CheckBox>(page, "ChkA").IsChecked, Named<CheckBox>(page, "ChkB").IsChecked }));
            Assert.Equal(new[] { "البقرة", "البقرة", "آل عمران", "آل عمران" }, await On(() => new[] { "LblGAslcSuraF", "LblGAslcSuraT", "LblGBslcSuraF", "LblGBslcSuraT" }.Select(n => Named<Label>(page, n).Text)));
            // 286 is sura 2's last verse, the end of range A.
            Assert.Equal("286", await On(() => Named<Entry>(page, "GAentSuraTAya").Text));
            Assert.Equal((await Word(2, 1)).STRX_A, await Shown(page, "GAentSuraFW"));
            Assert.Equal((await Get(242, r.fa, r.ta, 0, "رحم")).Select(w => w.INTX_A), Rows(page, "ItemsListViewA").Select(w => w.INTX_A));
            // Group B matches op 247 because grouping was saved on for B.
            Assert.Equal((await Get(247, r.fb, r.tb, 0, "علم")).Select(w => w.STRX_A), Rows(page, "ItemsListViewB").Select(w => w.STRX_A));

            // a new search
            Answer("نعم");
            // refx asks before clearing, and the queued reply accepts.
            await On(() => Tap(Named<ImageButton>(page, "refx")));
            // Clearing drops both lists, empties fragments, bounds, shown words and title, and
            // resets the stored positions to 0.
            await WaitFor(() => Rows(page, "ItemsListViewA") == null && Named<Entry>(page, "entFindA").Text == "");
            Assert.Equal("مجموعة أ -", await Count(page, "أ"));
            Assert.Equal("مجموعة ب -", await Count(page, "ب"));
            Assert.NotNull(await On(() => Find<Label>(page, l => l.Text == "- - - ")));
            Assert.Equal(new[] { "", "", "", "" }, await On(() => new[] { "EntGAslcSuraF", "EntGAslcSuraT", "EntGBslcSuraF", "EntGBslcSuraT" }.Select(n => Named<Entry>(page, n).Text)));
            Assert.Equal("", await Shown(page, "GAentSuraFW"));
            Assert.Equal(0, Settings.svSYS_FWOxRFGA);

            // a public search: its ranges, searched with the fragments typed (op 245)
            await On(() => { Named<Entry>(page, "entFindA").Text = "نور"; Named<Entry>(page, "entFindB").Text = "نور"; Named<CheckBox>(page, "ChkB").IsChecked = false; });
            // refxPub fills a second picker with public searches of kind 16 (op 245 with b 16);
            // owner 1's private search is not offered.
            await On(() => Tap(Named<ImageButton>(page, "refxPub")));
            var pub = Named<Picker>(page, "slcSrchNoPub");
            var offered = await WaitFor(() => pub.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList());
            Assert.Equal((await Get(245, 0, 16)).Select(s => s.STRX_A), offered.Select(s => s.STRX_A));
            Assert.DoesNotContain(offered, s => s.STRX_A == mine);
            // Choosing the public search applies its saved ranges, so the lists follow op 242 over
            // suras 4 and 5.
            await On(() => pub.SelectedIndex = offered.FindIndex(s => s.STRX_A == shared));
            var expectA = (await Get(242, p.fa, p.ta, 0, "نور")).Select(w => w.INTX_A).ToList();
            var expectB = (await Get(242, p.fb, p.tb, 0, "نور")).Select(w => w.INTX_A).ToList();
            await WaitFor(() => Rows(page, "ItemsListViewA")?.Select(w => w.INTX_A).SequenceEqual(expectA) == true
                && Rows(page, "ItemsListViewB")?.Select(w => w.INTX_A).SequenceEqual(expectB) == true);
            Assert.Equal("مجموعة أ  ( " + expectA.Count + " )", await Count(page, "أ"));
        }

        [Fact]
        public async Task SavingThenPublishingFromTheSameScreenKeepsOneSearchAndDeletingRemovesIt()
        {
            string title = NewTitle("منشور");
            Op_page_16 page = await Open();
            var r = await Suras(2, 3);
            await On(() => { Named<Picker>(page, "GAslcSuraF").SelectedIndex = 1; Named<Picker>(page, "GAslcSuraT").SelectedIndex = 1; });
            await On(() => { Named<Picker>(page, "GBslcSuraF").SelectedIndex = 2; Named<Picker>(page, "GBslcSuraT").SelectedIndex = 2; });
            await WaitFor(() => (page.FWOxRFGA, page.TWOxRTGA, page.FWOxRFGB, page.TWOxRTGB) == r);
            // The fragments are only typed; the save reads them from the entries.
            await On(() => { Named<Entry>(page, "entFindA").Text = "رحم"; Named<Entry>(page, "entFindB").Text = "علم"; });
            // Counts exact alert lines so each save is awaited by the count reaching its next
            // value.
            int Alerts(string line) => Lines.Count(l => l == line);

            // a new search, saved as mine
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            var popup = await WaitFor(() => TopPopup as Op_page_16_upd);
            await On(() =>
            {
                Named<Entry>(popup, "TPgNotXBy").Text = title;
                Named<Editor>(popup, "TPgNotX").Text = "بيان البحث";
                // The source holds "?" and "=", checked below to be stored unchanged.
                Named<Entry>(popup, "entFilBy").Text = "http://example.org/a?b=1";
            });
            Answer("موافق");
            await On(() => Tap(Named<ImageButton>(popup, "SendIcn")));
            await WaitFor(() => !(TopPopup is Op_page_16_upd) && Alerts("alert: إشعار | تم الحفظ") == 1);
            // Op 28 for owner 1 lists my searches; Single fails if the title was stored twice.
            int number = (await Get(28, 1)).Single(s => s.STRX_A == title).INTX_A;
            // The page keeps the saved number in SrchFilNo, and the next popup opens on that
            // search, as entFilNo shows.
            await WaitFor(() => page.SrchFilNo == number);

            // published from the same screen: the same search, now public
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            popup = await WaitFor(() => TopPopup as Op_page_16_upd);
            await WaitFor(() => Named<Entry>(popup, "TPgNotXBy").Text == title);
            Assert.Equal(number.ToString(), await On(() => Named<Entry>(popup, "entFilNo").Text));
            // Index 1 of slcDescTyp makes the search public; three dialogs follow and take the
            // queued replies in order.
            await On(() => Named<Picker>(popup, "slcDescTyp").SelectedIndex = 1);
            Answer("نعم", "نعم", "موافق");   // publish?, publish at once as the publisher?, saved
            await On(() => Tap(Named<ImageButton>(popup, "SendIcn")));
            await WaitFor(() => !(TopPopup is Op_page_16_upd) && Alerts("alert: إشعار | تم الحفظ") == 2);

            var stored = (await Get(28, 1)).Single(s => s.STRX_A == title);
            // The same number in a single row shows publishing updated the saved search; INTX_F
            // holds the kind, INTX_B public and INTX_D approval.
            Assert.Equal((number, 16, 1, 1), (stored.INTX_A, stored.INTX_F, stored.INTX_B, stored.INTX_D));   // kind 16, public, approved
            // The four bounds are stored as text in STRX_N to STRX_Q in range order.
            Assert.Equal(new[] { r.fa, r.ta, r.fb, r.tb }.Select(n => n.ToString()), new[] { stored.STRX_N, stored.STRX_O, stored.STRX_P, stored.STRX_Q });
            Assert.Equal(new[] { "رحم", "علم", "بيان البحث", "http://example.org/a?b=1" }, new[] { stored.STRX_D, stored.STRX_E, stored.STRX_B, stored.STRX_C });
            Assert.Contains(await Get(245, 0, 16), s => s.STRX_A == title);
            await WaitFor(() => Find<Label>(page, l => l.Text == title));

            // deleted from the same screen
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            popup = await WaitFor(() => TopPopup as Op_page_16_upd);
            await WaitFor(() => Named<Entry>(popup, "TPgNotXBy").Text == title);
            // The popup reopens with the public type still chosen.
            Assert.Equal(1, await On(() => Named<Picker>(popup, "slcDescTyp").SelectedIndex));
            Answer("نعم", "موافق");
            // SendDel asks for confirmation and then reports, taking the two queued replies.
            await On(() => Tap(Named<ImageButton>(popup, "SendDel")));
            await WaitFor(() => !(TopPopup is Op_page_16_upd) && Lines.Contains("alert: إشعار | تم الحذف"));

            Assert.DoesNotContain(await Get(28, 1), s => s.STRX_A == title);
            Assert.DoesNotContain(await Get(245, 0, 16), s => s.STRX_A == title);
            // Deleting the search on screen also clears the page and resets the stored position.
            await WaitFor(() => Rows(page, "ItemsListViewA") == null && Rows(page, "ItemsListViewB") == null);
            Assert.Null(await On(() => Find<Label>(page, l => l.Text == title)));
            Assert.Equal(0, Settings.svSYS_FWOxRFGA);
        }

        [Fact]
        public async Task ARowOpensItsWordAndCopyTheLinkHelpAndBackWork()
        {
            bool show = Settings.svSYS_ShwCpyB4Cpy;
            // The copy preview is turned off so btnCpy copies at once; restored in finally.
            Settings.svSYS_ShwCpyB4Cpy = false;
            try
            {
                string title = NewTitle("رابط");
                Op_page_0 menu = await LogIn(1, 1);
                await Save(1, title, "https://example.org/x?y=1", "رحم", "علم", 0, 0, await Suras(2, 3));
                Op_page_16 page = await Open(menu);
                await Load(page, title, "3");
                var a = Rows(page, "ItemsListViewA");
                var b = Rows(page, "ItemsListViewB");

                // A row tap opens Op_page_1 on that row's position; it is popped before the next
                // tap.
                await On(() => TapRow(Named<ListView>(page, "ItemsListViewA"), a[0]));
                Assert.Equal(a[0].INTX_A, (await WaitFor(() => StandIn.CurrentPage as Op_page_1)).CurWOxR);
                await On(() => page.Navigation.PopModalAsync());
                await On(() => TapRow(Named<ListView>(page, "ItemsListViewB"), b[1]));
                Assert.Equal(b[1].INTX_A, (await WaitFor(() => StandIn.CurrentPage as Op_page_1)).CurWOxR);
                await On(() => page.Navigation.PopModalAsync());
                await WaitFor(() => StandIn.CurrentPage == page);

                // The copied text holds a heading and a total line per group, and each word
                // followed by " ||  ".
                await On(() => Tap(Named<ImageButton>(page, "btnCpy")));
                await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز")));
                string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
                Assert.Contains(" ===== مجموعة أ ===== ", copied);
                Assert.Contains(a[0].STRX_A + " ||  ", copied);
                Assert.Contains(b.Last().STRX_A + " ||  ", copied);
                Assert.Contains(" --- اجمـــ<((  ( " + a.Count + " ) ))> ــالي ---- ", copied);
                Assert.Contains(" --- اجمـــ<((  ( " + b.Count + " ) ))> ــالي ---- ", copied);

                // OpnLnkW opens the saved source with Save's markers turned back into "/" and "?".
                await On(() => Tap(ImageOf(page, "OpnLnkW.png")));
                await WaitFor(() => Lines.Contains("browser: https://example.org/x?y=1"));

                // PgInfo opens AAPageInfo, whose label shows the operation name kept in Settings.
                await On(() => Tap(Named<ImageButton>(page, "PgInfo")));
                var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
                Assert.Equal(Settings.svDF_OpraTYPNamShW, await On(() => Named<Label>(help, "lblCurOpXno").Text));
                await On(() => Tap(Named<ImageButton>(help, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage == page);

                // Back from the screen returns to the operations menu.
                await On(() => Tap(Named<ImageButton>(page, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            }
            finally
            {
                Settings.svSYS_ShwCpyB4Cpy = show;
            }
        }

        [Fact]
        public async Task ASearchNeedsItsRangeSavingNeedsAllFourBoundsAndSettingABoundSearchesItsGroupOnce()
        {
            // The alert raised when a group's search finds nothing.
            const string none = "alert: خطأ |  البيانات غير متوفرة لعنصر البحث ";
            Op_page_16 page = await Open();

            // Searching A with no range only warns.
            await On(() => { var e = Named<Entry>(page, "entFindA"); e.Text = "رحم"; e.SendCompleted(); });
            await WaitFor(() => Lines.Contains("alert: تنبيه |  يجب تحديد نطاق البحث أولا... "));

            // Text is set without SendCompleted, so nothing searches until a bound of B changes.
            await On(() => Named<Entry>(page, "entFindB").Text = "ظظظ");
            // One B bound set gives one search of group B; the fragment finds nothing, so exactly
            // one alert.
            await On(() => Named<Picker>(page, "GBslcSuraT").SelectedIndex = 2);
            await WaitFor(() => Lines.Count(l => l == none) == 1);
            await On(() => Named<Picker>(page, "GBslcSuraF").SelectedIndex = 2);
            await WaitFor(() => Lines.Count(l => l == none) >= 2);

            // With range A unset, btnPublish refuses and no popup opens; the count staying at 2
            // shows neither the refusal nor the publish attempt searched.
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            await WaitFor(() => Lines.Contains("alert: تنبيه | لم تقم بتحديد نطاق البحث حتى يتم ارشفته"));
            Assert.Null(TopPopup as Op_page_16_upd);
            Assert.Equal(2, Lines.Count(l => l == none));
        }

        [Fact]
        public async Task DecliningToReplaceTheScreenKeepsItAndASourceThatIsNoLinkOpensNothing()
        {
            string first = NewTitle("أول"), second = NewTitle("ثان");
            Op_page_0 menu = await LogIn(1, 1);
            // The first search's source is plain text rather than an address.
            await Save(1, first, "كتاب التفسير", "رحم", "رحم", 0, 0, await Suras(2, 3));
            await Save(1, second, "http://example.org/2", "نور", "نور", 0, 0, await Suras(4, 5));
            Op_page_16 page = await Open(menu);
            await Load(page, first, "3");
            // The list instance is kept to show later that declining leaves it untouched.
            var a = Named<ListView>(page, "ItemsListViewA").ItemsSource;

            // A source that is no link must open no browser and cause no crash, checked below.
            await On(() => Tap(ImageOf(page, "OpnLnkW.png")));

            var picker = Named<Picker>(page, "slcSrchNo");
            // Choosing another search while one is shown asks whether to load it; "لا" declines.
            Answer("لا");
            await On(() => picker.SelectedIndex = picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(s => s.STRX_A == second));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | هل تريد جلب بيانات البحث المحدد")));
            Assert.NotNull(await On(() => Find<Label>(page, l => l.Text == first)));
            Assert.Equal(new[] { "رحم", "البقرة" }, await On(() => new[] { Named<Entry>(page, "entFindA").Text, Named<Label>(page, "LblGAslcSuraF").Text }));
            Assert.Same(a, Named<ListView>(page, "ItemsListViewA").ItemsSource);
            Assert.DoesNotContain(Lines, l => l.StartsWith("browser:") || l.StartsWith("crash:"));

            // accepting loads it
            Answer("لا");
            // The picker still holds the declined index, so it is reset to -1 for the next choice
            // to count as a change, with "لا" queued for any prompt the reset raises.
            await On(() => picker.SelectedIndex = -1);
            // The queued "نعم" accepts the replace prompt; group B of the second search ends at
            // sura 5.
            await Load(page, second, "5", "نعم");
            Assert.NotNull(await On(() => Find<Label>(page, l => l.Text == second)));
            Assert.Equal(new[] { "نور", "النساء" }, await On(() => new[] { Named<Entry>(page, "entFindA").Text, Named<Label>(page, "LblGAslcSuraF").Text }));
        }
    }
}
