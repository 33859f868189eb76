/*
 * Drives the account pages the way a user does, through the menu, and then reads back with Get
 * what the backend stored. Each test logs in through OpenFromMenu, changes named controls inside
 * On, and uses WaitFor on alerts, list sizes or field text before it asserts. The tests cover
 * adding an operation for visitors, saving and looking up an account, the order of the empty-field
 * checks, and the rule on Op_page_11 that only the researcher type is granted.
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
    public class AccountTests
    {
        /// <summary>Logs in as the publisher (account 1) and taps the menu's row for the op, as a person does.</summary>
        internal static async Task<T> OpenFromMenu<T>(int op) where T : Page
        {
            Op_page_0 menu = await LogIn(1, 1);
            return await TapOp<T>(menu, op);
        }

        /// <summary>
        /// Builds the same positional path the pages build: 1 in the first segment, then the op,
        /// the three given numbers, two zeros, five "-" strings, two fixed dates and step 1.
        /// </summary>
        internal static async Task<List<sp_MobApp_ABC_Get>> Get(int op, int a = 0, int b = 0, int c = 0) =>
            JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await Backend($"/api/SpAdABCGet/1/{op}/{a}/{b}/{c}/0/0/-/-/-/-/-/2022-09-29/2022-09-29/1"));

        /// <summary>
        /// Gives null while the list has no source, or a source of another row type, so callers can
        /// wait on it and read Length only once rows exist.
        /// </summary>
        static string[] ListedOps(Page page) =>
            (Named<ListView>(page, "ItemsListView").ItemsSource as IEnumerable<sp_MobApp_ABC_Get>)?.Select(r => r.STRX_A).ToArray();

        static void PickType(Page page, int type)
        {
            var picker = Named<Picker>(page, "slcUsrTypXTrgt");
            // Single throws when no type, or more than one, has that INTX_A, so the test fails at
            // once if a type is missing.
            picker.SelectedItem = picker.ItemsSource.Cast<sp_MobApp_ABC_Get>().Single(t => t.INTX_A == type);
        }

        /// <summary>
        /// LastOrDefault yields null until a matching alert line is logged, and the newest match
        /// wins when the same text appeared earlier.
        /// </summary>
        static async Task<string> Alerted(string text) => await WaitFor(() => Lines.LastOrDefault(l => l.StartsWith("alert: ") && l.Contains(text)));

        [Fact]
        public async Task AllowingOneMoreOperationForAVisitorAddsItToTheVisitorsList()
        {
            Settings.svDF_ABC_30_Streem = "";   // the page opened for the first time
            var page = await OpenFromMenu<Op_page_10>(10);

            await WaitFor(() => Named<Picker>(page, "slcUsrTypXTrgt").ItemsSource != null);
            await On(() => PickType(page, 0));
            // The ternary hands WaitFor null until exactly six operations are listed for type 0.
            await WaitFor(() => ListedOps(page)?.Length == 6 ? ListedOps(page) : null);
            Assert.DoesNotContain("عملية 17", await On(() => ListedOps(page)));

            var ops = Named<Picker>(page, "slcOpraSP");
            // The operation is chosen by INTX_A rather than by its position in the picker.
            await On(() => ops.SelectedItem = ops.ItemsSource.Cast<sp_MobApp_ABC_Get>().First(o => o.INTX_A == 17));
            await On(() => Tap(Named<ImageButton>(page, "SendIcnSp")));

            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ"));
            await WaitFor(() => ListedOps(page)?.Contains("عملية 17"));
            Assert.Equal(7, await On(() => ListedOps(page).Length));
            // The backend's op 30 list must now hold operation 17 with INTX_D at zero.
            Assert.Contains(await Get(30), r => r.INTX_A == 17 && r.INTX_D == 0);

            // Back from the help page, the list still holds the visitors' operations.
            await HelpAndBack(page);
            Assert.Equal(7, await On(() => ListedOps(page)?.Length));
        }

        [Fact]
        public async Task AnAccountIsSavedWithItsTypeAndLookingOneUpShowsItsDetails()
        {
            var page = await OpenFromMenu<Op_page_10>(10);
            await WaitFor(() => Named<Picker>(page, "slcUsrTypXTrgt").ItemsSource != null);

            await On(() =>
            {
                Named<Entry>(page, "entPerAcc").Text = "5101";
                // The "/" in this name is checked below, where the stored name must come back
                // whole.
                Named<Entry>(page, "entPerNam").Text = "زيد/عمرو";
                Named<Entry>(page, "entPerAdd").Text = "صنعاء";
                Named<Entry>(page, "entPerPass").Text = "55";
                PickType(page, 1);
                Tap(Named<ImageButton>(page, "SendIcn"));
            });

            await Alerted("تم اضافة العمليات الافتراضية حسب نوع الحساب");
            // The type-change alert is already logged by the time the later alert arrives, so this
            // check does not wait.
            Assert.Contains(Lines, l => l == "alert: إشعار | تم تعديل النوع");
            var saved = (await Get(24, 5101)).Single();
            Assert.Equal(("زيد/عمرو", "صنعاء", 1, 55), (saved.STRX_A, saved.STRX_B, saved.INTX_C, saved.INTX_D));

            // Completing the entry with account 1 loads that account into the same fields.
            await On(() => { Named<Entry>(page, "entPerAcc").Text = "1"; Named<Entry>(page, "entPerAcc").SendCompleted(); });

            await WaitFor(() => Named<Entry>(page, "entPerNam").Text == "المشرف");
            Assert.Equal("1", await On(() => Named<Entry>(page, "entPerPass").Text));
            Assert.Equal(2, await On(() => ((sp_MobApp_ABC_Get)Named<Picker>(page, "slcUsrTypXTrgt").SelectedItem).INTX_A));
            await WaitFor(() => ListedOps(page)?.Length == 15);   // type 2's operations, asked for after a name with "/"
        }

        [Fact]
        public async Task SavingWithAnEmptyFieldNamesTheFieldAndStoresNothing()
        {
            var page = await OpenFromMenu<Op_page_10>(10);
            var send = Named<ImageButton>(page, "SendIcn");
            (string field, string text, string alert)[] steps =
            {
                ("entPerAcc", "5102", "لم تقم بتحديد الحساب"),
                ("entPerNam", "اسم", "لم تقم بتعيين اسم الحساب"),
                ("entPerAdd", "عنوان", "لم تقم بكتابة بيان او عنوان"),
                ("entPerPass", "7", "لايمكن ترك كلمة المرور فارغة"),
            };

            // Each step taps save while its field is still empty, waits for the alert that names
            // it, and then fills it, so the fields must be checked in this order. The last fill is
            // never followed by a save tap, so SendIcn never saves the account.
            foreach (var step in steps)
            {
                await On(() => Tap(send));
                await Alerted(step.alert);
                await On(() => Named<Entry>(page, step.field).Text = step.text);
            }
            // Every field is filled but no operation is picked, so saving an operation is refused
            // as well.
            await On(() => Tap(Named<ImageButton>(page, "SendIcnSp")));
            await Alerted("لم تقم بتحديد العملية");

            Assert.Empty(await Get(24, 5102));
        }

        [Fact]
        public async Task GrantingTheResearcherTypeRefusesOtherTypesAndStoresTheTypeAndPassword()
        {
            var page = await OpenFromMenu<Op_page_11>(11);
            await Backend("/api/SpQuraanABCSET/1/15/1/5201/0/5201/0/0/0/0/%D8%B2%D8%A7%D8%A6%D8%B1/%D8%B9%D8%AF%D9%86/-/-/-/-/-/-/2022-09-29/2022-09-29");  // a visitor's account
            var account = Named<Entry>(page, "entPerAcc");

            // Account 1 is refused on this page, and its name is never shown.
            await On(() => { account.Text = "1"; account.SendCompleted(); });
            await Alerted("لايمكن عرض او تعديل بيانات مستخدم غير الباحث");
            Assert.Equal("", await On(() => Named<Entry>(page, "entPerNam").Text ?? ""));

            await On(() => { account.Text = "5201"; account.SendCompleted(); });
            await WaitFor(() => Named<Entry>(page, "entPerNam").Text == "زائر");
            Assert.Equal("عدن", await On(() => Named<Entry>(page, "entPerAdd").Text));
            // Saving the visitor without changing its type is refused, because only the researcher
            // type is given a password.
            await On(() => Tap(Named<ImageButton>(page, "SendIcn")));
            await Alerted("حيث يتم منح كلمة المرور فقط لنوع باحث");

            await On(() => { PickType(page, 1); Named<Entry>(page, "entPerPass").Text = "77"; Tap(Named<ImageButton>(page, "SendIcn")); });

            await Alerted("تم اضافة العمليات الافتراضية حسب نوع الحساب");
            var granted = (await Get(24, 5201)).Single();
            // The type and the password are stored, and the name stays as it was loaded.
            Assert.Equal((1, 77, "زائر"), (granted.INTX_C, granted.INTX_D, granted.STRX_A));
        }

        [Fact]
        public async Task HelpAndBackOnEachPage()
        {
            foreach (int op in new[] { 10, 11, 13 })
            {
                // Each op opens after a fresh login. Help-and-back and then the back arrow must
                // return to the menu page.
                Page page = op == 10 ? await OpenFromMenu<Op_page_10>(op) : op == 11 ? await OpenFromMenu<Op_page_11>(op) : await OpenFromMenu<Op_page_13>(op);

                await HelpAndBack(page);

                await On(() => Tap(Named<ImageButton>(page, "arr2back")));
                await WaitFor(() => StandIn.CurrentPage as Op_page_0);
            }
        }
    }
}
