/*
 * These tests drive Op_page_8 through its own controls, as a user would, and check what it shows
 * against direct backend calls that use the same op codes. Open logs in and taps op 8, Pick
 * completes a typed fragment and selects a word by its STRX_Q key, and Search taps btnShowStatus
 * and waits for the result list. Get and Verse call SpAdABCGet to work out the expected rows and
 * the verse order numbers used as range bounds. Page reads and writes mostly go through On, and
 * waits go through WaitFor. The one test that changes a shared setting restores it in finally.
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
    /// <summary>Op_page_8: verses holding one or two words, optionally inside a verse range.</summary>
    public class VerseSearchTests
    {
        /// <summary>
        /// STRX_Q keys that Pick uses to select each word from its picker and that Get sends as the
        /// search words.
        /// </summary>
        const string Rahman = "الرحمن", Rahim = "الرحيم";

        /// <summary>Logs in as the publisher and taps op 8 on the operations menu, as a person does.</summary>
        static async Task<Op_page_8> Open()
        {
            Op_page_0 menu = await LogIn(1, 1);
            return await TapOp<Op_page_8>(menu, 8);
        }

        /// <summary>Types a fragment, completes it (op 31) and picks the word whose key is given; returns the picker's rows.</summary>
        static async Task<List<sp_MobApp_ABC_Get>> Pick(Op_page_8 page, string entry, string picker, string fragment, string key)
        {
            var box = Named<Entry>(page, entry);
            var choices = Named<Picker>(page, picker);
            await On(() => { box.Text = fragment; box.SendCompleted(); });
            // The lambda yields null until the picker is visible and has a source, so the wait
            // lasts until completion has filled it.
            var rows = await WaitFor(() => choices.IsVisible ? choices.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList() : null);
            // FindIndex gives -1 when the key is not among the rows, which leaves the picker with
            // no selection.
            await On(() => choices.SelectedIndex = rows.FindIndex(r => r.STRX_Q == key));
            return rows;
        }

        /// <summary>
        /// Fills the SpAdABCGet path: op, two numbers, three zeros, two strings, three dashes,
        /// svSYS_DatSlct twice and 1. A "-" stands for an unused string; if the request faults,
        /// t.Result throws.
        /// </summary>
        static Task<List<sp_MobApp_ABC_Get>> Get(int op, int a, int b, string sA, string sB) =>
            Backend($"/api/SpAdABCGet/{App.SchoXno}/{op}/{a}/{b}/0/0/0/{sA}/{sB}/-/-/-/{Settings.svSYS_DatSlct}/{Settings.svSYS_DatSlct}/1")
                .ContinueWith(t => JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(t.Result));

        /// <summary>
        /// Takes INTX_A of the first row returned by op 261 for a sura and verse, the value the
        /// page holds in FIDxORD and TIDxORD; an empty result throws on [0].
        /// </summary>
        static async Task<int> Verse(int sura, int aya) => (await Get(261, sura, aya, "-", "-"))[0].INTX_A;

        static async Task<List<sp_MobApp_ABC_Get>> Search(Op_page_8 page)
        {
            var list = Named<ListView>(page, "ItemsListView");
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            // The list counts as shown only when ShwListV is set and the list's parent is visible.
            return await WaitFor(() => page.ShwListV && ((View)list.Parent).IsVisible ? list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList() : null);
        }

        [Fact]
        public async Task EachWordIsPickedFromTheWordsHoldingItsFragment()
        {
            Op_page_8 page = await Open();
            var search = Named<ImageButton>(page, "btnShowStatus");
            // Before any word is picked, the container of the search button is hidden.
            Assert.False(await On(() => ((View)search.Parent).IsVisible));

            var first = await Pick(page, "entFind", "slcFindX", "رحمن", Rahman);
            var second = await Pick(page, "entFindB", "slcFindXB", "رحيم", Rahim);

            // The first picker lists the op 31 matches for the fragment, sorted by word text.
            Assert.Equal((await Get(31, 0, 0, "رحمن", "-")).Select(r => r.STRX_A).OrderBy(w => w), first.Select(r => r.STRX_A));
            Assert.All(second, r => Assert.Contains("رحيم", r.STRX_Q));
            Assert.Equal(first.Single(r => r.STRX_Q == Rahman).STRX_A, await On(() => Named<Entry>(page, "EntslcFindX").Text));
            Assert.Equal(second.Single(r => r.STRX_Q == Rahim).STRX_A, await On(() => Named<Entry>(page, "EntslcFindXB").Text));
            // Picking a word clears the fragment box.
            Assert.Equal("", await On(() => Named<Entry>(page, "entFind").Text));
            Assert.Equal("", await On(() => Named<Entry>(page, "entFindB").Text));
            // Once words are picked, the search button appears.
            Assert.True(await On(() => ((View)search.Parent).IsVisible));
        }

        [Fact]
        public async Task TheMatchTypeAndAVerseRangeChooseWhichVersesAreFound()
        {
            Op_page_8 page = await Open();
            await Pick(page, "entFind", "slcFindX", "رحمن", Rahman);
            var range = Named<StackLayout>(page, "Stk4ScpFrmTo");
            // The verse-range controls stay hidden until the range checkbox is ticked.
            Assert.False(await On(() => range.IsVisible));

            // starts with the word, whole mushaf (op 58)
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 1);
            var rows = await Search(page);
            Assert.Equal(new[] { "1:3", "20:5", "55:1" }, rows.Select(r => r.INTX_B + ":" + r.INTX_C));
            // btnShowStatus toggles, so the shown list must be hidden before the next Search,
            // whose own tap would otherwise hide it.
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            await WaitFor(() => !page.ShwListV);

            // from Al-Baqara's first verse (picker) to 55:1 (sura and verse typed) (op 261, then op 258)
            await On(() => Named<CheckBox>(page, "ChKSpIDxORDbtw").IsChecked = true);
            Assert.True(await On(() => range.IsVisible));
            // Index 1 selects Al-Baqara, which fills the sura number and sets the start verse to
            // 1.
            await On(() => Named<Picker>(page, "GAslcSuraF").SelectedIndex = 1);
            Assert.Equal("البقرة", await On(() => Named<Label>(page, "LblGAslcSuraF").Text));
            Assert.Equal("2", await On(() => Named<Entry>(page, "EntGAslcSuraF").Text));
            Assert.Equal("1", await On(() => Named<Entry>(page, "GAentSuraFAya").Text));
            // Worked out before sura 55 is typed, because a typed end sura sets the end bound to
            // that sura's last verse, which the wait below checks.
            int lastOf55 = await Verse(55, 78);
            await On(() => { var sura = Named<Entry>(page, "EntGAslcSuraT"); sura.Text = "55"; sura.SendCompleted(); });
            await WaitFor(() => page.TIDxORD == lastOf55);
            Assert.Equal("الرحمن", await On(() => Named<Label>(page, "LblGAslcSuraT").Text));
            Assert.Equal("78", await On(() => Named<Entry>(page, "GAentSuraTAya").Text));
            int to = await Verse(55, 1);
            await On(() => { var aya = Named<Entry>(page, "GAentSuraTAya"); aya.Text = "1"; aya.SendCompleted(); });
            // 8 is the start bound set by picking the sura at index 1, and the same value is
            // passed to op 259 below.
            await WaitFor(() => page.TIDxORD == to && page.FIDxORD == 8);

            rows = await Search(page);
            // With the range starting in sura 2, 1:3 from the whole-text search drops out.
            Assert.Equal(new[] { "20:5", "55:1" }, rows.Select(r => r.INTX_B + ":" + r.INTX_C));

            // back to "contains": the results go, and the search in the range is op 259
            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 0);
            // Changing the match type hides the shown results right away.
            Assert.False(await On(() => page.ShwListV));
            rows = await Search(page);
            // The rows must come in the same order as op 259 returns them for the same bounds and
            // word.
            Assert.Equal((await Get(259, 8, to, Rahman, "-")).Select(r => r.INTX_A), rows.Select(r => r.INTX_A));
            Assert.Equal("55:1", rows.Last().INTX_B + ":" + rows.Last().INTX_C);
            Assert.DoesNotContain(rows, r => r.INTX_B == 1);
        }

        [Fact]
        public async Task SearchingShowsTheVersesHoldingBothWordsWithTheirSumsAndTappingAgainHidesThem()
        {
            Op_page_8 page = await Open();
            await Pick(page, "entFind", "slcFindX", "رحمن", Rahman);
            await Pick(page, "entFindB", "slcFindXB", "رحيم", Rahim);

            var rows = await Search(page);

            // Op 59 takes both words, so it gives the verses that hold both.
            var expected = await Get(59, 0, 0, Rahman, Rahim);
            Assert.Equal(new[] { "1:1", "1:3", "2:163", "27:30", "41:2", "59:22" }, rows.Select(r => r.INTX_B + ":" + r.INTX_C));
            Assert.Equal(expected.Select(r => r.STRX_A), rows.Select(r => r.STRX_A));
            // The count label has a leading space, unlike the sum labels below.
            Assert.Equal(" ( 6 )", await On(() => Named<Label>(page, "ListCnt").Text));
            // The word and letter totals are the sums of INTX_D and INTX_E over the expected rows.
            Assert.Equal("( " + expected.Sum(r => r.INTX_D) + " )", await On(() => Named<Label>(page, "ListWRDCnt").Text));
            Assert.Equal("( " + expected.Sum(r => r.INTX_E) + " )", await On(() => Named<Label>(page, "ListlTRCnt").Text));
            Assert.Equal("عودة", await On(() => Named<Label>(page, "FndEntryX").Text));

            // A second tap hides the list, switches the button label back and shows the search
            // scope again.
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));

            await WaitFor(() => !((View)Named<ListView>(page, "ItemsListView").Parent).IsVisible);
            Assert.Equal("بحث", await On(() => Named<Label>(page, "FndEntryX").Text));
            Assert.True(await On(() => Named<StackLayout>(page, "Stk4ScpFndX").IsVisible));
        }

        [Fact]
        public async Task ARowOpensItsWordAndCopyHelpAndBackWork()
        {
            bool show = Settings.svSYS_ShwCpyB4Cpy;
            // With this setting on, copying also shows a preview alert, which this test does not
            // expect; finally puts the old value back.
            Settings.svSYS_ShwCpyB4Cpy = false;
            try
            {
                Op_page_8 page = await Open();
                var first = await Pick(page, "entFind", "slcFindX", "رحمن", Rahman);
                await Pick(page, "entFindB", "slcFindXB", "رحيم", Rahim);
                var rows = await Search(page);

                // rows[0] is 1:1, so the word page opens at that match.
                await On(() => TapRow(Named<ListView>(page, "ItemsListView"), rows[0]));
                var word = await WaitFor(() => StandIn.CurrentPage as Op_page_1);
                Assert.Equal(3, word.CurWOxR);   // الرحمن is the third word of 1:1
                await On(() => page.Navigation.PopModalAsync());
                await WaitFor(() => StandIn.CurrentPage == page);

                await On(() => Tap(Named<ImageButton>(page, "btnCpy")));
                await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز")));
                string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
                Assert.Contains(" كلمة البحث : " + first.Single(r => r.STRX_Q == Rahman).STRX_A, copied);
                Assert.Contains("ترتيب | السورة | الآية | كلمات | احرف | حروف مكونة", copied);
                // A row is copied as its order, sura number and name, verse, word, letter and
                // distinct-letter counts, then the verse text on the next line.
                Assert.Contains(" | 1 | الفاتحة | 1 | 4 | 19 | 10 " + Environment.NewLine + rows[0].STRX_A, copied);
                Assert.Contains("--- عدد<((  ( 6 ) ))> السجلات ---", copied);

                await On(() => Tap(Named<ImageButton>(page, "PgInfo")));
                var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
                // The help page shows the current operation's name taken from svDF_OpraTYPNamShW.
                Assert.Equal(Settings.svDF_OpraTYPNamShW, await On(() => Named<Label>(help, "lblCurOpXno").Text));
                await On(() => Tap(Named<ImageButton>(help, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage == page);

                await On(() => Tap(Named<ImageButton>(page, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            }
            finally
            {
                Settings.svSYS_ShwCpyB4Cpy = show;
            }
        }

        [Fact]
        public async Task AFragmentAWordAndBothRangeEndsAreNeededBeforeSearching()
        {
            Op_page_8 page = await Open();
            var fragment = Named<Entry>(page, "entFind");

            // An empty fragment raises the alert for no fragment instead of running the completion
            // op.
            await On(() => { fragment.Text = ""; fragment.SendCompleted(); });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | لم تقم بتحديد جزء من كلمة")));
            await On(() => { fragment.Text = "ظظظ"; fragment.SendCompleted(); });
            await WaitFor(() => Lines.Contains("alert: خطأ |  البيانات غير متوفرة لعنصر البحث "));
            // A fragment with no matches raises the no-data alert and leaves the picker hidden.
            Assert.False(await On(() => Named<Picker>(page, "slcFindX").IsVisible));

            await On(() => Named<Picker>(page, "slcAZtyp").SelectedIndex = 1);
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            // A match type alone is not enough: searching with no word picked raises an alert.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ |  لم تقم بتحديد كلمة البحث")));

            await Pick(page, "entFind", "slcFindX", "رحمن", Rahman);
            await On(() => Named<CheckBox>(page, "ChKSpIDxORDbtw").IsChecked = true);
            await On(() => Named<Picker>(page, "GAslcSuraF").SelectedIndex = 1);
            await WaitFor(() => page.FIDxORD == 8);
            await On(() => Tap(Named<ImageButton>(page, "btnShowStatus")));
            // A range with only its start set raises an alert and loads no list.
            await WaitFor(() => Lines.Contains("alert: خطأ | لم تحدد إطار البحث"));
            Assert.False(page.ShwListV);
            Assert.Null(await On(() => Named<ListView>(page, "ItemsListView").ItemsSource));
        }
    }
}
