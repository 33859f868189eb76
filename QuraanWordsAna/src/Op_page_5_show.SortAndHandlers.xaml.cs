/*
 * Rebuilds the page's grouped result list and handles its buttons, swipe actions and picker.
 * AZtypOrder reads the sort mode as text from EntslcAZtyp and refills Items with Grouping objects.
 * Modes 0–2 read the JSON saved in Settings.svDF_OpVS_Streem, while mode 3 downloads a fresh list
 * from the backend. The picker handler and the two toggle handlers call AZtypOrder again, so the
 * list is rebuilt after each change. Every backend URL is built from the shared fields xOpX,
 * intA–intG, strA–strG, datA, datB and anaStep, and some handlers overwrite these fields, so an
 * earlier handler's values carry into later requests.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_5_show : ContentPage
    {
        /// <summary>
        /// Sets the generic column captions, clears the counters and Items, then fills Items in the
        /// sort mode chosen by EntslcAZtyp.Text. Callers don't await it, so it may still be running
        /// when they return. Any exception ends in the outer catch, which only clears IsBusy.
        /// </summary>
        public async void AZtypOrder()
        {
            Ccap1.Text = "موضع";
            Ccap2.Text = "كلمة";
            Ccap3.Text = "سورة";
            Ccap4.Text = "آية";
            Ccap5.Text = "م.ي";
            Ccap6.Text = "م.س";

            // Items and both counters are cleared before the mode is checked, so a mode text other
            // than "0" to "3" leaves the list and the counters empty.
            ListCntA.Text = "";
            ListCntB.Text = "";

            try
            {
                Items.Clear();
                IsBusy = true;
                if (EntslcAZtyp.Text == "0")
                {


                    // A missing or invalid saved stream makes this throw, and the outer catch then
                    // leaves Items empty.
                    var stCapA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_OpVS_Streem);

                    Items.Clear();
                    IsBusy = true;
                    // GroupBy keeps the order in which each key first appears, so the sort comes
                    // before the grouping. For rows (INTX_A 2, key x), (1, y) and (3, y), the
                    // groups come out as y [1, 3] and then x [2].
                    foreach (var groupedItems in stCapA.OrderBy(i => i.INTX_A).ThenBy(i => i.INTX_B).GroupBy(i => i.STRX_A).Select(item => new Grouping<string, sp_MobApp_ABC_Get>(item.Key, item)))
                    {
                        {
                            Items.Add(groupedItems);
                        }
                    }
                    // ListCntA counts rows whose STRX_H isn't the empty string, and a null STRX_H
                    // is counted here too. ListCntB counts rows whose STRX_H is exactly empty.
                    ListCntA.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H != "").Count()).ToString();
                    ListCntB.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H == "").Count()).ToString();
                    IsBusy = false;
                }//EntslcAZtyp.Text == "0"

                else if (EntslcAZtyp.Text == "1")
                {

                    var stCapA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_OpVS_Streem);

                    Items.Clear();
                    IsBusy = true;
                    // Same as mode 0, except the sort is by INTX_D and then INTX_E.
                    foreach (var groupedItems in stCapA.OrderBy(i => i.INTX_D).ThenBy(i => i.INTX_E).GroupBy(i => i.STRX_A).Select(item => new Grouping<string, sp_MobApp_ABC_Get>(item.Key, item)))

                    {
                        {
                            Items.Add(groupedItems);
                        }
                    }
                    ListCntA.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H != "").Count()).ToString();
                    ListCntB.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H == "").Count()).ToString();
                    IsBusy = false;
                }

                else if (EntslcAZtyp.Text == "2")
                {


                    var stCapA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_OpVS_Streem);

                    Items.Clear();
                    IsBusy = true;
                    // The group key is the first character of STRX_C. GroupBy reads the whole
                    // source before it yields the first group, so an empty STRX_C throws before
                    // any group is added and Items stays empty.
                    foreach (var groupedItems in stCapA.OrderBy(i => i.STRX_A).ThenBy(i => i.INTX_D).ThenBy(i => i.INTX_E).GroupBy(i => i.STRX_C[0].ToString()).Select(item => new Grouping<string, sp_MobApp_ABC_Get>(item.Key, item)))

                    {
                        {
                            Items.Add(groupedItems);
                        }
                    }
                    ListCntA.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H != "").Count()).ToString();
                    ListCntB.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H == "").Count()).ToString();
                    IsBusy = false;
                }

                else if (EntslcAZtyp.Text == "3")
                {
                    // Mode 3 shows counts per word, so only the word and count captions are kept.
                    Ccap1.Text = "";
                    Ccap2.Text = "اللفظ";
                    Ccap3.Text = "عدد";
                    Ccap4.Text = "";
                    Ccap5.Text = "";
                    Ccap6.Text = "";

                    try
                    {
                        // A tmp7172G of 37 selects backend operation 71, and any other value
                        // selects 72.
                        if (tmp7172G == 37)
                        {
                            xOpX = 71;
                        }
                        else
                        {
                            xOpX = 72;
                        }



                        // These overwrite the shared request fields, so later requests from
                        // ShwAya_Invoked or unChkOk_Invoked reuse these values in the segments
                        // they don't set themselves.
                        intA = tmpAccNo;
                        intB = SrchFilNo;
                        intC = FWOxRFGA;
                        intD = TWOxRTGA;
                        intE = FWOxRFGB;
                        strB = TWOxRTGB.ToString();


                        // Each value becomes one path segment, in this fixed order after the
                        // school number and operation code.
                        var SpA = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                        + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString()
                        + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();


                        IsBusy = true;
                        var result = await httpClient.GetStringAsync(SpA);
                        IsBusy = false;


                        streemTMP = result;

                    }//TRY
                    catch
                    {

                    }



                    // If the request failed, the empty catch above leaves streemTMP unchanged, so
                    // this rebuilds the list from the previous response. When no earlier response
                    // exists, the outer catch ends the method.
                    var stCapA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(streemTMP);

                    Items.Clear();
                    IsBusy = true;

                    // Rows are sorted by STRX_I and then grouped by STRX_A, so the order of the
                    // groups follows the first word of each group.
                    foreach (var groupedItems in stCapA.OrderBy(i => i.STRX_I).GroupBy(i => i.STRX_A).Select(item => new Grouping<string, sp_MobApp_ABC_Get>(item.Key, item)))

                    {
                        {
                            Items.Add(groupedItems);
                        }
                    }


                    // In this mode each row carries a count in INTX_A, so the counters are sums,
                    // not row counts. For example, rows with INTX_A 3 and 4 and a non-empty STRX_H
                    // show 7.
                    ListCntA.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H != "").Sum(i => i.INTX_A)).ToString();
                    ListCntB.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_H == "").Sum(i => i.INTX_A)).ToString();


                    // ListCntAC and ListCntBC split rows on the literal "undefined word" in
                    // STRX_I. These two counters aren't cleared at the start of the method, so in
                    // modes 0–2 they keep their last mode-3 values.
                    ListCntAC.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_I != "undefined word").Count()).ToString();
                    ListCntBC.Text = System.Convert.ToInt32(stCapA.Where(i => i.STRX_I == "undefined word").Count()).ToString();

                    IsBusy = false;


                }//EntslcAZtyp.Text == "3

                IsBusy = false;

            }
            catch (Exception)
            {
                IsBusy = false;


            }
        }


        /// <summary>
        /// Plays the press animation and then closes this modal page. Any failure of PopModalAsync
        /// is ignored.
        /// </summary>
        async void arr2back_Clicked(System.Object sender, System.EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);


            try { await Navigation.PopModalAsync(); } catch (Exception) { }

        }

        /// <summary>
        /// A selection that isn't an sp_MobApp_ABC_Get, including a cleared selection (null),
        /// returns early. Otherwise the row's INTX_C is passed to Op_page_1.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                if (item == null) return;

                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_C)));

            }
            catch (Exception) { }

        }

        /// <summary>
        /// The picker index is stored as text because AZtypOrder branches on EntslcAZtyp.Text. An
        /// index of -1 matches no branch.
        /// </summary>
        void slcAZtyp_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            EntslcAZtyp.Text = slcAZtyp.SelectedIndex.ToString();
            AZtypOrder();
        }

        /// <summary>
        /// After the animation, sets ShwNotXzooM to true; arrHid_Clicked sets it back to false.
        /// </summary>
        async void btnZoom_Clicked(System.Object sender, System.EventArgs e)
        {
            await btnZoom.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnZoom.ScaleTo(1, 100, Easing.CubicIn);
            ShwNotXzooM = true;
        }

        async void arrHid_Clicked(System.Object sender, System.EventArgs e)
        {
            await arrHid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arrHid.ScaleTo(1, 100, Easing.CubicIn);
            ShwNotXzooM = false;
        }

        /// <summary>
        /// Opens the address held in SrchFilNotXBy in the browser the system prefers.
        /// </summary>
        async void btnLinkOpn_Clicked(System.Object sender, System.EventArgs e)
        {

            await Xamarin.Essentials.Browser.OpenAsync(SrchFilNotXBy, Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Requests operation 45 for the swiped row's INTX_C and shows STRX_C from the first row
        /// returned. An empty result, a failed request or a bad response all end in the catch,
        /// which clears IsBusy and shows a connection alert.
        /// </summary>
        async void ShwAya_Invoked(System.Object sender, System.EventArgs e)
        {
            var item = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
            if (item == null)
                return;


            try
            {


                // Only xOpX and intA are set here. The other segments keep whatever AZtypOrder or
                // unChkOk_Invoked stored last.
                xOpX = 45;
                intA = Convert.ToInt32(item.INTX_C);

                IsBusy = true;

                var OpenAya = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                          + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString()
                          + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                          + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var result = await httpClient.GetStringAsync(OpenAya);



                var stScA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(result);




                ShwAyaText = stScA[0].STRX_C.ToString();




                ShwAyazooM = true;

                IsBusy = false;
            }
            catch (Exception) { IsBusy = false; await DisplayAlert("خطأ", "لم يتم الاتصال ... ", "موافق"); }
        }

        /// <summary>
        /// Asks the backend to exclude the swiped position from the search. A search whose
        /// SrchPublshd is 1 is refused before anything is sent, and otherwise the user must confirm
        /// first.
        /// </summary>
        async void unChkOk_Invoked(System.Object sender, System.EventArgs e)
        {
            var item_Sel = (sender as SwipeItem);
            var item = (item_Sel as MenuItem).CommandParameter as sp_MobApp_ABC_Get;
            if (item == null)
                return;

            if (SrchPublshd == 1)
            {
                await DisplayAlert("تنبيه", " البحث عام فلا يمكن التعديل ,, عدل النوع الى خاص ثم قم بالتعديل "
                    , "ok");

            }//بحث عام
            else
            {
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد استثناء الموضع (   " + item.INTX_C.ToString() + "  ) من البحث ..؟", "نعم", "لا"))
                {


                    try
                    {

                        IsBusy = true;

                        // Operation 22 takes the row's INTX_H, INTX_I and INTX_C. These overwrite
                        // intA–intC, which later GET requests on this page also send.
                        xOpX = 22;
                        intA = Convert.ToInt32(item.INTX_H);
                        intB = Convert.ToInt32(item.INTX_I);
                        intC = Convert.ToInt32(item.INTX_C);

                        // This route puts anaStep third and sends more segments than the GET route
                        // (intF, intG, strF, strG and strNotX).
                        var GoSpX = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                                 + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString()
                                 + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                                 + "/" + strF + "/" + strG + "/" + strNotX
                                 + "/" + datA + "/" + datB;


                        IsBusy = true;
                        var result = await httpClient.GetStringAsync(GoSpX);
                        IsBusy = false;


                        // The response must be an integer, and any value above 0 counts as
                        // success. A 0 or negative value shows the retry notice. A response that
                        // isn't a number throws, and the catch reports that nothing was saved.
                        if (System.Convert.ToInt32(result) > 0)
                        {
                            await DisplayAlert("إشعار", "تم استثناء الموضع ... يمكنك إعادة المعاينة", "موافق");
                            return;
                        }//Convert.ToInt32(result) > 0)


                        await DisplayAlert("تنبيه", "لم يتم استثناء الموضع ... تاكد من اتصالك وحاول مرة أخرى ", "موافق");



                    }
                    catch (Exception) { IsBusy = false; await DisplayAlert("خطأ", "لم يتم الحفظ ... ", "موافق"); }


                }//ddisplay
            }//الاختيار المحدد
        }//انهاء الاستثناء

        /// <summary>
        /// Works only when Connectivity reports Internet access. The guide text for PGnAM is stored
        /// in Settings.svDF_AppUseGuideStreem before AAPageInfo is pushed. A failed download clears
        /// IsBusy and doesn't open the page.
        /// </summary>
        async void PgInfo_Clicked(System.Object sender, System.EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);


            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {

                try
                {
                    IsBusy = true;
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception) { IsBusy = false; }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }//

        /// <summary>
        /// Hides the aya panel that ShwAya_Invoked opened.
        /// </summary>
        void arrHidAya_Clicked(System.Object sender, System.EventArgs e)
        {
            ShwAyazooM = false;
        }

        /// <summary>
        /// Animates both link icons, then flips the saved svDF_ShwLinAna setting and copies it into
        /// ShwLinAna. Because the setting is saved, the choice still applies when the page is
        /// opened again.
        /// </summary>
        async void ShwLinX_Clicked(System.Object sender, System.EventArgs e)
        {
            await ShwLinX.ScaleTo(2, 100, Easing.CubicInOut);
            await ShwLinX4Scp.ScaleTo(2, 100, Easing.CubicInOut);


            await Task.Delay(100);
            await ShwLinX.ScaleTo(1, 100, Easing.CubicIn);
            await ShwLinX4Scp.ScaleTo(1, 100, Easing.CubicIn);




            if (QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna == true)
            {
                QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna = false;
                ShwLinAna = QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna;
            }//لاتعرض الروابط بالنتائج
            else if (QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna == false)
            {
                QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna = true;
                ShwLinAna = QuraanWordsAna.Helpers.Settings.svDF_ShwLinAna;
            }//عرض الروابط بالنتائج

            // The list is rebuilt so the rows reflect the new setting. In mode 3 this rebuild
            // sends a new backend request.
            AZtypOrder();

        }

        /// <summary>
        /// Same toggle pattern as ShwLinX_Clicked, applied to svDF_ShwAyaNList and ShwAyaNList.
        /// </summary>
        async void ShwAya_Clicked(System.Object sender, System.EventArgs e)
        {
            await ShwAya.ScaleTo(2, 100, Easing.CubicInOut);

            await Task.Delay(100);
            await ShwAya.ScaleTo(1, 100, Easing.CubicIn);

            if (QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList == true)
            {
                QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList = false;
                ShwAyaNList = QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList;
            }//لاتعرض الايات
            else if (QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList == false)
            {
                QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList = true;
                ShwAyaNList = QuraanWordsAna.Helpers.Settings.svDF_ShwAyaNList;
            }//عرض الايات 



            AZtypOrder();
        }

        /// <summary>
        /// Animates the button, then focuses the picker so that its selection list opens and
        /// slcAZtyp_SelectedIndexChanged can run.
        /// </summary>
        async void BtnSlcAZtyp_Clicked(System.Object sender, System.EventArgs e)
        {
            await BtnSlcAZtyp.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await BtnSlcAZtyp.ScaleTo(1, 100, Easing.CubicIn);

            slcAZtyp.Focus();
        }
    }//calAass
}//NaePass
