/*
 * Drives Op_page_6 through its three modes (ready forms, the query builder and saved queries) as a
 * user would. It checks the rows, counts, sums and captions the page shows, either against the
 * backend or against fixed words from the Fatiha. Small helpers pick picker rows by their STRX_Q
 * column name, find mode buttons by their caption, and add a builder condition by waiting for the
 * condition label to change. BuildQuery and RunLongVerses set up starting states that several
 * tests reuse before they check saving, restoring, copying, navigation and turning the phone.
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
    /// <summary>Op_page_6: ready forms, the query builder and saved queries, opened from op 6 of the menu.</summary>
    public class QueryTests
    {
        // The two Fatiha words containing "رح" (verses 1 and 3), by their letters.
        const string Rahman = "ٱلرحمن", Rahim = "ٱلرحيم";

        /// <summary>
        /// Keeps only characters in the OtherLetter category, so the marks around the letters drop
        /// out and a shown word can be compared with Rahman or Rahim.
        /// </summary>
        static string Letters(string word) => new string(word.Where(c => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.OtherLetter).ToArray());

        /// <summary>Logs in (unless a menu is given) and taps op 6, as a person does; Op_page_0 prefetches 10/7, 10/8 and 141.</summary>
        static async Task<Op_page_6> OpenFromMenu(Op_page_0 menu = null)
        {
            // Logs in only when no menu is passed, so a test can reopen the page from the menu it
            // has returned to without logging in again.
            menu ??= await LogIn(1, 1);
            return await TapOp<Op_page_6>(menu, 6);
        }

        static T N<T>(Op_page_6 page, string name) where T : class => Named<T>(page, name);

        static void Pick(Op_page_6 page, string picker, string column)
        {
            var p = N<Picker>(page, picker);
            // FindIndex gives -1 when no row has that STRX_Q, and that leaves the picker with
            // nothing selected instead of failing here.
            p.SelectedIndex = p.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(r => r.STRX_Q == column);
        }

        /// <summary>
        /// btnSlcForm is left out because it shows the current mode's caption, so it can carry the
        /// same text as the mode button being looked for.
        /// </summary>
        static Button Radio(Op_page_6 page, string caption) => Find<Button>(page, b => b.Text == caption && b != N<Button>(page, "btnSlcForm"));

        /// <summary>
        /// Null until the list has a source, which lets WaitFor hold until results arrive.
        /// </summary>
        static List<sp_MobApp_ABC_Get> Rows(ListView list) => list.ItemsSource?.Cast<sp_MobApp_ABC_Get>().ToList();

        /// <summary>
        /// The wait ends only when the condition label's text changes. This helper therefore suits
        /// conditions the page accepts, because a refused one leaves the label as it was.
        /// </summary>
        static async Task AddCondition(Op_page_6 page, string column, Action input)
        {
            string before = await On(() => N<Label>(page, "SqlQuOrder").Text ?? "");
            await On(() => { Pick(page, "slcXTypWRA", column); input(); Tap(N<ImageButton>(page, "AddIcn")); });
            await WaitFor(() => (N<Label>(page, "SqlQuOrder").Text ?? "") != before);
        }

        /// <summary>
        /// Empty lines are dropped, so an empty label yields no conditions.
        /// </summary>
        static Task<string[]> Conditions(Op_page_6 page) =>
            On(() => (N<Label>(page, "SqlQuOrder").Text ?? "").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));

        /// <summary>Builds "word and verse of the Fatiha words containing رح, by verse, summing letters" with one condition added and undone.</summary>
        static async Task BuildQuery(Op_page_6 page)
        {
            await On(() =>
            {
                // Word and AyaNo become the two shown columns, rows are ordered by verse, and
                // LtrCnt is the field that is summed.
                Pick(page, "slcXTypA", "Word"); N<Entry>(page, "EntCapA").Text = "الكلمة";
                Pick(page, "slcXTypB", "AyaNo"); N<Entry>(page, "EntCapB").Text = "الآية";
                Pick(page, "slcXTypOrderBy", "AyaNo");
                Pick(page, "slcXTypSUMfld", "LtrCnt");
            });
            // No comparison is picked here, and the condition shows as "=", as the first expected
            // line confirms.
            await AddCondition(page, "SuraNo", () => N<Entry>(page, "EntWREnt").Text = "1");
            await AddCondition(page, "AyaNo", () => { Pick(page, "slcXTypWRS", " > "); N<Entry>(page, "EntWREnt").Text = "5"; });
            Assert.Equal(new[] { "رقم السورة = 1", "رقم الآية > 5" }, await Conditions(page));
            // Undo removes only the condition added last, the verse one, so the final list holds
            // the chapter condition and the word condition.
            await On(() => Tap(N<ImageButton>(page, "UndoIcn")));
            await WaitFor(() => N<Label>(page, "SqlQuOrder").Text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length == 1);
            await AddCondition(page, "Word", () => N<Entry>(page, "EntWREntStr").Text = "رح");
            Assert.Equal(new[] { "رقم السورة = 1", "الكلمة يحتوي على رح" }, await Conditions(page));
        }

        static async Task AssertFatihaRahRows(Op_page_6 page)
        {
            var rows = await WaitFor(() => Rows(N<ListView>(page, "ItemsListViewSQLqu")));
            // Rows come back ordered by verse, and each verse gives its Rahman and then its Rahim.
            Assert.Equal(new[] { (Rahman, "1"), (Rahim, "1"), (Rahman, "3"), (Rahim, "3") }, rows.Select(r => (Letters(r.STRX_A), r.STRX_B)));
            Assert.Equal("( 4 )", await On(() => N<Label>(page, "ListCnt").Text));
            // 24 is four rows of six letters each, six being the length of both Rahman and Rahim.
            Assert.Equal(24, page.SumLst);
            Assert.Equal("اجمالي عدد أحرف الكلمة : ", await On(() => N<Label>(page, "ListSUMcap").Text));
        }

        [Fact]
        public async Task AReadyFormPickedByKindAndComparisonRunsWithItsNumber()
        {
            Op_page_6 page = await OpenFromMenu();
            await On(() => Tap(Radio(page, "نماذج جاهزة")));
            await On(() =>
            {
                N<Picker>(page, "slcPlstyp").SelectedIndex = 4;      // كلمة
                N<Picker>(page, "slcMaxMintyp").SelectedIndex = 1;   // يساوي
                Tap(N<Button>(page, "btnXtypX"));
            });
            // With a kind and a comparison set, btnXtypX opens the list picker showing only the
            // one matching form.
            Assert.True(page.ShwListPikr);
            var forms = N<ListView>(page, "ItemsListVPikr");
            var form = Assert.Single(await On(() => Rows(forms)));
            Assert.Equal("كلمات تكررت عددا محددا", form.STRX_A);

            await On(() => TapRow(forms, form));
            // Tapping the form closes the picker, puts its name on the button and loads its three
            // column captions.
            await WaitFor(() => !page.ShwListPikr);
            Assert.Equal(form.STRX_A, await On(() => N<Button>(page, "btnXtypX").Text));
            Assert.Equal(("الكلمة", "التكرار", "عدد السور"), (page.XtpCap_1, page.XtpCap_2, page.XtpCap_3));
            await On(() => { N<Entry>(page, "EntIntA").Text = "2"; Tap(N<ImageButton>(page, "SendIcn")); });

            var rows = await WaitFor(() => Rows(N<ListView>(page, "ItemsListView")));
            // The expected count is read straight from the backend's op 301 with the same number,
            // 2.
            int expected = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(
                await Backend($"/api/SpAdABCGet/1/301/2/0/0/0/0/A/B/C/D/E/{Settings.svSYS_DatSlct}/{Settings.svSYS_DatSlct}/1")).Count;
            // With a count of zero the row checks below would pass on an empty result, so at least
            // one row is required.
            Assert.True(expected > 0);
            Assert.Equal(expected, rows.Count);
            Assert.All(rows, r => Assert.Equal(2, r.INTX_B));
            Assert.Equal("( " + expected + " )", await On(() => N<Label>(page, "ListCnt").Text));
            // Every row repeats 2 times, so the INTX_B total is twice the row count: 10 rows would
            // give 20.
            Assert.Equal((expected, 2 * expected), (page.ListRCcnt, page.ListTotB));
            Assert.Equal(rows.Sum(r => r.INTX_C), page.ListTotC);
            Assert.Equal(" ( 2 )", await On(() => N<Label>(page, "CurXvalB").Text));
            Assert.True(page.ShwDataList);
        }

        [Fact]
        public async Task ABuiltQueryWithAnUndoneConditionRunsForItsRowsCountAndSum()
        {
            Op_page_6 page = await OpenFromMenu();
            // The builder is the mode shown when the page opens.
            Assert.True(await On(() => N<StackLayout>(page, "StkSQLqu").IsVisible));

            await BuildQuery(page);
            await On(() => Tap(N<ImageButton>(page, "SendQuIcn")));

            await AssertFatihaRahRows(page);
            Assert.Equal(("الكلمة", "الآية"), (page.XtpCap_1, page.XtpCap_2));
            // Running a built query hides the builder so the results show.
            Assert.False(await On(() => N<StackLayout>(page, "StkSQLqu").IsVisible));
        }

        [Fact]
        public async Task ConditionsTravelAsValuesAndAQueryNeedsAFieldAndACondition()
        {
            Op_page_6 page = await OpenFromMenu();
            var send = N<ImageButton>(page, "SendQuIcn");

            await On(() => Tap(send));
            // With no column picked, the first refusal is about the field captions. Picking one
            // column moves the refusal on to the missing condition.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ | لم تقم باختيار عناوين الحقول")));
            await On(() => { Pick(page, "slcXTypA", "Word"); Tap(send); });
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: خطأ | لم تقم باختيار أي محدد")));

            // A number condition takes only a number; SQL typed there is refused.
            await On(() => { Pick(page, "slcXTypWRA", "SuraNo"); N<Entry>(page, "EntWREnt").Text = "1 OR 1=1"; Tap(N<ImageButton>(page, "AddIcn")); });
            // A chapter condition holding SQL text is refused and adds nothing.
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: تنبيه | لم تقم باختيار المحدد بشكل صحيح")));
            Assert.Empty(await Conditions(page));

            // Text that looks like SQL, or holds a slash, is only a text to look for: no word holds it.
            await AddCondition(page, "Word", () => N<Entry>(page, "EntWREntStr").Text = "x' OR 'a'='a/");
            // The word condition finds no rows and raises no query failure, so its quotes and
            // slash were searched for as plain text.
            await On(() => Tap(send));
            await WaitFor(() => N<Label>(page, "ListCnt").Text == "( 0 )");
            Assert.Empty(await On(() => Rows(N<ListView>(page, "ItemsListViewSQLqu"))));
            Assert.DoesNotContain(Lines, l => l.StartsWith("alert: خطأ | غير قادر على تنفيذ الاستعلام"));

            // Saved, the condition is stored whole.
            string name = "نص " + DateTime.Now.Ticks % 1000000;
            // GbackIcn leaves the results view before the save.
            await On(() => Tap(N<ImageButton>(page, "GbackIcn")));
            // The answers are set before the tap that asks for them: a yes, then the name to save
            // under.
            Answer("نعم", name);
            await On(() => Tap(N<ImageButton>(page, "SavFormIcn")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: إشعار | تم الحفظ")));
            var saved = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(
                await Backend($"/api/SpAdABCGet/1/141/1/0/0/0/0/-/-/-/-/-/{Settings.svSYS_DatSlct}/{Settings.svSYS_DatSlct}/1")).Single(r => r.STRX_A == name);
            // The text is stored after the analysis step, with every single quote doubled: x'
            // becomes x'' and 'a'='a becomes ''a''=''a, while the slash stays.
            Assert.Equal($"{Settings.svSYS_CurAnaStep} AND Word LIKE N'%x'' OR ''a''=''a/%' ", saved.STRX_B);
        }

        [Fact]
        public async Task AQueryIsSavedRestoredWithItsFieldsAndDeleted()
        {
            Op_page_6 page = await OpenFromMenu();
            // The tick suffix keeps this name apart from saves made by earlier runs, because the
            // lookup below expects exactly one row with it.
            string name = "استعلام " + DateTime.Now.Ticks % 1000000;
            await BuildQuery(page);
            await On(() => Tap(N<ImageButton>(page, "SendQuIcn")));
            await AssertFatihaRahRows(page);
            await On(() => Tap(N<ImageButton>(page, "GbackIcn")));
            await WaitFor(() => !page.ShwDataList);

            Answer("نعم", name);
            await On(() => Tap(N<ImageButton>(page, "SavFormIcn")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: إشعار | تم الحفظ")));
            string q141 = $"/api/SpAdABCGet/1/141/1/0/0/0/0/-/-/-/-/-/{Settings.svSYS_DatSlct}/{Settings.svSYS_DatSlct}/1";
            var saved = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend(q141)).Single(r => r.STRX_A == name);
            Assert.Equal((11, 3), (saved.INTX_B, saved.INTX_C));                              // Word, AyaNo
            Assert.Equal(("الكلمة", "الآية", "عدد أحرف الكلمة"), (saved.STRX_D, saved.STRX_E, saved.STRX_I));
            // The undone verse condition is not part of the stored WHERE text.
            Assert.Equal($"{Settings.svSYS_CurAnaStep} AND SuraNo = 1 AND Word LIKE N'%رح%' ", saved.STRX_B);
            // Waits until the saved-queries picker lists the new row.
            await WaitFor(() => N<Picker>(page, "slcXsavdX").ItemsSource?.Cast<sp_MobApp_ABC_Get>().Any(r => r.INTX_A == saved.INTX_A) == true);

            // A fresh page restores it: the saved WHERE and columns run again and the pickers show the saved fields.
            await On(() => Tap(N<ImageButton>(page, "arr2back")));
            // The back arrow returns to the menu, and the page is opened again from that same
            // menu.
            Op_page_0 menu = await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            page = await OpenFromMenu(menu);
            var savedList = N<Picker>(page, "slcXsavdX");
            await On(() => Tap(Radio(page, "استعادة نموذج محفوظ")));
            Assert.True(await On(() => N<StackLayout>(page, "StkSveFrm").IsVisible));
            // The restore button is tapped before the saved row is picked, and picking the row
            // then runs the saved query.
            await On(() => Tap(Find<Button>(page, b => b.Text == "استعادة")));
            await On(() => savedList.SelectedIndex = savedList.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(r => r.INTX_A == saved.INTX_A));

            await AssertFatihaRahRows(page);
            Assert.Equal(name, page.SavedFrmCap);
            // The column pickers are set back to the saved fields.
            Assert.Equal(("Word", "AyaNo"), await On(() => (((sp_MobApp_ABC_Get)N<Picker>(page, "slcXTypA").SelectedItem).STRX_Q, ((sp_MobApp_ABC_Get)N<Picker>(page, "slcXTypB").SelectedItem).STRX_Q)));

            Answer("نعم");
            // Delete follows the same order: choose the action, let the prepared answer confirm
            // it, then pick the row.
            await On(() => Tap(Find<Button>(page, b => b.Text == "حذف")));
            await On(() => savedList.SelectedIndex = savedList.ItemsSource.Cast<sp_MobApp_ABC_Get>().ToList().FindIndex(r => r.INTX_A == saved.INTX_A));
            await WaitFor(() => Lines.Any(l => l.StartsWith("alert: إشعار | تم الحذف")));
            // The row is gone from the backend first, and from the picker after that.
            Assert.DoesNotContain(JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend(q141)), r => r.INTX_A == saved.INTX_A);
            await WaitFor(() => !savedList.ItemsSource.Cast<sp_MobApp_ABC_Get>().Any(r => r.INTX_A == saved.INTX_A));
        }

        /// <summary>Runs ready form 2 (verses of 100 to 200 words): one verse, al-Baqara 282.</summary>
        static async Task<sp_MobApp_ABC_Get> RunLongVerses(Op_page_6 page)
        {
            await On(() => Tap(Radio(page, "نماذج جاهزة")));
            await On(() => Tap(N<Button>(page, "btnXtypX")));
            var forms = N<ListView>(page, "ItemsListVPikr");
            // Form 2 is picked by its INTX_A, and the wait holds until its two number entries
            // show.
            await On(() => TapRow(forms, Rows(forms).Single(f => f.INTX_A == 2)));
            await WaitFor(() => !page.ShwListPikr && page.Shw2Numb);
            await On(() =>
            {
                N<Entry>(page, "EntIntA").Text = "100";
                N<Entry>(page, "EntIntB").Text = "200";
                Tap(N<ImageButton>(page, "SendIcn"));
            });
            var rows = await WaitFor(() => Rows(N<ListView>(page, "ItemsListView")));
            // The range 100 to 200 matches a single verse.
            return Assert.Single(rows);
        }

        [Fact]
        public async Task ModesSwitchAndTheResultIsCopiedOpensItsWordAndHelpAndBackWork()
        {
            Op_page_6 page = await OpenFromMenu();
            foreach (var (caption, shown) in new[] { ("نماذج جاهزة", "StkRdyFrm"), ("استعادة نموذج محفوظ", "StkSveFrm"), ("تكوين نموذج استعلام", "StkSQLqu") })
            {
                await On(() => Tap(Radio(page, caption)));
                Assert.Equal(caption, await On(() => N<Button>(page, "btnSlcForm").Text));
                // Each mode caption must show exactly its own stack and put that caption on
                // btnSlcForm.
                Assert.Equal(new[] { shown }, await On(() => new[] { "StkRdyFrm", "StkSQLqu", "StkSveFrm" }.Where(s => N<StackLayout>(page, s).IsVisible).ToArray()));
            }

            var verse = await RunLongVerses(page);
            // 128 is the verse's word count.
            Assert.Equal(("البقرة 282", 128), (verse.STRX_A, verse.INTX_B));
            await On(() => Tap(N<ImageButton>(page, "btnCpyRdyFrm")));
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز")));
            string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
            Assert.Contains("الآية | الكلمات | الأحرف | نص الآية", copied);
            // The copied text holds a header line, the verse's row and a count footer.
            Assert.Contains($"البقرة 282 ||   | 128 | {verse.INTX_C} | {verse.STRX_G}", copied);
            Assert.Contains("--- عدد<(( ( 1 ) ))> السجلات ---", copied);

            await On(() => TapRow(N<ListView>(page, "ItemsListView"), verse));
            var word = await WaitFor(() => StandIn.CurrentPage as Op_page_1);
            // Tapping the verse opens Op_page_1 with its CurWOxR set to the row's INTX_G.
            Assert.Equal(verse.INTX_G, word.CurWOxR);
            await On(() => word.Navigation.PopModalAsync());
            await WaitFor(() => StandIn.CurrentPage == page);

            await On(() => Tap(N<ImageButton>(page, "PgInfo")));
            var help = await WaitFor(() => StandIn.CurrentPage as AAPageInfo);
            // The help page shows the page's PgShwNam.
            Assert.Equal(page.PgShwNam, await On(() => Named<Label>(help, "lblCurOpXno").Text));
            await On(() => Tap(Named<ImageButton>(help, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage == page);
            await On(() => Tap(N<ImageButton>(page, "arr2back")));
            await WaitFor(() => StandIn.CurrentPage as Op_page_0);
        }

        [Fact]
        public async Task CopyingAfterPickingAnotherFormWhileResultsShowCopiesNoStaleRows()
        {
            Op_page_6 page = await OpenFromMenu();
            await RunLongVerses(page);

            await On(() => Tap(N<Button>(page, "btnXtypX")));
            var forms = N<ListView>(page, "ItemsListVPikr");
            await On(() => TapRow(forms, Rows(forms).Single(f => f.INTX_A == 1)));
            await WaitFor(() => !page.ShwListPikr && page.XtpCap_1 == "الكلمة");
            // Picking form 1 while the long-verse result is still listed keeps the data list
            // shown.
            Assert.True(page.ShwDataList);
            await On(() => Tap(N<ImageButton>(page, "btnCpyRdyFrm")));

            // Waiting for either the snackbar or a crash line means a crash ends the wait at once
            // instead of running into a timeout.
            await WaitFor(() => Lines.Any(l => l.StartsWith("snackbar: تم النسخ الى ذاكرة الجهاز") || l.StartsWith("crash:")));
            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
            string copied = await Xamarin.Essentials.Clipboard.GetTextAsync();
            Assert.Contains("الكلمة | التكرار | عدد السور", copied);
            // Only the new form's headers are copied, and none of the earlier verse rows.
            Assert.DoesNotContain("البقرة 282", copied);
        }

        [Fact]
        public async Task TurningThePhoneRelaysTheResultsAndSurvivesAPickedFieldOrAnEmptiedList()
        {
            Op_page_6 page = await OpenFromMenu();
            await On(() => Pick(page, "slcXTypA", "Word"));     // a builder field picked, no result yet
            // A layout wider than it is tall puts the page in landscape, which stacks the
            // ready-form controls horizontally while HidLndScp stays false.
            await On(() => page.Layout(new Rectangle(0, 0, 823, 411)));
            Assert.Equal(StackOrientation.Horizontal, await On(() => N<StackLayout>(page, "Stk4ScpRdySnDo").Orientation));
            Assert.False(page.HidLndScp);

            var verse = await RunLongVerses(page);
            // Back in portrait the stack turns vertical, and the single verse result is still
            // listed.
            await On(() => page.Layout(new Rectangle(0, 0, 411, 823)));
            Assert.Equal(StackOrientation.Vertical, await On(() => N<StackLayout>(page, "Stk4ScpRdySnDo").Orientation));
            Assert.Equal(verse.INTX_A, Assert.Single(await On(() => Rows(N<ListView>(page, "ItemsListView")))).INTX_A);
            Assert.Equal("( 1 )", await On(() => N<Label>(page, "ListCnt").Text));

            await On(() => Tap(N<Button>(page, "btnXtypX")));
            var forms = N<ListView>(page, "ItemsListVPikr");
            await On(() => TapRow(forms, Rows(forms).Single(f => f.INTX_A == 1)));
            await WaitFor(() => !page.ShwListPikr && page.XtpCap_1 == "الكلمة");
            // After the form change has emptied the list, a landscape layout leaves it empty and
            // does not crash.
            await On(() => page.Layout(new Rectangle(0, 0, 823, 411)));
            Assert.Null(await On(() => N<ListView>(page, "ItemsListView").ItemsSource));
            Assert.DoesNotContain(Lines, l => l.StartsWith("crash:"));
        }
    }
}
