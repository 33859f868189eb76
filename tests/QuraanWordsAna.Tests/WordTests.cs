/*
 * These tests cover the word page Op_page_1, its note popup Op_page_1_addRef and the note lists in
 * APopupRefXList, each driven through named controls. Open and OpenFromMenu reach the word page,
 * and Loaded waits until the position and its sura data are shown. Rows waits for a named list to
 * have rows, and Copy waits for a clipboard text that holds a given footer. Note and StoredNote
 * write and read notes through the backend directly, so tests can seed notes and check what the
 * popup saved. Each test that saves notes uses its own word position.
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
    /// <summary>Op_page_1 (a word's details), Op_page_1_addRef (the user's note on it) and APopupRefXList (note lists).</summary>
    public class WordTests
    {
        /// <summary>Logs in as the publisher with the given word current, taps the menu's word-analysis op and waits for the word.</summary>
        static async Task<Op_page_1> OpenFromMenu(int pos)
        {
            // Set before login so the menu's word op opens at this position; the next and previous
            // buttons also write it back.
            Settings.svSYS_CurWOxR = pos;
            Op_page_0 menu = await LogIn(1, 1);
            return await Loaded(await TapOp<Op_page_1>(menu, 1), pos);
        }

        /// <summary>Opens the word page over the menu as Op_page_0 does for its type-1 op.</summary>
        static async Task<Op_page_1> Open(int pos)
        {
            Op_page_0 menu = await LogIn(1, 1);
            // Pushed directly, without going through the menu tile.
            await On(() => menu.Navigation.PushModalAsync(new Op_page_1(pos)));
            return await Loaded(await WaitFor(() => StandIn.CurrentPage as Op_page_1), pos);
        }

        static async Task<Op_page_1> Loaded(Op_page_1 page, int pos)
        {
            // Waiting on all three conditions means the position, its label and the sura's data
            // have all been shown.
            await WaitFor(() => page.XINTX_A == pos && Named<Label>(page, "CWOxRCUR").Text == pos.ToString() && Named<Label>(page, "SuraCURUpDn").Text?.Length > 0);
            return page;
        }

        /// <summary>
        /// The property pattern returns null for a missing or empty source, so WaitFor keeps
        /// polling; a list that loads with no rows never ends the wait.
        /// </summary>
        static Task<List<sp_MobApp_ABC_Get>> Rows(Element page, string list) =>
            WaitFor(() => Named<ListView>(page, list).ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList() is { Count: > 0 } rows ? rows : null);

        static string Text(Element page, string name) => Named<Label>(page, name).Text;

        [Fact]
        public async Task TheMenuOpensTheWordsDetailsAndNextAndPreviousStepThroughTheText()
        {
            Op_page_1 page = await OpenFromMenu(1);

            Assert.Equal("بِسۡمِ", await On(() => Named<Entry>(page, "entPWord").Text));
            Assert.Equal("1", await On(() => Text(page, "SuraID")));
            Assert.Equal("1", await On(() => Text(page, "CURXINTX_D")));
            Assert.Equal("4", await On(() => Text(page, "AyaRCURUpDn")));
            Assert.Equal("29", await On(() => Text(page, "SuraCURUpDn")));
            Assert.NotNull(await On(() => Find<Label>(page, l => l.Text == "1-الفاتحة")));
            // بسم: here, then 11:41 and 27:30; none before, two after, three in all.
            Assert.Equal((0, 2, 3), await On(() => (page.N12, page.N13, page.NXN14)));
            Assert.Equal((11, 41, 27, 30), await On(() => (page.N39, page.N40, page.N29, page.N30)));

            await On(() => Tap(Named<ImageButton>(page, "btn_next")));
            await Loaded(page, 2);
            // The entry shows the second space-separated word of the verse text XSTRX_C.
            Assert.Equal(page.XSTRX_C.Split(' ')[1], await On(() => Named<Entry>(page, "entPWord").Text));
            Assert.Equal("2", await On(() => Text(page, "CURXINTX_D")));
            Assert.Equal(2, Settings.svSYS_CurWOxR);

            await On(() => Tap(Named<ImageButton>(page, "btn_previous")));
            await Loaded(page, 1);
            Assert.Equal("بِسۡمِ", await On(() => Named<Entry>(page, "entPWord").Text));
            Assert.Equal(1, Settings.svSYS_CurWOxR);
        }

        [Fact]
        public async Task TheWordIsSearchedInTheWholeTextAndPerSuraWithTheirCounts()
        {
            Op_page_1 page = await Open(3); // ٱلرَّحۡمَٰنِ: 45 times in 17 suras

            // btnWsrch lists every occurrence of the word in the whole text.
            await On(() => Tap(Named<Button>(page, "btnWsrch")));
            var hits = await Rows(page, "ItemsListView");
            Assert.Equal(45, hits.Count);
            Assert.Equal(" ( 45 )", await On(() => Text(page, "ListCnt")));
            Assert.Equal(" { " + page.CurPWord + " } ", await On(() => Text(page, "VSwrdV")));
            Assert.True(await On(() => Named<Frame>(page, "WTextSrch").IsVisible));
            // The word's own position appears among the hits, in sura 1.
            Assert.Contains(hits, h => h.INTX_A == 3 && h.INTX_B == 1);

            await On(() => Tap(Named<Button>(page, "btnWrdNSuras")));
            var suras = await Rows(page, "ItemsListWSuraView");
            Assert.Equal(17, suras.Count);
            // INTX_F is the count per sura; the word occurs twice in sura 1.
            Assert.Equal(2, suras.Single(s => s.INTX_A == 1).INTX_F);
            Assert.Equal(" ( 45 )", await On(() => Text(page, "ListWSuraCnt")));
            Assert.Equal(" ( 17 )", await On(() => Text(page, "ListXSuraCnt")));
            Assert.True(await On(() => Named<Frame>(page, "frmWSura").IsVisible));

            // ListV2hid closes the whole-text search frame.
            await On(() => Tap(Named<ImageButton>(page, "ListV2hid")));
            await WaitFor(() => !Named<Frame>(page, "WTextSrch").IsVisible);
        }

        [Fact]
        public async Task TheWordsLettersAndTheLettersOfItsSuraOrVerseAreListed()
        {
            Op_page_1 page = await Open(1); // بسم, in 1:1

            await On(() => Tap(Named<Button>(page, "BtnShwLtrsFrm")));
            var letters = await Rows(page, "ItemsListLTRView");
            Assert.Equal(new[] { "ب", "س", "م" }, letters.Select(l => l.STRX_A));
            // The button caption switches once the letters are shown.
            Assert.Equal("اخفاء تفاصيل الأحرف", await On(() => Named<Button>(page, "BtnShwLtrsFrm").Text));

            await On(() => Tap(Named<Button>(page, "btnLtrs")));
            var sura = await Rows(page, "ItemsLtrView");
            Assert.Equal(36, sura.Count);
            // The sura total label is the sum of INTX_B, and the inside and outside counts split
            // the 36 rows by INTX_H 1 and 2.
            Assert.Equal("( " + sura.Sum(l => l.INTX_B) + " )سورة", await On(() => Text(page, "ListLtrSum_S")));
            Assert.Equal("داخل (" + sura.Count(l => l.INTX_H == 1) + ")- خارج (" + sura.Count(l => l.INTX_H == 2) + ") ", await On(() => Text(page, "ListLtrCnt_L")));
            Assert.True(await On(() => Named<Frame>(page, "SuraLtrSx").IsVisible && page.ShwLtrVSura));

            // Index 1 switches from the sura's letters to the verse's, which clears ShwLtrVSura.
            await On(() => Named<Picker>(page, "SlcLtrSurAya").SelectedIndex = 1);
            var verse = await Rows(page, "ItemsLtrViewAyaLtrNO");
            // بسم الله الرحمن الرحيم has 10 distinct letters of the 36.
            Assert.Equal("داخل (10)- خارج (26) ", await On(() => Text(page, "ListLtrCnt_LTRno")));
            Assert.Equal(36, verse.Count);
            Assert.Equal("احرف ^ الآية", await On(() => Named<Button>(page, "btnLtrSurAya").Text));
            Assert.False(await On(() => page.ShwLtrVSura));
        }

        [Fact]
        public async Task PageInformationAndMoreInformationBySectionAreListed()
        {
            Op_page_1 page = await Open(3);

            await On(() => Tap(Named<Button>(page, "BtnPgInfo2List")));
            var info = await Rows(page, "ItemsPgInfoListView");
            // The label counts the rows of the page info list.
            Assert.Equal("( " + info.Count + " )", await On(() => Text(page, "List209Cnt")));
            Assert.Contains(info, r => r.STRX_A == "الموضع في المصحف" && r.STRX_B.Contains("3"));
            Assert.True(await On(() => Named<StackLayout>(page, "Stk4ScpPgInfo").IsVisible));

            await On(() => Tap(Named<Button>(page, "BtnPgInfoMore")));
            var sections = await Rows(page, "ItemsPgMorInfoShoseView");
            Assert.Equal(new[] { "الكلمة", "الآية", "السورة" }, sections.Select(s => s.STRX_A));
            // Opening the sections hides the page info stack.
            Assert.False(await On(() => Named<StackLayout>(page, "Stk4ScpPgInfo").IsVisible));

            // Selecting the verse section loads details that include the verse text.
            await On(() => Named<ListView>(page, "ItemsPgMorInfoShoseView").SelectedItem = sections[1]);
            var details = await Rows(page, "ItemsPgMorInfoView");
            Assert.Contains(details, r => r.STRX_B == page.XSTRX_C);
            Assert.True(await On(() => Named<StackLayout>(page, "Stk4ScpPgMoreInfo").IsVisible));
            Assert.NotNull(await On(() => Find<Label>(Named<StackLayout>(page, "Stk4ScpPgMoreInfo"), l => l.Text == "الآية")));
        }
    
        /// <summary>Copies a list with its copy button and returns the clipboard once it holds the given footer.</summary>
        static async Task<string> Copy(Op_page_1 page, string button, string footer)
        {
            await On(() => Tap(Named<Button>(page, button)));
            // Polls for up to 30 seconds; a null clipboard counts as empty, and the failure
            // message carries the last text read.
            DateTime until = DateTime.UtcNow.AddSeconds(30);
            string text;
            // Matching on the footer keeps text left by an earlier copy from passing, unless the
            // footers are the same.
            while (!((text = await Clipboard.GetTextAsync()) ?? "").Contains(footer))
            {
                Assert.True(DateTime.UtcNow < until, "clipboard: " + text);
                await Task.Delay(50);
            }
            return text;
        }

        [Fact]
        public async Task EachListIsCopiedToTheClipboardWithAPreviewAndASnackBar()
        {
            // With this setting on, each copy also raises the preview alert checked below; finally
            // turns it off again.
            Settings.svSYS_ShwCpyB4Cpy = true;
            try
            {
                Op_page_1 page = await Open(3);

                await On(() => Tap(Named<Button>(page, "btnWsrch")));
                await Rows(page, "ItemsListView");
                string text = await Copy(page, "btnCpyWTextSrch", "--- عدد <(( 45 ))> السجلات ---");
                Assert.Contains("تحليل كلمة", text);
                // A hit row is copied as position, an empty column, sura number and name, verse
                // and word number.
                Assert.Contains(Environment.NewLine + "3 ||   | 1 - الفاتحة | 1 | 3 " + Environment.NewLine, text);
                await WaitFor(() => Lines.Any(l => l.StartsWith("alert: عرض ما تم نسخه")));
                await WaitFor(() => Lines.Any(l => l == "snackbar: تم النسخ الى ذاكرة الجهاز"));

                await On(() => Tap(Named<Button>(page, "btnWrdNSuras")));
                await Rows(page, "ItemsListWSuraView");
                text = await Copy(page, "btnCpyFrmWSura", "--- السور<(( 17 ))>  --- التكرار<(( 45 ))> ---");
                Assert.Contains(" =  تكرار الكلمة  =  { " + page.CurPWord + " } في السور ", text);

                await On(() => Tap(Named<Button>(page, "BtnPgInfo2List")));
                var info = await Rows(page, "ItemsPgInfoListView");
                text = await Copy(page, "btnCpy", "--- عدد<(( " + info.Count + " ))> السجلات ---");
                Assert.Contains("التكرار في المصحف" + Environment.NewLine + " --- <(     45     )> --- ", text);

                await On(() => Tap(Named<Button>(page, "btnLtrs")));
                var sura = await Rows(page, "ItemsLtrView");
                // The sura-letter footer counts rows with INTX_H 1 and 2, as the label does.
                await Copy(page, "btnCpySuraLtrSx", "--- الداخلة<(( " + sura.Count(l => l.INTX_H == 1) + " ))>  --- الخارجة<(( " + sura.Count(l => l.INTX_H == 2) + " ))> ---");

                await On(() => Named<Picker>(page, "SlcLtrSurAya").SelectedIndex = 1);
                await Rows(page, "ItemsLtrViewAyaLtrNO");
                // After index 1 is picked, the same copy button copies the verse's letters
                // instead, with 10 and 26 in the footer.
                text = await Copy(page, "btnCpySuraLtrSx", "--- الداخلة<(( 10 ))>  --- الخارجة<(( 26 ))> ---");
                Assert.Contains(" =  الأحرف المكونة للآية  = 1 - الفاتحة", text);
            }
            finally
            {
                Settings.svSYS_ShwCpyB4Cpy = false;
            }
        }

        [Fact]
        public async Task CopyingAListNotYetLoadedCopiesTheHeadingsWithoutCrashing()
        {
            Op_page_1 page = await Open(1);

            // No letter list is loaded yet, so the footer has zero counts and the verse heading is
            // still copied.
            string text = await Copy(page, "btnCpySuraLtrSx", "--- الداخلة<(( 0 ))>  --- الخارجة<(( 0 ))> ---");

            Assert.Contains(" =  الأحرف المكونة للآية  = 1 - الفاتحة", text);
            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
            Assert.True(StandIn.IsRunning);
        }

        /// <summary>Taps "add a note" on the word page and waits for the popup to have asked for the existing note.</summary>
        static async Task<Op_page_1_addRef> AddRef(Op_page_1 page)
        {
            await On(() => Tap(Named<Button>(page, "refx")));
            var add = await WaitFor(() => TopPopup as Op_page_1_addRef);
            // The popup is ready once its categories are loaded and it is no longer busy loading
            // the existing note.
            await WaitFor(() => Named<Picker>(add, "slChngTyp").ItemsSource != null && !add.IsBusy);
            return add;
        }

        static void Category(Op_page_1_addRef add, string name)
        {
            var picker = Named<Picker>(add, "slChngTyp");
            // Single throws if no category, or more than one, has this name.
            picker.SelectedItem = picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().Single(c => c.STRX_A == name);
        }

        /// <summary>
        /// Op 3 reads the note for a position and account; SingleOrDefault gives null for none and
        /// throws if there are several.
        /// </summary>
        static async Task<sp_MobApp_ABC_Get> StoredNote(int pos, int account) =>
            Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(
                await Backend("/api/SpAdABCGet/1/3/" + pos + "/" + account + "/0/0/0/-/-/-/-/-/2024-01-01/2024-01-01/1")).SingleOrDefault();

        [Fact]
        public async Task APublishedNoteIsSavedAndListedInTheWordsPrivateAndPublicReferences()
        {
            const int pos = 61001;
            Op_page_1 page = await Open(pos);
            var add = await AddRef(page);

            await On(() =>
            {
                Named<Editor>(add, "TPgNotX").Text = "ملاحظة منشورة على الكلمة";
                Named<Entry>(add, "TPgNotXBy").Text = "https://example.com/a?b=1";
                Named<CheckBox>(add, "chkIsLnk").IsChecked = true;
                Category(add, "تفسير وبيان");
                Named<Picker>(add, "slcDescTyp").SelectedIndex = 1;
                // The reply to the confirmation alert that the send raises is given before the
                // tap.
                Answer("نعم");
                Tap(Named<ImageButton>(add, "SendIcn"));
            });

            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(add));
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | هل أنت متأكد من صحة المعلومة"));
            Assert.Contains("alert: إشعار | تم الحفظ", Lines);
            var note = await StoredNote(pos, 1);
            // The stored note keeps the text, the link, the link flag, and the INTX_C and INTX_D
            // values set by the chosen options.
            Assert.Equal(("ملاحظة منشورة على الكلمة", "https://example.com/a?b=1", 1, 1, 4), (note.STRX_A, note.STRX_C, note.INTX_B, note.INTX_C, note.INTX_D));

            await On(() => Tap(Named<Button>(page, "refxSp")));
            var mine = await WaitFor(() => StandIn.CurrentPage as APopupRefXList);
            var rows = await Rows(mine, "ItemsListView");
            Assert.Equal("ملاحظة منشورة على الكلمة", Assert.Single(rows).STRX_E);
            // The private list is titled for the word's private references.
            Assert.Equal("مرجعيات خاصة - كلمة", mine.PgShwNam);
            await On(() => Tap(Named<ImageButton>(mine, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage == page);

            await On(() => Tap(Named<Button>(page, "refxPub")));
            var pub = await WaitFor(() => StandIn.CurrentPage as APopupRefXList);
            rows = await Rows(pub, "ItemsListView");
            // The public list holds the note with INTX_G 1, and its count label matches the rows.
            Assert.Contains(rows, r => r.STRX_E == "ملاحظة منشورة على الكلمة" && r.INTX_G == 1);
            Assert.Equal("( " + rows.Count + " )", pub.LstCntX);
        }

        [Fact]
        public async Task ASavedNoteReopensWithItsCategoryAndAPublicNoteIsNotSavedUnlessConfirmed()
        {
            const int pos = 61002;
            Op_page_1 page = await Open(pos);
            var add = await AddRef(page);
            await On(() =>
            {
                Named<Editor>(add, "TPgNotX").Text = "ملاحظة خاصة";
                Category(add, "ملاحظة لغوية");
                Tap(Named<ImageButton>(add, "SendIcn"));
            });
            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(add));

            add = await AddRef(page);
            // Reopening the popup loads the saved text and category, and the description type is
            // back at index 0.
            await WaitFor(() => Named<Editor>(add, "TPgNotX").Text == "ملاحظة خاصة");
            Assert.Equal("ملاحظة لغوية", await On(() => (Named<Picker>(add, "slChngTyp").SelectedItem as sp_MobApp_ABC_Get)?.STRX_A));
            Assert.Equal(0, await On(() => Named<Picker>(add, "slcDescTyp").SelectedIndex));

            await On(() =>
            {
                Named<Editor>(add, "TPgNotX").Text = "ملاحظة لم تنشر";
                Named<Picker>(add, "slcDescTyp").SelectedIndex = 1;
                // Declining the confirmation keeps the popup open and saves nothing.
                Answer("لا");
                Tap(Named<ImageButton>(add, "SendIcn"));
            });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | هل أنت متأكد")));
            Assert.Same(add, TopPopup);
            await On(() => Tap(Named<ImageButton>(add, "arr2back")));
            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(add));

            // Only the first save raised a save notice, and the stored note is still the private
            // one with no link.
            Assert.Single(Lines, "alert: إشعار | تم الحفظ");
            Assert.Equal(("ملاحظة خاصة", 0, 2), await StoredNote(pos, 1) is var n ? (n.STRX_A, n.INTX_B, n.INTX_D) : default);
        }

        /// <summary>Stores a note through the backend's save op (SET 2), as the note popup does.</summary>
        static Task Note(int account, int pos, int category, string text, string link = null) =>
            Backend("/api/SpQuraanABCSET/1/2/1/" + pos + "/" + account + "/0/0/" + (link != null ? 1 : 0) + "/" + category + "/0/"
                + Uri.EscapeDataString((link ?? "-").Replace("/", "_:-:_")) + "/-/-/-/-/-/-/" + Uri.EscapeDataString(text) + "/2024-01-01/2024-01-01");

        [Fact]
        public async Task MyNotesFromTheMenuAreSortedFilteredOpenTheirWordAndTheirLink()
        {
            // Seeds three notes for account 2, two of them in sura 3 and two in category 2, before
            // logging in as that account.
            await Note(2, 31, 2, "ذلك في البقرة", "https://example.com/note");
            await Note(2, 6149, 3, "الله في آل عمران");
            await Note(2, 6150, 2, "لا في آل عمران");
            Op_page_0 menu = await LogIn(2, 2);
            await On(() => Tap(Named<ImageButton>(menu, "refxSp")));
            var list = await WaitFor(() => StandIn.CurrentPage as APopupRefXList);
            var all = await Rows(list, "ItemsListView");
            // By default the list is sorted by position.
            Assert.Equal(all.OrderBy(r => r.INTX_A).Select(r => r.INTX_A), all.Select(r => r.INTX_A));
            // The three seeded positions must be among those listed, alongside any notes left by
            // earlier runs.
            Assert.Subset(all.Select(r => r.INTX_A).ToHashSet(), new HashSet<int> { 31, 6149, 6150 });
            Assert.Equal("مرجعياتي", list.PgShwNam);

            var rows = await Filter(list, 1);
            // Mode 1 sorts by date, newest first.
            Assert.Equal(rows.OrderByDescending(r => r.datXA).Select(r => r.datXA), rows.Select(r => r.datXA));

            rows = await Filter(list, 2, () => Named<Picker>(list, "slcSuraID").SelectedIndex = 2);
            // Sura index 2 keeps only rows whose INTX_F is 3.
            Assert.All(rows, r => Assert.Equal(3, r.INTX_F));
            Assert.Contains(rows, r => r.INTX_A == 6149);
            Assert.Contains(rows, r => r.INTX_A == 6150);

            rows = await Filter(list, 4); // the first category, ملاحظة لغوية (code 2), is chosen at once
            Assert.Equal("ملاحظة لغوية", await On(() => (Named<Picker>(list, "slChngTyp").SelectedItem as sp_MobApp_ABC_Get).STRX_A));
            Assert.All(rows, r => Assert.Equal(2, r.INTX_H));
            Assert.Contains(rows, r => r.INTX_A == 31);
            Assert.Contains(rows, r => r.INTX_A == 6150);
            Assert.Equal("( " + rows.Count + " )", list.LstCntX);

            rows = await Filter(list, 3, () =>
            {
                var words = Named<Picker>(list, "slcOpra");
                words.SelectedIndex = words.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(r => r.INTX_A == 31);
            });
            // Mode 3 keeps the rows of the chosen word, so they all share its text.
            Assert.Equal(31, Assert.Single(rows, r => r.INTX_C == 2).INTX_A);
            Assert.All(rows, r => Assert.Equal(rows[0].STRX_A, r.STRX_A));

            await On(() => Swipe(list, all.Single(r => r.INTX_A == 31 && r.INTX_C == 2), right: true));
            // A right swipe on a note with a link opens it in the browser; one with no link raises
            // an alert instead.
            await WaitFor(() => Lines.Contains("browser: https://example.com/note"));
            await On(() => Swipe(list, all.Single(r => r.INTX_A == 6149 && r.INTX_C == 2), right: true));
            await WaitFor(() => Lines.Contains("alert: تنبيه | لم يتم تحديد مصدر للإنتقال اليه"));

            await On(() => TapRow(Named<ListView>(list, "ItemsListView"), rows[0]));
            var word = await Loaded(await WaitFor(() => StandIn.CurrentPage as Op_page_1), 31);
            Assert.Equal(rows[0].STRX_A, await On(() => Named<Entry>(word, "entPWord").Text));
            await On(() => word.Navigation.PopModalAsync());

            // A left swipe opens the note's word page.
            await On(() => Swipe(list, all.Single(r => r.INTX_A == 6149 && r.INTX_C == 2), right: false));
            word = await Loaded(await WaitFor(() => StandIn.CurrentPage as Op_page_1), 6149);
            await On(() => word.Navigation.PopModalAsync());

            await On(() => Tap(Named<ImageButton>(list, "PgInfo")));
            var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            await On(() => help.Navigation.PopModalAsync());
            await On(() => Tap(Named<ImageButton>(list, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        /// <summary>Picks a sort or filter mode (and its value); each choice empties the list at once, then it is rebuilt.</summary>
        static async Task<List<sp_MobApp_ABC_Get>> Filter(APopupRefXList list, int mode, Action choose = null)
        {
            // Choosing the mode empties the list, and the optional value is set in a separate UI
            // step; Rows then waits for the rebuilt list.
            await On(() => Named<Picker>(list, "slcAZtyp").SelectedIndex = mode);
            if (choose != null)
                await On(choose);
            return await Rows(list, "ItemsListView");
        }

        /// <summary>Builds the list's row for the item, as the list does, and invokes its right (link) or left (word) swipe item.</summary>
        static void Swipe(APopupRefXList list, sp_MobApp_ABC_Get item, bool right)
        {
            // The cell is built from the list's template and bound to the item, so the swipe items
            // act on that item.
            var cell = (ViewCell)Named<ListView>(list, "ItemsListView").ItemTemplate.CreateContent();
            cell.BindingContext = item;
            var swipe = (SwipeView)cell.View;
            ((ISwipeItem)(right ? swipe.RightItems : swipe.LeftItems)[0]).OnInvoked();
        }

        [Fact]
        public async Task TheVerseTextHintsHelpAndBackWorkOnTheWordPage()
        {
            Op_page_1 page = await Open(1);

            await On(() => Tap(Named<Button>(page, "btnAya2shw")));
            // The verse shows when the grandparent of the label holding its text becomes visible,
            // and arr2hid hides it again.
            await WaitFor(() => Find<Label>(page, l => l.Text == page.XSTRX_C) is Label verse && ((VisualElement)verse.Parent.Parent).IsVisible);
            await On(() => Tap(Named<ImageButton>(page, "arr2hid")));
            await WaitFor(() => !((VisualElement)Find<Label>(page, l => l.Text == page.XSTRX_C).Parent.Parent).IsVisible);

            await On(() => Tap(Named<ImageButton>(page, "ImgAprv")));
            await WaitFor(() => Lines.Contains("snackbar: الكلمات قبل الموضع الحالي حسب التوضيح"));
            // The touch command shows the alert that lists the verse's words.
            await On(() => page.TouchCommandXSTRXN.Execute(null));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | الكلمات المكونة للآية")));

            await HelpAndBack(page);

            // Back from the word page returns to the menu.
            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }
    }
}
