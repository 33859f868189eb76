/*
 * Loads, sorts and copies rows of analysis data. Choosing a type in ItemsListVPikr_ItemSelected
 * stores its code in EntslcXtypX, its column captions and its request settings, and clears the
 * previous result. Choosing a sura in slcSuraID_SelectedIndexChanged then builds a request from
 * that code and the sura number. It fetches JSON rows into PgCurStreem and binds them, sorted, to
 * ItemsListView with a count and column sums. GetCopyShare turns whatever ItemsListView currently
 * shows into a text block with a header, captions and one line per row, and puts it on the
 * clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuraanWordsAna.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_2 : ContentPage
    {
        /// <summary>
        /// Fills ItemsListView for the chosen sura according to the type code in EntslcXtypX. Code
        /// 3 requests operation 17 and code 4 requests operation 18. A code above 10 requests the
        /// operation stored in APIxOpX, and any other code sends no request. Every path that does
        /// not return early ends in the shared tail, which parses PgCurStreem again and re-sorts by
        /// EntslcAZtyp. An empty type text makes Convert.ToInt32 throw, and the outer catch
        /// swallows that silently.
        /// </summary>
        private async void slcSuraID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null after SelectedIndex is set to -1, so the dereference below
                // throws and the outer catch ends the call before anything changes.
                sp_MobApp_ABC_Get picker = slcSuraID.SelectedItem as sp_MobApp_ABC_Get;

                EntslcSuraID.Text = picker.INTX_A.ToString();
                LblSura4Scp.Text = picker.STRX_A;

                // Rows, stream and count are cleared first, so a failed or empty request leaves an
                // empty list rather than the previous sura's rows.
                ItemsListView.ItemsSource = null;
                PgCurStreem = "";
                ListCnt.Text = "";
                ListRCcnt = 0;

                await Task.Delay(150);

                // For codes 3 and 4 the reply is only stored here. An empty reply shows the alert
                // but does not return, so the tail still parses it, and "[]" gives a count of ( 0
                // ).
                if (EntslcXtypX.Text == "3")
                {
                    try
                    {
                        xOpX = 17;
                        // intA carries the sura number into the URL; the other int, str and dat
                        // fields and anaStep are sent as they currently stand.
                        intA = Convert.ToInt32(EntslcSuraID.Text);

                        IsBusy = true;
                        // After SchoXno and xOpX the path carries thirteen segments in fixed
                        // order: intA to intE, strA to strE, datA, datB and anaStep.
                        String APIcllX = App.AzureBackendUrl +
                      $"/api/SpAdABCGet/{App.SchoXno}/{xOpX}/" +
                      $"{intA}/{intB}/{intC}/{intD}/{intE}/" +
                      $"{strA}/{strB}/{strC}/{strD}/{strE}/" +
                      $"{datA}/{datB}/{anaStep}";

                        PgCurStreem = await httpClient.GetStringAsync(APIcllX);

                        if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                        {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر" +
                                                " " +
                                "الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات" +
                                " " +
                                "فأعد المحاولة مرة أخرى", "موافق");
                        }
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        // A failed request is dropped without a message, and PgCurStreem stays
                        // empty for the tail.
                        IsBusy = false;
                    }
                }
                else if (EntslcXtypX.Text == "4")
                    {
                        try
                        {
                            // Same request as code 3 except for operation 18.
                            xOpX = 18;
                            intA = Convert.ToInt32(EntslcSuraID.Text);

                            IsBusy = true;
                            String APIcllX = App.AzureBackendUrl +
                          $"/api/SpAdABCGet/{App.SchoXno}/{xOpX}/" +
                          $"{intA}/{intB}/{intC}/{intD}/{intE}/" +
                          $"{strA}/{strB}/{strC}/{strD}/{strE}/" +
                          $"{datA}/{datB}/{anaStep}";

                            var aa = await httpClient.GetStringAsync(APIcllX);
                            PgCurStreem = aa;

                            if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                            {
                                IsBusy = false;
                                await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر" +
                                                    " " +
                                    "الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات" +
                                    " " +
                                    "فأعد المحاولة مرة أخرى", "موافق");


                            }
                            IsBusy = false;
                        }
                        catch (Exception)
                        {
                            IsBusy = false;
                        }


                    }
                else
                {
                    // Codes above 10 take their operation from the type row (APIxOpX) and, unlike
                    // 3 and 4, bind the rows here before deciding whether to go on to the tail.
                    if (Convert.ToInt32(EntslcXtypX.Text) > 10)
                    {
                        try
                        {
                            xOpX = APIxOpX;
                            intA = Convert.ToInt32(EntslcSuraID.Text);
                            IsBusy = true;
                            String APIcllX = App.AzureBackendUrl +
                              $"/api/SpAdABCGet/{App.SchoXno}/{xOpX}/" +
                              $"{intA}/{intB}/{intC}/{intD}/{intE}/" +
                              $"{strA}/{strB}/{strC}/{strD}/{strE}/" +
                              $"{datA}/{datB}/{anaStep}";

                            var aa = await httpClient.GetStringAsync(APIcllX);
                            PgCurStreem = aa;

                            if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                            {
                                IsBusy = false;
                                await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر " +
                                                    "الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات " +
                                    "فأعد المحاولة مرة أخرى", "موافق");
                                // Returning here skips the tail, so the empty reply is never
                                // parsed.
                                return;
                            }
                            var resultx2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                            // In this branch the first binding is by INTX_I ascending; it remains
                            // only when APIspOrd is 1.
                            ItemsListView.ItemsSource = resultx2.OrderBy(x => x.INTX_I).ToList();
                            ListRCcnt = resultx2.Count();
                            ListCnt.Text = "( " + resultx2.Count().ToString() + " )";

                            // Column sums for B, C, D, F and E are computed from the same rows;
                            // the tail recomputes them from the same reply, so the values agree.
                            ListTotB = resultx2.Sum(x => x.INTX_B);
                            ListTotC = resultx2.Sum(x => x.INTX_C);
                            ListTotD = resultx2.Sum(x => x.INTX_D);
                            ListTotF = resultx2.Sum(x => x.INTX_F);
                            ListTotE = resultx2.Sum(x => x.INTX_E);

                            IsBusy = false;


                            // APIspOrd 1, taken from the type row's INTX_F, keeps the INTX_I
                            // order. Any other value falls through to the tail, which re-sorts by
                            // the A-Z picker.
                            if (APIspOrd == 1)
                            {
                                return;
                            }
                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            // Unlike codes 3 and 4, a failure here shows the exception text. The
                            // tail then runs on whatever PgCurStreem holds: the reply if the fetch
                            // succeeded, otherwise the cleared value.
                            await DisplayAlert("err slcSuraID", " " + ex, "موافق");
                        }
                    }
                }

                // Shared tail: parses PgCurStreem again, so it replaces any earlier binding. With
                // EntslcAZtyp "0" rows sort by STRX_Q; with "1" they sort by INTX_I descending,
                // then STRX_Q. Any other value leaves ItemsSource as it was: null after the reset
                // unless the code-above-10 branch bound it.
                var resultx99 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                ListCnt.Text = "( " + resultx99.Count().ToString() + " )";
                ListRCcnt = resultx99.Count();
                if (EntslcAZtyp.Text == "0")
                {
                    ItemsListView.ItemsSource = resultx99.OrderBy(x => x.STRX_Q).ToList();
                }
                else if (EntslcAZtyp.Text == "1")
                {
                    ItemsListView.ItemsSource = resultx99.OrderByDescending(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();

                }
                // The totals do not depend on the sort, so they are set even when neither sort
                // branch applies.
                ListTotB = resultx99.Sum(x => x.INTX_B);
                ListTotC = resultx99.Sum(x => x.INTX_C);
                ListTotD = resultx99.Sum(x => x.INTX_D);
                ListTotF = resultx99.Sum(x => x.INTX_F);
                ListTotE = resultx99.Sum(x => x.INTX_E);
            }
            catch (Exception)
            {

            }
        }




        /// <summary>
        /// Grows the arrow to twice its size and back as tap feedback, then closes this modally
        /// pushed page; a failed pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {

            }



        }
        /// <summary>
        /// Needs network access. The guide text for PGnAM is downloaded into the shared setting
        /// svDF_AppUseGuideStreem before AAPageInfo is pushed, so that page opens only after a
        /// successful download.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            var current = Connectivity.NetworkAccess;
            if (current == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;

                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl +
                                                                $"/api/SpAppUseGuide/{App.GuideSys}/" +
                                                                $"{PGnAM}");
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));

                }
                catch (Exception)
                {
                    // A failed download only clears the busy flag; the info page is not opened.
                    IsBusy = false;
                }
            }
            else
            {

                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }
        /// <summary>
        /// Selecting a row in the result list has no effect.
        /// </summary>
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
        private async void btnCpy_Clicked(object sender, EventArgs e)
        {
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);


            ShareNotCpy = false;

            await GetCopyShare();

        }
        /// <summary>
        /// Builds a plain-text copy of the list in the shared setting svDF_TMPcopyStreem: a header
        /// from settings and the type caption, a caption line, one line per row and a record-count
        /// line. It then writes that text to the clipboard. Rows come from whatever ItemsListView
        /// currently shows, in its current order.
        /// </summary>
        private async Task GetCopyShare()
        {

            IsBusy = true;
            String HTMLcode = "";
            Helpers.Settings.svDF_TMPcopyStreem = "";
            Helpers.Settings.svDF_TMPcopyStreem =
                        $"{Helpers.Settings.svSYS_SchoNam}{Environment.NewLine} ----- <( {Helpers.Settings.svSYS_CurAnaStepNam} )> ----- {Environment.NewLine}" +
                        $"{Helpers.Settings.svSYS_SchoNem}{Environment.NewLine} --------------------- {Environment.NewLine}" +
                     $"{PgShwNam}{Environment.NewLine}" +
                      $"{SlcXtypXCAP}{Environment.NewLine} -------------- {Environment.NewLine}{Environment.NewLine}";
            CpylistCntJ = 0;
            // Serializing ItemsSource and parsing it back gives a List<sp_MobApp_ABC_Get> in the
            // displayed order, whatever collection was bound. When nothing is bound, resultC99 is
            // null and the foreach below throws, which sets cpErr and shows the not-copied alert.
            var resultC99 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(JsonConvert.SerializeObject(ItemsListView.ItemsSource));
            CpylistCntJ = resultC99?.Count() ?? 0;


            // Caption line: XtpCap_1 always comes first, then each of captions 2 to 7 that is not
            // "-", each led by " | ". For example, captions A, B and five "-" give "A | B".
            Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem +
                XtpCap_1 +
                (XtpCap_2 != "-" ? " | " + XtpCap_2 : "") +
                (XtpCap_3 != "-" ? " | " + XtpCap_3 : "") +
                (XtpCap_4 != "-" ? " | " + XtpCap_4 : "") +
                (XtpCap_5 != "-" ? " | " + XtpCap_5 : "") +
                (XtpCap_6 != "-" ? " | " + XtpCap_6 : "") +
                (XtpCap_7 != "-" ? " | " + XtpCap_7 : "") +
                Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
            int cpErr = 0;
            try
            {
                IsBusy = true;
                foreach (var item in resultC99)
                {
                    // CpylistCntJ counts down the rows still to write and is set back to 0 once
                    // the loop succeeds.
                    CpylistCntJ--;

                    string c_d1 = "";
                    string c_d2 = "";
                    string c_d3 = "";
                    string c_d4 = "";
                    string c_d5 = "";
                    string c_d6 = "";

                    // A column prints its number only when the row's matching string field is not
                    // "-". The value order is B, C, D, F, E, G, with F ahead of E.
                    if (item.STRX_B == "-") { c_d1 = ""; }
                    else { c_d1 = item.INTX_B.ToString(); }

                    if (item.STRX_C == "-") { c_d2 = ""; }
                    else { c_d2 = item.INTX_C.ToString(); }

                    if (item.STRX_D == "-") { c_d3 = ""; }
                    else { c_d3 = item.INTX_D.ToString(); }

                    if (item.STRX_F == "-") { c_d4 = ""; }
                    else { c_d4 = item.INTX_F.ToString(); }

                    if (item.STRX_E == "-") { c_d5 = ""; }
                    else { c_d5 = item.INTX_E.ToString(); }

                    if (item.STRX_G == "-") { c_d6 = ""; }
                    else { c_d6 = item.INTX_G.ToString(); }

                    // Each row line is STRX_A, then " ||  ", then each present value led by " | ".
                    // For example, STRX_A "X", INTX_B 5, STRX_C "-", INTX_D 3 and E, F, G marked
                    // "-" give "X ||   | 5 | 3 ".
                    HTMLcode =
                    item.STRX_A + " ||  " +
                    (c_d1 != "" ? " | " + c_d1 : "") +
                    (c_d2 != "" ? " | " + c_d2 : "") +
                    (c_d3 != "" ? " | " + c_d3 : "") +
                    (c_d4 != "" ? " | " + c_d4 : "") +
                    (c_d5 != "" ? " | " + c_d5 : "") +
                    (c_d6 != "" ? " | " + c_d6 : "") +
                                 " " + Environment.NewLine;

                    // Each row adds its own line break and one more, leaving a blank line between
                    // rows.
                    Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + HTMLcode + Environment.NewLine;
                }
            }
            catch (Exception)
            {

                cpErr = 1;
            }


            // On a failure inside the loop nothing reaches the clipboard, and the partial text
            // stays in svDF_TMPcopyStreem.
            if (cpErr == 1)
            {
                IsBusy = false;
                await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
            }
            else
            {

                CpylistCntJ = 0;
                // ListCnt.Text already holds the count in parentheses set by the loaders, such as
                // "( 12 )", so it goes in as shown; after a reset it is empty.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem +

                  $"--- عدد<(( {ListCnt.Text} ))> السجلات ---" + Environment.NewLine + Environment.NewLine;


                await Clipboard.SetTextAsync(Helpers.Settings.svDF_TMPcopyStreem);
                // With svSYS_ShwCpyB4Cpy on, the copied text is shown in an alert after it is
                // already on the clipboard.
                if (Helpers.Settings.svSYS_ShwCpyB4Cpy == true)
                {
                    await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine, Helpers.Settings.svDF_TMPcopyStreem, "موافق");
                }
                try
                {
                    // The snack bar shows for two seconds and its action opens a confirmation
                    // alert. A failure to show it is ignored, because the clipboard write has
                    // already happened.
                    await this.DisplaySnackBarAsync(new SnackBarOptions
                    {
                        Actions = new[]
                        {
                    new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                        Text = "",
                        ForegroundColor = Color.Brown
                    },
                        },
                        MessageOptions = new MessageOptions
                        {
                            Foreground = Color.White,
                            Padding = 10,
                            Message = "تم النسخ الى ذاكرة الجهاز "
                        },
                        BackgroundColor = Color.Silver,
                        Duration = TimeSpan.FromSeconds(2)
                    });
                }
                catch (Exception)
                {

                }

                IsBusy = false;
            }


        }
        /// <summary>
        /// Closes the type list without changing the current type.
        /// </summary>
        private async void ShwListPikrback_Clicked(object sender, EventArgs e)
        {
            await ShwListPikrback.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await ShwListPikrback.ScaleTo(1, 100, Easing.CubicIn);

                ShwListPikr = false;
        }

        /// <summary>
        /// Applies a chosen analysis type. It stores the type's code and captions, sets which
        /// controls show, clears the previous result and, when the type asks for it, loads at once
        /// through AZOrdRun. The code written to EntslcXtypX decides which branch
        /// slcSuraID_SelectedIndexChanged takes.
        /// </summary>
        private async void ItemsListVPikr_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem further down fires this handler again with null, and this
            // return ends that second call before anything is reset.
            if (e.SelectedItem == null)
            {
                return;
            }
            // X1 is never refilled below, so it stays "-". X2 to X7 are reset here, so a type that
            // ends early leaves none of the previous type's values.
            XtpCap_X1 = "-";
            XtpCap_X2 = "-";
            XtpCap_X3 = "-";
            XtpCap_X4 = "-";
            XtpCap_X5 = "-";
            XtpCap_X6 = "-";
            XtpCap_X7 = "-";

            try
            {
                ItemsListView.ItemsSource = null;
                PgCurStreem = "";

                // Setting these indexes can raise the pickers' change handlers. With index -1 the
                // sura handler finds no selected item and exits through its catch.
                slcAZtyp.SelectedIndex = 0;
                slcSuraID.SelectedIndex = -1;
                ListCnt.Text = "";
                ListRCcnt = 0;
                // The sums go with the rows, so a type that waits for a sura shows none of the last type's.
                ListTotB = ListTotC = ListTotD = ListTotE = ListTotF = 0;

                await Task.Delay(100);

                sp_MobApp_ABC_Get picker = e.SelectedItem as sp_MobApp_ABC_Get;
                // An item of another type ends the call here.
                if (picker == null)
                {
                    return;
                }

                // This text is the code the sura handler compares with "3", "4" and 10.
                EntslcXtypX.Text = picker.INTX_A.ToString();

                SlcXtypXCAP = picker.STRX_A;
                // Column captions come from STRX_B to STRX_H; "-" marks an unused column, here and
                // in GetCopyShare.
                XtpCap_1 = picker.STRX_B;
                XtpCap_2 = picker.STRX_C;
                XtpCap_3 = picker.STRX_D;
                XtpCap_4 = picker.STRX_E;
                XtpCap_5 = picker.STRX_F;
                XtpCap_6 = picker.STRX_G;
                XtpCap_7 = picker.STRX_H;

                XtpCap_X2 = picker.STRX_I;
                XtpCap_X3 = picker.STRX_J;
                XtpCap_X4 = picker.STRX_K;
                XtpCap_X5 = picker.STRX_L;
                XtpCap_X6 = picker.STRX_M;
                XtpCap_X7 = picker.STRX_N;

                int capXcnt1 = 0; int capXcnt2 = 0; int capXcnt3 = 0; int capXcnt4 = 0; int capXcnt5 = 0; int capXcnt6 = 0; int capXcnt7 = 0;

                if (XtpCap_1 == "-") { capXcnt1 = 0; }
                else { capXcnt1 = 1; }

                if (XtpCap_2 == "-") { capXcnt2 = 0; }
                else { capXcnt2 = 1; }

                if (XtpCap_3 == "-") { capXcnt3 = 0; }
                else { capXcnt3 = 1; }

                if (XtpCap_4 == "-") { capXcnt4 = 0; }
                else { capXcnt4 = 1; }

                if (XtpCap_5 == "-") { capXcnt5 = 0; }
                else { capXcnt5 = 1; }

                if (XtpCap_6 == "-") { capXcnt6 = 0; }
                else { capXcnt6 = 1; }

                if (XtpCap_7 == "-") { capXcnt7 = 0; }
                else { capXcnt7 = 1; }

                // Stores how many of the seven captions are "-". For example, with captions 1 to 3
                // set and the other four "-", this gives 7 - 3 = 4.
                Helpers.Settings.svSYS_FontOpcXtpCap_CNTx = 7 - (capXcnt1 + capXcnt2 + capXcnt3 + capXcnt4 + capXcnt5 + capXcnt6 + capXcnt7);

                // APIxOpX becomes the operation number for codes above 10, and an APIspOrd of 1
                // keeps their INTX_I order.
                APIxOpX = Convert.ToInt32(picker.INTX_E);
                APIspOrd = Convert.ToInt32(picker.INTX_F);

                // A 1 in INTX_C sets ShwSuraID and a 1 in INTX_B sets ShwOrdWay; any other value
                // clears them.
                if (picker.INTX_C == 1) { ShwSuraID = true; } else { ShwSuraID = false; }

                if (picker.INTX_B == 1) { ShwOrdWay = true; } else { ShwOrdWay = false; }
                // STRX_Q "1" makes AZOrdRun run right away below, rather than waiting for a sura
                // choice.
                if (picker.STRX_Q == "1") { DirRunLoad = true; } else { DirRunLoad = false; }


                // A "-" in STRX_I means no info text and closes the info panel, but XtypPkrXInfo
                // keeps its old value. Otherwise the text is stored for when
                // BtnSlcXtypXInfo_Clicked sets XtypPkrInfoShw to 1.
                if (picker.STRX_I == "-") {  XtypPkrHasInfo = 0; XtypPkrInfoShw = 0; }
                else { XtypPkrHasInfo = 1; XtypPkrXInfo = picker.STRX_I;  }

               

                CapF1cap = picker.STRX_J;
                CapF2cap = picker.STRX_K;

                if (DirRunLoad)
                {
                    AZOrdRun();
                }
                ShwListPikr = false;


                // Clearing the selection lets the same type be picked again later.
                ItemsListVPikr.SelectedItem = null;
                AnimiStartX();
            }
            catch (Exception)
            {

            }


        }
        /// <summary>
        /// Opens the type list; ShwListPikrback_Clicked and a completed selection close it again.
        /// </summary>
        private void btnSlcXtypX_Clicked(object sender, EventArgs e)
        {
            ShwListPikr = true;
        }


        /// <summary>
        /// Shows the info panel for the current type; XtypPkrInfohid_Clicked sets the flag back to
        /// 0.
        /// </summary>
        private async void BtnSlcXtypXInfo_Clicked(object sender, EventArgs e)
        {
            await BtnSlcXtypXInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await BtnSlcXtypXInfo.ScaleTo(1, 100, Easing.CubicIn);

            XtypPkrInfoShw = 1;


        }

        private async void XtypPkrInfohid_Clicked(object sender, EventArgs e)
        {
            await XtypPkrInfohid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await XtypPkrInfohid.ScaleTo(1, 100, Easing.CubicIn);

            XtypPkrInfoShw = 0;
        }

        /// <summary>
        /// A tap on the image moves focus to the sura picker, giving a second way into it; the next
        /// handler does the same for the order picker.
        /// </summary>
        private void ImgslcSuraID4Scp_Clicked(object sender, EventArgs e)
        {
            slcSuraID.Focus();
        }

        private void ImgslcAZtyp4Scp_Clicked(object sender, EventArgs e)
        {
            slcAZtyp.Focus();
        }
    }
}
