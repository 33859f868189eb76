/*
 * Tests the word search page (menu op 3) by logging in, opening it from the menu and driving its
 * mode picker slcAZtyp, sura pickers and entries. Results are read from ItemsListView, either on
 * the page itself or on an Op_page_3_show page that the page pushes. Saved searches are created
 * through the save popup or directly with SaveSearch. They are checked in two places: the page's
 * slcSrch3No picker (Saved) and the backend rows for an op and account (Stored). A test that
 * changes a global setting sets it back at its end.
 */
using Android.App;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    public class WordSearchTests
    {
        /// <summary>Logs in, taps op 3 on the menu and waits until the page's opening lookups have settled.</summary>
        static async Task<Op_page_3> OpenWordSearch(int account = 1, int password = 1, Func<Task> beforeOpen = null)
        {
            Op_page_0 menu = await LogIn(account, password);
            // Runs after log-in but before the page opens, so values delivered at log-in can be
            // changed before the page reads them.
            if (beforeOpen != null)
                await beforeOpen();
            var page = await TapOp<Op_page_3>(menu, 3);
            // Ready once the saved-search picker has items and the opening lookup has put 29 in
            // entTWOxR.
            await WaitFor(() => Named<Picker>(page, "slcSrch3No").ItemsSource != null && Named<Entry>(page, "entTWOxR").Text == "29");
            return page;
        }

        static void Type(Op_page_3 page, string entry, string text)
        {
            var e = Named<Entry>(page, entry);
            e.Text = text;
            // A plain Text assignment does not raise Completed. The page's lookups respond to that
            // event, so Type fires it explicitly.
            e.SendCompleted();
        }

        /// <summary>
        /// Returns null while the list has no ItemsSource, so a WaitFor on it keeps waiting until
        /// results arrive.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Rows(ListView list) => list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList();

        /// <summary>
        /// Like Rows, this is null until the picker has been filled.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Saved(Op_page_3 page) => Named<Picker>(page, "slcSrch3No").ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList();

        /// <summary>Mode 1, from the start of sura 2 to its end.</summary>
        static async Task PickSura2(Op_page_3 page)
        {
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 1);
            await On(() => Named<Picker>(page, "slcSuraF").SelectedIndex = 1);
            // Choosing the first sura fills the start word position with 30.
            await WaitFor(() => Named<Entry>(page, "entFWOxR").Text == "30");
            await On(() => Named<Picker>(page, "slcSuraT").SelectedIndex = 1);
            // Only checks that the end position has moved past 30. The exact value is later read
            // from page.SrchTWOxR.
            await WaitFor(() => int.TryParse(Named<Entry>(page, "entTWOxR").Text, out int to) && to > 30);
        }

        /// <summary>Taps the save button, says yes, and waits for the save popup.</summary>
        static async Task<Op_page_3_addSrch> OpenSavePopup(Op_page_3 page)
        {
            // The reply is set before the tap because the confirm prompt appears during the tap.
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));
            return await WaitFor(() => TopPopup as Op_page_3_addSrch);
        }

        /// <summary>Stores a mode-1 word search straight in the backend stand-in (SET 41); returns its id.</summary>
        static async Task<int> SaveSearch(int account, bool published, string title, string word, int from, int to, int suraF, string source = "-", string note = "-") =>
            Convert.ToInt32(await Backend("/api/SpQuraanABCSET/" + App.SchoXno + "/41/1/" + account + "/" + (published ? 1 : 0) + "/" + (published ? 5 : 0) + "/0/1/" + from + "/" + to
                + "/" + Uri.EscapeDataString(title) + "/" + Uri.EscapeDataString(source.Replace("/", "_:-:_")) + "/" + suraF + "/0/1/" + Uri.EscapeDataString(word) + "/1/" + Uri.EscapeDataString(note) + "/2024-05-01/2024-05-01"));

        /// <summary>What the backend stand-in holds for the op (GET form, account in A).</summary>
        static async Task<List<sp_MobApp_ABC_Get>> Stored(int op, int account) =>
            Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(
                await Backend("/api/SpAdABCGet/" + App.SchoXno + "/" + op + "/" + account + "/0/0/0/0/-/-/-/-/-/2024-05-01/2024-05-01/1"));

        [Fact]
        public async Task AWordFoundByAFragmentShowsWhereItStandsWithItsCounts()
        {
            Op_page_3 page = await OpenWordSearch();
            var words = Named<Picker>(page, "slcFindX");

            await On(() => Type(page, "entFind", "كتب"));
            var found = await WaitFor(() => words.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList());
            // Picks a word with more than one occurrence. Its INTX_A is the number of rows the
            // result list must hold.
            var word = found.First(w => w.INTX_A > 1);
            await On(() => words.SelectedIndex = found.IndexOf(word));
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));

            var list = Named<ListView>(page, "ItemsListView");
            var rows = await WaitFor(() => Rows(list));
            Assert.Equal(word.INTX_A, rows.Count);
            Assert.Equal(" ( " + rows.Count + " )", await On(() => Named<Label>(page, "ListCnt").Text));
            // ListlTRCnt shows the sum of INTX_E over the rows, while ListCnt shows the row count.
            Assert.Equal("( " + rows.Sum(r => r.INTX_E) + " )", await On(() => Named<Label>(page, "ListlTRCnt").Text));
            Assert.Equal("عودة", await On(() => Named<Label>(page, "FndEntryX").Text));
        }

        [Fact]
        public async Task ARangeBySuraVerseAndWordOpensItsWords()
        {
            Op_page_3 page = await OpenWordSearch();

            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 1);
            await On(() => Named<Picker>(page, "slcSuraF").SelectedIndex = 1);
            await WaitFor(() => Named<Entry>(page, "entFWOxR").Text == "30");
            await On(() => Named<Picker>(page, "slcSuraT").SelectedIndex = 1);
            // After the end sura is picked, its last verse, 286, is filled in. Typing 2 over it
            // must move the end word to 37.
            await WaitFor(() => Named<Entry>(page, "entSuraTAya").Text == "286");
            await On(() => Type(page, "entSuraTAya", "2"));
            await WaitFor(() => Named<Entry>(page, "entTWOxR").Text == "37");

            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));

            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);
            var rows = await WaitFor(() => Rows(Named<ListView>(show, "ItemsListView")));
            // Range(30, 8) is positions 30 to 37, the eight words from the start of the sura to
            // the end of verse 2.
            Assert.Equal(Enumerable.Range(30, 8), rows.Select(r => r.INTX_A));
            Assert.Equal(" ( 8 )", await On(() => Named<Label>(show, "ListCnt").Text));
        }

        [Fact]
        public async Task AroundAPositionAndByWordOrLetterNumber()
        {
            Op_page_3 page = await OpenWordSearch();

            // Mode index 2 centres on a position. Sura picker index 1, verse 1, word 1 resolves
            // XWOxRX to 30.
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 2);
            await On(() => Named<Picker>(page, "slcSuraX").SelectedIndex = 1);
            await On(() => { Named<Entry>(page, "entSuraXAya").Text = "1"; Type(page, "entSuraXW", "1"); });
            await WaitFor(() => page.XWOxRX == 30);
            await On(() => Named<Entry>(page, "entFindPoz").Text = "3");
            await On(() => Tap(Named<Button>(page, "plPls")));
            // With 3 in entFindPoz, plPls sets the far end to 32, so the shown range is 30, 31 and
            // 32.
            await WaitFor(() => page.XWOxRZ == 32);
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);
            var rows = await WaitFor(() => Rows(Named<ListView>(show, "ItemsListView")));
            Assert.Equal(new[] { 30, 31, 32 }, rows.Select(r => r.INTX_A));
            await On(() => show.Navigation.PopModalAsync());

            var list = Named<ListView>(page, "ItemsListView");
            // Mode index 3 looks up one word by its position, so "30" yields the single row 30.
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 3);
            await On(() => Named<Entry>(page, "entFind").Text = "30");
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            Assert.Equal(30, (await WaitFor(() => Rows(list)?.SingleOrDefault())).INTX_A);

            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 4);
            await On(() => Named<Entry>(page, "entFind").Text = "5");
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            // Rows equal to 30 are filtered out because the list may still hold the single row
            // from mode 3. The wait ends only when exactly one other row, with INTX_A 2, is
            // present.
            Assert.Equal(2, (await WaitFor(() => Rows(list)?.SingleOrDefault(r => r.INTX_A != 30))).INTX_A);
        }

        [Fact]
        public async Task SavingPublishingAndDeletingASearchChangeTheSavedList()
        {
            Op_page_3 page = await OpenWordSearch();
            // A random suffix keeps the title unique, so rows left by earlier runs cannot match.
            string title = "بحث " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A second search by the same account, used at the end to check that deleting removes
            // only the target.
            int other = await SaveSearch(1, false, "آخر " + title, "-", 1, 7, 1);
            await PickSura2(page);

            var popup = await OpenSavePopup(page);
            await On(() =>
            {
                Named<Entry>(popup, "TPgCap").Text = title;
                // The source contains "/" and "?"; the assertion below expects it back unchanged.
                Named<Entry>(popup, "TPgNotXBy").Text = "المصدر #2 / ص 5?";
                Named<Picker>(popup, "slcDescTyp").SelectedIndex = 0;
                Tap(Named<ImageButton>(popup, "SendIcn"));
            });
            var saved = await WaitFor(() => Saved(page)?.FirstOrDefault(x => x.STRX_A == title));
            Assert.Equal("المصدر #2 / ص 5?", saved.STRX_C);
            // Expects "1" in STRX_P, the start position 30 in STRX_N and the page's end position
            // in STRX_O.
            Assert.Equal(new[] { "1", "30", Convert.ToString(page.SrchTWOxR) }, new[] { saved.STRX_P, saved.STRX_N, saved.STRX_O });
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | هل تريد حفظ البحث"));

            popup = await OpenSavePopup(page);
            await WaitFor(() => Named<Entry>(popup, "TPgCap").Text == title);
            // Two replies are queued because editing this time raises the edit-or-publish prompt
            // and then a further confirmation.
            Answer("نعم", "نعم");
            await On(() =>
            {
                Named<Entry>(popup, "TPgCap").Text = title + " عام";
                Named<Picker>(popup, "slcDescTyp").SelectedIndex = 1;
                Tap(Named<ImageButton>(popup, "SendIcn"));
            });
            // slcDescTyp index 1 publishes, so the saved row must carry the new title and INTX_B
            // 1. Stored(62, 1) must then list it.
            await WaitFor(() => Saved(page)?.Any(x => x.INTX_A == saved.INTX_A && x.STRX_A == title + " عام" && x.INTX_B == 1));
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | هل تريد تعديل او نشر البحث"));
            Assert.Contains(await Stored(62, 1), x => x.INTX_A == saved.INTX_A);

            popup = await OpenSavePopup(page);
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(popup, "SendDel")));
            // Waits both for the row to leave the picker and for the popup to close.
            await WaitFor(() => Saved(page)?.All(x => x.INTX_A != saved.INTX_A) == true && !(TopPopup is Op_page_3_addSrch));
            var mine = await Stored(66, 1);
            Assert.DoesNotContain(mine, x => x.INTX_A == saved.INTX_A);
            // The other search of account 1 is still stored after the delete.
            Assert.Contains(mine, x => x.INTX_A == other);
        }

        [Fact]
        public async Task ALoadedSearchBringsBackItsModeWordAndRangeAndAPublishedOneOpensItsView()
        {
            // The finally block puts svSYS_op43vs1op0vt2 back to 0 even when an assertion fails,
            // so later tests see the normal value.
            try
            {
                // The switch that shows a published search in its read-only view (it comes from the backend at log-in).
                Op_page_3 page = await OpenWordSearch(2, 2, async () =>
                {
                    // Waits until the log-in values have arrived before forcing the switch to 1,
                    // so that they do not overwrite it.
                    await WaitFor(() => Settings.svSYS_SchoV2 > 0 && Settings.svSYS_SchoV2nApp == Settings.svSYS_SchoV2);
                    Settings.svSYS_op43vs1op0vt2 = 1;
                });
                string title = "خاص " + Guid.NewGuid().ToString("N").Substring(0, 6);
                int own = await SaveSearch(2, false, title, "الكتاب", 30, 37, 2);
                // A search published by account 1 that account 2 should be able to open.
                int pub = await SaveSearch(1, true, "عام " + title, "-", 1, 7, 1);
                var saved = Named<Picker>(page, "slcSrch3No");

                await On(() => Tap(Named<ImageButton>(page, "srchx3Sp")));
                var mine = await WaitFor(() => Saved(page)?.FirstOrDefault(x => x.INTX_A == own));
                await On(() => saved.SelectedItem = mine);
                await WaitFor(() => Named<Entry>(page, "entSuraTAya").Text == "2");
                // The loaded search must restore the mode index, word, start and end positions,
                // both sura pickers, the end word "7" and the title held in SrchFilNam.
                Assert.Equal(new object[] { 1, "الكتاب", "30", "37", 1, 1, "7", title },
                    await On(() => new object[] { Named<Picker>(page, "slcAZtyp").SelectedIndex, Named<Entry>(page, "entFind").Text, Named<Entry>(page, "entFWOxR").Text,
                        Named<Entry>(page, "entTWOxR").Text, Named<Picker>(page, "slcSuraF").SelectedIndex, Named<Picker>(page, "slcSuraT").SelectedIndex, Named<Entry>(page, "entSuraTW").Text, page.SrchFilNam }));

                await On(() => Tap(Named<ImageButton>(page, "srchx3Pub")));
                var published = await WaitFor(() => Saved(page)?.FirstOrDefault(x => x.INTX_A == pub));
                // With the switch on, choosing a published search opens its read-only view listing
                // positions 1 to 7.
                await On(() => saved.SelectedItem = published);
                var show = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);
                var rows = await WaitFor(() => Rows(Named<ListView>(show, "ItemsListView")));
                Assert.Equal(Enumerable.Range(1, 7), rows.Select(r => r.INTX_A));
                Assert.Equal("عام " + title, show.SrchFilNam);
            }
            finally
            {
                Settings.svSYS_op43vs1op0vt2 = 0;
            }
        }

        [Fact]
        public async Task TheRangeViewListsItsWordsOpensOneAndShowsTheNoteAndTheSource()
        {
            Op_page_3 page = await OpenWordSearch();
            // Opens the range view directly with positions 1 to 7, a note and a source link,
            // without going through a search.
            await On(() => page.Navigation.PushModalAsync(new Op_page_3_show(0, "عرض", "-", 1, 7, "ملاحظة البحث", "https://example.com/a", 1)));
            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);

            var list = Named<ListView>(show, "ItemsListView");
            var rows = await WaitFor(() => Rows(list));
            Assert.Equal(Enumerable.Range(1, 7), rows.Select(r => r.INTX_A));
            Assert.Equal(" ( 7 )", await On(() => Named<Label>(show, "ListCnt").Text));
            Assert.Equal("( " + rows.Sum(r => r.INTX_E) + " )", await On(() => Named<Label>(show, "ListlTRCnt").Text));

            // Tapping a row opens Op_page_1 for that word, and the modal is then popped to return
            // to the view.
            await On(() => TapRow(list, rows[2]));
            await WaitFor(() => StandIn.CurrentPage as Op_page_1);
            await On(() => show.Navigation.PopModalAsync());

            var panel = Named<StackLayout>(show, "StkDtLxZ");
            await On(() => Tap(Named<ImageButton>(show, "btnZoom")));
            // btnZoom reveals the details panel, whose visibility is read from its parent. The
            // panel must hold the note text.
            await WaitFor(() => ((VisualElement)panel.Parent).IsVisible);
            Assert.Contains(await On(() => panel.Children.OfType<Label>().Select(l => l.Text).ToList()), t => t == "ملاحظة البحث");
            await On(() => Tap(Named<ImageButton>(show, "btnOpnLink")));
            await WaitFor(() => Lines.Contains("browser: https://example.com/a"));
            await On(() => Tap(Named<ImageButton>(show, "arrHid")));
            await WaitFor(() => !((VisualElement)panel.Parent).IsVisible);

            await On(() => Tap(Named<ImageButton>(show, "btnCpy")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ")));
            // The copied text carries the word count, 7, in its header.
            Assert.Contains("--- الكلمات<(( 7 ))>", await Xamarin.Essentials.Clipboard.GetTextAsync());
            await On(() => Tap(Named<ImageButton>(show, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_3);
        }

        [Fact]
        public async Task CopyHelpClearAndBack()
        {
            Op_page_3 page = await OpenWordSearch();
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 3);
            await On(() => Named<Entry>(page, "entFind").Text = "2");
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            // Mode 3 with "2" yields exactly one row to copy.
            await WaitFor(() => Rows(Named<ListView>(page, "ItemsListView"))?.Count == 1);

            await On(() => Tap(Named<ImageButton>(page, "btnCpy")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ")));
            string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
            Assert.Contains(" | موضع | الكلمة | السورة | الآية | ترتيب | احرف", copied);
            // The copied text has the column header and a row beginning with position 2.
            Assert.Contains("2 ||  ", copied);

            await On(() => Tap(Named<ImageButton>(page, "PgInfo")));
            await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            await On(() => page.Navigation.PopModalAsync());

            // Clearing the word-search form leaves the saved search that the comparison pages remember.
            int remembered = Settings.svDF_SrchFilNo;
            // Set to a known value before clearing. The check below shows that refx leaves this
            // setting alone, and the setting is then given its prior value back.
            Settings.svDF_SrchFilNo = 5;
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            Answer("نعم");
            await On(() => Tap(Named<ImageButton>(page, "refx")));
            // Clearing resets the mode to index 0 and empties entFind.
            await WaitFor(() => Named<Picker>(page, "slcAZtyp").SelectedIndex == 0 && Named<Entry>(page, "entFind").Text == "");
            Assert.Contains(Lines, l => l.StartsWith("alert: تنبيه | هل تريد بالتاكيد تفريغ البيانات"));
            Assert.Equal(5, Settings.svDF_SrchFilNo);
            Settings.svDF_SrchFilNo = remembered;

            await On(() => Tap(Named<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        [Fact]
        public async Task AMalformedSourceLinkDoesNotCloseTheApp()
        {
            Op_page_3 page = await OpenWordSearch();
            // The link lacks the colon after the scheme.
            await On(() => page.Navigation.PushModalAsync(new Op_page_3_show(0, "عرض", "-", 1, 7, "-", "http//example.com", 1)));
            var show = await WaitFor(() => StandIn.CurrentPage as Op_page_3_show);

            var link = Named<ImageButton>(show, "btnOpnLinkS");
            await On(() => Tap(link));
            await WaitFor(() => link.Scale == 2);
            // The button grows to scale 2 and returns to 1 when tapped. The test waits for both
            // before checking the outcome.
            await WaitFor(() => link.Scale == 1);
            await On(() => { });
            // Two empty On calls let work queued by the tap run before the crash check.
            await On(() => { });

            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
            // The view is still the current page, so the bad link neither closed nor navigated
            // away.
            Assert.Same(show, StandIn.CurrentPage);
        }

        [Fact]
        public async Task AfterLoadingASavedRangeANewRangeStillResolves()
        {
            Op_page_3 page = await OpenWordSearch();
            int own = await SaveSearch(1, false, "نطاق " + Guid.NewGuid().ToString("N").Substring(0, 6), "-", 30, 37, 2);
            await On(() => Tap(Named<ImageButton>(page, "srchx3Sp")));
            var mine = await WaitFor(() => Saved(page)?.FirstOrDefault(x => x.INTX_A == own));
            await On(() => Named<Picker>(page, "slcSrch3No").SelectedItem = mine);
            // The loaded range ends at verse 2 of the sura.
            await WaitFor(() => Named<Entry>(page, "entSuraTAya").Text == "2");

            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 0);
            await PickSura2(page);

            // Choosing the sura again after the loaded range must reset the end verse to 286, not
            // keep the loaded 2.
            Assert.Equal("286", await On(() => Named<Entry>(page, "entSuraTAya").Text));
        }
    }
}
