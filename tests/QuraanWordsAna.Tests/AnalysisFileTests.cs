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
    /// <summary>Op_page_7 (search files analysed by chosen columns) and its popup Op_page_7_upd, opened from op 7 of the menu.</summary>
    public class AnalysisFileTests
    {
        /// <summary>
        /// Both date slots of every Set and Get route carry this fixed day, so a request is the
        /// same whatever day the tests run.
        /// </summary>
        const string Day = "2022-09-29";
        /// <summary>
        /// The column list that op 55 stores when NewFile is asked for columns: a leading comma,
        /// the five chosen columns, then four fixed entries. When the page saves columns itself,
        /// the value read back has two spaces after anaStep, so the two strings cannot be swapped
        /// in an assertion.
        /// </summary>
        const string FiveColumns = " , WFreq , WFreqMakki , WFreqMadani , WSuraCnt , WAyaCnt , anaStep , W_OxR , [mid] , WOneAppear ";

        /// <summary>
        /// Escapes each route segment, so Arabic text, spaces, slashes and query marks in titles or
        /// links stay inside one path segment. The '-' used for empty text slots is unreserved and
        /// passes through unchanged.
        /// </summary>
        static string E(string s) => Uri.EscapeDataString(s);

        /// <summary>
        /// Parses a JSON array of rows into the shared row model; used both for Get replies and for
        /// the occurrence stream the page leaves in Settings.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Json(string s) => JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(s);

        /// <summary>A SET sent to the backend stand-in directly, as another device of the same account would.</summary>
        static async Task<int> Set(int op, int a, int b = 0, int c = 0, int f = 0, int g = 0, string sa = "-", string sb = "-", string sc = "-", string sd = "-", string se = "-", string sf = "-", string sg = "-") =>
            int.Parse(await Backend($"/api/SpQuraanABCSET/1/{op}/1/{a}/{b}/{c}/0/0/{f}/{g}/{E(sa)}/{E(sb)}/{E(sc)}/{E(sd)}/{E(se)}/{E(sf)}/{E(sg)}/-/{Day}/{Day}"));

        /// <summary>
        /// Fills the GET route: op, then a, b and c, two fixed zeros, one text slot sa, four '-'
        /// slots, the two days and a trailing 1. Unused numbers default to 0 and the text to '-'.
        /// </summary>
        static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a = 0, int b = 0, int c = 0, string sa = "-") =>
            Json(await Backend($"/api/SpAdABCGet/1/{op}/{a}/{b}/{c}/0/0/{E(sa)}/-/-/-/-/{Day}/{Day}/1"));

        /// <summary>The words of the mushaf that contain a fragment (op 31): display word and count.</summary>
        static Task<List<sp_MobApp_ABC_Get>> WordsWith(string fragment) => Get(31, sa: fragment);

        /// <summary>An op-7 search file of account 1 holding the given words, with the five columns set when asked.</summary>
        static async Task<int> NewFile(string title, bool columns, params string[] words)
        {
            // Op 12 replies with the new file's id, which every later Set for this file passes on;
            // a reply of 0 or less fails the test at once.
            int id = await Set(12, 1, c: 7, sa: title);
            Assert.True(id > 0);
            // Words are added one at a time with op 13; a reply other than 1 fails on that very
            // word.
            foreach (string w in words)
                Assert.Equal(1, await Set(13, 1, id, 1, sa: w));
            // The five captions go in sb to sf in the same order as the columns in sg, and here
            // the file id travels in g, not in b as it does for words.
            if (columns)
                Assert.Equal(1, await Set(55, 1, g: id, sa: title, sb: "التكرار", sc: "المكي", sd: "المدني", se: "السور", sf: "الآيات", sg: FiveColumns));
            return id;
        }

        /// <summary>
        /// Keeps only Unicode OtherLetter characters, which drops Arabic diacritics (nonspacing
        /// marks), spaces and digits, so two spellings that differ only in marks compare equal.
        /// </summary>
        static string Letters(string word) => new string(word.Where(c => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.OtherLetter).ToArray());

        /// <summary>
        /// Appends the last six digits of the tick count; for example, 638000000001234567 % 1000000
        /// gives 234567. Files from repeated runs against the same account therefore get different
        /// titles.
        /// </summary>
        static string Title(string what) => what + " " + DateTime.Now.Ticks % 1000000;

        /// <summary>Taps op 7 on the menu, as a person does; Op_page_0 prefetches 28, 10/8 and 148 (the own files).</summary>
        static async Task<Op_page_7> OpenFromMenu(Op_page_0 menu)
        {
            return await TapOp<Op_page_7>(menu, 7);
        }

        static T N<T>(Op_page_7 page, string name) where T : class => Named<T>(page, name);

        /// <summary>
        /// A ListView gives its ItemsSource; anything else is cast to Picker and throws if it is
        /// not one. A null ItemsSource yields null rather than an empty list, which is why the
        /// public-file wait uses ?.Any.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Rows(object listOrPicker) =>
            (listOrPicker is ListView l ? l.ItemsSource : ((Picker)listOrPicker).ItemsSource)?.Cast<sp_MobApp_ABC_Get>().ToList();

        /// <summary>Taps the own-search icon and picks the file; waits for its analysis (op 146).</summary>
        static async Task OpenOwn(Op_page_7 page, int id)
        {
            // The file is chosen by matching INTX_A to the id among the picker's rows after the
            // tap. If the id is missing, FindIndex gives -1, which clears the selection instead of
            // opening a file, and the wait below is then never met.
            var picker = N<Picker>(page, "slcSrchNo");
            await On(() => Tap(N<ImageButton>(page, "refxSp")));
            await On(() => picker.SelectedIndex = Rows(picker).FindIndex(r => r.INTX_A == id));
            // IsBusy is checked alongside the file number so that the lists are only read once the
            // page has finished loading the chosen file.
            await WaitFor(() => page.ShwAnaList && page.SrchFilNo == id && !page.IsBusy);
        }

        static Task<List<sp_MobApp_ABC_Get>> Shown(Op_page_7 page, string list) => On(() => Rows(N<ListView>(page, list)));

        [Fact]
        public async Task ANewFileIsCreatedAndAnOwnFileOpensWithItsWordsLeftOutOccurrencesAndAnalysis()
        {
            Op_page_0 menu = await LogIn(1, 1);
            var rahim = await WordsWith("رحيم");
            string own = Title("ملف"), made = Title("جديد");
            // The file holds rahim[0] and rahim[2], so op 31 must return at least three words for
            // the fragment.
            int id = await NewFile(own, true, rahim[0].STRX_A, rahim[2].STRX_A);
            // The INTX_C of op 37's first row for the file is recorded with op 22, and the same
            // number must later appear as the only row of ItemsListViewOUT.
            int leftOut = (await Get(37, b: id)).First().INTX_C;
            Assert.Equal(1, await Set(22, 1, id, leftOut));
            Op_page_7 page = await OpenFromMenu(menu);

            // The confirmation and then the new title are given before the tap that asks for them;
            // the title must come back as SrchFilNam and in the op-148 list.
            Answer("نعم", made);
            await On(() => Tap(N<ImageButton>(page, "refx")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: إشعار |   تم الحفظ")));
            // The assertion expects a newly made file to get a larger id than the file created
            // earlier in this test.
            Assert.True(page.SrchFilNo > id);
            Assert.Equal(made, page.SrchFilNam);
            Assert.Contains(await Get(148, 1), r => r.INTX_A == page.SrchFilNo && r.STRX_A == made);

            await OpenOwn(page, id);
            Assert.Equal(own, page.SrchFilNam);
            // The words are added in op 31's order but shown sorted, so the expected list is
            // sorted before comparing.
            Assert.Equal(new[] { rahim[0].STRX_A, rahim[2].STRX_A }.OrderBy(w => w), (await Shown(page, "ItemsListViewA")).Select(r => r.STRX_A));
            Assert.Equal(" ( 2 )", page.SrchCntFindA);
            Assert.Equal(leftOut, Assert.Single(await Shown(page, "ItemsListViewOUT")).INTX_A);
            Assert.Equal(" ( 1 )", page.SrchCntFindB);
            var table = await Shown(page, "ItemsListView");
            // Each analysis row pairs a word with its total count as text in STRX_B, checked
            // against op 31's INTX_A.
            Assert.Equal(new[] { rahim[0], rahim[2] }.Select(w => (w.STRX_A, w.INTX_A.ToString())), table.Select(r => (r.STRX_A, r.STRX_B)));
            // These are the sb, sc and sf captions stored by NewFile, not the defaults that the
            // column-choosing test sees.
            Assert.Equal(("التكرار", "المكي", "الآيات"), (page.XtpCap_1, page.XtpCap_2, page.XtpCap_5));
            Assert.Equal(own, await On(() => N<Label>(page, "FilNamCap").Text));
        }

        /// <summary>Ticks a row's checkbox in the found-words list, as a finger would.</summary>
        static void Tick(ListView list, int index)
        {
            // TemplatedItems holds one cell per bound row, so index is the row's position in
            // ItemsSource.
            var cell = (ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[index];
            // Searches the cell's view depth first through LogicalChildren for the first CheckBox;
            // if the template has none, the assignment below throws NullReferenceException.
            CheckBox Box(Element e) => e as CheckBox ?? ((IElementController)e).LogicalChildren.Select(Box).FirstOrDefault(b => b != null);
            Box(cell.View).IsChecked = true;
        }

        [Fact]
        public async Task FoundWordsAreAddedWhenTickedAndOneIsRemoved()
        {
            Op_page_0 menu = await LogIn(1, 1);
            // The file starts with no words and no columns, so every word in it comes from the
            // find list.
            int id = await NewFile(Title("كلمات"), false);
            Op_page_7 page = await OpenFromMenu(menu);
            await OpenOwn(page, id);
            await On(() => Tap(N<ImageButton>(page, "AnaHid")));

            // SendCompleted raises Completed, as the return key would, after Text is set.
            await On(() => { var find = N<Entry>(page, "entFindA"); find.Text = "رحيم"; find.SendCompleted(); });
            await WaitFor(() => page.ShwListWFnd);
            var found = N<ListView>(page, "ItemsListViewWFnd");
            var offered = await On(() => Rows(found));
            // The offered words are compared in sorted order, so offered[0] and offered[2] are
            // positions in the shown list, not in op 31's list.
            Assert.Equal((await WordsWith("رحيم")).Select(w => w.STRX_A).OrderBy(w => w), offered.Select(r => r.STRX_A));
            await On(() => { Tick(found, 0); Tick(found, 2); Tap(N<ImageButton>(page, "btnSndOk")); });

            await WaitFor(() => !page.ShwListWFnd && page.SrchCntFindA == " ( 2 )");
            var words = await Shown(page, "ItemsListViewA");
            Assert.Equal(new[] { offered[0].STRX_A, offered[2].STRX_A }, words.Select(r => r.STRX_A));
            Assert.Equal(0, page.ListCNT);
            // Op 36 for account 1 and this file lists the stored words, which shows the add
            // reached the backend and not only the list on screen.
            Assert.Equal(2, (await Get(36, 1, id, 1)).Count);

            // One answer covers the confirmation that removing a tapped word asks for.
            Answer("نعم");
            await On(() => TapRow(N<ListView>(page, "ItemsListViewA"), words[0]));
            await WaitFor(() => page.SrchCntFindA == " ( 1 )");
            Assert.Equal(offered[2].STRX_A, Assert.Single(await Shown(page, "ItemsListViewA")).STRX_A);
            Assert.Equal(offered[2].STRX_A, Assert.Single(await Get(36, 1, id, 1)).STRX_A);
        }

        [Fact]
        public async Task FiveChosenColumnsAreStoredAndTheAnalysisShowsTheirRowsCountAndSums()
        {
            Op_page_0 menu = await LogIn(1, 1);
            var rahim = await WordsWith("رحيم");
            string title = Title("تحليل");
            int id = await NewFile(title, false, rahim.Select(w => w.STRX_A).ToArray());
            Op_page_7 page = await OpenFromMenu(menu);
            await OpenOwn(page, id);
            await On(() => Tap(N<ImageButton>(page, "AnaHid")));
            // Hiding the analysis brings up the five column buttons; this file has no columns yet.
            await WaitFor(() => !page.ShwAnaList);

            var fields = N<ListView>(page, "ItemsListViewSlcFldX");
            string[] buttons = { "الحقل الأول", "الحقل الثاني", "الحقل الثالث", "الحقل الرابع", "الحقل الخامس" };
            string[] columns = { "WFreq", "WFreqMakki", "WFreqMadani", "WSuraCnt", "WAyaCnt" };
            // Button i opens the field list, which offers the same five columns each time, and row
            // i is picked, so the first button gets WFreq and the fifth gets WAyaCnt. Each On is
            // awaited before i advances, so the lambdas always see the current i.
            for (int i = 0; i < 5; i++)
            {
                await On(() => Tap(Find<Button>(page, b => b.Text == buttons[i])));
                Assert.True(page.ShwListSlcFldX);
                Assert.Equal(columns, await On(() => Rows(fields).Select(r => r.STRX_Q).ToArray()));
                await On(() => TapRow(fields, Rows(fields)[i]));
                await WaitFor(() => !page.ShwListSlcFldX);
            }
            // These captions follow the chosen columns; the second differs from the one NewFile
            // stores for the same column.
            Assert.Equal(("التكرار", "في المكي", "في المدني", "السور", "الآيات"), (page.XtpCap_1, page.XtpCap_2, page.XtpCap_3, page.XtpCap_4, page.XtpCap_5));

            await On(() => Tap(N<ImageButton>(page, "btnShowAna")));
            await WaitFor(() => page.ShwAnaList && !page.IsBusy);
            var table = await Shown(page, "ItemsListView");
            Assert.Equal(rahim.Select(w => (w.STRX_A, w.INTX_A.ToString())), table.Select(r => (r.STRX_A, r.STRX_B)));
            Assert.All(table, r => Assert.Equal(int.Parse(r.STRX_B), int.Parse(r.STRX_C) + int.Parse(r.STRX_D)));   // Meccan + Medinan
            // Three rows means op 31 gave three words for the fragment; ListCnt has no space
            // inside its brackets.
            Assert.Equal("( 3 )", await On(() => N<Label>(page, "ListCnt").Text));
            int Sum(Func<sp_MobApp_ABC_Get, string> col) => table.Sum(r => int.Parse(col(r)));
            // Only X1 is checked against an outside source, op 31's counts; the other sums are
            // checked against the table's own columns.
            Assert.Equal((rahim.Sum(w => w.INTX_A), Sum(r => r.STRX_C), Sum(r => r.STRX_D), Sum(r => r.STRX_E), Sum(r => r.STRX_F)),
                (page.SumLst_X1, page.SumLst_X2, page.SumLst_X3, page.SumLst_X4, page.SumLst_X5));
            Assert.Equal(page.SumLst_X1 + page.SumLst_X2 + page.SumLst_X3 + page.SumLst_X4 + page.SumLst_X5, page.SumLst_XSUM);

            string stored = "-";
            // Polls op 148 up to 50 times, 100 ms apart (about five seconds), until the file's
            // STRX_J leaves '-'. Single throws if the file is missing or listed twice.
            for (int i = 0; i < 50 && stored == "-"; i++, await Task.Delay(100))
                stored = (await Get(148, 1)).Single(r => r.INTX_A == id).STRX_J;    // SET 55 is not awaited by the page
            Assert.Equal(" , WFreq , WFreqMakki , WFreqMadani , WSuraCnt , WAyaCnt , anaStep  , W_OxR , [mid] , WOneAppear ", stored);
        }

        [Fact]
        public async Task APublicFileOpensWithItsOwnersColumnsAndCaptions()
        {
            // The file belongs to account 1, since every Set passes 1 as the account, and this
            // login differs; tmpAccNo below shows the page loaded the owner's account.
            Op_page_0 menu = await LogIn(2, 2);
            var rahman = await WordsWith("رحمن");
            string title = Title("عام");
            // The file holds rahman[0] and rahman[4], so op 31 must return at least five words for
            // the fragment.
            int id = await NewFile(title, true, rahman[0].STRX_A, rahman[4].STRX_A);
            Assert.Equal(1, await Set(19, 1, id, 1, f: 5, sa: title, sb: "ملف منشور", sc: "-", sd: "0", se: "0", sf: "0", sg: "0"));
            Op_page_7 page = await OpenFromMenu(menu);

            await On(() => Tap(N<ImageButton>(page, "refxPub")));
            var pub = N<Picker>(page, "slcSrchNoPub");
            await WaitFor(() => Rows(pub)?.Any(r => r.INTX_A == id) == true);
            // The public picker must already list its ids in descending order.
            Assert.Equal(Rows(pub).Select(r => r.INTX_A).OrderByDescending(x => x), await On(() => Rows(pub).Select(r => r.INTX_A)));
            await On(() => pub.SelectedIndex = Rows(pub).FindIndex(r => r.INTX_A == id));

            await WaitFor(() => page.ShwAnaList && !page.IsBusy);
            Assert.Equal((1, id), (page.tmpAccNo, page.SrchFilNo));
            Assert.Equal(("التكرار", "الآيات"), await On(() => (N<Entry>(page, "EntCapA").Text, N<Entry>(page, "EntCapE").Text)));
            var table = await Shown(page, "ItemsListView");
            Assert.Equal(new[] { rahman[0], rahman[4] }.Select(w => (w.STRX_A, w.INTX_A.ToString())), table.Select(r => (r.STRX_A, r.STRX_B)));
            Assert.Equal(rahman[0].INTX_A + rahman[4].INTX_A, page.SumLst_X1);
            Assert.False(page.ShwListSlcFldX);      // the captions filled in do not open the field list over it
        }

        [Fact]
        public async Task DataAndDataWithVersesOpenTheOccurrencesAndARowOpensItsWord()
        {
            Op_page_0 menu = await LogIn(1, 1);
            var rahim = await WordsWith("رحيم");
            // A single word gives exactly one analysis row, so the row to tap can be taken with
            // Assert.Single.
            int id = await NewFile(Title("بيانات"), true, rahim[2].STRX_A);
            Op_page_7 page = await OpenFromMenu(menu);
            await OpenOwn(page, id);

            var row = Assert.Single(await Shown(page, "ItemsListView"));
            await On(() => TapRow(N<ListView>(page, "ItemsListView"), row));
            var word = await WaitFor(() => StandIn.CurrentPage as Op_page_1);
            Assert.Equal(row.INTX_G, word.CurWOxR);
            // The word behind the occurrence INTX_G is compared letters only, so a difference in
            // diacritics alone still passes.
            Assert.Equal(Letters(rahim[2].STRX_A), Letters((await Get(67, row.INTX_G)).Single().STRX_A));
            await On(() => word.Navigation.PopModalAsync());
            await WaitFor(() => StandIn.CurrentPage == page);
            await On(() => Tap(N<ImageButton>(page, "AnaHid")));

            foreach (var (button, verses) in new[] { ("btnShowStatus", false), ("btnAya2shw", true) })
            {
                // The stream setting is emptied first, so the JSON read below can only come from
                // this tap.
                Settings.svDF_OpVS_Streem = "";
                await On(() => Tap(N<ImageButton>(page, button)));
                var show = await WaitFor(() => StandIn.CurrentPage as Op_page_5_show);
                var occ = Json(Settings.svDF_OpVS_Streem);
                // One occurrence row per appearance of the word, so the count equals op 31's
                // INTX_A.
                Assert.Equal(rahim[2].INTX_A, occ.Count);
                // STRX_D carries verse text only for btnAya2shw; without verses every row holds
                // '-'.
                Assert.All(occ, o => Assert.Equal(verses, o.STRX_D != "-"));
                Assert.Equal((id, verses), (show.SrchFilNo, show.Shw69AyaiC));
                await On(() => show.Navigation.PopModalAsync());
                await WaitFor(() => StandIn.CurrentPage == page);
            }
        }

        [Fact]
        public async Task ThePopupPublishesTheFileWithItsDescriptionAndThenDeletesIt()
        {
            Op_page_0 menu = await LogIn(1, 1);
            string title = Title("نشر");
            int id = await NewFile(title, true, (await WordsWith("رحيم"))[0].STRX_A);
            Op_page_7 page = await OpenFromMenu(menu);
            await OpenOwn(page, id);
            await On(() => Tap(N<ImageButton>(page, "AnaHid")));

            Answer("نعم");
            await On(() => Tap(N<ImageButton>(page, "btnPublish")));
            var popup = await WaitFor(() => TopPopup as Op_page_7_upd);
            // The popup starts with the file's title in TPgNotXBy.
            Assert.Equal(title, await On(() => Named<Entry>(popup, "TPgNotXBy").Text));
            await On(() =>
            {
                Named<Editor>(popup, "TPgNotX").Text = "تحليل كلمات الرحمة";
                Named<Entry>(popup, "entFilBy").Text = "https://example.org/rahma?x=1";
                Named<Picker>(popup, "slcDescTyp").SelectedIndex = 1;
            });
            // Two confirmations are given before the send tap.
            Answer("نعم", "نعم");
            await On(() => Tap(Named<ImageButton>(popup, "SendIcn")));
            await WaitFor(() => !(TopPopup is Op_page_7_upd));
            Assert.Contains("alert: إشعار | تم الحفظ", Lines);
            var published = (await Get(145)).Single(r => r.INTX_A == id);
            // Op 145 lists published files; the description and link come back in STRX_B and
            // STRX_C, along with two flags.
            Assert.Equal(("تحليل كلمات الرحمة", "https://example.org/rahma?x=1", 1, 1), (published.STRX_B, published.STRX_C, published.INTX_B, published.INTX_D));
            Assert.Equal(title, page.SrchFilNam);

            Answer("نعم");
            await On(() => Tap(N<ImageButton>(page, "btnPublish")));
            popup = await WaitFor(() => TopPopup as Op_page_7_upd);
            // Reopening the popup shows the saved description, so the popup reads the stored
            // record.
            Assert.Equal("تحليل كلمات الرحمة", await On(() => Named<Editor>(popup, "TPgNotX").Text));
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(popup, "SendDel")));
            await WaitFor(() => !(TopPopup is Op_page_7_upd));
            Assert.Contains("alert: إشعار | تم الحذف", Lines);
            Assert.DoesNotContain(await Get(148, 1), r => r.INTX_A == id);
            // After the delete the page forgets the file: its number drops to 0, its name to
            // empty, and the words list loses its source.
            Assert.Equal((0, ""), (page.SrchFilNo, page.SrchFilNam));
            Assert.Null(await On(() => N<ListView>(page, "ItemsListViewA").ItemsSource));
        }

        [Fact]
        public async Task TheAnalysisIsCopiedTheLinkOpensHelpAndBackWorkAndTheOverlaysClose()
        {
            Op_page_0 menu = await LogIn(1, 1);
            var rahim = await WordsWith("رحيم");
            string title = Title("نسخ");
            int id = await NewFile(title, true, rahim[0].STRX_A, rahim[1].STRX_A);
            // The link goes into sc in its stored marker form; the browser line below shows the
            // URL the page turns it back into.
            Assert.Equal(1, await Set(19, 1, id, 0, sa: title, sb: "-", sc: "https:_:-:__:-:_example.org_:-:_tafsir", sd: "0", se: "0", sf: "0", sg: "0"));
            Op_page_7 page = await OpenFromMenu(menu);
            await OpenOwn(page, id);

            await On(() => Tap(N<ImageButton>(page, "btnCpyAna")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز")));
            string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
            Assert.Contains(" == " + title + " == ", copied);
            Assert.Contains(" اللفظ  | التكرار | المكي | المدني | السور | الآيات", copied);
            var table = await Shown(page, "ItemsListView");
            foreach (var r in table)
                Assert.Contains($"{r.STRX_A} ||   | {r.STRX_B} | {r.STRX_C} | {r.STRX_D} | {r.STRX_E}", copied);
            Assert.Contains("--- عدد<(( ( 2 ) ))> السجلات ---", copied);

            await On(() => Tap(N<ImageButton>(page, "AnaHid")));
            await WaitFor(() => !page.ShwAnaList);
            await On(() => { var find = N<Entry>(page, "entFindA"); find.Text = "رحيم"; find.SendCompleted(); });
            await WaitFor(() => page.ShwListWFnd);
            // Each overlay has its own back button, and each must close its overlay without
            // leaving the page.
            await On(() => Tap(N<ImageButton>(page, "ShwListWFndback")));
            await WaitFor(() => !page.ShwListWFnd);
            await On(() => Tap(Find<Button>(page, b => b.Text == "الحقل الأول")));
            Assert.True(page.ShwListSlcFldX);
            await On(() => Tap(N<ImageButton>(page, "ShwListSlcFldXback")));
            await WaitFor(() => !page.ShwListSlcFldX);

            // The link button has no name, so it is found by its image file.
            var link = await On(() => Find<ImageButton>(page, b => b.Source is FileImageSource f && f.File == "OpnLnkW.png"));
            Assert.True(await On(() => link.IsVisible));
            await On(() => Tap(link));
            await WaitFor(() => Lines.Contains("browser: https://example.org/tafsir"));
            // The own-search icon forgets the link ("-") while the button still shows: a tap opens nothing.
            await On(() => Tap(N<ImageButton>(page, "refxSp")));
            await WaitFor(() => page.SrchFilNotXBy == "-");
            await On(() => Tap(link));
            // A tap that opens nothing prints no line to wait for, so a fixed 300 ms is used
            // instead; after it there must be no crash: line and still only one browser: line.
            await Task.Delay(300);
            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
            Assert.Single(Lines, l => l.StartsWith("browser:"));

            await On(() => Tap(N<ImageButton>(page, "PgInfo")));
            var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            // The help page shows the name of the page it was opened from.
            Assert.Equal(page.PgShwNam, await On(() => Named<Label>(help, "lblCurOpXno").Text));
            await On(() => Tap(Named<ImageButton>(help, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage == page);
            // Back from the analysis page returns to the menu.
            await On(() => Tap(N<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }
    }
}
