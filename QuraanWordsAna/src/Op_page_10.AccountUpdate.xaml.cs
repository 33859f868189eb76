/*
 * Edits an account through a form: the first handler checks the entries, then sends update
 * requests to the backend as GET URLs that carry an operation code and a row of shared fields as
 * path segments. Other handlers load an account's stored details back into the form. All handlers
 * write to the same instance fields (xOpX, intA, intB, intC, strA, strB and the rest) before they
 * build a URL. Each URL therefore carries whatever values earlier handlers left in the fields the
 * current one does not set. Loading an account records its entry text in lastLoadedPerAcc, which
 * the iOS password-unfocus handler checks before it loads again.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Newtonsoft.Json;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_10 : ContentPage
    {
        /// <summary>
        /// Holds the entPerAcc text from the last load that filled the form. entPerPass_Unfocused
        /// compares against it and loads again only when the account entry has changed since then.
        /// It starts null, so the first comparison finds a difference unless the entry text is also
        /// null.
        /// </summary>
        private string lastLoadedPerAcc;

        /// <summary>
        /// Checks the four entries, then sends code 15 and code 16 in that order. The second
        /// request reuses the intC, strA and strB values set for the first, so these steps must
        /// stay in this order.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            // The icon scales to 2 over 100 ms, pauses 150 ms, then returns to 1. Checks start
            // only after the animation finishes.
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

            // Each check treats null or empty text as missing, so text made only of spaces passes.
            // Only the first missing entry raises an alert and takes focus, and the method then
            // returns without sending anything.
            if (entPerAcc.Text == "" || entPerAcc.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بتحديد الحساب", "موافق");
                entPerAcc.Focus();
            }
            else if (entPerNam.Text == "" || entPerNam.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بتعيين اسم الحساب", "موافق");
                entPerNam.Focus();
            }
            else if (entPerAdd.Text == "" || entPerAdd.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بكتابة بيان او عنوان يمكن الرجوع اليه والبحث عنه عند الحاجة", "موافق");
                entPerAdd.Focus();
            }
            else if (entPerPass.Text == "" || entPerPass.Text == null)
            {
                // The password goes through Convert.ToInt32 below, so only numeric text can be
                // saved.
                await DisplayAlert("تنبيه", "لايمكن ترك كلمة المرور فارغة .. اكتب نفس رقم الحساب إذا لم تكن تريد تعيين كلمة مرور جديدة", "موافق");
                entPerPass.Focus();
            }
            else
            {

                try
                {
                    // Convert.ToInt32 throws on text that is not numeric or too large for an int.
                    // The catch then shows the save-failure alert before any request is sent. intB
                    // comes from EntUsrTypXTrgt, which either the user-type picker or an account
                    // load fills.
                    xOpX = 15;
                    intA = Convert.ToInt32(entPerAcc.Text);
                    intB = Convert.ToInt32(EntUsrTypXTrgt.Text);

                    strA = entPerNam.Text;
                    strB = entPerAdd.Text; 
                    intC = Convert.ToInt32(entPerPass.Text);


                    IsBusy = true;
                    // The server reads the segments by position, so their order must not change.
                    // EscapePathSegment encodes strA and strB because a free-text name or address
                    // can contain slashes or spaces. The other string and date fields go in as
                    // they are, and a null field gives an empty segment between two slashes.
                    var uri = App.AzureBackendUrl
                           + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                           + "/" + xOpX.ToString()
                           + "/" + anaStep.ToString()
                           + "/" + intA.ToString()
                           + "/" + intB.ToString()
                           + "/" + intC.ToString()
                           + "/" + intD.ToString()
                           + "/" + intE.ToString()
                           + "/" + intF.ToString()
                           + "/" + intG.ToString()
                           + "/" + EscapePathSegment(strA)
                           + "/" + EscapePathSegment(strB)
                           + "/" + strC
                           + "/" + strD
                           + "/" + strE
                           + "/" + strF
                           + "/" + strG
                           + "/" + strNotX
                           + "/" + datA
                           + "/" + datB;

                    IsBusy = true;

                    // GetStringAsync throws on a non-success status, which the catch below
                    // handles. The body is read as integer text.
                    var content = await httpClient.GetStringAsync(uri);

                    IsBusy = false;

                    // A positive count shows the updated alert, and zero or less shows the
                    // not-updated alert. Either way the method goes on to the second request. A
                    // body that is not numeric throws instead.
                    if (Convert.ToInt32(content) > 0)
                    {
                        await DisplayAlert("إشعار", "تم تعديل النوع", "موافق");
                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم تعديل النوع ", "موافق");
                    }

                    // Sends a second request with code 16 for the same account and type. intC,
                    // strA and strB still hold the code-15 values, and its alert reports on adding
                    // the default operations for the account type.
                    xOpX = 16;
                    intA = Convert.ToInt32(entPerAcc.Text);
                    intB = Convert.ToInt32(EntUsrTypXTrgt.Text);


                    IsBusy = true;
                    uri = App.AzureBackendUrl
                           + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                           + "/" + xOpX.ToString()
                           + "/" + anaStep.ToString()
                           + "/" + intA.ToString()
                           + "/" + intB.ToString()
                           + "/" + intC.ToString()
                           + "/" + intD.ToString()
                           + "/" + intE.ToString()
                           + "/" + intF.ToString()
                           + "/" + intG.ToString()
                           + "/" + EscapePathSegment(strA)
                           + "/" + EscapePathSegment(strB)
                           + "/" + strC
                           + "/" + strD
                           + "/" + strE
                           + "/" + strF
                           + "/" + strG
                           + "/" + strNotX
                           + "/" + datA
                           + "/" + datB;

                    IsBusy = true;

                    content = await httpClient.GetStringAsync(uri);

                    IsBusy = false;

                    if (Convert.ToInt32(content) > 0)
                    {
                        await DisplayAlert("إشعار", "تم اضافة العمليات الافتراضية حسب نوع الحساب", "موافق");
                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم اضافة العمليات الافتراضية حسب نوع الحساب ", "موافق");
                    }

                }
                catch (Exception)
                {
                    // IsBusy goes back to false because the failure may come after it was set to
                    // true. If the first request succeeded before the second failed, the first
                    // alert has already shown.
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "تعذر الحفظ، تحقق من الاتصال والبيانات المدخلة", "موافق");
                }
            }
        }

        /// <summary>
        /// Null stays null, so the concatenation gives an empty segment. Any other value is
        /// percent-encoded, for example "a/b c" becomes "a%2Fb%20c".
        /// </summary>
        private static string EscapePathSegment(string value)
        {
            return value == null ? null : Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Copies the selected operation's INTX_A into EntslcOpraSP, which SendIcnSp_Clicked reads.
        /// A cleared selection makes SelectedItem null, and the resulting exception is discarded,
        /// so the entry keeps its old value.
        /// </summary>
        private void slcOpraSP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var itmXIbpA_Str = slcOpraSP.SelectedItem as sp_MobApp_ABC_Get;
                EntslcOpraSP.Text = itmXIbpA_Str.INTX_A.ToString();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Saves the chosen operation for the chosen user type with code 14, then reloads the
        /// operation list for that type.
        /// </summary>
        private async void SendIcnSp_Clicked(object sender, EventArgs e)
        {
            await SendIcnSp.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await SendIcnSp.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                // Empty text or "0" counts as no operation chosen. Null passes this check, and
                // Convert.ToInt32 turns a null string into 0, so a null entry sends operation 0.
                if (EntslcOpraSP.Text == "" ||  EntslcOpraSP.Text == "0")
                {
                    await DisplayAlert("تنبيه", "لم تقم بتحديد العملية", "موافق");
                    slcOpraSP.Focus();
                    return;
                }

                
                xOpX = 14;
                intA = Convert.ToInt32(EntslcOpraSP.Text);
                intB = Convert.ToInt32(EntUsrTypXTrgt.Text);


                // intC, strA and strB are not set here, so the URL carries whatever an earlier
                // handler left in them, such as the name and address from the last account update.
                IsBusy = true;
                var uri = App.AzureBackendUrl
                       + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                       + "/" + xOpX.ToString()
                       + "/" + anaStep.ToString()
                       + "/" + intA.ToString()
                       + "/" + intB.ToString()
                       + "/" + intC.ToString()
                       + "/" + intD.ToString()
                       + "/" + intE.ToString()
                       + "/" + intF.ToString()
                       + "/" + intG.ToString()
                       + "/" + EscapePathSegment(strA)
                       + "/" + EscapePathSegment(strB)
                       + "/" + strC
                       + "/" + strD
                       + "/" + strE
                       + "/" + strF
                       + "/" + strG
                       + "/" + strNotX
                       + "/" + datA
                       + "/" + datB;

                IsBusy = true;

                var content = await httpClient.GetStringAsync(uri);

                IsBusy = false;

                if (Convert.ToInt32(content) > 0)
                {
                    await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                }
                else
                {
                    await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                }

                // Runs after either result alert, but only when no exception was thrown above.
                GetOpByUsrTyp();

            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "تعذر الحفظ، تحقق من الاتصال والبيانات المدخلة", "موافق");
            }
        }

        /// <summary>
        /// Copies the chosen type's INTX_A into EntUsrTypXTrgt, then reloads the operations for
        /// that type. Setting SelectedIndex during an account load also raises this handler.
        /// </summary>
        private void slcUsrTypXTrgt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var itmXIbpA_Str = slcUsrTypXTrgt.SelectedItem as sp_MobApp_ABC_Get;
                EntUsrTypXTrgt.Text = itmXIbpA_Str.INTX_A.ToString();

                GetOpByUsrTyp();

            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Loads the account in entPerAcc from SpAdABCGet with code 24. In this URL, unlike the SET
        /// URLs, anaStep comes last. Any failure is discarded and leaves the form as it was.
        /// </summary>
        private async void entPerAcc_Completed(object sender, EventArgs e)
        {
            try
            {
                xOpX = 24;
                intA = Convert.ToInt32(entPerAcc.Text);

                IsBusy = true;
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                        + "/" + xOpX.ToString()
                        + "/" + intA.ToString()
                        + "/" + intB.ToString()
                        + "/" + intC.ToString()
                        + "/" + intD.ToString()
                        + "/" + intE.ToString()
                        + "/" + EscapePathSegment(strA)
                        + "/" + EscapePathSegment(strB)
                        + "/" + strC
                        + "/" + strD
                        + "/" + strE
                        + "/" + datA
                        + "/" + datB
                        + "/" + anaStep.ToString();

                var content = await httpClient.GetStringAsync(uri);

                IsBusy = false;

                // Only the first row is used. An empty list throws when indexed, and the catch
                // discards the exception, so the form does not change.
                var itmX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
            
                // A stored "-" or a null becomes an empty entry, so the update checks treat the
                // field as missing until the user fills it in.
                if (itmX[0].STRX_A == "-" || itmX[0].STRX_A == null)
                {
                    entPerNam.Text = "";
                }
                else
                {
                    entPerNam.Text = itmX[0].STRX_A;
                }

                if (itmX[0].STRX_B == "-" || itmX[0].STRX_B == null)
                {
                    entPerAdd.Text = "";
                }
                else
                {
                    entPerAdd.Text = itmX[0].STRX_B;
                }

                // The stored password number is shown as text, and the update handler reads it
                // back as an int.
                entPerPass.Text = itmX[0].INTX_D.ToString();

                // INTX_C serves both as the picker position and as the type id, so the picker's
                // item order must match the ids. For example, INTX_C 3 selects the fourth item.
                // Setting the index raises slcUsrTypXTrgt_SelectedIndexChanged, which writes that
                // item's INTX_A to EntUsrTypXTrgt. The next line then overwrites that entry with
                // INTX_C.
                slcUsrTypXTrgt.SelectedIndex = Convert.ToInt32(itmX[0].INTX_C);
                EntUsrTypXTrgt.Text = Convert.ToInt32(itmX[0].INTX_C).ToString();
                // This line is reached only after every field is filled, so a failed load leaves
                // the previous value in place.
                lastLoadedPerAcc = entPerAcc.Text;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Device.OS is marked obsolete, and the attribute covers its use. On iOS this handler
        /// repeats the code-24 load when the account entry loses focus. On other platforms it does
        /// nothing.
        /// </summary>
        [Obsolete]
        private async void entPerAcc_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                try
                {
                    xOpX = 24;
                    intA = Convert.ToInt32(entPerAcc.Text);

                    IsBusy = true;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                            + "/" + xOpX.ToString()
                            + "/" + intA.ToString()
                            + "/" + intB.ToString()
                            + "/" + intC.ToString()
                            + "/" + intD.ToString()
                            + "/" + intE.ToString()
                            + "/" + EscapePathSegment(strA)
                            + "/" + EscapePathSegment(strB)
                            + "/" + strC
                            + "/" + strD
                            + "/" + strE
                            + "/" + datA
                            + "/" + datB
                            + "/" + anaStep.ToString();

                    var content = await httpClient.GetStringAsync(uri);

                    IsBusy = false;

                    var itmX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
            
                    if (itmX[0].STRX_A == "-" || itmX[0].STRX_A == null)
                    {
                        entPerNam.Text = "";
                    }
                    else
                    {
                        entPerNam.Text = itmX[0].STRX_A;
                    }

                    if (itmX[0].STRX_B == "-" || itmX[0].STRX_B == null)
                    {
                        entPerAdd.Text = "";
                    }
                    else
                    {
                        entPerAdd.Text = itmX[0].STRX_B;
                    }

                    entPerPass.Text = itmX[0].INTX_D.ToString();

                    slcUsrTypXTrgt.SelectedIndex = Convert.ToInt32(itmX[0].INTX_C);
                    EntUsrTypXTrgt.Text = Convert.ToInt32(itmX[0].INTX_C).ToString();
                    lastLoadedPerAcc = entPerAcc.Text;
                }
                catch (Exception)
                {
                }
            }
        }

        [Obsolete]
        private async void entPerPass_Unfocused(object sender, FocusEventArgs e)
        {
            // Loads again only when the account text differs from the last loaded one. Leaving the
            // password entry after a load therefore keeps the user's edits to the name, address
            // and password.
            if (Device.OS == TargetPlatform.iOS && entPerAcc.Text != lastLoadedPerAcc)
            {
                try
                {
                    xOpX = 24;
                    intA = Convert.ToInt32(entPerAcc.Text);

                    IsBusy = true;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                            + "/" + xOpX.ToString()
                            + "/" + intA.ToString()
                            + "/" + intB.ToString()
                            + "/" + intC.ToString()
                            + "/" + intD.ToString()
                            + "/" + intE.ToString()
                            + "/" + EscapePathSegment(strA)
                            + "/" + EscapePathSegment(strB)
                            + "/" + strC
                            + "/" + strD
                            + "/" + strE
                            + "/" + datA
                            + "/" + datB
                            + "/" + anaStep.ToString();

                    var content = await httpClient.GetStringAsync(uri);

                    IsBusy = false;

                    var itmX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
            
                    if (itmX[0].STRX_A == "-" || itmX[0].STRX_A == null)
                    {
                        entPerNam.Text = "";
                    }
                    else
                    {
                        entPerNam.Text = itmX[0].STRX_A;
                    }

                    if (itmX[0].STRX_B == "-" || itmX[0].STRX_B == null)
                    {
                        entPerAdd.Text = "";
                    }
                    else
                    {
                        entPerAdd.Text = itmX[0].STRX_B;
                    }

                    entPerPass.Text = itmX[0].INTX_D.ToString();

                    slcUsrTypXTrgt.SelectedIndex = Convert.ToInt32(itmX[0].INTX_C);
                    EntUsrTypXTrgt.Text = Convert.ToInt32(itmX[0].INTX_C).ToString();
                    // Recording the text here stops the next unfocus from loading the same account
                    // again.
                    lastLoadedPerAcc = entPerAcc.Text;
                }
                catch (Exception)
                {
                }
            }

        }
    }

}
