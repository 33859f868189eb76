/*
 * Event handlers for the query form. The order-by and sum pickers and the five caption entries
 * copy the user's choices into shared fields. The send button checks those fields, builds the
 * select text (SQLstrE) and the where text (SQLstrD), and hands them to SendExecQuAsync. Undo
 * removes the newest WHERE condition. The save and delete handlers send positional URLs to
 * SpQuraanABCSET with operation 52 or 45, then call GetSavedData. Picking a saved template
 * restores the pickers and captions and reruns the stored query; TMPsavedQu, StopSlcBox and
 * ShwOrDeL decide which of these paths a handler takes.
 */
using System;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Threading.Tasks;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using MvvmHelpers.Commands;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Core;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        /// <summary>
        /// Runs only while no saved template is loaded (TMPsavedQu is 0) and StopSlcBox is 1;
        /// otherwise changing the order picker leaves the order fields as they were.
        /// </summary>
        private void slcXTypOrderBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TMPsavedQu == 0 && StopSlcBox == 1)
            {
                try
                {
                    // With no selection the "as" cast gives null, and reading INTX_A throws. An
                    // INTX_A above the Int16 range also throws. In both cases the catch keeps the
                    // previous sQslcXTypORDnm and sQslcXTypORD.
                    var selecteditem99 = slcXTypOrderBy.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypORDnm = Convert.ToInt16(selecteditem99.INTX_A);
                    // sQslcXTypORD becomes strB in SendExecQuAsync, where an empty value is sent
                    // as "-".
                    sQslcXTypORD = selecteditem99.STRX_Q;
                }
                catch (Exception)
                {
                }
            }
        }

        private void slcXTypSUMfld_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same gate as the order picker, so a loaded template (TMPsavedQu not 0)
            // keeps its sum field.
            if (TMPsavedQu == 0 && StopSlcBox == 1)
            {
                try
                {
                    var selecteditem09 = slcXTypSUMfld.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypSUMnm = Convert.ToInt16(selecteditem09.INTX_A);
                    // The leading " , " lets this part be appended straight after the other select
                    // parts when SendQuIcn_Clicked builds SQLstrE.
                    sQslcXTypF = " , " + selecteditem09.STRX_Q;
                    // Index 0 clears the sum caption, setting XtpCap_6 to "-" and blanking the
                    // label. Any other index puts the row's STRX_A into both, for example "اجمالي
                    // " + caption + " : ".
                    if (slcXTypSUMfld.SelectedIndex == 0)
                    {
                        XtpCap_6 = "-"; ListSUMcap.Text = "";
                    }
                    else
                    {
                        XtpCap_6 = selecteditem09.STRX_A; ListSUMcap.Text = "اجمالي " + selecteditem09.STRX_A + " : ";
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Pressing return copies the entry into XtpCap_5, the caption that the save handler later
        /// reads back from EntCapE.
        /// </summary>
        void EntCapE_Completed(object sender, EventArgs e)
        {
            XtpCap_5 = EntCapE.Text;
        }

        [Obsolete]
        void EntCapE_Unfocused(object sender, FocusEventArgs e)
        {
            // Losing focus copies the text only on iOS; on other platforms the caption changes
            // only through Completed.
            if (Device.OS == TargetPlatform.iOS)
            {
                XtpCap_5 = EntCapE.Text;
            }
        }

        /// <summary>
        /// EntCapD feeds XtpCap_4 in the same way that EntCapE feeds XtpCap_5.
        /// </summary>
        void EntCapD_Completed(object sender, EventArgs e)
        {
            XtpCap_4 = EntCapD.Text;
        }

        [Obsolete]
        void EntCapD_Unfocused(object sender, FocusEventArgs e)
        {
            // Like EntCapE, the unfocus copy happens only on iOS.
            if (Device.OS == TargetPlatform.iOS)
            {
                XtpCap_4 = EntCapD.Text;
            }
        }

        /// <summary>
        /// EntCapC feeds XtpCap_3.
        /// </summary>
        void EntCapC_Completed(object sender, EventArgs e)
        {
            XtpCap_3 = EntCapC.Text;
        }

        [Obsolete]
        void EntCapC_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                XtpCap_3 = EntCapC.Text;
            }
        }

        /// <summary>
        /// EntCapB feeds XtpCap_2.
        /// </summary>
        void EntCapB_Completed(object sender, EventArgs e)
        {
            XtpCap_2 = EntCapB.Text;
        }

        [Obsolete]
        void EntCapB_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                XtpCap_2 = EntCapB.Text;
            }
        }

        /// <summary>
        /// EntCapA feeds XtpCap_1.
        /// </summary>
        void EntCapA_Completed(object sender, EventArgs e)
        {
            XtpCap_1 = EntCapA.Text;
        }

        [Obsolete]
        void EntCapA_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                XtpCap_1 = EntCapA.Text;
            }
        }

        async void SendQuIcn_Clicked(object sender, EventArgs e)
        {

            // The icon grows to twice its size over 100 ms, holds for 300 ms, then shrinks back.
            // Validation starts only after the animation ends.
            await SendQuIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await SendQuIcn.ScaleTo(1, 100, Easing.CubicIn);


            // FLDCapcntSlcd of 0 means no field caption was chosen, so an alert is shown, focus
            // moves to slcXTypA and nothing is sent.
            if (FLDCapcntSlcd == 0)
            {
                await this.DisplayAlert("خطأ", "لم تقم باختيار عناوين الحقول , على الأقل اختر عنوان واحد ليتم عرض القائمة", "موافق");
                slcXTypA.Focus();
                return;
            }
            else if (SqlWher1 == "")
            {
                // An empty SqlWher1 means no condition was added, since conditions fill the slots
                // from SqlWher1 upward.
                await this.DisplayAlert("خطأ", "لم تقم باختيار أي محدد ... ", "موافق");
                slcXTypWRA.Focus();
                return;
            }
            else
            {

                // Each empty select part from B to F gets " , anaStep " and G gets " , W_OxR ", so
                // the select text always has seven parts. Part A is left as it is and leads
                // without a comma. These fill-ins stay in the fields, so later sends reuse them.
                if (sQslcXTypB == "")
                {
                    sQslcXTypB = " , anaStep ";
                }

                if (sQslcXTypC == "")
                {
                    sQslcXTypC = " , anaStep ";
                }

                if (sQslcXTypD == "")
                {
                    sQslcXTypD = " , anaStep ";
                }

                if (sQslcXTypE == "")
                {
                    sQslcXTypE = " , anaStep ";
                }

                if (sQslcXTypF == "")
                {
                    sQslcXTypF = " , anaStep ";
                }

                if (sQslcXTypG == "")
                {
                    sQslcXTypG = " , W_OxR ";
                }

                // Example: A = "x" with B to G empty gives "x" + " , anaStep " five times + " ,
                // W_OxR ".
                SQLstrE = sQslcXTypA + sQslcXTypB + sQslcXTypC + sQslcXTypD + sQslcXTypE + sQslcXTypF + sQslcXTypG;
                // The where text starts with anaStep and a space, followed by the ten condition
                // slots in order; empty slots add nothing. For example, anaStep 3 with only
                // SqlWher1 = "c" gives "3 c".
                SQLstrD = anaStep.ToString() + " " + SqlWher1 + SqlWher2 + SqlWher3 + SqlWher4 + SqlWher5 + SqlWher6 + SqlWher7 + SqlWher8 + SqlWher9 + SqlWher10;

                // SendExecQuAsync escapes SQLstrD and SQLstrE before placing them in the request
                // path.
                SendExecQuAsync();
            }
        }


        void btnXTypWRA_Clicked(object sender, EventArgs e)
        {
            // Focusing the picker opens its list, so each button works as the visible face of its
            // picker.
            slcXTypWRA.Focus();
        }

        void btnXTypWRB_Clicked(object sender, EventArgs e)
        {
            slcXTypWRB.Focus();
        }

        async void UndoIcn_Clicked(object sender, EventArgs e)
        {


            await UndoIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await UndoIcn.ScaleTo(1, 100, Easing.CubicIn);


            // SqlWherLst4Undo holds the text of the latest condition. The chain checks from
            // SqlWher10 down and clears the first slot that matches, along with its display text,
            // then points the marker at the slot below. For example, with conditions in slots 1 to
            // 3 and the marker equal to SqlWher3, slot 3 is cleared and the marker becomes
            // SqlWher2.
            if (SqlWherLst4Undo == SqlWher10)
            {
                SqlWher10 = ""; SqlWher10Ushw = ""; SqlWherLst4Undo = SqlWher9;
            }
            else if (SqlWherLst4Undo == SqlWher9)
            {
                SqlWher9 = ""; SqlWher9Ushw = ""; SqlWherLst4Undo = SqlWher8;
            }
            else if (SqlWherLst4Undo == SqlWher8)
            {
                SqlWher8 = ""; SqlWher8Ushw = ""; SqlWherLst4Undo = SqlWher7;
            }
            else if (SqlWherLst4Undo == SqlWher7)
            {
                SqlWher7 = ""; SqlWher7Ushw = ""; SqlWherLst4Undo = SqlWher6;
            }
            else if (SqlWherLst4Undo == SqlWher6)
            {
                SqlWher6 = ""; SqlWher6Ushw = ""; SqlWherLst4Undo = SqlWher5;
            }
            else if (SqlWherLst4Undo == SqlWher5)
            {
                SqlWher5 = ""; SqlWher5Ushw = ""; SqlWherLst4Undo = SqlWher4;
            }
            else if (SqlWherLst4Undo == SqlWher4)
            {
                SqlWher4 = ""; SqlWher4Ushw = ""; SqlWherLst4Undo = SqlWher3;
            }
            else if (SqlWherLst4Undo == SqlWher3)
            {
                SqlWher3 = ""; SqlWher3Ushw = ""; SqlWherLst4Undo = SqlWher2;
            }
            else if (SqlWherLst4Undo == SqlWher2)
            {
                SqlWher2 = ""; SqlWher2Ushw = ""; SqlWherLst4Undo = SqlWher1;
            }
            else if (SqlWherLst4Undo == SqlWher1)
            {
                // When slot 1 is cleared the marker is left unchanged.
                SqlWher1 = ""; SqlWher1Ushw = "";
            }

            // The shown conditions are rebuilt from the ten display texts, one per line, and
            // cleared slots leave blank lines.
            SqlQuOrder.Text = SqlWher1Ushw + System.Environment.NewLine + SqlWher2Ushw + System.Environment.NewLine + SqlWher3Ushw + System.Environment.NewLine + SqlWher4Ushw + System.Environment.NewLine + SqlWher5Ushw + System.Environment.NewLine + SqlWher6Ushw + System.Environment.NewLine + SqlWher7Ushw + System.Environment.NewLine + SqlWher8Ushw + System.Environment.NewLine + SqlWher9Ushw + System.Environment.NewLine + SqlWher10Ushw;

            // Any condition being built is dropped: the two temp parts, both pickers, both entries
            // and the two button captions go back to their starting values.
            SqlWherTMPa = ""; SqlWherTMPb = "";
            slcXTypWRA.SelectedIndex = 0; slcXTypWRB.SelectedIndex = 0; EntWREnt.Text = ""; EntWREntStr.Text = "";
            btnXTypWRA.Text = "ان يكون"; btnXTypWRB.Text = "أو";

        }

        async void GbackIcn_Clicked(object sender, EventArgs e)
        {
            await GbackIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await GbackIcn.ScaleTo(1, 100, Easing.CubicIn);

            // GetShwFormWay runs first; then ShwDataList, which SendExecQuAsync set to true, is
            // cleared.
            GetShwFormWay();

            ShwDataList = false;
        }

        async void SavFormIcn_Clicked(object sender, EventArgs e)
        {

            await SavFormIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await SavFormIcn.ScaleTo(1, 100, Easing.CubicIn);

            string ShwMsg = "";
            // TMPsavedQu of 0 means a new query. Otherwise the confirmation names the number of
            // the template that will be updated.
            if (TMPsavedQu == 0)
            {
                ShwMsg = "هل تريد بالتاكيد حفظ بيانات الاستعلام للرجوع اليه مرة أخرى ..؟";
            }
            else
            {
                ShwMsg = "هل تريد بالتاكيد حفظ التعديل على الاستعلام المحفوظ : " + TMPsavedQu.ToString();
            }

            if (await this.DisplayAlert("تنبيه", ShwMsg, "نعم", "لا"))
            {
                // A cancelled prompt returns null, which becomes an empty name below; the save
                // still goes ahead.
                string xResult = await DisplayPromptAsync("ادخال قيمة", "اكتب بيان او اسم الاستعلام ليسهل الرجوع اليه");

                try
                {

                    IsBusy = true;
                    // Operation 52: intB to intF carry the five picker ids and intG the template
                    // number, which is 0 for a new template.
                    xOpX = 52;
                    intA = Convert.ToInt32(Settings.svSYS_AccNo);
                    intB = sQslcXTypAnm;
                    intC = sQslcXTypBnm;
                    intD = sQslcXTypCnm;
                    intE = sQslcXTypDnm;
                    intF = sQslcXTypEnm;
                    intG = TMPsavedQu;

                    // The name and the sum caption are joined by a fixed separator into one path
                    // segment, then escaped.
                    strA = (xResult == null) ? "" : xResult; strA = Uri.EscapeDataString(strA + " xx:_:xx " + XtpCap_6);   // XtpCap_6 holds the sum field caption
                    // An empty caption is sent as "-". The template loader turns "-" back into an
                    // empty caption for captions 2 to 5.
                    if (string.IsNullOrEmpty(EntCapA.Text)) { strB = "-"; } else { strB = Uri.EscapeDataString(EntCapA.Text); }
                    if (string.IsNullOrEmpty(EntCapB.Text)) { strC = "-"; } else { strC = Uri.EscapeDataString(EntCapB.Text); }
                    if (string.IsNullOrEmpty(EntCapC.Text)) { strD = "-"; } else { strD = Uri.EscapeDataString(EntCapC.Text); }
                    if (string.IsNullOrEmpty(EntCapD.Text)) { strE = "-"; } else { strE = Uri.EscapeDataString(EntCapD.Text); }
                    if (string.IsNullOrEmpty(EntCapE.Text)) { strF = "-"; } else { strF = Uri.EscapeDataString(EntCapE.Text); }

                    // The select text goes in strG and the where text in strNotX, both escaped so
                    // a "/" inside them stays within one segment.
                    strG = Uri.EscapeDataString(SQLstrE);
                    strNotX = Uri.EscapeDataString(SQLstrD);

                    // The segment order here is SchoXno, xOpX, anaStep, intA to intG, strA to
                    // strG, strNotX, datA, datB. It differs from SpAdABCGet, which puts anaStep
                    // last.
                    var SaveSTR = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                    // The reply is read as an integer; a non-numeric reply throws into the catch
                    // below.
                    int resu = Convert.ToInt32(await httpClient.GetStringAsync(SaveSTR));


                    IsBusy = false;
                    // 1 shows the saved notice and 2 the updated notice. Any positive value
                    // refreshes the saved list; zero or less reports that nothing was saved.
                    if (resu > 0)
                    {
                        if (resu == 1)
                        { await this.DisplayAlert("إشعار", "تم الحفظ  ", "موافق"); }
                        else if (resu == 2)
                        { await this.DisplayAlert("إشعار", "تم التعديل  ", "موافق"); }
                        // GetSavedData reloads the template picker from the server and rewrites
                        // the cached JSON that GetSavedXtyp uses.
                        GetSavedData();   // Refresh Saved list becz saved may be changed
                    }
                    else
                    {
                        await this.DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                    }


                    IsBusy = false;

                }
                catch (Exception)
                {
                    // Any failure, including a network error or a non-numeric reply, ends here
                    // with the error alert.
                    IsBusy = false;
                    await this.DisplayAlert("خطأ", "غير قادر على  الحفظ .. ربما ادخلت رموز لايقبلها السيرفر في اسم الملف أو اسماء الحقول  ", "موافق");
                }
            }
        }

        async void slcXsavdX_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Gated only by StopSlcBox, so this runs whether or not a template is already loaded.
            if (StopSlcBox == 1)
            {
                try
                {
                    // The list, the cached response and the count are cleared first. This happens
                    // even when the selection is -1, where selectedItem is null and the read below
                    // throws into the outer catch.
                    ItemsListView.ItemsSource = null;

                    PgCurStreem = "";
                    ListCnt.Text = "";

                    await Task.Delay(150);

                    var selectedItem = slcXsavdX.SelectedItem as sp_MobApp_ABC_Get;
                    // A non-zero TMPsavedQu also switches off the order and sum picker handlers,
                    // whose gate needs it to be 0.
                    TMPsavedQu = Convert.ToInt32(selectedItem.INTX_A);
                    SavedFrmCap = selectedItem.STRX_A;

                    // ShwOrDeL 0 opens the template and 909 deletes it. Any other value only
                    // stores the number and caption.
                    if (ShwOrDeL == 0)
                    {
                        // The stored where and select texts are used as they are, so the fill-in
                        // steps of the send button are skipped.
                        SQLstrD = selectedItem.STRX_B;
                        SQLstrE = selectedItem.STRX_C;

                        // Each picker moves to the row whose INTX_A matches the stored id;
                        // FindIndex returns -1 when no row matches, which clears the picker. The
                        // cast throws if ItemsSource is not a List, and the outer catch takes it.
                        slcXTypA.SelectedIndex = ((System.Collections.Generic.List<sp_MobApp_ABC_Get>)slcXTypA.ItemsSource).FindIndex(x => x.INTX_A == selectedItem.INTX_B);
                        slcXTypB.SelectedIndex = ((System.Collections.Generic.List<sp_MobApp_ABC_Get>)slcXTypB.ItemsSource).FindIndex(x => x.INTX_A == selectedItem.INTX_C);
                        slcXTypC.SelectedIndex = ((System.Collections.Generic.List<sp_MobApp_ABC_Get>)slcXTypC.ItemsSource).FindIndex(x => x.INTX_A == selectedItem.INTX_D);
                        slcXTypD.SelectedIndex = ((System.Collections.Generic.List<sp_MobApp_ABC_Get>)slcXTypD.ItemsSource).FindIndex(x => x.INTX_A == selectedItem.INTX_E);
                        slcXTypE.SelectedIndex = ((System.Collections.Generic.List<sp_MobApp_ABC_Get>)slcXTypE.ItemsSource).FindIndex(x => x.INTX_A == selectedItem.INTX_F);

                        XtpCap_6 = selectedItem.STRX_I;     // XtpCap_6  Hide    currentily SUMfield
                        ListSUMcap.Text = "اجمالي " + selectedItem.STRX_I + " : ";

                        XtpCap_1 = selectedItem.STRX_D;

                        // "-" was stored for an empty caption at save time, so it becomes an empty
                        // caption again here.
                        if (selectedItem.STRX_E == "-") { XtpCap_2 = ""; } else { XtpCap_2 = selectedItem.STRX_E; }
                        if (selectedItem.STRX_F == "-") { XtpCap_3 = ""; } else { XtpCap_3 = selectedItem.STRX_F; }
                        if (selectedItem.STRX_G == "-") { XtpCap_4 = ""; } else { XtpCap_4 = selectedItem.STRX_G; }
                        if (selectedItem.STRX_H == "-") { XtpCap_5 = ""; } else { XtpCap_5 = selectedItem.STRX_H; }

                        // The restored query runs at once, and the return skips the delete branch.
                        SendExecQuAsync();
                        return;

                    }

                    else if (ShwOrDeL == 909)
                    {

                        if (await this.DisplayAlert("تحذير", "هل تريد حذف البحث ... " + System.Environment.NewLine + TMPsavedQu.ToString() + " || " +
                            SavedFrmCap + System.Environment.NewLine + " لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا"))
                        {

                            // Connectivity is checked before the request; without internet only an
                            // alert is shown.
                            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                            {
                                int retchk = 0;
                                try
                                {

                                    IsBusy = true;
                                    // Operation 45 sets only intA and intB. The other segments
                                    // reuse whatever the last save or query left in the shared
                                    // fields.
                                    xOpX = 45;
                                    intA = Convert.ToInt32(Settings.svSYS_AccNo);
                                    intB = TMPsavedQu;


                                    var SaveSTR = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                                    int result = Convert.ToInt32(await httpClient.GetStringAsync(SaveSTR));

                                    if (result > 0)
                                    {
                                        // Clearing TMPsavedQu turns the order and sum handlers
                                        // back on, and ShwOrDeL returns to open mode.
                                        TMPsavedQu = 0;
                                        SavedFrmCap = "";
                                        ShwOrDeL = 0;
                                        await this.DisplayAlert("إشعار", "تم الحذف", "موافق");
                                        GetSavedData();  // Refresh Saved list becz 1 rm
                                    }
                                    else
                                    {
                                        await this.DisplayAlert("إشعار", "لم يتم استكمال الحذف ", "موافق");
                                    }


                                    IsBusy = false;
                                }
                                catch (Exception)
                                {
                                    // A network or parse failure sets retchk, so the alert is
                                    // shown outside the try and the handler returns.
                                    retchk = 1;
                                }

                                if (retchk == 1)
                                {
                                    IsBusy = false;
                                    await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");
                                    return;
                                }

                            }
                            else
                            {
                                await this.DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                            }

                        }
                    }

                }
                catch (Exception)
                {
                }


            }

        }

        void btnXsavdX_Clicked(object sender, EventArgs e)
        {
            // Open mode is set first. Setting the selection to -1 lets a second pick of the same
            // template raise SelectedIndexChanged again, and focusing then opens the list.
            ShwOrDeL = 0;
            slcXsavdX.Unfocus();
            slcXsavdX.SelectedIndex = -1;
            slcXsavdX.Focus();
        }

        void btnXsavdXChng_Clicked(object sender, EventArgs e)
        {
        }

        void slcXTypWRStr_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItemD = slcXTypWRS.SelectedItem as sp_MobApp_ABC_Get;
            // SqlWherTMPs takes the STRX_Q column text of the selected row.
            SqlWherTMPs = selectedItemD.STRX_Q;
        }

        void Frm0SlcSigX_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        async void btnCpyRdyFrm_Clicked(object sender, EventArgs e)
        {

            // The same grow-and-shrink animation as the other icons, with a 100 ms hold;
            // GetCopyShare is awaited afterwards.
            await btnCpyRdyFrm.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpyRdyFrm.ScaleTo(1, 100, Easing.CubicIn);

            await GetCopyShare();

        }

    }




}
