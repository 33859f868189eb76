/*
 * Loads a saved search record for the current account from the backend and fills the page from it:
 * its name and notes, the start and end endpoints of two search ranges (A and B), the result lists
 * for A and B, and the sura, verse and word pickers for each endpoint. Every request goes through
 * the same GET route, whose path is built from the operation code xOpX and the shared fields intA
 * to intE, strA to strE, datA, datB and anaStep. Each step sets those fields before its call, and
 * any field it leaves alone carries its last value into the URL. ShowDataDO and the show button
 * read the range ids and ListViewBStreem that GetArchFilBack sets; ShowDataDO builds range labels,
 * requests the page data with operation 38 and opens the result page. Failures inside a step are
 * caught and skipped, so later steps still run with whatever values the earlier ones left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_4 : ContentPage
    {

        #region GetArchFilBack <9 async void> 
        /// <summary>
        /// Runs as async void, so callers cannot await it and control returns to the caller at the
        /// first incomplete await while the rest continues when each response arrives. Clearing
        /// both lists and the counts first means a failed load leaves an empty page with counts of
        /// "0" rather than the results of an earlier search.
        /// </summary>
        public async void GetArchFilBack()
        {
            try
            {
                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;

                ShwListV = false;

                FindAShwX = false;
                FindBShwX = false;
                SrchCntFindA = "0"; SrchCntFindB = "0";

                ImgtSuraFW = 0;

                #region getSerFilAsNo
                try
                {
                    #region
                    // Operation 35, with intA as the account number and intB as the search file
                    // number, returns the search record. Only its first row is read, so an empty
                    // response makes IsOK[0] throw, and the catch below then skips all four range
                    // lookups.
                    xOpX = 35;

                    intA = Helpers.Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    // Every parameter goes into the path in a fixed order. intC to intE and the
                    // string and date fields are not set here, so they keep what an earlier call
                    // left: intC may still hold 2 from the list B load of an earlier run, or a
                    // range id set by ShowDataDO.
                    string URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                    IsBusy = true;
                    // IsBusy is cleared right after the await on success; if the request throws,
                    // the rest of this statement is skipped and the catch resets it.
                    var erh = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOK = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erh);
                    String sOx = ""; String sOq = ""; String sOz = "";
                    sOx = IsOK[0].STRX_A;

                    sOz = IsOK[0].STRX_B;
                    sOq = IsOK[0].STRX_C;

                    // INTX_E to INTX_H hold the four endpoint ids: start and end of range A, then
                    // start and end of range B. A zero id skips that endpoint's lookup below.
                    FWOxRFGA = Convert.ToInt32(IsOK[0].INTX_E);
                    TWOxRTGA = Convert.ToInt32(IsOK[0].INTX_F);

                    FWOxRFGB = Convert.ToInt32(IsOK[0].INTX_G);
                    TWOxRTGB = Convert.ToInt32(IsOK[0].INTX_H);

                    SrchFilNam = sOx;

                    SrchFilNotX = sOz;
                    SrchFilNotXBy = sOq;

                    #region get New data
                    // Each endpoint lookup uses operation 67 with intA set to that endpoint id.
                    // STRX_C of the first row becomes part of the range label, and STRX_A is kept
                    // in the matching WRD field.
                    if (FWOxRFGA != 0)
                    {
                        try
                        {
                            FilSpAtxt = "";
                            #region get FWOxRFGA9
                            xOpX = 67;
                            intA = FWOxRFGA;

                            URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                            IsBusy = true;
                            var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                            var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                            FilSpAtxt = IsOKa[0].STRX_C;

                            FWOxRFGAWRD = IsOKa[0].STRX_A;
                            #endregion

                        }
                        catch (Exception) { IsBusy = false; }
                    }

                    // Each lookup has its own try, so a failure for one endpoint leaves the other
                    // labels as they are and the next lookup still runs.
                    if (TWOxRTGA != 0)
                    {
                        try
                        {

                            #region get xRTGA9
                            xOpX = 67;
                            intA = TWOxRTGA;

                            URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                            IsBusy = true;
                            var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                            var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                            // Joins the end text to the start text, so a start label "X" and an
                            // end label "Y" give "X || Y".
                            FilSpAtxt = FilSpAtxt + " || " + IsOKa[0].STRX_C;

                            TWOxRTGAWRD = IsOKa[0].STRX_A;
                            #endregion

                        }
                        catch (Exception) { }
                    }


                    if (FWOxRFGB != 0)
                    {
                        try
                        {
                            FilSpBtxt = "";
                            #region get FWOxRFGB9
                            xOpX = 67;
                            intA = FWOxRFGB;

                            URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                            IsBusy = true;
                            var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                            var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                            FilSpBtxt = IsOKa[0].STRX_C;

                            FWOxRFGBWRD = IsOKa[0].STRX_A;
                            #endregion

                        }
                        catch (Exception) { }
                    }


                    if (TWOxRTGB != 0)
                    {
                        try
                        {
                            #region get xRTGB9

                            xOpX = 67;
                            intA = TWOxRTGB;

                            URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                            IsBusy = true;
                            var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                            var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                            FilSpBtxt = FilSpBtxt + " || " + IsOKa[0].STRX_C;

                            TWOxRTGBWRD = IsOKa[0].STRX_A;
                            #endregion

                        }
                        catch (Exception) { }
                    }

                    #endregion

                    #endregion

                }
                catch (Exception) { IsBusy = false; }
                #endregion


                #region load ListViewA
                try
                {
                    #region load ListViewAStreem

                    // Operation 36 returns the result list for one range, chosen by intC: 1 here
                    // for list A, and 2 below for list B.
                    xOpX = 36;

                    intA = Helpers.Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = 1;

                    {
                        var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                        IsBusy = true;
                        var erh = await httpClient.GetStringAsync(URi); IsBusy = false;
                        // The raw JSON is kept in ListViewAStreem as well as being bound to the
                        // list.
                        ListViewAStreem = erh;

                        // A null, empty or "[]" response leaves ItemsSource null and the count at
                        // the "0" set at the start.
                        if (erh != null && erh != "" && erh != "[]")
                        {

                            var tdx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                            // Rows are ordered by STRX_A with the default string comparer before
                            // binding. The count comes from the unsorted list, which has the same
                            // size, so 12 rows give the label " ( 12 )".
                            ItemsListViewA.ItemsSource = tdx.OrderBy(x => x.STRX_A).ToList();

                            SrchCntFindA = " ( " + (tdx.Count()).ToString() + " )";
                        }


                    }

                    #endregion
                }
                catch (Exception) { IsBusy = false; }
                #endregion

                #region load ListViewB
                try
                {
                    #region load ListViewBStreem

                    xOpX = 36;

                    intA = Helpers.Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = 2;

                    ItemsListViewB.ItemsSource = null;

                    {
                        var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                        IsBusy = true;
                        var erh = await httpClient.GetStringAsync(URi); IsBusy = false;
                        // ListViewBStreem is what btnShowStatus_Clicked later parses to count
                        // range-B rows, so it is stored even when the response is empty.
                        ListViewBStreem = erh;


                        if (erh != null && erh != "" && erh != "[]")
                        {

                            var tdx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                            ItemsListViewB.ItemsSource = tdx.OrderBy(x => x.STRX_A).ToList();

                            SrchCntFindB = " ( " + (tdx.Count()).ToString() + " )";
                        }


                    }

                    #endregion
                }
                catch (Exception) { IsBusy = false; }
                #endregion



                #region get ait S and E

                // Each IsSaved flag is true only while its endpoint's fields are being filled. It
                // is set back to false after the try, because every exception is caught inside it.
                IsSavedGAF = true;
                try
                {
                    // These lookups repeat operation 67 for each endpoint without checking for a
                    // zero id. intC still holds 2 from the list B load. A request that fails or
                    // returns no rows leaves that endpoint's entries and picker unchanged.
                    xOpX = 67;
                    intA = FWOxRFGA;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    // INTX_C fills the verse entry and INTX_E fills the word entry.
                    GAentSuraFAya.Text = IsOKa[0].INTX_C.ToString();

                    GAentSuraFW.Text = IsOKa[0].INTX_E.ToString();
                    // INTX_B is a 1-based number and the picker index is 0-based: a value of 2
                    // selects index 1. The same number is also written as text to the matching
                    // entry.
                    GAslcSuraF.SelectedIndex = Convert.ToInt32(IsOKa[0].INTX_B) - 1; EntGAslcSuraF.Text = Convert.ToInt32(IsOKa[0].INTX_B).ToString();
                }
                catch (Exception) { }
                IsSavedGAF = false;


                IsSavedGAT = true;
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGA;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    GAentSuraTAya.Text = IsOKa[0].INTX_C.ToString();

                    GAentSuraTW.Text = IsOKa[0].INTX_E.ToString();
                    GAslcSuraT.SelectedIndex = Convert.ToInt32(IsOKa[0].INTX_B) - 1; EntGAslcSuraT.Text = Convert.ToInt32(IsOKa[0].INTX_B).ToString();
                }
                catch (Exception) { }
                IsSavedGAT = false;


                IsSavedGBF = true;
                try
                {
                    xOpX = 67;
                    intA = FWOxRFGB;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    GBentSuraFAya.Text = IsOKa[0].INTX_C.ToString();

                    GBentSuraFW.Text = IsOKa[0].INTX_E.ToString();
                    GBslcSuraF.SelectedIndex = Convert.ToInt32(IsOKa[0].INTX_B) - 1; EntGBslcSuraF.Text = Convert.ToInt32(IsOKa[0].INTX_B).ToString();
                }
                catch (Exception) { }
                IsSavedGBF = false;


                IsSavedGBT = true;
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGB;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    GBentSuraTAya.Text = IsOKa[0].INTX_C.ToString();

                    GBentSuraTW.Text = IsOKa[0].INTX_E.ToString();
                    GBslcSuraT.SelectedIndex = Convert.ToInt32(IsOKa[0].INTX_B) - 1; EntGBslcSuraT.Text = Convert.ToInt32(IsOKa[0].INTX_B).ToString();
                }
                catch (Exception) { }
                IsSavedGBT = false;




                #endregion



                // Counts runs of this method. It is skipped only when an exception thrown outside
                // the inner try blocks jumps to the outer catch.
                tmpCtmp += 1;

            }
            catch (Exception) { IsBusy = false; }

        }
        #endregion

        #region GetSrchFilNo 6 [Obsolete] async void
        /// <summary>
        /// Opens the popup for adding a search only when no search file number is set (SrchFilNo is
        /// 0); otherwise it does nothing. Both search entries are cleared first, and the popup
        /// scales in from the bottom and out toward the top.
        /// </summary>
        [Obsolete]
        public async void GetSrchFilNo()
        {
            try
            {
                if (SrchFilNo == 0)
                {
                    entFindA.Text = "";
                    entFindB.Text = "";

                    IsBusy = true;
                    var popupPage = new Op_page_4_addSrch(Helpers.Settings.svSYS_AccNo);

                    ScaleAnimation scaleAnimation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Bottom,
                        PositionOut = MoveAnimationOptions.Top
                    };
                    popupPage.Animation = scaleAnimation;
                    // IsBusy is cleared only after PushAsync completes; if the push throws, the
                    // catch clears it.
                    await PopupNavigation.PushAsync(popupPage, true); IsBusy = false;
                }
            }
            catch (Exception) { IsBusy = false; }
        }
        #endregion

        /// <summary>
        /// Enlarges the button to twice its size over 100 ms, holds for 150 ms, and shrinks it back
        /// over 100 ms. Only then does it close this modal page, and a failure to pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);

            await Task.Delay(150);

            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try { await Navigation.PopModalAsync(); } catch (Exception) { }
        }

        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            // Without internet access an alert is shown and no request is made.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
            else
            {
                try
                {
                    #region GetInfo Text

                    IsBusy = true;
                    // The guide text for this page, chosen by App.GuideSys and PGnAM, is stored in
                    // settings before the info page is pushed. If the request fails, the catch
                    // skips opening the page.
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM); IsBusy = false;

                    #endregion

                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception) { IsBusy = false; }
            }
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;

                // SelectedItem is null when the selection is cleared, and a row of another type
                // also gives null through the as cast. Both cases return without navigating.
                if (item == null)
                    return;

                // Opens Op_page_1 with the row's INTX_C converted to an int. A value that cannot
                // be converted throws, and the catch ignores it.
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_C)));

            }
            catch (Exception) { }
        }

        #region showData DO
        /// <summary>
        /// Builds the range labels, requests the page data for the current ranges and opens the
        /// result page. Like GetArchFilBack it is async void, so btnShowStatus_Clicked starts it
        /// without waiting for it to finish.
        /// </summary>
        public async void ShowDataDO()
        {

            #region load FilSpA
            try
            {
                // Range A labels are fetched every time, even when an endpoint id is zero. If the
                // start lookup fails, the label stays empty, and an end label "Y" then gives " ||
                // Y".
                FilSpAtxt = "";

                #region get xRFGA9
                xOpX = 67;
                intA = FWOxRFGA;

                var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";
                IsBusy = true;
                var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                FilSpAtxt = IsOKa[0].STRX_C;

                #endregion

            }
            catch (Exception) { IsBusy = false; }


            try
            {
                #region get xRTGA9
                xOpX = 67;
                intA = TWOxRTGA;

                var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                IsBusy = true;
                var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                FilSpAtxt = FilSpAtxt + " || " + IsOKa[0].STRX_C;

                #endregion

            }
            catch (Exception) { IsBusy = false; }

            #endregion

            #region
            // SCntFB holds the range-B row count set by btnShowStatus_Clicked. With no B rows, the
            // B label is "-" and no B lookups are made; with rows, each failed lookup shows an
            // alert.
            if (SCntFB > 0)
            {
                #region load FilSpB
                try
                {
                    FilSpBtxt = "";
                    #region get xRFGB9
                    xOpX = 67;
                    intA = FWOxRFGB;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    FilSpBtxt = IsOKa[0].STRX_C;

                    #endregion

                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_FWOxRFGB ", " لم تعرف نطاق البحث ", "ok");
                }


                try
                {
                    #region get xRTGB9
                    xOpX = 67;
                    intA = TWOxRTGB;

                    var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                    IsBusy = true;
                    var erasa = await httpClient.GetStringAsync(URi); IsBusy = false;
                    var IsOKa = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erasa);

                    FilSpBtxt = FilSpBtxt + " || " + IsOKa[0].STRX_C;

                    #endregion

                }
                catch (Exception) { await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok"); }
                #endregion
            }
            else
            { FilSpBtxt = "-"; }
            #endregion


            #region load PageDataStreem
            try
            {
                #region load PageDataStreem

                // Operation 38 carries all four endpoint ids: the first three in intC to intE, and
                // the end of range B in strB as text. These fields keep their values after this
                // call, so later requests built from the same fields send them too.
                xOpX = 38;

                // tmpAccNo supplies the account here. It is reset to the signed-in account number
                // after the request, but that reset is skipped if the request or the navigation
                // throws.
                intA = tmpAccNo;
                intB = SrchFilNo;
                intC = FWOxRFGA;
                intD = TWOxRTGA;
                intE = FWOxRFGB;
                strB = TWOxRTGB.ToString();

                var URi = "" + App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep + "";

                IsBusy = true;
                var erh = await httpClient.GetStringAsync(URi); IsBusy = false;
                // The raw response is stored in settings before it is checked, so an empty result
                // also replaces the stored value.
                Helpers.Settings.svDF_OpVS_Streem = erh;


                // A null, empty or "[]" response shows an alert and opens nothing.
                if (erh == null || erh == "" || erh == "[]")
                {
                    await DisplayAlert("خطأ", " البيانات غير متوفرة , تأكد من تحديد نطاق البحث ", "ok");
                }
                else
                {
                    // The result page receives the search record, the four endpoint ids, the
                    // operation code 38, the account, the fixed values false and 1, and both range
                    // labels.
                    await Navigation.PushModalAsync(new Op_page_5_show(SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp, SrchPublshd, false, SrchFilNo, FWOxRFGA, TWOxRTGA, FWOxRFGB, TWOxRTGB, 38, tmpAccNo, 1, FilSpAtxt, FilSpBtxt));
                }

                tmpAccNo = Helpers.Settings.svSYS_AccNo;
                #endregion
            }
            catch (Exception) { IsBusy = false; }
            #endregion

        }
        #endregion

        /// <summary>
        /// Counts the range-B rows from ListViewBStreem into SCntFB before ShowDataDO reads it. If
        /// parsing throws, for example when no list B response was stored, SCntFB keeps its
        /// previous value.
        /// </summary>
        private async void btnShowStatus_Clicked(object sender, EventArgs e)
        {
            await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);

            await Task.Delay(150);

            await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                List<sp_MobApp_ABC_Get> tdx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                SCntFB = tdx.Count();
            }
            catch (Exception) { }

            // GetWxQR is awaited, so it completes before the list flag is cleared and ShowDataDO
            // starts.
            await GetWxQR();

            Helpers.Settings.svDF_ShwAyaNList = false;

            // Not awaited: this handler returns at ShowDataDO's first incomplete request, and the
            // rest runs as responses arrive.
            ShowDataDO();

        }
    }
}
