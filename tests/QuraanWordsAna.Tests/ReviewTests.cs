/*
 * Runs the word review page (menu op 13) end to end against the backend. Each test stores a
 * starting position in settings and opens the page from the menu through OpenAt, which waits until
 * the word and its answers are loaded. The tests then tick answer boxes or navigate, and compare
 * the page with rows fetched independently: Word gives the expected word and verse, and Get(150,
 * ...) gives the stored answers.
 */
using Android.App;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.AccountTests;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    public class ReviewTests
    {
        /// <summary>
        /// Puts the position in the third path segment. Single() throws unless exactly one row
        /// comes back, so a position with no word fails the test here rather than in a later
        /// comparison.
        /// </summary>
        static async Task<sp_MobApp_ABC_Get> Word(int pos) =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend($"/api/SpQuraanABCDGet/1/1/{pos}/1/0/0/0/-/-/-/-/-/2022-09-29/2022-09-29/1")).Single();

        /// <summary>Opens the review from the menu at the given word and waits until that word and its stored answers are shown.</summary>
        static async Task<Op_page_13> OpenAt(int pos)
        {
            // Must be set before the page opens so that it starts at pos. The tests later read
            // this same setting to see where the page has moved.
            Settings.svSYS_CurWOxROp13 = pos;
            var page = await OpenFromMenu<Op_page_13>(13);
            string word = (await Word(pos)).STRX_A;
            // Waiting on StopSlcBox as well as the label keeps the test from touching boxes before
            // the page has finished loading the word's stored answers.
            await WaitFor(() => Named<Label>(page, "EntPWord").Text == word && page.StopSlcBox == 1);
            return page;
        }

        /// <summary>
        /// Reads the visibility of the box's parent, so it reports whether the whole answer row is
        /// shown for the current category.
        /// </summary>
        static bool RowShown(Page page, string box) => ((VisualElement)Named<CheckBox>(page, box).Parent).IsVisible;

        [Fact]
        public async Task AWordShowsWithItsVerseAndSavingAnAnswerMovesToTheNextWord()
        {
            var page = await OpenAt(1000);
            sp_MobApp_ABC_Get first = await Word(1000), second = await Word(1001);
            Assert.Equal(first.STRX_C, await On(() => Named<Label>(page, "LblAyaTxt").Text));
            Assert.Equal("نوع الكلمة", await On(() => ((sp_MobApp_ABC_Get)Named<Picker>(page, "slcXtypX").SelectedItem).STRX_A));
            // The default category shows exactly three answer rows: row 3 is visible and row 4 is
            // hidden.
            Assert.True(await On(() => RowShown(page, "ChkAnsr3") && !RowShown(page, "ChkAnsr4")));

            // A single-answer category: ticking a second box replaces the first answer.
            await On(() => Named<CheckBox>(page, "ChkAnsr1").IsChecked = true);
            await On(() => Named<CheckBox>(page, "ChkAnsr2").IsChecked = true);
            // Publishing saves the answer and moves on; the wait that follows checks for the next
            // word at 1001.
            await On(() => Tap(Named<ImageButton>(page, "btnPublish")));

            await WaitFor(() => Named<Label>(page, "EntPWord").Text == second.STRX_A && Named<Label>(page, "LblAyaTxt").Text == second.STRX_C);
            Assert.False(await On(() => Named<CheckBox>(page, "ChkAnsr2").IsChecked));
            Assert.Equal(1001, Settings.svSYS_CurWOxROp13);
            // Expects only box 2 stored for word 1000: STRX_B is empty and STRX_C holds "1",
            // because ticking box 2 cleared box 1.
            var saved = (await Get(150, 1000, 1, 1)).Single();
            Assert.Equal(("", "1"), (saved.STRX_B, saved.STRX_C));

            await On(() => Tap(Named<ImageButton>(page, "btn_previous")));
            // Going back reloads the saved tick for word 1000 from storage.
            await WaitFor(() => Named<Label>(page, "EntPWord").Text == first.STRX_A && Named<CheckBox>(page, "ChkAnsr2").IsChecked);
            Assert.Equal(1000, Settings.svSYS_CurWOxROp13);

            await On(() => Tap(Named<ImageButton>(page, "btn_next")));
            await WaitFor(() => Named<Label>(page, "EntPWord").Text == second.STRX_A);
            Assert.False(await On(() => Named<CheckBox>(page, "ChkAnsr2").IsChecked));
            Assert.Equal(1001, Settings.svSYS_CurWOxROp13);
        }

        [Fact]
        public async Task InAYesNoCategoryTickingSavesYesAndUntickingSavesNo()
        {
            var page = await OpenAt(2000);
            var yes = Named<CheckBox>(page, "ChkAnsr1");
            // Selects the category whose INTX_A is 2, which shows a single yes/no box.
            await On(() => Named<Picker>(page, "slcXtypX").SelectedItem = Named<Picker>(page, "slcXtypX").ItemsSource.Cast<sp_MobApp_ABC_Get>().Single(c => c.INTX_A == 2));
            Assert.True(await On(() => RowShown(page, "ChkAnsr1") && !RowShown(page, "ChkAnsr2")));

            await On(() => yes.IsChecked = true);
            // No publish tap in this category: the tick itself saves and advances, so CurWOxR
            // reaching 2001 marks the save as done.
            await WaitFor(() => page.CurWOxR == 2001);
            Assert.Equal("1", (await Get(150, 2000, 1, 2)).Single().STRX_B);

            await On(() => Tap(Named<ImageButton>(page, "btn_previous")));
            await WaitFor(() => page.CurWOxR == 2000 && yes.IsChecked);
            await On(() => yes.IsChecked = false);

            await WaitFor(() => page.CurWOxR == 2001);
            Assert.Equal("", (await Get(150, 2000, 1, 2)).Single().STRX_B);   // stored as no answer
        }

        [Fact]
        public async Task GoingToASuraVerseAndWordShowsThatWord()
        {
            var page = await OpenAt(3000);
            // With no target word resolved yet, the go-to button leaves the position at 3000.
            await On(() => Tap(Named<Button>(page, "btnGoToXW")));   // nothing found yet: stays
            Assert.Equal(3000, page.CurWOxR);

            await On(() =>
            {
                Named<Picker>(page, "slcSura").SelectedIndex = 1;
                Named<Entry>(page, "EntAyaNo").Text = "3";
                Named<Entry>(page, "EntWordNo").Text = "1";
                Named<Entry>(page, "EntWordNo").SendCompleted();
            });
            // The expected position for the typed sura, verse and word, which the page must show
            // in EntGTWNo.
            int target = (await Get(29, 2, 3, 1)).Single().INTX_A;
            await WaitFor(() => Named<Entry>(page, "EntGTWNo").Text == target.ToString());
            await On(() => Named<CheckBox>(page, "ChkAnsr2").IsChecked = true);   // an answer for the word left behind
            await On(() => Tap(Named<Button>(page, "btnGoToXW")));

            var word = await Word(target);
            await WaitFor(() => Named<Label>(page, "EntPWord").Text == word.STRX_A && Named<Label>(page, "LblAyaTxt").Text == word.STRX_C);
            // The tick made before jumping is not carried to the target word: its box is unticked
            // and EntAnsr2 is empty.
            Assert.Equal((false, ""), await On(() => (Named<CheckBox>(page, "ChkAnsr2").IsChecked, Named<Entry>(page, "EntAnsr2").Text)));
            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
        }
    }
}
