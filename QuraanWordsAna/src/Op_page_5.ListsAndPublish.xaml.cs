/*
 * Event handlers of a content page that edit two word lists (side A and side B) of a search file
 * on a web backend and open related pages for showing, editing or publishing that file. Each
 * handler writes its parameters into class-level fields (xOpX, intA to intG, strA to strG, datA,
 * datB, anaStep), concatenates all of them into a URL path and sends an HTTP GET through the
 * shared httpClient. Fields a handler does not set keep whatever an earlier handler left in them,
 * so the order in which handlers run changes the URLs sent. FileAB records the side last touched,
 * and btnSndOk_Clicked reloads that side. Responses are JSON arrays of sp_MobApp_ABC_Get rows, or
 * strings kept in Settings for the page opened next.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_5 : ContentPage
    {
        //================ وظيفة تنفيذ عند اختيار عنصر من القائمة 

        private async void OnItemSelectedA(object sender, SelectedItemChangedEventArgs e)
        {
            // FileAB is set before any check, so even a selection that is declined or fails makes
            // side A the side btnSndOk_Clicked reloads later.
            FileAB = 1;
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                // Setting SelectedItem to null at the end of this handler raises the event again;
                // this return ends that second call without another prompt.
                if (item == null)
                    return;
                bool results = await DisplayAlert("تنبيه", "هل تريد بالتاكيد حذف الكلمة من البحث ..؟", "نعم", "لا");
                if (results)
                {
                    // The list is emptied before the requests, so the user cannot pick another row
                    // of data that is about to change.
                    ItemsListViewA.ItemsSource=null;
                    try
                    {
                        IsBusy = true;

                        xOpX = 18;
                        intA = Settings.svSYS_AccNo;  // AccNo
                        intB = SrchFilNo; // fil No
                        intC = FileAB; // 1=sour A or 2=sour B
                        strA = item.STRX_A;
                        // Operation 18 on the SET endpoint takes the account, the file number, the
                        // side and the selected word. Segments are read by position, and this
                        // endpoint takes anaStep third, unlike the GET endpoint, where it comes
                        // last.
                        string sCmnd = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                            + "/" + xOpX.ToString() + "/" + anaStep.ToString() +
                            "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() +
                            "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() +
                            "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +
                            "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                            var ReturnValx = await httpClient.GetStringAsync(sCmnd);
                        IsBusy = false;

                        // The reply is expected to be an integer; a non-numeric reply throws here
                        // and skips the reload below.
                        int iRow = Convert.ToInt32(ReturnValx);


                        // Operation 36 reloads the same side. strA still holds the word just sent,
                        // because the fields are shared and not cleared.
                        xOpX = 36;
                        intA = Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;

                            ItemsListViewA.ItemsSource = null;
                        IsBusy = true;
                            string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                            var results2 = await httpClient.GetStringAsync(url);

                        ListViewAStreem = results2;

                            // An empty body or an empty JSON array both count as no data, and the
                            // list stays empty.
                            if (results2 == null || results2 == "" || results2 == "[]")
                            {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            }
                            else
                            {
                                List<sp_MobApp_ABC_Get> prodY = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                                // Rows are shown sorted by STRX_A, and the count label is padded
                                // in brackets, so 5 rows give " ( 5 )".
                                ItemsListViewA.ItemsSource = prodY.OrderBy(x => x.STRX_A).ToList();
                            SrchCntFindA = " ( "+prodY.Count().ToString()+" )";

                            IsBusy = false;
                            }
                    }
                    catch (Exception)
                    {
                        // Any failure in either request lands here with no message, leaving list A
                        // empty until it is reloaded.
                        IsBusy = false;
                    }
                }
                // This runs after a "No" answer as well, so the same row can be tapped again.
                ItemsListViewA.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Mirrors OnItemSelectedA for side B: FileAB becomes 2, and list B and SrchCntFindB are
        /// updated instead.
        /// </summary>
        private async void OnItemSelectedB(object sender, SelectedItemChangedEventArgs e)
        {
            FileAB = 2;
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                if (item == null)
                    return;
                bool results = await DisplayAlert("تنبيه", "هل تريد بالتاكيد حذف الكلمة من البحث ..؟", "نعم", "لا");
                if (results)
                {
                    ItemsListViewB.ItemsSource=null;
                    try
                    {
                        IsBusy = true;

                        xOpX = 18;
                        intA = Settings.svSYS_AccNo;  // AccNo
                        intB = SrchFilNo; // fil No
                        intC = FileAB; // 1=sour A or 2=sour B
                        strA = item.STRX_A;
                        string sCmnd = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                            + "/" + xOpX.ToString() + "/" + anaStep.ToString() +
                            "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() +
                            "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() +
                            "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +
                            "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                        // Operation 18 removes the word from side 2, because intC was set from
                        // FileAB, which is 2 here.
                        var ReturnValx =  await httpClient.GetStringAsync(sCmnd);
                        IsBusy = false;

                        int iRow = Convert.ToInt32(ReturnValx);


                        xOpX = 36;
                        intA = Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;

                        ItemsListViewB.ItemsSource = null;
                        IsBusy = true;
                            // Operation 36 with intC 2 reloads side B only; list A is left
                            // untouched.
                            string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                            var results2 = await httpClient.GetStringAsync(url);

                        ListViewBStreem = results2;

                            if (results2 == null || results2 == "" || results2 == "[]")
                            {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                        }
                            else
                            {
                                List<sp_MobApp_ABC_Get> prodY = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                                ItemsListViewB.ItemsSource = prodY.OrderBy(x => x.STRX_A).ToList();
                            SrchCntFindB = " ( " + prodY.Count().ToString() + " )";
                            IsBusy = false;
                            }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
                ItemsListViewB.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the search file picked in slcSrchNoPub. The row's INTX_C is sent as the account
        /// and INTX_A as the file number, so the file can belong to another account.
        /// </summary>
        private async void slcSrchNoPub_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = slcSrchNoPub.SelectedItem as sp_MobApp_ABC_Get;
                xOpX = 37;
                // A null selection throws here, before IsBusy is set, so the catch shows no alert.
                intA = Convert.ToInt32(item.INTX_C); // AccNo
                intB = Convert.ToInt32(item.INTX_A);
                IsBusy = true;
                // Operation 37 fetches the file's content. intC to intE and the strings are
                // whatever earlier handlers left in the fields.
                string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                    + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString()
                    + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/"
                    + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var results2 = await httpClient.GetStringAsync(url);

                IsBusy = false;
                // The response is left in Settings.svDF_OpVS_Streem before Op_page_5_show is
                // pushed.
                Settings.svDF_OpVS_Streem = results2;

                // The file fields of the picked row, passed with the constant 37, the row's
                // account and both side labels.
                await Navigation.PushModalAsync(
                    new Op_page_5_show(item.STRX_A, item.STRX_B, item.STRX_C,
                    Convert.ToInt32(item.INTX_E),
                    Convert.ToInt32(item.INTX_B), false,
                    Convert.ToInt32(item.INTX_A),
                    0, 0, 0, 0, 37, Convert.ToInt32(item.INTX_C), 0,FilSpAtxt,FilSpBtxt)
                    );
            }
            catch (Exception)
            {
                // IsBusy is true only while a request is in flight, so the alert appears only for
                // request failures; a failure while pushing the page passes silently.
                if (IsBusy)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "تعذر إكمال العملية", "ok");
                }
            }
        }
        /// <summary>
        /// Plays a grow-and-shrink animation on the button, then hides the panel bound to
        /// ShwNotXzooM.
        /// </summary>
        private async void arrHid_Clicked(object sender, EventArgs e)
        {
            await arrHid.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(150);
            await arrHid.ScaleTo(1, 100, Easing.CubicIn);
            ShwNotXzooM = false;
        }
        [Obsolete]
        private async void btnPublish_Clicked(object sender, EventArgs e)
        {
            // Each button scales to 2 and back over about 350 ms before it acts; the handler waits
            // for the animation to finish.
            await btnPublish.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(150);
            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                bool results = await DisplayAlert("تنبيه", "هل تريد تعديل او نشر البحث..؟", "نعم", "لا");
                if (results)
                {
                    // Operation 21 loads the file's current data for the account and file number,
                    // and the result is kept in Settings.svDF_ABC_21_Streem for the popup.
                    xOpX = 21;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    IsBusy = true;
                    string url = App.AzureBackendUrl
                            + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                            + "/" + xOpX.ToString()
                            + "/" + intA.ToString()
                            + "/" + intB.ToString()
                            + "/" + intC.ToString() + "/" + intD.ToString()
                            + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD
                            + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    Settings.svDF_ABC_21_Streem = await httpClient.GetStringAsync(url);
                    IsBusy = false;
                    // Op_page_5_upd gets the signed-in account, the file number and the file name.
                    var popupPage = new Op_page_5_upd (Settings.svSYS_AccNo, SrchFilNo, SrchFilNam);

                    // The popup scales in from the bottom and leaves toward the top.
                    popupPage.Animation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Bottom,
                        PositionOut = MoveAnimationOptions.Top
                    };
                    await PopupNavigation.PushAsync(popupPage);
                    IsBusy = false;
                }
            }
            catch (Exception)
            {
                // Failures in the request or in opening the popup both reset the busy flag and
                // show the same alert.
                IsBusy = false;
                await DisplayAlert("خطأ", "تعذر إكمال العملية", "ok");
            }
        }
        private async void btnLinkOpn_Clicked(object sender, EventArgs e)
        {
            // SrchFilNotXBy is opened as a URI. A value that cannot be parsed throws, and an
            // alert is shown instead.
            try
            {
                await Browser.OpenAsync(SrchFilNotXBy, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                await DisplayAlert("خطأ", "تعذر إكمال العملية", "ok");
            }
        }
        /// <summary>
        /// Shows a file as a list. The Settings flag is raised before the request and lowered again
        /// only if something fails.
        /// </summary>
        private async void btnAya2shw_Clicked(object sender, EventArgs e)
        {
            await btnAya2shw.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(100);
            await btnAya2shw.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                Settings.svDF_ShwAyaNList = true;

                xOpX = 69;
                // tmpAccNo can differ from the signed-in account, so the file shown may belong to
                // another account.
                intA = tmpAccNo;
                intB = SrchFilNo;
                IsBusy = true;
                // Operation 69 fetches the content, which is left in Settings.svDF_OpVS_Streem for
                // the page pushed next.
                string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                    + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString()
                    + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/"
                    + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var results2 = await httpClient.GetStringAsync(url);

                IsBusy = false;
                Settings.svDF_OpVS_Streem = results2;

                 // The current file's name, texts, link type and published state are passed with
                 // true, the file number, the constant 37 and tmpAccNo.
                 await Navigation.PushModalAsync(
                    new Op_page_5_show(SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp, SrchPublshd,
                    true, SrchFilNo,0,0,0,0,37,tmpAccNo,0, FilSpAtxt,FilSpBtxt)
                    );
                // PushModalAsync completes once the page is shown, so tmpAccNo returns to the
                // signed-in account right away, and later calls use it unless it is set again.
                tmpAccNo = Settings.svSYS_AccNo;
            }
            catch (Exception)
            {
                IsBusy = false;
                // The list flag goes back to false only on failure; on success it stays true.
                Settings.svDF_ShwAyaNList = false;
                await DisplayAlert("خطأ", "تعذر إكمال العملية", "ok");
            }
        }
        //======= دالة تنفيذ عند الضغط على زر رجوع 
        private async void ShwListWFndback_Clicked(object sender, EventArgs e)
        {
            // Plays the button animation and hides the panel bound to ShwListWFnd.
            await ShwListWFndback.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(100);
            await ShwListWFndback.ScaleTo(1, 100, Easing.CubicIn);
            ShwListWFnd = false;
        }
        //============================= دالة تنفيذ الأمر عند الضغط على زر الموافقة 

        private async void btnSndOk_Clicked(object sender, EventArgs e)
        {
            await btnSndOk.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(150);
            await btnSndOk.ScaleTo(1, 100, Easing.CubicIn);
            // SldrVm counts the checked rows sent in this run and is reset to 0 at the start and
            // after the loop.
            SldrVm = 0;
            var p = ItemsListViewWFnd.ItemsSource;

            // Round-tripping ItemsSource through JSON gives a typed List<sp_MobApp_ABC_Get>
            // whatever collection type the list holds. A null source serializes as null and comes
            // back null.
            var OtherWWJJ = JsonConvert.SerializeObject(p);
            List<sp_MobApp_ABC_Get> prodWWJJ = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(OtherWWJJ);
            var cProdWJJ = prodWWJJ?.Count() ?? 0;
            if (prodWWJJ == null)
            {
                // With a null list the alert is shown, and the foreach below then throws into the
                // catch while IsBusy is false, so no second alert follows.
                await DisplayAlert("تنبيه", "لم يتم ايجاد بيانات", "موافق");
            }
            try
            {
                foreach (sp_MobApp_ABC_Get item in prodWWJJ)
                {
                    // ListCNT drops by one for every row, checked or not; three rows with two
                    // checked lower it by 3 and raise SldrVm to 2.
                    ListCNT = ListCNT - 1;
                    var xW = item.INTX_A;
                    var xP = item.poll_a_b1;

                    // Only rows whose poll_a_b1 is true are sent.
                    if (xP == true)
                    {
                        SldrVm = SldrVm + 1;
                        // Both search boxes are cleared for each checked row.
                        entFindA.Text = "";
                        entFindB.Text = "";
                        try
                        {
                            // Operation 13 sends the word to the side held in FileAB, so the word
                            // goes to the side whose list was last touched.
                            xOpX = 13;

                            intA = Settings.svSYS_AccNo;  // AccNo
                            intB = SrchFilNo; // fil No
                            intC = FileAB; // 1=sour A or 2=sour B
                            strA = item.STRX_A;
                            string sCmnd = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString()
                                + "/" + xOpX.ToString() + "/" + anaStep.ToString() +
                                "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() +
                                "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() +
                                "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +
                                "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                            IsBusy = true;
                            var ReturnVal = await httpClient.GetStringAsync(sCmnd);
                            IsBusy = false;

                            int iRow = Convert.ToInt32(ReturnVal);

                        }
                        catch (Exception)
                        {
                            // A failed row is skipped, and the loop goes on to the next one.
                            IsBusy = false;
                        }


                    }
                }

                SldrVm = 0;

                // The results panel closes after the loop, whether or not any row succeeded.
                ShwListWFnd = false;

                // Operation 36 reloads the side in FileAB, with strA still holding the last word
                // sent. A FileAB other than 1 or 2 reloads nothing.
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = FileAB;
                if (FileAB == 1)
                {

                    ItemsListViewA.ItemsSource = null;
                    string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var results2 = await httpClient.GetStringAsync(url);
                    IsBusy = false;
                    ListViewAStreem = results2;
                    if (results2 == null || results2 == "" || results2 == "[]")
                    {
                        // Unlike the selection handlers, this branch leaves IsBusy false before
                        // the alert, since the flag is reset right after the request.
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                    }
                    else
                    {
                        List<sp_MobApp_ABC_Get> prodY = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                        ItemsListViewA.ItemsSource = prodY.OrderBy(x => x.STRX_A).ToList();
                        SrchCntFindA = " ( " + prodY.Count().ToString()+" )";

                    }
                }
                else if (FileAB == 2)
                {
                    ItemsListViewB.ItemsSource = null;
                    string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var results2 = await httpClient.GetStringAsync(url);
                    IsBusy = false;
                    ListViewBStreem = results2;
                    if (results2 == null || results2 == "" || results2 == "[]")
                    {
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                    }
                    else
                    {
                        List<sp_MobApp_ABC_Get> prodY = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                        // Side B is shown sorted by STRX_A, and its count label is set in the same
                        // bracket format as side A.
                        ItemsListViewB.ItemsSource = prodY.OrderBy(x => x.STRX_A).ToList();
                        SrchCntFindB = " ( " + prodY.Count().ToString() + " )";

                    }

                }


            }
            catch (Exception)
            {
                // The alert appears only when a request was in flight, because IsBusy is cleared
                // after each awaited call.
                if (IsBusy)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "تعذر إكمال العملية", "ok");
                }
            }


        }
    }
}
